/*
 * Creates the system tables by running an SQL script embedded in the assembly as the resource
 * Schema.<schema>.sql. MySqlHelper runs it against the existing database named in
 * SysEnv.ConnString. SQLiteHelper treats SysEnv.ConnString as a file path, creates the folder and
 * an empty file, and then runs the script. SchemaScript splits the text into statements and runs
 * them in order on one connection.
 */
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using MySql.Data.MySqlClient;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 在 SysEnv.ConnString 指定的 MySQL 数据库中建立系统的表（Schema/MySql.sql；题库库用 "Store.MySql"）
    /// </summary>
    public static class MySqlHelper
    {
        public static void CreateDataBase(string schema = "MySql")
        {
            using (MySqlConnection conn = new MySqlConnection(SysEnv.ConnString))
                SchemaScript.Run(conn, schema);
        }
    }

    /// <summary>
    /// 建立 SysEnv.ConnString 指定的 SQLite 数据库文件及系统的表（Schema/SQLite.sql；题库库用 "Store.SQLite"）
    /// </summary>
    public static class SQLiteHelper
    {
        public static void CreateDataBase(string schema = "SQLite")
        {
            // Unlike DbAccess, this needs a bare file path, not a "Data Source=..." string.
            string file = SysEnv.ConnString;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            // CreateFile writes a new empty file and replaces any file already at that path.
            SQLiteConnection.CreateFile(file);
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file))
                SchemaScript.Run(conn, schema);
        }
    }

    internal static class SchemaScript
    {
        public static void Run(DbConnection conn, string schema)
        {
            string script;
            // A missing resource gives a null stream, and the StreamReader constructor then
            // throws.
            using (Stream s = typeof(SchemaScript).Assembly.GetManifestResourceStream("Schema." + schema + ".sql"))
                script = new StreamReader(s).ReadToEnd().Replace("\r\n", "\n");
            conn.Open();
            // A statement ends only where ';' is directly followed by a newline, so a ';' inside a
            // line does not split it. If the script does not end in a newline, its last statement
            // keeps its ';'.
            foreach (string sql in script.Split(new string[] { ";\n" }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (sql.Trim() == "") continue;
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
