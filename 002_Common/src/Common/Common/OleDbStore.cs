/*
 * Runs SQL against an OleDb database chosen by name, and builds exam-question tasks on top of
 * that: picking random questions or papers, copying rows into a table, and importing questions
 * from two sheet tables. The connection string is built once in the constructor. The data methods
 * reach Open first, which creates or reopens one shared connection. Only the single-statement
 * ExecCommand (through Close) and the single-table ExecuteQuery close it again. ImportQuestions
 * inserts question rows first and step rows second, linking the steps of type-5 questions to the
 * largest QuesId read after each insert.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Lorririx.API.Common
{
    /// <查看 summary="数据内容取得存储">
    /// 使用说明：1)连接字符串由 SysEnv.GenConnecString(数据库名) 生成
    /// 2)实例化数据操作对象，以备使用：
    /// OleDbStore2 dStore=new OleDbStore2(dbName);
    ///	3)调用其方法实现存取操作：
    ///		**/
    public class OleDbStore2
    {
        #region "成员变量"

        /// <summary>
        /// Shared by every call on this instance. It is null until the first Open, and Close sets
        /// it back to null so the next Open builds a new connection.
        /// </summary>
        private OleDbConnection conn;
        private string strConn = "";

        public OleDbStore2(string dbName)
        {
            // Computed once; every connection this instance creates later uses this string.
            strConn = SysEnv.GenConnecString(dbName);
        }

        #endregion "成员变量"

        #region "工具方法"

        //打开数据库
        private bool Open()
        {
            // Any exception becomes a false result. Only the string and string[] ExecCommand
            // overloads check it; the other callers go on to execute against whatever state the
            // connection is in.
            try
            {
                // The first call creates and opens the connection. Later calls reopen it only when
                // its state is Closed, and leave any other state as it is.
                if (conn == null)
                {
                    conn = new OleDbConnection(strConn);
                    conn.Open();
                }
                else
                    if (conn.State == ConnectionState.Closed)
                    conn.Open();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// 关闭数据库
        public void Close()
        {
            if (conn != null)
            {
                // Close, Dispose and null in that order, so Open later sees null and creates a
                // fresh connection.
                conn.Close();
                conn.Dispose();
                conn = null;
            }
        }

        #endregion "工具方法"

        #region "数据修改"

        /// <查看 summary="数据修改">
        /// 功能：执行sql语句，返回受影响的行数，执行后关闭连接
        /// 参数：sql语句
        ///		**/
        public int ExecCommand(string commtext)
        {
            // A failed open is reported as 0, the same value as a statement that matched no rows.
            if (!Open())
                return 0;
            using (OleDbCommand command = new OleDbCommand(commtext, conn))
            {
                command.CommandType = CommandType.Text;
                int Result = command.ExecuteNonQuery();
                // Close disposes and nulls the shared connection, so the next call on this
                // instance opens a new one.
                Close();
                return Result;
            }
        }

        /// <查看 summary="数据修改">
        /// 功能：在一个事务中执行多条sql语句，成功返回语句条数，失败回滚并返回-1
        /// 参数：sql语句数组
        ///		**/
        public int ExecCommand(string[] commtexts)
        {
            // Returns -1, the same value the catch block uses, so callers cannot tell an open
            // failure from a rollback.
            if (!Open())
                return -1;

            int result;
            OleDbTransaction trans = null;
            try
            {
                // OleDb requires every command on a connection with a pending local transaction to
                // have that transaction set, hence the assignment below.
                trans = conn.BeginTransaction();
                for (int i = 0; i < commtexts.Length; i++)
                {
                    OleDbCommand command = new OleDbCommand(commtexts[i], conn);
                    command.CommandType = CommandType.Text;
                    command.Transaction = trans;
                    command.ExecuteNonQuery();
                    command.Dispose();
                }

                trans.Commit();
                // The result is the number of statements, not rows affected. For example, three
                // statements give 3 even if none matched a row, and an empty array commits and
                // gives 0.
                result = commtexts.Length;
            }
            catch (Exception)
            {
                result = -1;
                // trans is still null when BeginTransaction itself threw, so there is nothing to
                // roll back.
                if (trans != null) trans.Rollback();
            }
            // This overload leaves the connection open after it returns.
            return result;
        }

        /// <查看 summary="数据修改">
        /// 功能：执行带参数的sql语句，返回受影响的行数
        /// 参数：sql语句及参数数组
        ///		**/
        public int ExecCommand(string commtext, OleDbParameter[] prams)
        {
            // Open's result is ignored here, and the connection is left open afterwards.
            Open();
            int Result;
            using (OleDbCommand command = new OleDbCommand(commtext, conn))
            {
                command.CommandType = CommandType.Text;
                // A null array runs the text with no parameters.
                if (prams != null)
                {
                    foreach (OleDbParameter prm in prams)
                    {
                        command.Parameters.Add(prm);
                    }
                }
                Result = command.ExecuteNonQuery();
                // An OleDbParameter can belong to only one parameter collection. Clearing detaches
                // these parameters so the same objects can be added to the next command, which
                // ImportQuestions and ImportIntoNoTrans rely on when they reuse the array for each
                // row.
                command.Parameters.Clear();
            }

            return Result;
        }

        /// <查看 summary="数据查询">
        /// 功能：执行查询并将第一行第一列转换为整数返回，无值时返回0
        /// 参数：sql语句
        ///		**/
        public int ExecScalar(string CommText)
        {
            Open();
            OleDbCommand command = new OleDbCommand(CommText, conn);
            command.CommandType = CommandType.Text;
            object obj = command.ExecuteScalar();

            // A DBNull result has empty text, so both no row and a NULL value (for example max
            // over an empty table) return 0. Other text goes to int.Parse, which throws on text
            // such as "3.5".
            if (!(obj == null) && obj.ToString().Trim() != "")
                return int.Parse(obj.ToString().Trim());
            else
                return 0;
        }

        /// <summary>
        /// Same conversion as above, but prams must be non-null because its Length is read. The
        /// parameters are not cleared, so they stay attached to this command.
        /// </summary>
        public int ExecScalar(string CommText, OleDbParameter[] prams)
        {
            Open();
            OleDbCommand command = new OleDbCommand(CommText, conn);
            command.CommandType = CommandType.Text;
            if (prams.Length > 0)
            {
                foreach (OleDbParameter prm in prams)
                {
                    command.Parameters.Add(prm);
                }
            }
            object obj = command.ExecuteScalar();
            if (!(obj == null) && obj.ToString().Trim() != "")
                return int.Parse(obj.ToString().Trim());
            else
                return 0;
        }

        /// <summary>
        /// Returns the raw scalar: null when there is no row, DBNull for a NULL value.
        /// </summary>
        public object ExecuteScalar(string CommText)
        {
            Open();
            OleDbCommand command = new OleDbCommand(CommText, conn);
            command.CommandType = CommandType.Text;
            return command.ExecuteScalar();
        }

        public object ExecuteScalar(string CommText, OleDbParameter[] prams)
        {
            Open();
            OleDbCommand command = new OleDbCommand(CommText, conn);
            command.CommandType = CommandType.Text;
            if (prams.Length > 0)
            {
                foreach (OleDbParameter prm in prams)
                {
                    command.Parameters.Add(prm);
                }
            }
            object obj = command.ExecuteScalar();
            // Only null (no row) is replaced by a boxed int 0; DBNull is returned unchanged.
            if (obj != null)
                return obj;
            else
                return 0;
        }

        /// <查看 summary="数据查询">
        /// 执行查询语句 取得本地数据库查询数据集
        /// 参数说明：@CmdText 查询语句 Select ....
        ///			   @TableName 返回的数据集中的表名称
        /// 结果说明：结果集只有TableName一张表
        ///		**/
        public DataSet ExecuteQuery(string CmdText, string TableName)
        {
            Open();
            DataSet dsData = new DataSet();
            OleDbDataAdapter odAdapter = new OleDbDataAdapter(CmdText, conn);
            // Fill creates or appends to a table named TableName; the DataSet holds only that
            // table.
            odAdapter.Fill(dsData, TableName);
            // Closes without disposing or nulling, so the next Open sees the state Closed and
            // reopens this same object.
            conn.Close();
            return dsData;
        }

        /// <查看 summary="数据查询">
        /// 执行多条查询语句 取得本地数据库查询数据集
        /// 参数说明：@sqlCmds 查询语句 Select ....
        ///			   @TableNames 各查询结果对应的表名称
        ///		**/
        public DataSet ExecuteQuery(string[] sqlCmds, string[] TableNames)
        {
            Open();
            DataSet dsData = new DataSet();
            // Index i is used for both arrays, so TableNames needs at least as many entries as
            // sqlCmds. The connection stays open afterwards.
            for (int i = 0; i < sqlCmds.Length; i++)
            {
                OleDbDataAdapter odAdapter = new OleDbDataAdapter(sqlCmds[i], conn);
                odAdapter.Fill(dsData, TableNames[i]);
            }
            return dsData;
        }

        #endregion "数据修改"

        #region "按规则抓取试题"

        /// <summary>
        /// 按条件conditionStr随机抓取指定数量count的试题集
        /// 返回数据集，数据集中的表名称为：subject
        /// </summary>
        /// <param name="count">抓取的试题数量</param>
        /// <param name="conditionStr">筛选试题的条件</param>
        /// <returns></returns>
        public DataSet getRndSubjects(int count, string conditionStr)
        {
            string strCmd = "";
            // The source name is compared in upper case. Only ACCESS uses the rnd() form; every
            // other value uses newid().
            if (SysEnv.DataSourse.ToUpper() == "ACCESS")
                strCmd = "select top " + count + " *,rnd(" + (-System.DateTime.Now.Millisecond) + ")  from  Store_Questions where  " + conditionStr + " order by rnd(QuesId)";
            else
                strCmd = "select top " + count + " *  from  Store_Questions where  " + conditionStr + " order by newid()";

            // count appears only in TOP; the result table is named subject.
            return ExecuteQuery(strCmd, "subject");
        }

        public string getRandomPaperId(string ModeId)
        {
            // Doubling quotes keeps O'Neil inside the literal as O''Neil; a null mode id becomes
            // an empty string.
            string safeModeId = (ModeId ?? "").Replace("'", "''");
            // This rnd() form is kept for every source except exactly SQLSERVER, which is the
            // opposite test from getRndSubjects.
            string strCmd = "select top 1 PaperId from  Paper_List where  ModeId='" + safeModeId + "' order by rnd(PaperId)";
            if (SysEnv.DataSourse.ToUpper() == "SQLSERVER")
            {
                strCmd = "select top 1 PaperId  from  Paper_List where  ModeId='" + safeModeId + "' order by  newid()";
            }

            object obj = ExecuteScalar(strCmd);

            // No matching paper gives null and returns ""; a DBNull PaperId also returns ""
            // through ToString.
            if (obj != null)
                return obj.ToString().Trim();
            else
                return "";
        }

        /// <summary>
        /// 将抓取到的试题逐行插入到指定的tbl表中
        /// </summary>
        /// <param name="dra">抓取到的试题数据行</param>
        /// <param name="tblName">插入的目标表名称</param>
        /// <param name="strCols">目标表的列名，以逗号分隔</param>
        public void CopySubjets(DataRow[] dra, string tblName, string strCols)
        {
            string colvalues = "";
            string[] strCol = strCols.Split(',');
            for (int i = 0; i < dra.Length; i++)
            {
                colvalues = "";
                // Source column j fills target column j-1, so column 0 of each row is skipped. For
                // example, "A,B,C" takes dra[i][1] to dra[i][3], and each row needs at least
                // strCol.Length+1 columns.
                for (int j = 1; j <= strCol.Length; j++)
                {
                    // Every value is sent as a quoted string literal after its quotes are doubled
                    // by StringCheck.
                    colvalues += "'" + this.StringCheck(dra[i][j].ToString().Trim()) + "',";
                }
                colvalues = colvalues.TrimEnd(',');
                // The table name is bracketed, and strCols is used exactly as passed, so its order
                // must match the values.
                string strCmd = "insert into [" + tblName + "] (" + strCols + ") values(" + colvalues + ")";
                // Each row is a separate ExecCommand, which opens and closes a connection. With no
                // transaction, rows inserted before a failure remain.
                this.ExecCommand(strCmd);
            }
        }

        #endregion "按规则抓取试题"

        #region "导入外部题目到数据库"

        public int ImportQuestions(DataSet dsSubj, string sourcefile)
        {
            int nCount = 0;
            // Sheet1.QuesId is the parent and Sheet2.QuesId the child. false creates no
            // constraints, so child rows need no parent and changed keys do not cascade.
            DataRelation dr = new DataRelation("relation", dsSubj.Tables["Sheet1"].Columns["QuesId"], dsSubj.Tables["Sheet2"].Columns["QuesId"], false);
            // Adding a second relation with the same name throws, so a given DataSet can pass
            // through here only once.
            dsSubj.Relations.Add(dr);
            string sqlCommandInsert = "insert into Store_Questions" +
                "(Descript,Content, Option1, Option2, Option3, Option4,Option5, Option6, QuesType, KnowRange, EasyLevel, imagePath, QuesKey)" +
                " values" +
                "(@_Descript,@_Content, @_Option1, @_Option2, @_Option3, @_Option4,@_Option5, @_Option6, @_QuesType, @_KnowRange, @_EasyLevel, @_ImagePath, @_QuesKey)";
            OleDbParameter[] oppams = new OleDbParameter[13];
            // The split keeps the leading spaces, for example " @_Content". The array order
            // matches the values list.
            string[] Column = "@_Descript,@_Content, @_Option1, @_Option2, @_Option3, @_Option4,@_Option5, @_Option6, @_QuesType, @_KnowRange, @_EasyLevel, @_ImagePath, @_QuesKey".Split(',');
            for (int i = 0; i < oppams.Length; i++)
            {
                oppams[i] = new OleDbParameter();
                oppams[i].ParameterName = Column[i];
            }

            for (int r = 0; r < dsSubj.Tables["Sheet1"].Rows.Count; r++)
            {
                // Column 0 is skipped; Sheet1 columns 1..n-1 fill parameters 0..n-2. A 14-column
                // sheet fills all 13 parameters, and more columns index past the array.
                for (int c = 1; c < dsSubj.Tables["Sheet1"].Columns.Count; c++)
                {
                    // Each cell goes in as its text; a DBNull cell becomes "".
                    oppams[c - 1].Value = dsSubj.Tables["Sheet1"].Rows[r][c] == null ? "" : dsSubj.Tables["Sheet1"].Rows[r][c].ToString();
                }
                this.ExecCommand(sqlCommandInsert, oppams);
                nCount++;

                if (dsSubj.Tables["Sheet1"].Rows[r]["QuesType"].ToString().Trim() == "5")
                {
                    // The new question's id is taken as the current maximum QuesId. For example,
                    // if file QuesId 7 has two Sheet2 rows and max(QuesId) returns 1203, both
                    // child rows become 1203.
                    int answerValue = this.ExecScalar("select max(QuesId) from Store_Questions");
                    // Child rows are matched on the Sheet1 row's QuesId from the file, which is
                    // not changed here.
                    DataRow[] drarow = dsSubj.Tables["Sheet1"].Rows[r].GetChildRows(dsSubj.Relations["relation"]);
                    for (int i = 0; i < drarow.Length; i++)
                    {
                        drarow[i]["QuesId"] = answerValue;
                    }
                }
            }

            // Marks the rewritten child rows as unchanged; the inserts below read their current
            // values.
            dsSubj.Tables["Sheet2"].AcceptChanges();
            sqlCommandInsert = "insert into Store_OprateStep" +
                "(QuesId, StepDescript, OprateCode, Param1, Param2, Param3, Param4, Param5, Param6, Param7, Param8, HasScore)" +
                " values" +
                "(@_QuesId, @_StepDescript, @_OprateCode, @_Param1, @_Param2, @_Param3, @_Param4, @_Param5, @_Param6, @_Param7, @_Param8, @_HasScore)";
            oppams = new OleDbParameter[12];
            Column = "@_QuesId, @_StepDescript, @_OprateCode, @_Param1, @_Param2, @_Param3, @_Param4, @_Param5, @_Param6, @_Param7, @_Param8, @_HasScore".Split(',');

            for (int i = 0; i < oppams.Length; i++)
            {
                oppams[i] = new OleDbParameter();
                oppams[i].ParameterName = Column[i];
                // Any parameter that no Sheet2 column reaches is sent as an empty string.
                oppams[i].Value = "";
            }
            for (int r = 0; r < dsSubj.Tables["Sheet2"].Rows.Count; r++)
            {
                // Sheet2 column c fills parameter c, so its columns must follow the order QuesId,
                // StepDescript, ... HasScore, with at most 12 of them.
                for (int c = 0; c < dsSubj.Tables["Sheet2"].Columns.Count; c++)
                {
                    oppams[c].Value = dsSubj.Tables["Sheet2"].Rows[r][c] == null ? "" : dsSubj.Tables["Sheet2"].Rows[r][c].ToString();
                }
                // Steps of questions that are not type 5 are inserted with the QuesId they had in
                // the file.
                this.ExecCommand(sqlCommandInsert, oppams);
            }

            // Counts question rows only; step rows are not included.
            return nCount;
        }

        #endregion "导入外部题目到数据库"

        #region 批处理导入

        #region "excel 数据导入"

        /// <summary>
        /// Inserts each row separately without a transaction. The result is the sum of rows
        /// affected by the inserts that succeeded.
        /// </summary>
        public int ImportIntoNoTrans(System.Data.DataTable tbl, string tblName)
        {
            int result = 0;
            System.Text.StringBuilder stretr = new System.Text.StringBuilder();
            System.Text.StringBuilder stvalue = new System.Text.StringBuilder();

            foreach (DataColumn dc in tbl.Columns)
            {
                // Column Name becomes [NAME] in the column list and @_NAME as the parameter name.
                stretr.Append("[" + dc.ColumnName.ToUpper() + "]");
                stretr.Append(",");
                stvalue.Append("@_" + dc.ColumnName.ToUpper());
                stvalue.Append(",");
            }

            string sqlCmd = string.Format("insert into [{0}]({1}) values({2})", tblName, stretr.ToString().TrimEnd(','), stvalue.ToString().TrimEnd(','));
            OleDbParameter[] dpram = new OleDbParameter[tbl.Columns.Count];
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                int k = 0;
                foreach (DataColumn dc in tbl.Columns)
                {
                    // New parameter objects are built for each row, with DBNull cells sent as "".
                    dpram[k] = new OleDbParameter("@_" + dc.ColumnName.ToUpper(), tbl.Rows[i][dc.ColumnName] == null ? "" : tbl.Rows[i][dc.ColumnName].ToString());
                    k++;
                }

                try
                {
                    // A failing row is skipped silently and adds nothing to result.
                    result += this.ExecCommand(sqlCmd, dpram);
                }
                catch
                {
                }
            }

            return result;
        }

        #endregion "excel 数据导入"

        #endregion 批处理导入

        #region 工具函数

        /// <summary>
        /// 格式化输入字符串
        /// </summary>
        /// <param name="s">输入值</param>
        /// <returns>格式化输入后的Value[替换单一单引号[以便适应oledb操作]</returns>
        private string StringCheck(string s)
        {
            // Doubles each single quote. For "a'b": the quote is found at 1, index becomes 3, a
            // quote is inserted at 2 giving "a''b", and the search from 3 finds nothing. Because
            // each pass trims s, the result is trimmed only when it contains a quote; null returns
            // "".
            int index = 0;
            if (s != null)
                while (!(s.Trim().IndexOf("'", index) < 0))
                {
                    index = s.Trim().IndexOf("'", index) + 2;
                    s = s.Trim().Insert(index - 1, "'");
                }
            else
                return "";

            return s;
        }

        #endregion 工具函数
    }
}
