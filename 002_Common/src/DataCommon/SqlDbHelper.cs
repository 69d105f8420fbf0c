/*
 * Runs SQL Server commands and queries over a single shared static connection that every public
 * method opens on demand through Open, using the connection string from SysEnv.ConnString. Update
 * helpers return affected-row counts or scalar values, query helpers return open data readers or
 * filled DataSets, and one batch helper wraps several statements in a transaction. ImportInto
 * copies the rows of a DataTable into the same-named table by deleting each row's primary-key
 * match and then inserting it with parameters. CreateSqlDataBase builds the MogoExam database,
 * creates its tables and seeds its lookup codes, running each step through ExecCommand on that
 * same connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

using System.Data;
using System.Data.Common;
namespace Lorririx.API.Common
{
    /// <summary>
    /// Static helper with no instance state; all callers in the process share its one connection,
    /// so a Close or a reader opened with CloseConnection by one caller affects every later call
    /// until Open runs again.
    /// </summary>
    public class SqlDbHelper
    {
        /// <summary>
        /// The single connection used by every method. It stays null until the first Open, goes
        /// back to null after Close, and may be left Closed (not null) by ExecuteQuery or by a
        /// reader created with CommandBehavior.CloseConnection.
        /// </summary>
        private static SqlConnection conn;

        #region public static helper method
        /// <summary>
        /// 创建数据库连接
        /// </summary>
        /// <returns></returns>
        public static bool Open()
        {
            // Any failure to build or open the connection is swallowed here and reported only as
            // false.
            try
            {
                // Lazy creation: the connection string is read only when no connection object
                // exists, so a changed SysEnv.ConnString takes effect only after Close (or
                // CreateSqlDataBase) has set conn back to null.
                if (conn == null)
                {
                    conn = new SqlConnection(SysEnv.ConnString);
                    conn.Open();
                }
                else if (conn.State == ConnectionState.Closed)
                {
                    // Only the Closed state is reopened; a connection that is already Open, or in
                    // any other state, is left as it is and the method still returns true.
                    conn.Open();
                }
                // True means the shared connection was created or reopened without an exception,
                // or was left in a state other than Closed.
                return true;
            }
            catch (Exception e)
            {              
                return false;
            }
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns></returns>
        public static void Close()
        {
            if (conn != null)
            {
                // Close is followed by Dispose and a reset to null so that the next Open builds a
                // fresh SqlConnection instead of reusing the disposed object.
                conn.Close();
                conn.Dispose();
                conn = null;
            }
        }

        #region 提供更新的方法
        /// <summary>
        /// 执行数据库命令
        /// </summary>
        /// <param name="commtext"></param>
        /// <returns></returns>
        public static int ExecCommand(string commtext)
        {
            // A failed Open yields 0, the same value as a statement that affected no rows, so
            // callers cannot tell the two apart from the result.
            if (!Open()) return 0;
            int res;
            using (SqlCommand comm = new SqlCommand(commtext, conn))
            {
                comm.CommandType = CommandType.Text;
                // The result is the row count reported by ExecuteNonQuery; errors raised by the
                // statement are not caught and reach the caller. The connection is left open for
                // later calls.
                res = comm.ExecuteNonQuery();
            }

            return res;
        }

        /// <summary>
        /// 数据库事务提交 批量执行命令
        /// </summary>
        /// <param name="commtexts"></param>
        /// <returns></returns>
        public static int ExecCommand(string[] commtexts)
        {
            // -1 marks both a failed Open and a failed batch, so on this overload a negative
            // result means nothing was committed.
            if (!Open()) return -1;
            int count;
            SqlTransaction tran = null;
            try
            {
                // Every command in the loop is enlisted in this one transaction, so the statements
                // commit together or are rolled back together.
                tran = conn.BeginTransaction();

                for (int i = 0; i < commtexts.Length; i++)
                {
                    SqlCommand commsql = new SqlCommand(commtexts[i], conn);
                    commsql.CommandType = CommandType.Text;
                    // Setting Transaction is required: a SqlCommand run on a connection with a
                    // pending local transaction must carry that transaction or ExecuteNonQuery
                    // throws.
                    commsql.Transaction = tran;
                    commsql.ExecuteNonQuery();
                    commsql.Dispose();
                }

                // Commit runs only after every statement has succeeded; the first exception jumps
                // to the catch and skips the remaining statements.
                tran.Commit();
                // The returned count is the number of statements run, not the rows affected. For
                // three statements that all succeed the result is 3; an empty array commits an
                // empty transaction and returns 0.
                count = commtexts.Length;
            }
            catch (Exception e)
            {              
                count = -1;
                // tran is still null if BeginTransaction itself threw, so the null check keeps the
                // rollback from being attempted on a transaction that was never started.
                if (tran != null) tran.Rollback();

            }
            return count;
        }

        /// <summary>
        /// 带参数的SQL命令执行，参数支持二进制内容
        /// </summary>
        /// <param name="commtext"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static int ExecCommand(string commtext, SqlParameter[] prams)
        {
            // The result of Open is ignored here, so if the connection cannot be opened the
            // failure surfaces as an exception from ExecuteNonQuery rather than as a return value.
            Open();
            int res;         
            using (SqlCommand comm = new SqlCommand(commtext, conn))
            {
                comm.CommandType = CommandType.Text; ;
                // A null parameter array is accepted and runs the text with no parameters. Each
                // SqlParameter can belong to only one command's collection at a time, so the same
                // instances cannot be passed to two commands that both still hold them.
                if (prams != null) foreach (SqlParameter prm in prams) comm.Parameters.Add(prm);
                res = comm.ExecuteNonQuery();
            }
            
            return res;
        }

        /// <summary>
        /// 执行一个标量SQL命令
        /// </summary>
        /// <param name="CommText"></param>
        /// <returns></returns>
        public static int ExecScalar(string CommText)
        {
            Open();
            SqlCommand comm = new SqlCommand(CommText, conn);
            comm.CommandType = CommandType.Text;
            object result = comm.ExecuteScalar();
            // Converts the first column of the first row to int. A null result, or DBNull (whose
            // ToString is empty), gives 0; " 42 " trims to 42; text that is not an integer makes
            // int.Parse throw a FormatException.
            return (result != null && result.ToString() != "") ? int.Parse(result.ToString().Trim()) : 0;
        }

        /// <summary>
        /// 执行一个带参数的标量SQL命令
        /// </summary>
        /// <param name="CommText"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static int ExecScalar(string CommText, SqlParameter[] prams)
        {
            Open();
            SqlCommand comm = new SqlCommand(CommText, conn);
            comm.CommandType = CommandType.Text;
            // Unlike the non-query overload, a null prams array is not accepted here: reading
            // prams.Length throws before the command runs.
            if (prams.Length > 0) foreach (SqlParameter prm in prams) comm.Parameters.Add(prm);
            object result = comm.ExecuteScalar();
            // Same conversion as the unparameterised ExecScalar: null or DBNull gives 0, otherwise
            // the trimmed text must parse as an int.
            return (result != null && result.ToString() != "") ? int.Parse(result.ToString().Trim()) : 0;
        }

        /// <summary>
        /// 执行一个标量SQL命令(object)
        /// </summary>
        /// <param name="CommText"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string CommText)
        {
            Open();
            SqlCommand comm = new SqlCommand(CommText, conn);
            comm.CommandType = CommandType.Text;
            // Returns the raw first-column value, so the caller receives null when no row comes
            // back and DBNull.Value when the value is SQL NULL, with no conversion.
            return comm.ExecuteScalar();
        }

        /// <summary>
        /// 执行一个带参数的标量SQL命令(object)
        /// </summary>
        /// <param name="CommText"></param>
        /// <param name="prams"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string CommText, SqlParameter[] prams)
        {
            Open();
            SqlCommand comm = new SqlCommand(CommText, conn);
            comm.CommandType = CommandType.Text;
            // Parameters are attached only when the array has elements; a null array throws on
            // Length in the same way as the parameterised ExecScalar.
            if (prams.Length > 0) foreach (SqlParameter prm in prams) comm.Parameters.Add(prm);
            return comm.ExecuteScalar();
        }

        #endregion

        #region 提供查询的方法

        /// <summary>
        /// 执行一个数据库结果集查询命令
        /// </summary>
        /// <param name="commtext"></param>
        /// <returns></returns>
        public static IDataReader ExecReader(string commtext)
        {
            // Open is called without checking its result; a failure shows up as an exception from
            // ExecuteReader.
            Open();
            SqlDataReader res;
            SqlCommand comm = new SqlCommand(commtext, conn);
            comm.CommandType = CommandType.Text;
            // CloseConnection ties the shared connection's lifetime to this reader: when the
            // caller closes the reader the connection is closed too, and the next helper call
            // reopens it through Open because its state is then Closed.
            res = comm.ExecuteReader(CommandBehavior.CloseConnection);
            comm.Dispose();
            // The reader is returned still open and holding the connection, so the caller has to
            // close it before other work on the shared connection can proceed.
            return res;
        }

        /// <summary>
        /// 执行一个数据库结果集查询命令(带参数)
        /// </summary>
        /// <param name="CommText"></param>
        /// <returns></returns>
        public static IDataReader ExecReader(string CommText, SqlParameter[] prams)
        {
            Open();
            SqlCommand comm = new SqlCommand(CommText, conn);
            comm.CommandType = CommandType.Text;
            // A null prams array throws on Length; an empty array runs the text with no
            // parameters.
            if (prams.Length > 0) foreach (SqlParameter prm in prams) comm.Parameters.Add(prm);
            // No CloseConnection behaviour here, so closing this reader leaves the shared
            // connection open; the caller still has to close the reader before the connection can
            // run another command.
            return comm.ExecuteReader();
        }

        /// <summary>
        /// 执行一个数据查询命令
        /// </summary>
        /// <param name="CmdText"></param>
        /// <returns></returns>
        public static DataSet ExecuteQuery(string CmdText, String TableName)
        {
            Open();
            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(CmdText, conn);
            // The rows land in a DataTable named TableName inside a new DataSet, which the caller
            // reads by that name.
            da.Fill(ds, TableName);

            // Closes without disposing or nulling, so conn keeps its object in the Closed state
            // and the next Open reopens it with the same connection string.
            conn.Close();
            return ds;
        }

        /// <summary>
        /// 执行一组数据查询命令
        /// </summary>
        /// <param name="sqlCmds"></param>
        /// <returns></returns>
        public static DataSet ExecuteQuery(string[] sqlCmds, string[] TableNames)
        {
            Open();
            DataSet ds = new DataSet();
            // TableNames is indexed in step with sqlCmds, so it must have at least as many entries
            // or an IndexOutOfRangeException is thrown; all results go into the one returned
            // DataSet. The connection is left open afterwards.
            for (int i = 0; i < sqlCmds.Length; i++)
            {
                SqlDataAdapter da = new SqlDataAdapter(sqlCmds[i], conn);
                da.Fill(ds, TableNames[i]);
            }
            return ds;
        }
        #endregion

        #region 将DataTable中的数据导入数据库
        /// <summary>
        /// 将DataTable中的数据重新导入到数据库，ID字段将丢弃重新自动编号
        /// </summary>
        /// <param name="tbl"></param>
        /// <returns></returns>
        public static int ImportInto(DataTable tbl)
        {
            // count starts at zero and, for each row, gains the insert's affected-row count or
            // loses one if the row's delete or insert throws. For three rows where the second
            // fails the result is 1 + (-1) + 1 = 1.
            int count = 0;  //执行数量
            // cols is the number of columns left after ID and PHOTO are dropped, and sizes both
            // parameter arrays below.
            int cols = 0;  //列数量
            //动态生成命令
            StringBuilder sb = new StringBuilder();
            // sb collects the bracketed column list, sbs the matching parameter names, and sbw the
            // primary-key condition for the delete.
            StringBuilder sbw = new StringBuilder();
            StringBuilder sbs = new StringBuilder();

            // Dropping ID lets the target table assign new identity values on insert; the column
            // is removed from the caller's DataTable itself, not from a copy.
            if (tbl.Columns.Contains("ID"))
            {
                tbl.Columns.Remove("ID");
                // AcceptChanges commits the table's pending row changes, marking each row
                // Unchanged after the schema change.
                tbl.AcceptChanges();
            }
            // PHOTO is also dropped, so image data in that column is never imported.
            if (tbl.Columns.Contains("PHOTO"))
            {
                tbl.Columns.Remove("PHOTO");
                tbl.AcceptChanges();
            }

            foreach (DataColumn c in tbl.Columns)
            {
                // Column names are upper-cased for the SQL text and parameter names, while values
                // are later read with the original ColumnName, so the DataTable's own casing does
                // not matter to the lookup.
                sb.Append("[" + c.ColumnName.ToUpper() + "]");
                sb.Append(",");

                sbs.Append("@_" + c.ColumnName.ToUpper());
                sbs.Append(",");
                cols++;
            }

            // Only DataTable.PrimaryKey columns form the delete condition; a table with no primary
            // key set gets no delete, and every row is simply inserted.
            foreach (DataColumn c in tbl.PrimaryKey)
            {
                sbw.Append("[" + c.ColumnName.ToUpper() + "]");
                sbw.Append("=");
                sbw.Append("@_" + c.ColumnName.ToUpper());
                sbw.Append(" and ");
            }


            string cmdw = "";
            // " and " is five characters, so a length over 5 means at least one key column was
            // appended, and Substring strips the trailing " and ". For key A this gives "delete
            // from T where [A]=@_A".
            if (sbw.Length > 5) cmdw = string.Format("delete from {0} where {1}", tbl.TableName, sbw.ToString().Substring(0, sbw.ToString().Length - 5));

            string cmd = "insert into [{0}]({1}) values({2})";
            // For table T with columns A, B, C this produces "insert into [T]([A],[B],[C])
            // values(@_A,@_B,@_C)"; TrimEnd removes the trailing comma left by the build loops.
            string commtext = string.Format(cmd, tbl.TableName, sb.ToString().TrimEnd(','), sbs.ToString().TrimEnd(','));

            SqlParameter[] p = new SqlParameter[cols];
            // A second array with its own SqlParameter objects is needed because a parameter that
            // already belongs to one command's collection cannot be added to another command's
            // collection.
            SqlParameter[] pw = new SqlParameter[cols];

            // Each row is handled on its own, without a transaction, so rows already written stay
            // in the database when a later row fails.
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                int j = 0;
                foreach (DataColumn c in tbl.Columns)
                {
                    // New parameter objects are created for every row, since the instances from
                    // the previous row are still held by the commands that used them.
                    p[j] = new SqlParameter("@_" + c.ColumnName.ToUpper(), tbl.Rows[i][c.ColumnName]);
                    // The delete receives a parameter for every column, not just the key columns,
                    // with the same names and values as the insert.
                    pw[j] = new SqlParameter("@_" + c.ColumnName.ToUpper(), tbl.Rows[i][c.ColumnName]);
                    j++;
                }
                try
                {
                    // Deleting the row with the same key first makes the insert replace an
                    // existing row instead of failing on a duplicate key.
                    if (cmdw != string.Empty) ExecCommand(cmdw, pw);
                    count += ExecCommand(commtext, p);
                }
                catch (Exception)
                {
                    // A failure in either the delete or the insert costs one from count, and the
                    // loop moves on to the next row.
                    count--;
                }
            }

            return count;
        }

        #endregion

        /// <summary>
        /// Doubles each single quote in a string, returns "" for null, and trims the text only when
        /// at least one quote is present.
        /// </summary>
        private static string StringCheck(string s)
        {
            int i = 0;
            if (s != null)
            {
                // The search starts at i, just past the last quote handled, so quotes that were
                // inserted are not found again.
                while (s.Trim().IndexOf("'", i) >= 0)
                {
                    // i becomes one past the inserted quote's position. Tracing "a'b": the quote
                    // is at 1, i becomes 3, a quote is inserted at 2 giving "a''b", and the next
                    // search from 3 finds nothing.
                    i = s.Trim().IndexOf("'", i) + 2;
                    // For "''" this runs twice: the quote at 0 gives "'''", then the quote found
                    // at 2 gives "''''", and the search from 4 ends the loop.
                    s = s.Trim().Insert(i - 1, "'");
                }
                return s;
            }

            return "";
        }

        /// <summary>
        /// CreateSqlDataBase
        /// </summary>
        public static void CreateSqlDataBase()
        {
            #region SQL初始化         
            // conn is set to null without being closed, so the first ExecCommand below makes Open
            // build a new connection from SysEnv.ConnString; CREATE DATABASE then runs in whatever
            // database that string selects.
            conn=null;
            string cmd = "CREATE DATABASE MogoExam;";
            // ExecCommand does not catch statement errors, so if the database cannot be created
            // (for example because it already exists) the exception leaves this method and no
            // tables are created.
            ExecCommand(cmd);

            // The batch begins with USE, which switches the shared connection's database to
            // MogoExam; that setting stays on the connection, so the seed inserts below also run
            // in MogoExam. All tables are created in one batch, so a failing CREATE TABLE stops
            // the rest.
            cmd = @"USE MogoExam;

                    CREATE TABLE [dbo].[Schl_Place](
	                    [RoomId] [int] NOT NULL,
	                    [RoomName] [nvarchar](60) NULL,
	                    [Rows] [int] NULL,
	                    [Cols] [int] NULL,
	                    [Capacity] [int] NULL,
	                    [OpenState] [nvarchar](1) NULL,
                     CONSTRAINT [PK_Schl_Place] PRIMARY KEY CLUSTERED 
                    (
	                    [RoomId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];

                    CREATE TABLE [dbo].[Stdnt_Group](
	                    [GroupId] [nvarchar](10) NOT NULL,
	                    [GroupName] [nvarchar](20) NULL,
	                    [SchoolId] [nvarchar](36) NULL,
                     CONSTRAINT [PK_Stdnt_Group] PRIMARY KEY CLUSTERED 
                    (
	                    [GroupId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Exam_Time](
	                    [ExamId] [nvarchar](36) NOT NULL,
	                    [ExamTimeId] [int] NOT NULL,
	                    [RoomId] [int] NULL,
	                    [StartTime] [datetime] NULL,
	                    [EndTime] [datetime] NULL,
                     CONSTRAINT [PK_Exam_Time] PRIMARY KEY CLUSTERED 
                    (
	                    [ExamId] ASC,
	                    [ExamTimeId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];

                    CREATE TABLE [Stdnt_BaseInfo] (
                    [StudentId] nvarchar(20)  NOT NULL PRIMARY KEY,
                    [SchoolId] nvarchar(36)  NULL,
                    [ExamneeId] nvarchar(20)  NULL,
                    [Name] nvarchar(30)  NULL,
                    [Sex] nvarchar(2)  NULL,
                    [GroupId] nvarchar(10)  NULL,
                    [Post] nvarchar(30),
                    [Role] nvarchar(30),
                    [Photo] IMAGE  NULL,
                    [OnlineState]  char(1),
                    Flag int);

                    CREATE TABLE [Stdnt_ExamInfo] (
                    [Id] INTEGER IDENTITY(1,1)  NOT NULL PRIMARY KEY,
                    [StudentId] nvarchar(20)  NOT NULL,
                    [ExamId] nvarchar(36)  NULL,
                    [RoomId] int  NULL,
                    [RoomName] nvarchar(30)  NULL,
                    [ExamTimeId] int  NULL,
                    [SeatNo] nvarchar(3)  NULL,
                    [IsJudge] nvarchar(1)  NULL,
                    [ExamType] nvarchar(1)  NULL,
                    [ComputeName] nvarchar(30)  NULL,
                    [LoginTime] nvarchar(20)  NULL,
                    [LeaveTime] nvarchar(20)  NULL,
                    [UsedTime] int  NULL,
                    [OnlineState] nvarchar(1)  NULL,
                    [RetryTimes] int NULL)

                    CREATE TABLE [dbo].[Schl_Msg](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [RQ] [nvarchar](20) NULL,
	                    [MSG] [nvarchar](max) NULL,
	                    [RD] [nvarchar](1) NULL,
                     CONSTRAINT [PK_Schl_Msg] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Store_KownPoint](
	                    [DM] [nvarchar](1) NOT NULL,
	                    [MC] [nvarchar](50) NULL,
                     CONSTRAINT [PK_Store_KownPoint] PRIMARY KEY CLUSTERED 
                    (
	                    [DM] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Store_OprateStep](
	                    [Id] [int] IDENTITY(1,1) NOT NULL,
	                    [QuesId] [int] NULL,
	                    [StepDescript] [nvarchar](max) NULL,
	                    [OprateCode] [int] NULL,
	                    [Param1] [nvarchar](50) NULL,
	                    [Param2] [nvarchar](50) NULL,
	                    [Param3] [nvarchar](50) NULL,
	                    [Param4] [nvarchar](50) NULL,
	                    [Param5] [nvarchar](50) NULL,
	                    [Param6] [nvarchar](50) NULL,
	                    [Param7] [nvarchar](50) NULL,
	                    [Param8] [nvarchar](50) NULL,
	                    [HasScore] [int] NULL,
                     CONSTRAINT [PK_Store_OprateStep] PRIMARY KEY CLUSTERED 
                    (
	                    [Id] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Store_List](
	                    [StoreId] [nvarchar](36) NOT NULL,
	                    [StoreName] [nvarchar](60) NOT NULL,
	                    [CreateDate] [datetime] NULL,
	                    [Passwords] [nvarchar](50) NULL,
	                    [FileName] [nvarchar](255) NULL,
	                    [Discript] [nvarchar](max) NULL,
                        [SubjectId]  Varchar(4),
                        [MasterId]  varchar(36),
                        [UserId]  varchar(36),
                        Flag int,
                     CONSTRAINT [PK_Store_List] PRIMARY KEY CLUSTERED 
                    (
	                    [StoreId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Store_Questions](
	                    [QuesId] [int] IDENTITY(1,1) NOT NULL,
	                    [QuesNum]  varchar(10),
                        [Descript] varchar(200)  NULL,
                        [Content]  varChar(500), 
                        [Option1] varchar(200)  NULL,
                        [Option2] varchar(200)  NULL,
                        [Option3] varchar(200)  NULL,
                        [Option4] varchar(200)  NULL,
			            [Option5] varchar(200)  NULL,
			            [Option6] varchar(200)  NULL,
                        [QuesType] varchar(1)  NULL,
                        [KnowRange] varchar(2)  NULL,
                        [EasyLevel] varchar(1)  NULL,
                        [imagePath] varchar(200)  NULL,
                        [QuesKey] varchar(200)  NULL, 
                        [Analytic]  varchar(500), 
                        [CreateDate]  varchar(10),
                        [AuditState]  int,
                        [CategoryId]  varchar(4), 
                        [Score]  int, 
                        [UID]  varchar(36), 
                        [HtmlContent]  varchar(800),
                     CONSTRAINT [PK_Store_Questions] PRIMARY KEY CLUSTERED 
                    (
	                    [QuesId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Store_QuestionType](
	                    [DM] [nvarchar](1) NOT NULL,
	                    [MC] [nvarchar](50) NULL,
                     CONSTRAINT [PK_Store_QuestionType] PRIMARY KEY CLUSTERED 
                    (
	                    [DM] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Sys_User](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [UserID] [nvarchar](36) NOT NULL,
	                    [UserName] [nvarchar](60) NULL,
	                    [Role] [nvarchar](1) NULL,
	                    [Pwd] [nvarchar](60) NULL,
                        GroupId varchar(20) NULL,
                    CONSTRAINT [PK_Sys_User] PRIMARY KEY CLUSTERED 
                    (
	                    [UserID] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Schl_BaseInfo](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [SchoolId] [nvarchar](36) NOT NULL,
	                    [SchoolName] [nvarchar](60) NULL,
	                    [Address] [nvarchar](180) NULL,
	                    [Telephone] [nvarchar](30) NULL,
	                    [Master] [nvarchar](30) NULL,
	                    [Executer] [nvarchar](30) NULL,
	                    [Message] [nvarchar](60) NULL,
	                    [Port] [nvarchar](50) NULL,
	                    [ZoneCode] [varchar](36) NULL,
                        [AuditFlag]  int, 
                        [SchoolNum]  varchar(20),
                        [Score] int,
                     CONSTRAINT [PK_Schl_BaseInfo] PRIMARY KEY CLUSTERED 
                    (
	                    [SchoolId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Rslt_Level](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [Level] [nvarchar](10) NOT NULL,
	                    [Score] [real] NULL,
                     CONSTRAINT [PK_Rslt_Level] PRIMARY KEY CLUSTERED 
                    (
	                    [Level] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Paper_Questions](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [PaperId] varchar(36) NOT NULL,
	                    [QuesType] [nvarchar](1) NULL,
	                    [OrderId] [int] NULL,
	                    [QuesId] [int] NULL,
	                    [Score] [int] NULL,
                     CONSTRAINT [PK_Paper_Questions] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Paper_List](
	                    [PaperId] varchar(36)  NOT NULL,
	                    [PaperName] [nvarchar](50) NULL,
	                    [ModeId] [nvarchar](36) NULL,
	                    [StoreId] [nvarchar](60) NULL,
	                    [KownRange] [nvarchar](max) NULL,
	                    [TotalScore] [int] NULL,
                        [FilePathe] varchar(255),
                     CONSTRAINT [PK_Paper_List] PRIMARY KEY CLUSTERED 
                    (
	                    [PaperId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Mode_Param](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [ModeId] [nvarchar](36) NOT NULL,
	                    [QuesType] [nvarchar](2) NOT NULL,
	                    [EasyLevel] [nvarchar](40) NULL,
	                    [KnowRange] [nvarchar](100) NULL,
	                    [Score] [decimal](5, 2) NULL,
	                    [Amount] [int] NULL,
                     CONSTRAINT [PK_Mode_Param] PRIMARY KEY CLUSTERED 
                    (
	                    [ModeId] ASC,
	                    [QuesType] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Code_Zone](
	                    [DM] [nvarchar](6) NOT NULL,
	                    [MC] [nvarchar](60) NULL,
	                    [SJDM] [nvarchar](6) NULL
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Code_OnlineState](
	                    [ID] [nvarchar](1) NOT NULL,
	                    [Name] [nvarchar](10) NULL
                    ) ON [PRIMARY];


                    CREATE TABLE [Code_Subject] (
                            [ID] VARCHAR(4)  PRIMARY KEY NOT NULL,
                            [Name] VARCHAR(30)  NOT NULL
                            )

                    CREATE TABLE [Code_PaperType] (
                            [ID] VARCHAR(1)  PRIMARY KEY NOT NULL,
                            [Name] VARCHAR(30)  NOT NULL
                            )

                    CREATE TABLE [dbo].[Code_ExamType](
	                    [ID] [varchar](1) NOT NULL,
	                    [Name] [varchar](10) NOT NULL,
                    PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY]


                    CREATE TABLE [dbo].[Exam_School](
	                    [ExamId] [nvarchar](36) NULL,
	                    [SchoolId] [nvarchar](36) NULL
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Rslt_List](
	                    [ID] [int] IDENTITY(1,1) NOT NULL,
	                    [SchoolId] [nchar](36) NULL,
	                    [StudentId] [nvarchar](20) NULL,
	                    [Name] [nvarchar](30) NULL,
	                    [ExamId] [nvarchar](36) NULL,
	                    [ExamName] [nvarchar](60) NULL,
	                    [JudgeDate] [varchar](20) NULL,
	                    [Single] [real] NULL,
	                    [Multi] [real] NULL,
	                    [Calking] [real] NULL,
	                    [Judge] [real] NULL,
	                    [Oprate] [real] NULL,
	                    [Apply] [real] NULL,
	                    [TotalScore] [real] NULL,
	                    [PercentScore] [real] NULL,
	                    [Level] [nvarchar](2) NULL,
                     CONSTRAINT [PK_Rslt_List] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];

                    CREATE TABLE [Rslt_Questions](
	                [ID] [int] IDENTITY(1,1) NOT NULL,
                    [ExamId] [varchar](36)  NULL,
	                [StudentId] [varchar](20) NOT NULL,
	                [QuesId] [int] NULL,
                    [Answer] [varchar](200) NULL,
	                [Score] [decimal] NULL,
                    [ErrTimes] [int] NULL,
                    [Analisys]  varchar(200));

                    CREATE TABLE [dbo].[Mode_List](
	                    [ModeId] [nvarchar](36) NOT NULL,
	                    [ModeName] [nvarchar](60) NULL,
	                    [StoreId] [nvarchar](36) NULL,
	                    [TotalScore] [int] NULL,
	                    [KnowRange] [nvarchar](200) NULL,
                        [SubjectId]  varchar(4), 
                        [PaperTypeId]  varchar(1),
	                    [Master] [varchar](36) NULL,
                        [UserId]  varchar(36),
                     CONSTRAINT [PK_Mode_List] PRIMARY KEY CLUSTERED 
                    (
	                    [ModeId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Exam_List](
	                    [ExamId] [nvarchar](36) NOT NULL,
	                    [ExamName] [nvarchar](60) NULL,
	                    [StartDate] [datetime] NULL,
	                    [EndDate] [datetime] NULL,
	                    [TimeSpan] [int] NULL,
	                    [PaperGiveType] [nvarchar](1) NULL,
	                    [ModeId] [nvarchar](36) NULL,
	                    [StoreId] [nvarchar](36) NULL,
	                    [TotalScore] [int] NULL,
                        [PassScore] int  NULL,
                        [TrainMode] varchar(1)  NULL,
	                    [State] [nvarchar](1) NULL,
	                    [Master] [varchar](36) NULL,
                        [Option] varchar(60)  NULL,
                        [Notice] varchar(500),
                        [RetryTimes] int,
                    CONSTRAINT [PK_Exam_List] PRIMARY KEY CLUSTERED 
                    (
	                    [ExamId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY];


                    CREATE TABLE [dbo].[Edu_BaseInfo](
	                    [ZoneCode] [nvarchar](6) NOT NULL,
	                    [EduId] [nvarchar](20)  NULL,
	                    [EduName] [nvarchar](60)  NULL,
	                    [Address] [nvarchar](60) NULL,
	                    [telePhone] [nvarchar](20)  NULL,
	                    [TouchMan] [nvarchar](30) NULL,
	                    [SERVER] [nvarchar](60) NULL,
	                    [LICENCE] [binary](64) NULL,
                    CONSTRAINT [PK_Edu_BaseInfo] PRIMARY KEY CLUSTERED 
                    (
	                    [ZoneCode] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY]

                    CREATE TABLE [dbo].[Sys_Param](
	                    [ID] [varchar](1) NOT NULL,
	                    [ParaName] [varchar](20) NOT NULL,
	                    [ParaValue] [varchar](30) NOT NULL,
                    PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY]

                    CREATE TABLE [dbo].[Sys_Role](
	                    [RoleId] [char](1) NOT NULL,
	                    [RoleName] [varchar](20) NOT NULL,
                        [Descript] [varchar](200) NULL,
                    PRIMARY KEY CLUSTERED 
                    (
	                    [RoleId] ASC
                    )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
                    ) ON [PRIMARY]";

            // Runs the table batch on the connection still open from the CREATE DATABASE step, as
            // Open only reopens a Closed connection.
            ExecCommand(cmd);

            // Seeds the lookup tables created above with fixed codes: exam types 0 to 2, user
            // roles 0 to 5 with their descriptions, online states, question types 1 to 6 and
            // knowledge points 0 to 6.
            cmd = @"insert into Code_ExamType(ID,NAME) values('0','正常');
                    insert into Code_ExamType(ID,NAME) values('1','续考');
                    insert into Code_ExamType(ID,NAME) values('2','重考');

                    insert into Sys_Role(RoleId,RoleName,Descript) values('1','超级用户','最高用户，拥有系统所有权限。');
                    insert into Sys_Role(RoleId,RoleName,Descript) values('2','考管员','拥有除系统管理之外所有模块权限，但只能看到自己建立的题库、试卷和考试。');
                    insert into Sys_Role(RoleId,RoleName,Descript) values('3','出题员','只能使用题库管理模块，且只能看到自己建立的题库');
                    insert into Sys_Role(RoleId,RoleName,Descript) values('4','阅卷员','只能使用成绩管理模块，可以对所有考试进行阅卷');
                    insert into Sys_Role(RoleId,RoleName,Descript) values('5','小组考官','拥有指定小组内的考务管理权限，包括考生管理、考试管理、试卷管理和成绩管理等。');
                    insert into Sys_Role(RoleId,RoleName,Descript) values('0','普通用户','目前只能查询成绩，可根据用户需要进行扩充');

                    insert into Code_OnlineState(ID,NAME) values('0','未开始');
                    insert into Code_OnlineState(ID,NAME) values('1','考试中');
                    insert into Code_OnlineState(ID,NAME) values('3','已关闭');
                    insert into Code_OnlineState(ID,NAME) values('4','异常中断');
                    insert into Code_OnlineState(ID,NAME) values('9','已完成');

                    insert into Store_QuestionType(DM,MC) values('1','单选题');
                    insert into Store_QuestionType(DM,MC) values('2','多选题');
                    insert into Store_QuestionType(DM,MC) values('3','判断题');
                    insert into Store_QuestionType(DM,MC) values('4','填空题');
                    insert into Store_QuestionType(DM,MC) values('5','操作题');
                    insert into Store_QuestionType(DM,MC) values('6','简答题');

                    insert into Store_KownPoint(DM,MC) values('0','基础知识');
                    insert into Store_KownPoint(DM,MC) values('1','Windows');
                    insert into Store_KownPoint(DM,MC) values('2','Word');
                    insert into Store_KownPoint(DM,MC) values('3','Excel');
                    insert into Store_KownPoint(DM,MC) values('4','PowerPoint');
                    insert into Store_KownPoint(DM,MC) values('5','Access');
                    insert into Store_KownPoint(DM,MC) values('6','Internet');";

            // The inserts run as one plain batch with no transaction, so rows inserted before a
            // failing statement are kept and the exception reaches the caller.
            ExecCommand(cmd);

            // Close disposes the connection and resets conn to null, so the next helper call opens
            // a new connection from SysEnv.ConnString instead of staying in MogoExam.
            Close();

            #endregion

        }
        #endregion
    }
}
