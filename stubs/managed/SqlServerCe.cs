// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which Mono lacks: the members the demo calls,
// handing the work on to SQLite through Mono.Data.Sqlite. The .sdf file is an SQLite database; the
// Password in the connection string is not checked.
using System;
using System.Data;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Connection = new SqliteConnection();

        public string ConnectionString
        {
            // This property is write-only here, whereas the library's ConnectionString can also be
            // read.
            set
            {
                var builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = value };
                Connection.ConnectionString = "Data Source=" + builder["Data Source"];
            }
        }

        public ConnectionState State { get { return Connection.State; } }
        public void Open() { Connection.Open(); }
        public void Close() { Connection.Close(); }
        public void Dispose() { Connection.Dispose(); }
    }

    public class SqlCeCommand : IDisposable
    {
        internal readonly SqliteCommand Command = new SqliteCommand();

        public SqlCeCommand() { }
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public SqlCeConnection Connection { set { Command.Connection = value.Connection; } }
        public string CommandText { get { return Command.CommandText; } set { Command.CommandText = value; } }
        public SqlCeDataReader ExecuteReader() { return new SqlCeDataReader(Command.ExecuteReader()); }
        public void Dispose() { Command.Dispose(); }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader reader;
        internal SqlCeDataReader(SqliteDataReader reader) { this.reader = reader; }
        public bool Read() { return reader.Read(); }
        public int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }
        public void Close() { reader.Close(); }
        public void Dispose() { reader.Dispose(); }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        private readonly SqliteDataAdapter adapter = new SqliteDataAdapter();
        private SqlCeCommand select, insert, update;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, connection);
        }

        public SqlCeCommand SelectCommand { get { return select; } set { select = value; adapter.SelectCommand = value.Command; } }
        public SqlCeCommand InsertCommand { get { return insert; } set { insert = value; adapter.InsertCommand = value.Command; } }
        public SqlCeCommand UpdateCommand { get { return update; } set { update = value; adapter.UpdateCommand = value.Command; } }

        public int Fill(DataSet dataSet, string srcTable) { return adapter.Fill(dataSet, srcTable); }
        public int Update(DataSet dataSet, string srcTable) { return adapter.Update(dataSet, srcTable); }
        public void Dispose() { adapter.Dispose(); }
    }

    /// <summary>Builds the insert command for the adapter's select, naming its parameters @p1..@pN in column order.</summary>
    public class SqlCeCommandBuilder : IDisposable
    {
        private readonly SqlCeDataAdapter adapter;
        /// <summary>
        /// This constructor only stores the adapter. The library's builder hooks the adapter so
        /// that Update generates missing commands itself. Here, Update runs only commands assigned
        /// to InsertCommand or UpdateCommand.
        /// </summary>
        public SqlCeCommandBuilder(SqlCeDataAdapter adapter) { this.adapter = adapter; }

        public SqlCeCommand GetInsertCommand()
        {
            SqliteCommand select = adapter.SelectCommand.Command;
            var command = new SqlCeCommand();
            command.Command.Connection = select.Connection;
            var columns = new StringBuilder();
            var values = new StringBuilder();
            string table;
            using (SqliteDataReader reader = select.ExecuteReader(CommandBehavior.SchemaOnly))
            {
                DataTable schema = reader.GetSchemaTable();
                table = schema.Rows[0]["BaseTableName"].ToString();
                for (int i = 0; i < schema.Rows.Count; i++)
                {
                    string column = schema.Rows[i]["ColumnName"].ToString();
                    string name = "@p" + (i + 1);
                    columns.Append(i == 0 ? "" : ", ").Append("[" + column + "]");
                    values.Append(i == 0 ? "" : ", ").Append(name);
                    // Every parameter is typed as a string here, whatever the column's type. The
                    // library's builder takes each parameter type from the schema.
                    command.Command.Parameters.Add(new SqliteParameter(name, DbType.String) { SourceColumn = column });
                }
            }
            command.CommandText = "INSERT INTO [" + table + "] (" + columns + ") VALUES (" + values + ")";
            return command;
        }

        public void Dispose() { }
    }
}
