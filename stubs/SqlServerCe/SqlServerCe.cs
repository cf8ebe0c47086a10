// Stand-in of the SQL Server Compact 3.5 ADO.NET provider (System.Data.SqlServerCe) for this project; not the
// original library. LINQ to SQL uses it for a database name ending in .sdf; every call is handed on to
// Mono.Data.Sqlite on that same file. The SQL that LINQ to SQL writes gets two rewrites for SQLite: "[dbo]." is
// dropped and "SELECT TOP (n) ..." becomes "SELECT ... LIMIT n". Guids are stored as text.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Registered in the .config under invariant System.Data.SqlServerCe.3.5.
    /// </summary>
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        /// <summary>
        /// Only CreateConnection is overridden. CreateCommand, CreateParameter and the other
        /// factory methods keep the DbProviderFactory base versions, which return null. The SQL
        /// Server Compact factory creates its own commands, parameters and builders.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }
    }

    public sealed class SqlCeConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        internal SqliteConnection Inner = new SqliteConnection();

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The file is "Initial Catalog" (or "Database") when it ends in .sdf, else "Data Source". The SQLite file
        /// is opened with Enlist=false: System.Transactions reach it through EnlistTransaction only.
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value ?? string.Empty;
                var builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
                string file = null;
                foreach (string key in new[] { "Initial Catalog", "Database", "Data Source" })
                    if (file == null && builder.ContainsKey(key) && (key == "Data Source" || ((string)builder[key]).EndsWith(".sdf", StringComparison.OrdinalIgnoreCase)))
                        file = (string)builder[key];
                // Every key but the file name is dropped, so a Password or size setting that SQL
                // Server Compact would apply has no effect. A string with no file key leaves the
                // SQLite connection string empty.
                Inner.ConnectionString = file == null ? string.Empty : "Data Source=" + file + ";Enlist=false;BinaryGUID=False";
            }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        /// <summary>
        /// SQLite checks the schema's foreign keys only when a connection asks for it, as SQL Server always does.
        /// </summary>
        public override void Open()
        {
            // SQLite creates a file that is missing, while SQL Server Compact fails to open an
            // .sdf that does not exist yet.
            Inner.Open();
            using (SqliteCommand pragma = new SqliteCommand("PRAGMA foreign_keys = ON", Inner))
                pragma.ExecuteNonQuery();
        }
        public override void Close() { Inner.Close(); }

        public override void EnlistTransaction(System.Transactions.Transaction transaction)
        {
            Inner.EnlistTransaction(transaction);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level is ignored and a plain SQLite transaction is begun, unlike SQL
            // Server Compact, which applies the level asked for.
            return new SqlCeTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Reports the SqlCeConnection as its connection, as LINQ to SQL checks.
    /// </summary>
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection _connection;
        internal readonly SqliteTransaction Inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private static readonly Regex Top = new Regex(@"(?<=\bSELECT (DISTINCT )?)TOP \(?(@?\w+)\)? ");
        private readonly SqliteCommand _inner = new SqliteCommand();
        private SqlCeConnection _connection;
        private SqlCeTransaction _transaction;

        public override string CommandText
        {
            get { return _inner.CommandText; }
            set { _inner.CommandText = Rewrite(value); }
        }

        /// <summary>
        /// Drops "[dbo]." and moves each "TOP (n)" to a "LIMIT n" at the end of its own SELECT (the end of the
        /// text, or the parenthesis that closes its subquery).
        /// </summary>
        internal static string Rewrite(string sql)
        {
            if (sql == null)
                return null;
            sql = sql.Replace("[dbo].", string.Empty);
            // Example: SELECT TOP (1) a FROM (SELECT TOP (2) b FROM t) x becomes SELECT a FROM
            // (SELECT b FROM t LIMIT 2) x LIMIT 1. The outer TOP scans past the balanced subquery
            // to the end of the text. The inner one stops at the ')' that closes its subquery.
            for (Match m = Top.Match(sql); m.Success; m = Top.Match(sql))
            {
                int end = m.Index + m.Length;
                for (int depth = 0; end < sql.Length; end++)
                {
                    if (sql[end] == '(')
                        depth++;
                    else if (sql[end] == ')' && depth-- == 0)
                        break;
                }
                sql = sql.Insert(end, " LIMIT " + m.Groups[2].Value).Remove(m.Index, m.Length);
            }
            return sql;
        }

        public override int CommandTimeout
        {
            get { return _inner.CommandTimeout; }
            set { _inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return _inner.CommandType; }
            set { _inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return _inner.UpdatedRowSource; }
            set { _inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set
            {
                _connection = (SqlCeConnection)value;
                _inner.Connection = _connection == null ? null : _connection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set
            {
                _transaction = (SqlCeTransaction)value;
                _inner.Transaction = _transaction == null ? null : _transaction.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }
        protected override DbParameter CreateDbParameter() { return _inner.CreateParameter(); }
        public override void Cancel() { _inner.Cancel(); }
        public override void Prepare() { _inner.Prepare(); }
        public override int ExecuteNonQuery() { return _inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return _inner.ExecuteScalar(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(_inner.ExecuteReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// LINQ to SQL looks this type up by name in the connection's module and reads through its typed getters,
    /// which convert whatever SQLite stored (integers for bits and counts, text for Guids and dates).
    /// </summary>
    public sealed class SqlCeDataReader : DbDataReader
    {
        private readonly SqliteDataReader _inner;

        internal SqlCeDataReader(SqliteDataReader inner)
        {
            _inner = inner;
        }

        public override object GetValue(int ordinal) { return _inner.GetValue(ordinal); }
        /// <summary>
        /// The typed getters of the SQL Server Compact reader throw when the stored type differs,
        /// but these convert. So an integer column read with GetBoolean gives true for any nonzero
        /// value.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }

        public override Guid GetGuid(int ordinal)
        {
            object value = GetValue(ordinal);
            return value is Guid ? (Guid)value : value is byte[] ? new Guid((byte[])value) : new Guid((string)value);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override int GetValues(object[] values) { return _inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return _inner.GetFieldType(ordinal); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
        public override System.Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return _inner.Depth; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }
        public override bool NextResult() { return _inner.NextResult(); }
        public override bool Read() { return _inner.Read(); }
        public override void Close() { _inner.Close(); }
    }
}
