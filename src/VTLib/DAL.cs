/*
 * Wraps one open ADO.NET connection for the forms. executeSQL and GetRS read queries into
 * DataTableEx and RecordSet tables, which are walked with a cursor. A RecordSet turns its added
 * and changed rows into parameterised commands, which run at once or wait in a BatchExecute.
 * ConnectionBase holds a single current transaction: BeginTrans sets it, and commands made
 * afterwards and batches run while it is open join it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace VTLib.DAL
{
    /// <summary>
    /// Opens the program's database: the "DalleZo" connection string of the config, with the
    /// provider named there, or the factory passed when the config names none.
    /// </summary>
    public static class SQLCon
    {
        public static ConnectionBase GetNewConnection(DbProviderFactory factory)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["DalleZo"];
            if (!string.IsNullOrEmpty(cs.ProviderName))
                factory = DbProviderFactories.GetFactory(cs.ProviderName);
            return new ConnectionBase(factory, cs.ConnectionString);
        }
    }

    public class ConnectionBase
    {
        internal DbProviderFactory factory;
        internal DbConnection cnn;
        internal DbTransaction trans;

        public ConnectionBase(DbProviderFactory factory, string connectionString)
        {
            this.factory = factory;
            cnn = factory.CreateConnection();
            cnn.ConnectionString = connectionString;
            cnn.Open();
        }

        /// <summary>
        /// A command carries the transaction that is current when it is created; one made before
        /// BeginTrans has none until BatchUpdate sets it.
        /// </summary>
        internal DbCommand command(string sql)
        {
            DbCommand cmd = cnn.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = trans;
            return cmd;
        }

        internal DbDataAdapter adapter(string sql)
        {
            DbDataAdapter da = factory.CreateDataAdapter();
            da.SelectCommand = command(sql);
            return da;
        }

        public DataTableEx executeSQL(string sql)
        {
            DataTable dt = new DataTable();
            adapter(sql).Fill(dt);
            return new DataTableEx(dt);
        }

        /// <summary>
        /// The where text is pasted in as it stands: GetRS("Bills", "id = 3") runs select * from
        /// Bills where id = 3, while a null or empty where reads the whole table.
        /// </summary>
        public RecordSet GetRS(string table, string where, BatchExecute batch = null)
        {
            return new RecordSet(this, "select * from " + table + (u.toStr(where) != "" ? " where " + where : ""), batch);
        }

        /// <summary>
        /// Only one transaction is held; CommitTrans or RollbackTrans with no BeginTrans before it
        /// finds trans null and throws.
        /// </summary>
        public void BeginTrans()
        {
            trans = cnn.BeginTransaction();
        }

        public void CommitTrans()
        {
            trans.Commit();
            trans = null;
        }

        public void RollbackTrans()
        {
            trans.Rollback();
            trans = null;
        }

        public void CloseConnection()
        {
            cnn.Close();
        }

        /// <summary>The value as this database's date literal; "null" for DBNull or empty.</summary>
        public string mmDate(object value, int mode = 0)
        {
            // Null, DBNull and empty text give the SQL word null; other text that u.toDate cannot
            // read becomes DateTime.MinValue, so the literal is '0001-01-01'.
            if (u.toStr(value) == "") return "null";
            return "'" + u.toDate(value).ToString("yyyy-MM-dd") + "'";
        }
    }

    /// <summary>A query's rows with a cursor over them.</summary>
    public class DataTableEx
    {
        public DataTable Table;
        /// <summary>
        /// Zero-based cursor: eof() is true once it reaches RowsCount, so an empty table starts at
        /// eof, and Row there throws IndexOutOfRangeException.
        /// </summary>
        int pos = 0;

        public DataTableEx(DataTable table)
        {
            Table = table;
        }

        public DataRow[] Rows { get { return Table.Select(); } }
        public int RowsCount { get { return Table.Rows.Count; } }
        public DataRow Row { get { return Table.Rows[pos]; } }
        public DataRow Fields { get { return Row; } }
        public string StringValue(string column) { return Row.StringValue(column); }
        public bool eof() { return pos >= RowsCount; }
        public void MoveNext() { pos++; }
        public int RowPosC() { return pos + 1; }
        public void RemoveRowAt(int i) { Table.Rows.RemoveAt(i); }

        public DataTableEx SelectX(string filter, string sort)
        {
            DataTable dt = Table.Clone();
            foreach (DataRow rw in Table.Select(filter, sort))
                dt.ImportRow(rw);
            return new DataTableEx(dt);
        }
    }

    /// <summary>A table's rows that can be added to and saved back, at once or through a batch.</summary>
    public class RecordSet : DataTableEx
    {
        ConnectionBase cnn;
        BatchExecute batch;
        DbDataAdapter da;

        public RecordSet(ConnectionBase cnn, string sql, BatchExecute batch) : base(new DataTable())
        {
            this.cnn = cnn;
            this.batch = batch;
            da = cnn.adapter(sql);
            da.Fill(Table);
        }

        public DataRow AddDataRow(object values = null, bool atEnd = false)
        {
            DataRow rw = Table.NewRow();
            Table.Rows.Add(rw);
            return rw;
        }

        public DataRow[] Select(string filter, string sort)
        {
            return Table.Select(filter, sort);
        }

        public DataColumn GetColumn(string name)
        {
            return Table.Columns[name];
        }

        /// <summary>
        /// Queues into the batch given at construction; if none was given, queue throws
        /// NullReferenceException.
        /// </summary>
        public void UpdateToBatch(object options = null)
        {
            queue(batch);
        }

        public void UpdateToDatabase()
        {
            BatchExecute b = new BatchExecute(cnn);
            queue(b);
            b.BatchUpdate();
        }

        // Each added or changed row becomes one parameterised statement, built from the table's
        // columns by the provider's command builder.
        void queue(BatchExecute b)
        {
            DbCommandBuilder cb = cnn.factory.CreateCommandBuilder();
            // The command builder runs the select command to learn the schema, and SqlClient
            // refuses a command on a connection with an open transaction unless the command
            // carries that transaction.
            da.SelectCommand.Transaction = cnn.trans;
            cb.DataAdapter = da;
            foreach (DataRow rw in Table.Rows)
            {
                // Deleted and unchanged rows are skipped, so deletions are never written.
                if (rw.RowState != DataRowState.Added && rw.RowState != DataRowState.Modified) continue;
                DbCommand model = rw.RowState == DataRowState.Added ? cb.GetInsertCommand(true) : cb.GetUpdateCommand(true);
                // Only the statement text comes from the builder; the new command is made by
                // cnn.command, so it carries the current transaction, and each row gets its own
                // parameters.
                DbCommand cmd = cnn.command(model.CommandText);
                foreach (DbParameter p in model.Parameters)
                {
                    DbParameter np = cmd.CreateParameter();
                    np.ParameterName = p.ParameterName;
                    np.DbType = p.DbType;
                    // A null-mapping parameter of the update's where clause gets 1 when the column
                    // is null in that row version and 0 otherwise; the other parameters take the
                    // column's value in their version, so the where clause sees the original
                    // values and the set clause the current ones.
                    np.Value = p.SourceColumnNullMapping ? (rw.IsNull(Table.Columns[p.SourceColumn], p.SourceVersion) ? 1 : 0) : rw[p.SourceColumn, p.SourceVersion];
                    cmd.Parameters.Add(np);
                }
                b.commands.Add(cmd);
            }
            // Rows are marked unchanged as soon as they are queued, before any command runs, so a
            // second save does not queue them again, and if the batch then fails the table no
            // longer shows them as pending.
            Table.AcceptChanges();
        }
    }

    /// <summary>Statements queued by record sets, run together inside the open transaction.</summary>
    public class BatchExecute
    {
        ConnectionBase cnn;
        internal List<DbCommand> commands = new List<DbCommand>();

        public BatchExecute(ConnectionBase cnn, string name = "")
        {
            this.cnn = cnn;
        }

        public void BatchUpdate(bool options = true)
        {
            foreach (DbCommand cmd in commands)
            {
                cmd.Transaction = cnn.trans;
                cmd.ExecuteNonQuery();
            }
            // An exception stops the loop before this line, so every command stays in the list,
            // including those that already ran.
            commands.Clear();
        }
    }
}
