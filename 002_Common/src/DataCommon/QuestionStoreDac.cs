/*
 * Server-side access to the database of one question store. The constructor reads the store's
 * FileName from Store_List through DbMapper. It then derives a connection string from
 * SysEnv.ConnString that points at that database: a different database name for MySQL or SQL
 * Server, or a file beside the main file for SQLite. Each call runs on a private DbAccess and
 * closes it afterwards, even when the call fails.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using MySql.Data.MySqlClient;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 服务器端访问一个试题库的数据库（每个题库一个数据库，库名/文件名见 Store_List.FileName）
    /// </summary>
    public class QuestionStoreDac
    {
        private readonly DbAccess db;

        public QuestionStoreDac(string storeId)
        {
            // Quotes in storeId are doubled so the id stays inside the literal. An unknown id
            // gives null from ExecuteScalar, and ToString then throws.
            string fileName = DbMapper.ExecuteScalar(string.Format("select FileName from Store_List where StoreId='{0}'", storeId.Replace("'", "''"))).ToString();
            string connString;
            switch (SysEnv.DataSourse)
            {
                case "MYSQL":
                    connString = new MySqlConnectionStringBuilder(SysEnv.ConnString) { Database = fileName }.ConnectionString;
                    break;
                case "SQLITE":
                    // For example, a ConnString of "data/main.db" with FileName "s1.db" gives
                    // "Data Source=" plus the full path of data joined with s1.db.
                    string main = SysEnv.ConnString.Contains("=") ? new System.Data.SQLite.SQLiteConnectionStringBuilder(SysEnv.ConnString).DataSource : SysEnv.ConnString;
                    connString = "Data Source=" + Path.Combine(Path.GetDirectoryName(Path.GetFullPath(main)), fileName);
                    break;
                default:
                    connString = new SqlConnectionStringBuilder(SysEnv.ConnString) { InitialCatalog = fileName }.ConnectionString;
                    break;
            }
            db = new DbAccess(SysEnv.DataSourse, connString);
        }

        public DataSet ExecuteQuery(string commtext, string tableName)
        {
            return ExecuteQuery(new string[] { commtext }, new string[] { tableName });
        }

        public DataSet ExecuteQuery(string[] commtexts, string[] tableNames)
        {
            try
            {
                return db.Query(commtexts, tableNames, null);
            }
            finally
            {
                // Closed after every call, so an idle instance holds no open connection; the next
                // call reopens one.
                db.Close();
            }
        }

        public int ExecCommand(string[] commtexts)
        {
            try
            {
                return db.Execute(commtexts);
            }
            finally
            {
                db.Close();
            }
        }
    }
}
