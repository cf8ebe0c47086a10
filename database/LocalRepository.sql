-- Schema of the Local Repository: every table that the two data contexts map
-- (LocalRepositoryService.RepositoryDataContext and LocalRepositoryConsole.LocalRepositoryDataContext).
-- Foreign keys follow the data context's foreign-key associations.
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

CREATE TABLE ProtectionLevels (
    id TINYINT NOT NULL PRIMARY KEY,
    name VARCHAR(50) NOT NULL
);

INSERT INTO ProtectionLevels (id, name) VALUES (0, 'None');
INSERT INTO ProtectionLevels (id, name) VALUES (1, 'Sign');
INSERT INTO ProtectionLevels (id, name) VALUES (2, 'EncryptAndSign');

CREATE TABLE SessionModes (
    id TINYINT NOT NULL PRIMARY KEY,
    name VARCHAR(50) NOT NULL
);

INSERT INTO SessionModes (id, name) VALUES (0, 'Allowed');
INSERT INTO SessionModes (id, name) VALUES (1, 'Required');
INSERT INTO SessionModes (id, name) VALUES (2, 'NotAllowed');

CREATE TABLE Contracts (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    configurationName VARCHAR(256) NOT NULL,
    version VARCHAR(24) NOT NULL,
    typeFullName VARCHAR(256),
    createdDT DATETIME NOT NULL,
    name VARCHAR(256),
    namespace VARCHAR(256),
    sessionMode TINYINT NOT NULL REFERENCES SessionModes (id),
    protectionLevel TINYINT NOT NULL REFERENCES ProtectionLevels (id),
    sourceUrl VARCHAR(256),
    preview VARCHAR(1024),
    description VARCHAR(512)
);

CREATE TABLE Bindings (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    name VARCHAR(256) NOT NULL,
    version VARCHAR(24) NOT NULL,
    createdDT DATETIME NOT NULL,
    body XML NOT NULL,
    description VARCHAR(512),
    sourceUrl VARCHAR(256)
);

CREATE TABLE Endpoints (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    name VARCHAR(256) NOT NULL,
    version VARCHAR(24) NOT NULL,
    createdDT DATETIME NOT NULL,
    updatedDT DATETIME,
    address VARCHAR(256) NOT NULL,
    contractId UNIQUEIDENTIFIER NOT NULL REFERENCES Contracts (id),
    bindingId UNIQUEIDENTIFIER NOT NULL REFERENCES Bindings (id),
    bindingName VARCHAR(256),
    bindingNamespace VARCHAR(256),
    listenUri VARCHAR(256),
    listenUriMode VARCHAR(256),
    behaviorConfiguration VARCHAR(256),
    policyId UNIQUEIDENTIFIER,
    wsdlId UNIQUEIDENTIFIER REFERENCES Wsdl (id),
    sourceUrl VARCHAR(256),
    description VARCHAR(512),
    tag VARCHAR(2048)
);

CREATE TABLE Schemas (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    namespace VARCHAR(256) NOT NULL,
    prefix VARCHAR(256),
    schema XML NOT NULL,
    sourceUrl VARCHAR(256),
    createdDT DATETIME NOT NULL,
    description VARCHAR(512)
);

CREATE TABLE Messages (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    name VARCHAR(256) NOT NULL,
    version VARCHAR(24) NOT NULL,
    action VARCHAR(256),
    direction BIT NOT NULL,
    protectionLevel TINYINT NOT NULL REFERENCES ProtectionLevels (id),
    schemaType VARCHAR(256),
    schemaId UNIQUEIDENTIFIER REFERENCES Schemas (id),
    isTyped BIT NOT NULL,
    typeFullName VARCHAR(256),
    body XML,
    headers XML,
    createdDT DATETIME NOT NULL,
    description VARCHAR(512),
    sourceUrl VARCHAR(256)
);

CREATE TABLE Operations (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    name VARCHAR(256) NOT NULL,
    version VARCHAR(24) NOT NULL,
    action VARCHAR(256),
    replyAction VARCHAR(256),
    isOneWay BIT NOT NULL,
    isInitiating BIT NOT NULL,
    isTerminating BIT NOT NULL,
    protectionLevel TINYINT NOT NULL REFERENCES ProtectionLevels (id),
    inputMessageId UNIQUEIDENTIFIER,
    outputMessageId UNIQUEIDENTIFIER,
    policyId UNIQUEIDENTIFIER,
    createdDT DATETIME NOT NULL,
    updatedDT DATETIME,
    description VARCHAR(512),
    sourceUrl VARCHAR(256)
);

CREATE TABLE GroupOfOperations (
    id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    contractId UNIQUEIDENTIFIER NOT NULL,
    operationId UNIQUEIDENTIFIER NOT NULL
);
