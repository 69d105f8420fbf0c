/*
 * Builds the shared test environment once per process. It drops and recreates three databases,
 * creates the store schema in both store databases and the main schema in the test database, and
 * loads the SQL data scripts. It then starts the exam server in this process and checks that the
 * client can reach it. Setup goes through the global SysEnv settings, so each step sets ConnString
 * just before the call that relies on it.
 */
using System.IO;
using Lorririx.API.Common;
using Lorririx.NetExam.Server;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh test database (schema + Data/TestData.sql, store 1 from Data/Store1.sql) on the MariaDB that .ci/run
    /// starts, and the exam server stand-in on a free local port in this process, with the client pointed at it.
    /// </summary>
    public static class ServerFixture
    {
        public const string Root = "Server=127.0.0.1;User Id=exam;Password=exam;CharSet=utf8";
        private static bool started;

        public static void Start()
        {
            // Set only after every step succeeds, so a failed setup is tried again by the next
            // test's constructor.
            if (started) return;
            foreach (string db in new[] { "netexam_test", "netexam_test_store1", "netexam_test_store2" })
                Run(Root, "drop database if exists " + db + ";\ncreate database " + db + " default character set utf8;\n");
            SysEnv.DataSourse = "MYSQL";
            foreach (string store in new[] { "netexam_test_store1", "netexam_test_store2" })
            {
                SysEnv.ConnString = Root + ";Database=" + store;
                Lorririx.API.Common.MySqlHelper.CreateDataBase("Store.MySql");
            }
            // After the loop ConnString names store2, so swapping the suffix points the store data
            // script at store1.
            Run(SysEnv.ConnString.Replace("store2", "store1"), File.ReadAllText(Data("Store1.sql")));
            SysEnv.ConnString = Root + ";Database=netexam_test";
            Lorririx.API.Common.MySqlHelper.CreateDataBase();
            Run(SysEnv.ConnString, File.ReadAllText(Data("TestData.sql")));
            SysEnv.ServerIP = "127.0.0.1";
            // Port 0 lets the server pick a free port, and the port it returns is the one the
            // client connects to.
            SysEnv.ServerPort = ExamServer.Start(0);
            Assert.True(SocketClient.TestConnect());
            started = true;
        }

        public static string Data(string name)
        {
            return Path.Combine(SysEnv.AppPath, "Data", name);
        }

        public static void Run(string connString, string script)
        {
            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();
                // CRLF is first turned into LF, then the script is split at a semicolon that ends
                // a line, so no statement may contain that sequence inside it; blank pieces are
                // skipped.
                foreach (string sql in script.Replace("\r\n", "\n").Split(new[] { ";\n" }, System.StringSplitOptions.RemoveEmptyEntries))
                    if (sql.Trim() != "")
                        new MySqlCommand(sql, conn).ExecuteNonQuery();
            }
        }
    }
}
