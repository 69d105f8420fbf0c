/*
 * Runs SQL text through static helpers that share one lazily opened OLE DB connection. The helpers
 * cover non-query commands (single, batched in a transaction, or parameterized), scalar queries
 * (raw or parsed to int), readers, DataSet fills, row-by-row inserts from a DataTable, and a
 * routine that creates a schema and seeds lookup rows. Each helper that touches the database calls
 * Open first, directly or through ExecCommand. Open builds the connection from SysEnv.ConnString
 * on first use and reopens it whenever it is found closed. Close disposes and clears it, so the
 * next helper call builds a new one. Because the connection is one static field, all callers share
 * its state, including an open reader and the current database context.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace Lorririx.API.Common
{
	/// <summary>
	/// 数据库访问类
	/// </summary>
	public class OleDbHelper2
	{
		/// <summary>
		/// The single connection used by every method here. It outlives individual calls: Open
		/// creates or reopens it, some helpers close it without disposing, and only Close (or the
		/// reset at the start of CreateSqlDataBase) drops the object itself.
		/// </summary>
		private static OleDbConnection conn;
		
        /// <summary>
        /// 打开数据连接对象
        /// </summary>
        /// <returns>true-成功，false-失败</returns>
		public static bool Open()
		{
            // Any exception from construction or opening is swallowed and reported as false, so
            // callers that ignore the return value only find out when their command fails.
            try
            {
                // If the first Open throws, conn stays assigned but Closed, so the next call takes
                // the Closed branch below and retries opening the same object.
                if (conn==null)
                {
                    conn = new OleDbConnection(SysEnv.ConnString);
                    conn.Open();
                }
                else if (conn.State == ConnectionState.Closed)
                {
                    // Only the Closed state triggers a reopen; any other state (for example an
                    // already open connection) falls through and reports success unchanged.
                    conn.Open();
                }

                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
		}

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
		public static void Close()
		{
			// Safe to call repeatedly: after the first call conn is null and this block is
			// skipped.
			if(conn!=null)
			{
				conn.Close();                
				conn.Dispose();
				// Clearing the field makes the next Open construct a fresh connection instead of
				// reopening a disposed one.
				conn = null;
			}
		}

        /// <summary>
        /// 执行单条SQL语句，返回影响的行数
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        /// <returns></returns>
		public static int ExecCommand(string commtext)
		{
            // A failed Open yields 0, which callers cannot tell apart from a statement that
            // affected no rows.
            if (!Open())
                return 0;
			int recordCount=0;
			OleDbCommand cmd=new OleDbCommand(commtext,conn);
            // There is no catch here, so an execution error propagates to the caller after the
            // finally block disposes the command; the connection itself is left open.
            try
            {
                cmd.CommandType = CommandType.Text;
                // ExecuteNonQuery returns the affected row count for INSERT/UPDATE/DELETE;
                // statements such as DDL do not report a row count this way.
                recordCount = cmd.ExecuteNonQuery();
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }

			return recordCount;
		}

        /// <summary>
        /// 在事物中执行批量SQL语句，返回受影响的总记录数
        /// 若某条语句执行出错，则该方法返回-1
        /// </summary>
        /// <param name="commtexts">执行的SQL语句数组</param>
        /// <returns>返回正确执行的SQL开统数或-1</returns>
        public static int ExecCommand(string [] commtexts)
        {
            // Unlike the single-statement overload, a failed Open is reported as -1, the same
            // value used for a failed statement.
            if (!Open())
                return -1;

            OleDbTransaction tx = null;

            int result = 0;

            try
            {
                // All statements share this transaction, so either every one of them commits or,
                // on the first exception, all earlier ones are rolled back.
                tx = conn.BeginTransaction();
                // Statements run strictly in array order; a later statement may rely on rows or
                // tables produced by an earlier one in the same transaction.
                for (int i = 0; i < commtexts.Length; i++)
                {
                    OleDbCommand cmd = new OleDbCommand(commtexts[i], conn);
                    cmd.CommandType = CommandType.Text;
                    // Commands on a connection with a pending transaction must be enlisted in it
                    // explicitly, otherwise execution throws.
                    cmd.Transaction = tx;
                    cmd.ExecuteNonQuery();

                    cmd.Dispose();
                }

                tx.Commit();

                // The result counts statements, not rows: three statements that each update five
                // rows return 3. An empty array commits an empty transaction and returns 0.
                result = commtexts.Length;
                
            }
            catch (Exception ex)
            {
                // A null array also ends up here, with its exception caught after
                // BeginTransaction, so it is rolled back and reported as -1.
                result = -1;
                // tx is null only when BeginTransaction itself threw, in which case there is
                // nothing to roll back.
                if (tx != null) tx.Rollback();
            }
            
            return result;
        }

        /// <summary>
        /// 执行带参数的SQL语句
        /// </summary>
        /// <param name="commtext">SQL语句</param>
        /// <param name="prams">所有参数</param>
        /// <returns>影响的记录总数</returns>
        public static int ExecCommand(string commtext, OleDbParameter[] prams)
        {
            // The Open result is not checked; if the connection cannot be opened, ExecuteNonQuery
            // below throws instead of returning a count.
            Open();
            int result = 0;
            using (OleDbCommand cmd = new OleDbCommand(commtext, conn))
            {
                cmd.CommandType = CommandType.Text;

                // A null parameter array is accepted and simply means no parameters; the scalar
                // overloads below do not allow this.
                if (prams != null)
                {
                    // OLE DB binds parameters by position, so the array order must match the order
                    // of the ? placeholders in the SQL; parameter names are not used for matching.
                    foreach (OleDbParameter parm in prams)
                        cmd.Parameters.Add(parm);
                }

                // Errors propagate to the caller; ImportInto relies on this to count a failed row.
                result = cmd.ExecuteNonQuery();
            }

            return result;
        }

        /// <summary>
        /// 执行标量值查询，并将结果转换成integer类型。返回结果集中的第一行的第一列(object类型)
        /// </summary>
        /// <param name="CommText">SQL语句</param>
        /// <returns>返回结果集中的第一行的第一列</returns>
        public static int ExecScalar(string CommText)
        {
            // If Open fails, ExecuteScalar throws because the connection is not open.
            Open();

            OleDbCommand cmd = new OleDbCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;

            // ExecuteScalar returns null when the query yields no rows and DBNull.Value when the
            // first column is SQL NULL.
            object obj = cmd.ExecuteScalar();
          
            // Both null and DBNull (whose ToString is empty) map to 0. Otherwise the text is
            // trimmed and parsed, so " 42 " gives 42, while "3.5" or a value above int.MaxValue
            // throws.
            return (obj != null && obj.ToString()!="")? int.Parse(obj.ToString().Trim()) : 0;
        }

        /// <summary>
        /// 执行带参数的标量值查询，并将结果转换成integer类型。返回结果集中的第一行的第一列(object类型)
        /// </summary>
        /// <param name="CommText">SQL语句</param>
        /// <param name="prams">参数数组</param>
        /// <returns>返回结果集中的第一行的第一列</returns>
        public static int ExecScalar(string CommText, OleDbParameter [] prams)
        {
            Open();

            OleDbCommand cmd = new OleDbCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;
            // prams must not be null because its Length is read directly; pass an empty array when
            // there are no parameters.
            if (prams.Length > 0)
            {
                foreach (OleDbParameter parm in prams)
                    cmd.Parameters.Add(parm);
            }
            object obj = cmd.ExecuteScalar();

            // Uses the same conversion as the unparameterized overload: no row or NULL gives 0,
            // and non-integer text throws a FormatException.
            return (obj != null && obj.ToString() != "") ? int.Parse(obj.ToString().Trim()) : 0;
        }

        /// <summary>
        /// Returns the first column of the first row unconverted: null when there are no rows,
        /// DBNull.Value for a NULL value. The caller handles the type.
        /// </summary>
        public static object ExecuteScalar(string CommText)
        {
            Open();

            OleDbCommand cmd = new OleDbCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;

            return cmd.ExecuteScalar();
        }

        /// <summary>
        /// Parameterized form of ExecuteScalar; as with ExecScalar, prams must be non-null and must
        /// follow the positional order of the ? placeholders.
        /// </summary>
        public static object ExecuteScalar(string CommText, OleDbParameter[] prams)
        {
            Open();

            OleDbCommand cmd = new OleDbCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;
            // An empty array skips the loop and runs the text as is.
            if (prams.Length > 0)
            {
                foreach (OleDbParameter parm in prams)
                    cmd.Parameters.Add(parm);
            }
            return cmd.ExecuteScalar();
        }

        /// <summary>
		/// 执行查询语句
		/// </summary>
		/// <param name="commtext">sql语句</param>
		/// <param name="dr">OleDbDataReader对象引用</param>
		public static void ExecReader(string commtext, out OleDbDataReader dr)
		{
			// The caller receives the reader through the out parameter and is responsible for
			// closing it.
			Open();
			OleDbCommand cmd=new OleDbCommand(commtext,conn);
			cmd.CommandType =CommandType.Text;
			// With CloseConnection, closing the reader also closes the shared connection. The
			// object is not disposed, so the next helper call reopens it through Open's Closed
			// branch.
			dr= cmd.ExecuteReader(CommandBehavior.CloseConnection);
			// Disposing the command does not close the reader already returned from it.
			cmd.Dispose();//释放命令对象
		}
        
        /// <summary>
        /// 根据SQL查询语句，查询结果集
        /// </summary>
        /// <param name="CmdText">查询语句</param>
        /// <param name="TableName">返回临时表名称</param>
        /// <returns>结果数据集对象</returns>
		public static DataSet ExecuteQuery(string CmdText,string TableName)
		{
			// TableName names the DataTable created inside the returned DataSet; it does not have
			// to match a database table.
			Open();

			DataSet ds =new DataSet();
			OleDbDataAdapter adp =new OleDbDataAdapter(CmdText,conn);			
			// Fill loads every row into memory before returning, so the result stays usable after
			// the connection is closed below.
			adp.Fill(ds,TableName);
			// Closes without disposing, so the shared object stays in place and is reopened by the
			// next Open call.
			conn.Close();
			
			return ds;
		}
        
        /// <summary>
        /// 根据SQL查询语句，查询结果集
        /// </summary>
        /// <param name="sqlCmds">SQL查询语句数组</param>
        /// <param name="TableNames">返回临时表名称数组</param>
        /// <returns>结果数据集对象</returns>
		public static DataSet ExecuteQuery(string[] sqlCmds, string[] TableNames)
		{
			// Unlike the single-query overload, this version leaves the shared connection open
			// when it returns.
			Open();

			DataSet ds =new DataSet();

			// Each query is paired by index with TableNames[i], so TableNames must be at least as
			// long as sqlCmds. Two queries with the same table name are filled into the same
			// DataTable.
			for(int i=0; i<sqlCmds.Length; i++)
			{
				OleDbDataAdapter adp =new OleDbDataAdapter(sqlCmds[i],conn);			
				adp.Fill(ds,TableNames[i]);
			}

			return ds;
		}

        /// <summary>
        /// 批量插入数据到数据库]
        /// </summary>
        /// <param name="tbl">DataTable</param>
        /// <param name="tblName">记录所插入数据库的表名</param>
        /// <returns>插入的记录总数</returns>
        public static int ImportInto(DataTable tbl, string tblName)
        {
            // The sum of each row's ExecCommand result, minus one for every row whose insert
            // throws.
            int insertCount = 0;

            int columnCount = 0;

            StringBuilder sbcolumn = new System.Text.StringBuilder();
            StringBuilder sbpram = new System.Text.StringBuilder();

            //ID字段删掉
            if (tbl.Columns.Contains("ID"))
            {
                // These removals change the caller's DataTable itself, so the ID and PHOTO columns
                // are gone from it after the call returns.
                tbl.Columns.Remove("ID");
                // AcceptChanges commits every pending row change in the table as well, so the rows
                // lose their Added or Modified state.
                tbl.AcceptChanges();
            }

            //PHOTO字段删掉
            if (tbl.Columns.Contains("PHOTO"))
            {
                tbl.Columns.Remove("PHOTO");
                tbl.AcceptChanges();
            }

            // Column order here sets both the insert column list and the parameter order; the
            // parameter loop below walks the same collection in the same order, which keeps the
            // positional ? markers aligned.
            foreach (DataColumn dc in tbl.Columns)
            {
                // Names are upper-cased and bracketed, with any ] doubled so it stays inside the
                // brackets; for columns Name and Sex this builds [NAME],[SEX].
                sbcolumn.Append("[" + dc.ColumnName.ToUpper().Replace("]", "]]") + "]");
                sbcolumn.Append(",");

                //针对Access数据库
                sbpram.Append("?");
                // One positional ? per column, because OLE DB text commands take placeholders by
                // position rather than by name.
                sbpram.Append(",");
                
                columnCount++;
            }

            // For table Stdnt_BaseInfo with columns Name and Sex this yields: insert into
            // [Stdnt_BaseInfo]([NAME],[SEX]) values(?,?). A null tblName becomes empty brackets.
            string SQL = string.Format("insert into [{0}]({1}) values({2})", (tblName ?? "").Replace("]", "]]"), sbcolumn.ToString().TrimEnd(','), sbpram.ToString().TrimEnd(','));

            // The array is reused for every row, but each slot gets a new parameter object per
            // row; an OleDbParameter already held by one command's collection cannot be added to
            // another.
            System.Data.OleDb.OleDbParameter[] parms = new OleDbParameter[columnCount];
            for (int i = 0; i < tbl.Rows.Count; i++)
            {

                int j = 0;
                foreach (DataColumn dc in tbl.Columns)
                {
                    // The @_ names are only labels; the values are bound by their position in
                    // parms.
                    parms[j] = new OleDbParameter("@_" + dc.ColumnName.ToUpper(), tbl.Rows[i][dc.ColumnName]);
                    j++;
                }

                try
                {
                    // Each row is a separate, independently committed insert, so rows inserted
                    // before a failure stay in the database.
                    insertCount += ExecCommand(SQL, parms);
                }
                catch
                {
                    // A failed row subtracts one instead of being skipped. With three rows where
                    // the second throws, the total is 1 - 1 + 1 = 1.
                    insertCount--;
                }
            }

            return insertCount;
        }

        //实现Sql语句的单引号替换，处理数据间的特殊字符
        private static string StringCheck(string s)
        {
            // Index from which the next quote is searched, moved past each doubled pair so the
            // inserted quote is not found again.
            int LastPosition = 0;
            if(s!=null)
            {
                // Trace for "a'b": the quote is at index 1, so LastPosition becomes 3 and a quote
                // is inserted at 2, giving "a''b". The search from 3 then finds nothing.
                while (s.Trim().IndexOf("'", LastPosition) >= 0)
                {
                    LastPosition = s.Trim().IndexOf("'", LastPosition) + 2;
                    // s is replaced by its trimmed form on each pass, so a string containing a
                    // quote comes back trimmed, while one without quotes comes back untrimmed.
                    s = s.Trim().Insert(LastPosition - 1, "'");
                }   
                return s;
            }
            else
            {
               // A null input becomes an empty string rather than null.
               return "" ;
            }
        }


        //创建数据库以及各数数据表
        public static void CreateSqlDataBase()
        {
            // Dropping the reference forces the next Open to build a new connection from
            // SysEnv.ConnString instead of reusing the current one.
            conn = null;
            //创建数据库
            string SQL = "CREATE DATABASE MogoExam;";
            // Uses the single-statement ExecCommand, which returns 0 when Open fails but lets
            // execution errors, such as the database already existing, propagate out of this
            // method.
            ExecCommand(SQL);


            //各数据库表及视图的建立
            SQL = @"USE MogoExam;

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
                    [Photo] IMAGE  NULL
                    );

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
                    [RetryTimes] integer NULL)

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
	                    [Descript] [nvarchar](max) NULL,
	                    [Content] [nvarchar](max) NULL,
	                    [Option1] [nvarchar](200) NULL,
	                    [Option2] [nvarchar](200) NULL,
	                    [Option3] [nvarchar](200) NULL,
	                    [Option4] [nvarchar](200) NULL,
                        [Option5] varchar(200)  NULL,
                        [Option6] varchar(200)  NULL,
	                    [QuesType] [nvarchar](1) NULL,
	                    [KnowRange] [nvarchar](2) NULL,
	                    [EasyLevel] [nvarchar](1) NULL,
	                    [ImagePath] [nvarchar](200) NULL,
	                    [QuesKey] [nvarchar](200) NULL,
                        [Analytic] [nvarchar](200) NULL,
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
	                    [PaperId] varchar(36) NOT NULL,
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
	                [Score] [numeric](18, 2) NULL,
                    [ErrTimes] [int] NULL);

                    CREATE TABLE [dbo].[Mode_List](
	                    [ModeId] [nvarchar](36) NOT NULL,
	                    [ModeName] [nvarchar](60) NULL,
	                    [StoreId] [nvarchar](10) NULL,
	                    [TotalScore] [int] NULL,
	                    [KnowRange] [nvarchar](200) NULL,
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
	                    [StoreId] [nvarchar](60) NULL,
	                    [TotalScore] [int] NULL,
                        [PassScore] int  NULL,
                        [TrainMode] varchar(1)  NULL,
	                    [State] [nvarchar](1) NULL,
	                    [Master] [varchar](36) NULL,
                        [Option] int  NULL,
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

           // All table definitions go to the server as one command text. ExecCommand leaves the
           // shared connection open afterwards, so the database context chosen by USE is still
           // current for the seed batch.
           ExecCommand(SQL);

           // Seeds the lookup tables: 3 exam types, 6 roles, 5 online states, 6 question types and
           // 7 knowledge points, inserted without a transaction.
           SQL = @"insert into Code_ExamType(ID,NAME) values('0','正常');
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
           // This runs in the same session as the table batch, so the unqualified table names
           // resolve in the new database.
           ExecCommand(SQL);

           // Closes and disposes the shared connection, so later helper calls build a new
           // connection from SysEnv.ConnString and its default database.
           Close();
        }
	}
}
