/*
 * Opens the data-source dialog at a temporary SQLite path and checks two things. Creating a SQLite
 * database over an existing file is refused and leaves the connection unchanged, while creating a
 * MySQL database builds its schema and saves it as the source in the exe config. The finally block
 * restores SysEnv and the config, and drops the database.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Lorririx.API.Common;
using Xunit;

namespace Tests
{
    /// <summary>The data-source dialog (002 DlgSetConn, which the management program opens as `LorririxAPI.exe DlgSetConn`) on MariaDB.</summary>
    public class DatabaseTests
    {
        public DatabaseTests() { ServerFixture.Start(); }

        [Fact]
        public void DataSourceDialogCreatesAMySqlDatabaseAndSavesItAsTheSource()
        {
            // The database is dropped first, so creation starts from nothing even after an
            // interrupted run.
            ServerFixture.Run(ServerFixture.Root, "drop database if exists netexam_dlg;\n");
            // The current source and connection string are saved so the finally block can restore
            // them.
            string source = SysEnv.DataSourse, main = SysEnv.ConnString;
            string db = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(db + ".db", "");   // 已有的默认数据库文件，由程序目录\Data\ 上溯到它
            try
            {
                // The relative path climbs out of the program directory to the temp file, and
                // slashes are swapped for the backslashes the dialog path uses.
                using (var dlg = Ui.Show(new DlgSetConn(@"..\..\..\..\..\..\..\.." + db.Replace('/', '\\'))))
                {
                    Assert.True(Ui.Find<RadioButton>(dlg, "rdbMySql").Checked);
                    Ui.Find<RadioButton>(dlg, "rdbSQLite").Checked = true;
                    Assert.Contains("已经存在", Ui.Run(() => Ui.Click(dlg, "btnCreateDb"))[0]);
                    // The refused creation must leave the connection string untouched.
                    Assert.Equal(main, SysEnv.ConnString);
                    Ui.Find<RadioButton>(dlg, "rdbMySql").Checked = true;
                    Ui.Find<TextBox>(dlg, "txtMysqlDb").Text = "netexam_dlg";
                    Assert.Equal(new[] { "创建成功！" }, Ui.Run(() => Ui.Click(dlg, "btnCreateMySql")));
                }
                // A successful MySQL creation yields 37 tables in the new schema.
                Assert.Equal(37L, Convert.ToInt64(DbMapper.ExecuteScalar("select count(*) from information_schema.tables where table_schema='netexam_dlg'")));
                var settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                Assert.Equal("MYSQL", settings["DataSourse"].Value);
                Assert.Contains("database=netexam_dlg", settings["ConnString"].Value.ToLower());
            }
            finally
            {
                SysEnv.DataSourse = source;
                SysEnv.ConnString = main;
                // The restored values are written back so that later tests use the original
                // source.
                ConfigHelper.setConnectionString();
                ServerFixture.Run(ServerFixture.Root, "drop database if exists netexam_dlg;\n");
            }
        }
    }
}
