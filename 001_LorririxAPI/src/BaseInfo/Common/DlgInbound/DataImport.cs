using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using ClosedXML.Excel;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 导入向导的数据源：Excel、Access、Foxpro、Sql Server、MySql（ODBC）、XML；读出的数据经服务器写入数据库
    /// </summary>
    public class DataImport
    {
        private const string JET = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties={1}";

        /// <summary>工作表名称（.xlsx 由 ClosedXML 读取，.xls 经 Jet OleDb）</summary>
        public List<string> GetExcelTables(string path)
        {
            // Only the .xls extension goes through Jet. HDR=Yes takes the first row as column
            // names, and IMEX=1 reads mixed-type columns as text.
            if (IsXls(path)) return GetOleDbTables(string.Format(JET, path, "'Excel 8.0;HDR=Yes;IMEX=1'"));
            List<string> lst = new List<string>();
            using (XLWorkbook wb = OpenBook(path))
                foreach (IXLWorksheet ws in wb.Worksheets) lst.Add(ws.Name);
            return lst;
        }

        /// <summary>读取工作表：首行为列名，其余各行为数据（文本，空单元格为 DBNull）</summary>
        public DataTable ImportFromExcel(string path, string sheet)
        {
            if (IsXls(path)) return FillOleDb(string.Format(JET, path, "'Excel 8.0;HDR=Yes;IMEX=1'"), sheet, sheet);
            DataTable tbl = new DataTable(sheet);
            using (XLWorkbook wb = OpenBook(path))
            {
                IXLRange range = wb.Worksheet(sheet).RangeUsed();
                if (range == null) return tbl;
                foreach (IXLCell cell in range.FirstRow().Cells())
                {
                    string name = cell.GetString().Trim();
                    // A blank or repeated header gets a positional name. The count is taken before
                    // the add, so an empty third header becomes "列3".
                    tbl.Columns.Add(name == "" || tbl.Columns.Contains(name) ? "列" + (tbl.Columns.Count + 1) : name);
                }
                foreach (IXLRangeRow row in range.RowsUsed())
                {
                    // RowsUsed includes the header row, so it is skipped by its row number.
                    if (row.RowNumber() == range.FirstRow().RowNumber()) continue;
                    DataRow dr = tbl.NewRow();
                    for (int i = 0; i < tbl.Columns.Count; i++)
                        if (row.Cell(i + 1).GetString() != "") dr[i] = row.Cell(i + 1).GetString();
                    tbl.Rows.Add(dr);
                }
            }
            return tbl;
        }

        public List<string> GetAccessTables(string path)
        {
            return GetOleDbTables(string.Format(JET, path, "''"));
        }

        public DataTable ImportFromAccess(string path, string table)
        {
            return FillOleDb(string.Format(JET, path, "''"), table, table);
        }

        /// <summary>Foxpro 表：文件所在目录为数据库，文件名为表名</summary>
        public DataTable ImportFromFoxpro(string path, string table)
        {
            string name = Path.GetFileNameWithoutExtension(table);
            // Jet's dBASE driver treats the directory as the database. Only the bare file name
            // names the table, even when a full path is passed in.
            return FillOleDb(string.Format(JET, Path.GetDirectoryName(path), "dBASE IV"), name, name);
        }

        public List<string> GetXMLTables(string path)
        {
            List<string> lst = new List<string>();
            foreach (DataTable tbl in ReadXml(path).Tables) lst.Add(tbl.TableName);
            return lst;
        }

        public DataTable ImportFromXml(string path, string table)
        {
            // The indexer gives null when the file has no table of that name. The file is read
            // again on every call.
            return ReadXml(path).Tables[table];
        }

        /// <summary>Sql Server 上的数据库（列 name），无法连接时为 null</summary>
        public DataTable GetSqlDataBases(string server, string uid, string pwd)
        {
            return ConfigHelper.GetSqlDataBaseList(server, uid, pwd);
        }

        /// <summary>Sql Server 数据库中的用户表（列 name），无法连接时为 null</summary>
        public DataTable GetSqlTables(string server, string uid, string pwd, string db)
        {
            try
            {
                // An empty user id selects Windows authentication, and the password is not used
                // then.
                string conn = string.Format(uid == "" ? "server={0};integrated security=SSPI;initial catalog={3}" : "server={0};user id={1};pwd={2};initial catalog={3}", server, uid, pwd, db);
                return Fill(new SqlDataAdapter("select name from sysobjects where xtype='U' order by name", conn), "tables");
            }
            catch
            {
                // Any failure, in the connection or in the query, becomes null, which callers show
                // as a connection failure.
                return null;
            }
        }

        public DataTable ImportFromSqlServer(string connString, string table)
        {
            return Fill(new SqlDataAdapter("select * from [" + table + "]", connString), table);
        }

        /// <summary>MySql 表，经 ODBC（MySQL ODBC 驱动）读取</summary>
        public DataTable ImportFromMySql(string connString, string table)
        {
            return Fill(new OdbcDataAdapter("select * from `" + table + "`", connString), table);
        }

        /// <summary>把数据表中的行导入服务器数据库中同名的表；失败时抛出异常</summary>
        public int ExecuteImport(DataTable tbl)
        {
            int n = RequestHandler.ImportInto(tbl);
            // A partial import counts as failure. Example: 100 rows with 97 written reports both
            // numbers.
            if (n < tbl.Rows.Count) throw new Exception(string.Format("共 {0} 条记录，成功导入 {1} 条。", tbl.Rows.Count, n));
            return n;
        }

        private static bool IsXls(string path)
        {
            return path.EndsWith(".xls", StringComparison.OrdinalIgnoreCase);
        }

        private static XLWorkbook OpenBook(string path)
        {
            // FileShare.ReadWrite lets a workbook still open in Excel be read. The stream closes
            // when the constructor returns, so the workbook is read during construction.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new XLWorkbook(fs);
        }

        private static DataSet ReadXml(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            return ds;
        }

        /// <summary>OleDb（Jet）只在 Windows 上有；Mono 的 OleDb 类一经创建，回收时即抛出异常使程序退出，故先行拒绝</summary>
        private static void NeedOleDb()
        {
            // The check comes before any OleDb object is created, since creating one is what leads
            // to the crash.
            if (Type.GetType("Mono.Runtime") != null) throw new NotSupportedException("本机没有 OleDb（Jet）数据访问组件，无法读取此类数据源。");
        }

        private static DataTable FillOleDb(string connString, string table, string name)
        {
            NeedOleDb();
            return Fill(new OleDbDataAdapter("select * from [" + table + "]", connString), name);
        }

        private static List<string> GetOleDbTables(string connString)
        {
            NeedOleDb();
            List<string> lst = new List<string>();
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                conn.Open();
                // The restrictions are catalog, schema, table name and type. "TABLE" leaves out
                // views and system tables.
                foreach (DataRow row in conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" }).Rows)
                    lst.Add(row["TABLE_NAME"].ToString());
            }
            return lst;
        }

        private static DataTable Fill(DbDataAdapter da, string name)
        {
            // Fill opens and closes a closed connection itself, and the adapter is disposed
            // afterwards.
            using (da)
            {
                DataTable tbl = new DataTable(name);
                da.Fill(tbl);
                return tbl;
            }
        }
    }
}
