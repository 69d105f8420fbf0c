/*
 * Runs SQL straight against the server's main database through one static DbAccess that all
 * DbMapper callers share. Every method reaches it through the Db property, which builds a new
 * DbAccess when SysEnv.ConnString or SysEnv.DataSourse no longer match the current one, and closes
 * the old one first. DbAccess opens its provider connection on first use and keeps it open until
 * Close. Each call builds a fresh command on that connection, binds SerialParameter values by name
 * and disposes the command afterwards. A batch runs in one transaction, and a query fills one
 * DataTable per statement.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 服务器端直接访问数据库：数据源由 SysEnv.DataSourse（MYSQL、SQLITE、SQLSERVER）与 SysEnv.ConnString 指定
    /// </summary>
    public static class DbMapper
    {
        /// <summary>
        /// Null until the first call and after Close.
        /// </summary>
        private static DbAccess db;

        private static DbAccess Db
        {
            get
            {
                // Checked on every access, so a change to SysEnv takes effect on the next call;
                // switching DataSourse from SQLITE to MYSQL, for example, disposes the SQLite
                // connection and the next statement opens a MySQL one.
                if (db == null || db.ConnString != SysEnv.ConnString || db.DataSourse != SysEnv.DataSourse)
                {
                    // Disposes the outdated connection before it is replaced, so it is not left
                    // open.
                    Close();
                    db = new DbAccess(SysEnv.DataSourse, SysEnv.ConnString);
                }
                return db;
            }
        }

        /// <summary>
        /// Optional between calls: the next use of Db builds a fresh DbAccess.
        /// </summary>
        public static void Close()
        {
            if (db != null) db.Close();
            db = null;
        }

        public static int ExecCommand(string commtext)
        {
            return Db.Execute(commtext, null);
        }

        /// <summary>
        /// Returns the statement count, or -1 when a statement failed and the whole batch was
        /// rolled back.
        /// </summary>
        public static int ExecCommand(string[] commtexts)
        {
            return Db.Execute(commtexts);
        }

        public static int ExecCommand(string commtext, SerialParameter[] prams)
        {
            return Db.Execute(commtext, prams);
        }

        public static object ExecuteScalar(string commtext)
        {
            return Db.Scalar(commtext, null);
        }

        public static object ExecuteScalar(string commtext, SerialParameter[] prams)
        {
            return Db.Scalar(commtext, prams);
        }

        public static DataSet ExecuteQuery(string commtext, string tableName)
        {
            return Db.Query(new string[] { commtext }, new string[] { tableName }, null);
        }

        /// <summary>
        /// Every statement is bound with the same prams; statements past the end of tableNames get
        /// tables named Table1, Table2 and so on, by position.
        /// </summary>
        public static DataSet ExecuteQuery(string[] commtexts, string[] tableNames, SerialParameter[] prams)
        {
            return Db.Query(commtexts, tableNames, prams);
        }
    }

    /// <summary>一个数据库连接上的命令、查询与标量</summary>
    internal class DbAccess
    {
        /// <summary>
        /// Fixed at construction; DbMapper compares them with SysEnv to tell whether this instance
        /// is out of date.
        /// </summary>
        public readonly string DataSourse;
        public readonly string ConnString;
        /// <summary>
        /// Created by the first Open and reused until Close.
        /// </summary>
        private DbConnection conn;

        public DbAccess(string dataSourse, string connString)
        {
            DataSourse = dataSourse;
            ConnString = connString;
        }

        /// <summary>
        /// Creates the connection on the first call and reopens it whenever its state is not Open,
        /// so every caller gets an open connection.
        /// </summary>
        private DbConnection Open()
        {
            if (conn == null)
            {
                switch (DataSourse)
                {
                    case "MYSQL": conn = new MySqlConnection(ConnString); break;
                    // A value without '=' is taken as a bare file path, so "store.db" becomes
                    // "Data Source=store.db", while "Data Source=a.db;Version=3" is used as it is.
                    case "SQLITE": conn = new SQLiteConnection(ConnString.Contains("=") ? ConnString : "Data Source=" + ConnString); break;
                    // Any other name, including an unrecognised one, is treated as SQL Server.
                    default: conn = new SqlConnection(ConnString); break;
                }
            }
            if (conn.State != ConnectionState.Open) conn.Open();
            return conn;
        }

        public void Close()
        {
            if (conn != null) conn.Dispose();
            conn = null;
        }

        /// <summary>
        /// The caller owns the command and must dispose it. Each p.Name has to match a placeholder
        /// written in commtext.
        /// </summary>
        private DbCommand Command(string commtext, SerialParameter[] prams)
        {
            DbCommand cmd = Open().CreateCommand();
            cmd.CommandText = commtext;
            if (prams != null)
                foreach (SerialParameter p in prams)
                {
                    DbParameter dp = cmd.CreateParameter();
                    dp.ParameterName = p.Name;
                    // ADO.NET treats a null Value as a parameter that was never supplied, so SQL
                    // NULL has to be sent as DBNull.Value.
                    dp.Value = p.Value ?? DBNull.Value;
                    cmd.Parameters.Add(dp);
                }
            return cmd;
        }

        public int Execute(string commtext, SerialParameter[] prams)
        {
            using (DbCommand cmd = Command(commtext, prams))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>事务中批量执行，返回语句数，失败回滚并返回 -1</summary>
        public int Execute(string[] commtexts)
        {
            // Each command is attached to the transaction below; SqlClient refuses to run a
            // command on a connection that has a pending transaction unless cmd.Transaction is
            // set.
            DbTransaction tran = Open().BeginTransaction();
            try
            {
                foreach (string sql in commtexts)
                    using (DbCommand cmd = Command(sql, null))
                    {
                        cmd.Transaction = tran;
                        cmd.ExecuteNonQuery();
                    }
                tran.Commit();
                // Returns the number of statements, not the rows they affected; an empty array
                // commits nothing and returns 0.
                return commtexts.Length;
            }
            catch (Exception)
            {
                // Any exception, including one from Commit, ends here: the batch is rolled back
                // and the caller sees only -1.
                tran.Rollback();
                return -1;
            }
        }

        /// <summary>
        /// Gives the first column of the first row, null when there are no rows, and DBNull when
        /// the value is NULL.
        /// </summary>
        public object Scalar(string commtext, SerialParameter[] prams)
        {
            using (DbCommand cmd = Command(commtext, prams))
                return cmd.ExecuteScalar();
        }

        public DataSet Query(string[] commtexts, string[] tableNames, SerialParameter[] prams)
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < commtexts.Length; i++)
            {
                // For example, commtexts {q0, q1} with tableNames {"Exam"} give the tables "Exam"
                // and "Table1".
                DataTable dt = new DataTable(i < tableNames.Length ? tableNames[i] : "Table" + i);
                using (DbCommand cmd = Command(commtexts[i], prams))
                using (DbDataAdapter da = Adapter(cmd))
                    da.Fill(dt);
                ds.Tables.Add(dt);
            }
            return ds;
        }

        /// <summary>
        /// The cast holds because cmd was created on the connection that Open made for this same
        /// DataSourse.
        /// </summary>
        private DbDataAdapter Adapter(DbCommand cmd)
        {
            switch (DataSourse)
            {
                case "MYSQL": return new MySqlDataAdapter((MySqlCommand)cmd);
                case "SQLITE": return new SQLiteDataAdapter((SQLiteCommand)cmd);
                default: return new SqlDataAdapter((SqlCommand)cmd);
            }
        }
    }
}
