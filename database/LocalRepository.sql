-- Schema of the Local Repository: every table that the two data contexts map
-- (LocalRepositoryService.RepositoryDataContext and LocalRepositoryConsole.LocalRepositoryDataContext).
-- Make a repository file:  sqlite3 LocalRepository.sdf < database/LocalRepository.sql

CREATE TABLE Wsdl (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    name VARCHAR(256) NOT NULL,
    topic VARCHAR(256) NOT NULL,
    version VARCHAR(24) NOT NULL,
    createdDT DATETIME NOT NULL,
    updatedDT DATETIME,
    metadata XML NOT NULL,
    description VARCHAR(512),
    contractId UNIQUEIDENTIFIER,
    tag VARCHAR(2048)
);
