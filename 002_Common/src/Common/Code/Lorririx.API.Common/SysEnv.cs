/*
 * Holds process-wide settings: the program path and database settings read from appSettings when
 * the class is first used, licence data loaded by the static constructor, and user fields that
 * start empty. The connection helpers split ConnString into its parts and build OleDb strings for
 * either SQL Server or a Jet database file.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 系统环境：服务器地址、数据源取自程序的 .config（appSettings），授权信息取自程序目录下的授权文件
    /// </summary>
    public static class SysEnv
    {
        public const string LICENCE_FILE = "Licence.lic";

        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public static string ServerIP = ConfigurationManager.AppSettings["ServerIP"];
        public static int ServerPort = Func.ConvertToInt32(ConfigurationManager.AppSettings["ServerPort"]);
        public static string DataSourse = ConfigurationManager.AppSettings["DataSourse"] ?? "";
        public static string ConnString = ConfigurationManager.AppSettings["ConnString"] ?? "";

        public static string UserId = "";
        public static string UserRole = "";
        public static string UserGroup = "";
        public static bool ErrLogFlag = false;

        public static bool IsReg;
        public static int Capacity;
        public static string ProdID;
        public static string ProdName;
        public static string LOGO;

        static SysEnv()
        {
            // Field initializers run before this body, so AppPath is already set.
            RegInfo reg = SoftDog.CheckLicence(Path.Combine(AppPath, LICENCE_FILE));
            IsReg = reg.IsReg;
            // An unregistered licence gives capacity 0, whatever Person holds.
            Capacity = IsReg ? Func.ConvertToInt32(reg.Person) : 0;
            ProdID = reg.ProdID;
            ProdName = reg.Customer;
            LOGO = reg.LOGO;
        }

        /// <summary>连接参数：[0]服务器 [1]数据库 [2]用户 [3]密码</summary>
        public static string[] getConnectionParam()
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = ConnString;
            // Keys are matched case-insensitively and the first alias found wins; e.g.
            // "Server=db1;Initial Catalog=exam;User Id=u" yields db1, exam, u and an empty
            // password.
            return new string[] { Get(b, "server", "data source"), Get(b, "database", "initial catalog"), Get(b, "user id", "uid"), Get(b, "password", "pwd") };
        }

        private static string Get(DbConnectionStringBuilder b, params string[] keys)
        {
            object v;
            foreach (string k in keys)
                if (b.TryGetValue(k, out v)) return v.ToString();
            return "";
        }

        /// <summary>按数据库名生成 OleDb 连接字符串</summary>
        public static string GenConnecString(string dbName)
        {
            // The comparison is exact and case-sensitive; any other value selects Jet.
            if (DataSourse == "SQLSERVER")
            {
                string[] cp = getConnectionParam();
                // The database name comes from dbName, not from ConnString.
                return string.Format("Provider=SQLOLEDB;Data Source={0};Initial Catalog={1};User ID={2};Password={3}", cp[0], dbName, cp[2], cp[3]);
            }
            // E.g. dbName "exam.mdb" becomes a file of that name in the program directory.
            return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", Path.Combine(AppPath, dbName));
        }
    }
}
