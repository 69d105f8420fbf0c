using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 配置：本机地址、数据源保存到程序的 .config
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// Lists this host's addresses that pass Func.IsValidIP, in the order DNS returns them.
        /// </summary>
        public static string[] getLocalAddressList()
        {
            List<string> lst = new List<string>();
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
                if (Func.IsValidIP(ip.ToString())) lst.Add(ip.ToString());
            // Falls back to loopback, so callers always get at least one entry.
            if (lst.Count == 0) lst.Add(IPAddress.Loopback.ToString());
            return lst.ToArray();
        }

        /// <summary>保存 SysEnv.DataSourse 与 SysEnv.ConnString</summary>
        public static void setConnectionString()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            KeyValueConfigurationCollection settings = config.AppSettings.Settings;
            // Remove first, because Add on a key that already exists appends to its value instead
            // of replacing it.
            settings.Remove("DataSourse");
            settings.Add("DataSourse", SysEnv.DataSourse);
            settings.Remove("ConnString");
            settings.Add("ConnString", SysEnv.ConnString);
            config.Save(ConfigurationSaveMode.Modified);
            // Without the refresh, later AppSettings reads in this process would still return the
            // cached old values.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>SQL Server 上的数据库列表（列 name），失败返回 null</summary>
        public static DataTable GetSqlDataBaseList(string server, string uid, string pwd)
        {
            try
            {
                // An empty uid selects Windows authentication. It always connects to master, so
                // the list works before the target database exists.
                string conn = string.Format(uid == "" ? "server={0};integrated security=SSPI;database=master" : "server={0};user id={1};password={2};database=master", server, uid, pwd);
                DataTable dt = new DataTable();
                using (SqlDataAdapter da = new SqlDataAdapter("select name from sys.databases order by name", conn))
                    da.Fill(dt);
                return dt;
            }
            catch
            {
                // Any failure, such as an unreachable server or a bad login, returns null instead
                // of throwing, so callers must check.
                return null;
            }
        }
    }
}
