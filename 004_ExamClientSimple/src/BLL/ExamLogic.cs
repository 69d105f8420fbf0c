/*
 * Wraps the exam client's server calls. SQL text or parameterized commands go through
 * RequestHandler's ExecuteQuery, ExecuteScalar and ExecCommand, and paper traffic goes as EXAMINE
 * requests through SendMsg, with XML replies parsed into XmlDocument objects. The class has no
 * fields, so its static methods keep no state between calls and can be called in any order. String
 * values placed in SQL text pass through EscapeSql first, except the new password in setPassword,
 * which is screened instead. Login compares the typed password with the ExamneeId column, which
 * setPassword and AddStudentInfo also write.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Lorririx.NetExam.ExamClient.BLL
{
    public class ExamLogic
    {
        /// <summary>
        /// Doubles each single quote so the value stays inside a '...' SQL literal: O'Neil becomes
        /// O''Neil. Null passes through unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 用户登录验证
        /// </summary>
        /// <param name="StudentId"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static int LoginCheck(string StudentId,string pwd)
        {
            // Result codes: -1 when no Stdnt_BaseInfo row has this StudentId, 0 when the row
            // exists but the password differs, and 1 when it matches.
            int LoginCode=-1;
            string strSql=string.Format("select ExamneeId from Stdnt_BaseInfo where StudentId ='{0}'",EscapeSql(StudentId));
            System.Data.DataSet ds = API.Common.RequestHandler.ExecuteQuery(strSql, "Stdnt_BaseInfo");
            // Only the first returned row is checked. Its stored ExamneeId value serves as the
            // password and is compared with ordinal, case-sensitive string equality.
            if(ds.Tables[0].Rows.Count>0)
            {
                if(pwd==ds.Tables[0].Rows[0][0].ToString())
                {
                    LoginCode = 1;
                }
                else
                {
                    LoginCode = 0;
                }
            }
            return LoginCode;
        }
        /// <summary>
        /// 无密码用户登录验证
        /// </summary>
        /// <param name="StudentId"></param>
        /// <returns></returns>
        public static int LoginCheck(string StudentId)
        {
            // Unlike the two-argument overload, this one never returns 0: it returns 1 when any
            // row matches and -1 otherwise.
            int LoginCode = -1;
            // The same input is tried as StudentId, FaceId or CardId, so one value may match any
            // of the three columns.
            string strSql = string.Format("select 1 from Stdnt_BaseInfo where (StudentId ='{0}' or FaceId='{0}' or CardId='{0}')", EscapeSql(StudentId));
            string iflag = API.Common.RequestHandler.ExecuteScalar(strSql);
            // ExecuteScalar returns text, so the check is against the string "1" that the query
            // selects.
            if (iflag == "1")
            {
                LoginCode = 1;
            }          
            return LoginCode;
        }

        /// <summary>
        /// 获取服务器端当前考试
        /// 无登录
        /// </summary>
        /// <param name="studentId"></param>
        /// <returns></returns>
        public static XmlDocument LoadExamInfo(string studentId)
        {
            // The GOIN request carries only the student ID. The reply must be XML text, or LoadXml
            // throws XmlException.
            string tmpstr= API.Common.RequestHandler.SendMsg("EXAMINE", "GOIN",new string[]{studentId});
            XmlDocument xmldoc = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities named in
            // the reply; every parse in this class does the same.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(tmpstr);
            return xmldoc;
        }
        public static System.Data.DataSet LoadExamneeInfo(string examneeId)
        {
            // The left join keeps the student row even when no group matches, and in that case
            // Group_Name is null.
            string strSql = string.Format("select a.*,b.GroupName as Group_Name from Stdnt_BaseInfo a left join Stdnt_Group b on a.GroupId=b.GroupId where a.StudentId ='{0}'", EscapeSql(examneeId));
            return API.Common.RequestHandler.ExecuteQuery(strSql, "Stdnt_BaseInfo");
        }

        public static System.Data.DataSet LoadExamneeInfo()
        {
            // Loads the ID and photo of every student into one table, with no filter.
            string strSql = string.Format("select StudentId,Photo from Stdnt_BaseInfo");
            return API.Common.RequestHandler.ExecuteQuery(strSql, "Stdnt_BaseInfo");
        }

        public static XmlDocument getExamPaper(string examId, string studentId, string status,out string msg)
        { 
            XmlDocument xmlDoc = null;
            // Parameters are sent in the order examId, studentId, status.
            string result = API.Common.RequestHandler.SendMsg("EXAMINE", "GETPAPER", new string[] { examId, studentId, status });
            // Any reply beginning with BAD counts as failure: msg receives the whole reply and
            // null is returned. Otherwise msg is "OK" and the reply is parsed.
            if (result.StartsWith("BAD"))
                msg = result;
            else
            {
                msg = "OK";
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(result);
            }
            return xmlDoc;
        }

        /// <summary>
        /// 获取试卷
        /// </summary>
        /// <returns></returns>
        public static XmlDocument getPratisePaper(string studentId, string storeId, string quesCount)
        {
            XmlDocument xmlDoc = null;
            string result = API.Common.RequestHandler.SendMsg("EXAMINE", "GETPAPER3", new string[] { studentId, storeId,quesCount });
            // Here only a reply exactly equal to BAD yields null, whereas getExamPaper tests the
            // prefix.
            if (result != "BAD")
            {                
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(result);
            }
            return xmlDoc;
        }

        public static XmlDocument getErrLogPaper(string studentId, string storeId)
        {
            XmlDocument xmlDoc = null;
            // Same shape as getPratisePaper, but it asks GETERRPAPER with only the student and
            // store.
            string result = API.Common.RequestHandler.SendMsg("EXAMINE", "GETERRPAPER", new string[] { studentId, storeId});
            if (result != "BAD")
            {                
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(result);
            }
            return xmlDoc;
        }

        /// <summary>
        /// 保存答卷
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public static bool SavePaper(string fileName, XmlDocument xmlDoc)
        {
            API.Common.RequestInfo requestInfo = new API.Common.RequestInfo("EXAMINE", "SAVEPAPER");
            requestInfo.Params = new string[] { fileName };
            // The answer sheet travels as the bytes of its OuterXml in Encoding.Default, and the
            // reply bytes are decoded with the same encoding below.
            requestInfo.Buff =System.Text.Encoding.Default.GetBytes(xmlDoc.OuterXml);
            byte[] temp = API.Common.RequestHandler.SendMsg(requestInfo);
            string result = System.Text.Encoding.Default.GetString(temp);
            // Returns true only for an exact "OK" reply; any other text, including added
            // whitespace, counts as failure.
            return result.Equals("OK");
        }

        /// <summary>
        /// 提交考卷
        /// </summary>
        /// <param name="examId"></param>
        /// <param name="studentId"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string CommitPaper(string examId, string studentId, string fileName)
        {
            API.Common.RequestInfo requestInfo = new API.Common.RequestInfo("EXAMINE", "COMMITPAPER");
            requestInfo.Params = new string[] { examId, studentId, fileName};
            byte[] temp = API.Common.RequestHandler.SendMsg(requestInfo);            
            // The decoded reply is returned unchanged, and the caller interprets it.
            return System.Text.Encoding.Default.GetString(temp);            
        }

        public static string updateStatus(string examId, string studentId,string statusCode)
        {
            // Sends the status code for one student in one exam and returns the server's decoded
            // reply as is.
            API.Common.RequestInfo requestInfo = new API.Common.RequestInfo("EXAMINE", "UPDATESTATUS");
            requestInfo.Params = new string[] { examId, studentId, statusCode };
            byte[] temp = API.Common.RequestHandler.SendMsg(requestInfo);
            return System.Text.Encoding.Default.GetString(temp);
        }

        public static System.Data.DataSet getStoreOpenList()
        {
            // QuesCount and TimeSpan are constants in the SQL, so every row carries 100 and 30
            // whatever the store holds. Only stores with Flag=1 and Type=0 are listed.
            string strSql = "select StoreId,StoreName,100 as QuesCount,30 as TimeSpan from Store_List where Flag=1 and Type=0";
            return API.Common.RequestHandler.ExecuteQuery(strSql, "Store_List");
        }


        /// <summary>
        /// 获取考生成绩
        /// </summary>
        /// <param name="studentId"></param>
        /// <returns></returns>
        public static System.Data.DataSet getStudentResult(string studentId)
        {
            // Two queries fill one DataSet. The first lists each result of the student for exams
            // whose Option starts with 1, ordered by ExamId with the newest JudgeDate first. The
            // second lists the distinct exams among those results.
            string[] sSql = { string.Format("select a.studentId,a.Name,a.JudgeDate,a.TotalScore,a.Single,a.Multi,a.Judge,a.Calking,a.Oprate,a.Apply,a.ExamId,a.ExamName,b.Option from Rslt_List a inner join Exam_List b on a.ExamId = b.ExamId where a.StudentId = '{0}'  and b.Option like '1%' order by a.ExamId,a.JudgeDate Desc", EscapeSql(studentId)),
                            string.Format("select distinct a.ExamId,a.ExamName from Rslt_List a left join Exam_List b on a.ExamId=b.ExamId where a.StudentId = '{0}' and b.Option like '1%' ", EscapeSql(studentId))};
            // Table names pair with the queries by position, so the first result table is named
            // Rslt_List and the second Exam_List.
            string[] taNames = new string[] { "Rslt_List", "Exam_List" };
            return API.Common.RequestHandler.ExecuteQuery(sSql, taNames);
        }
        public static System.Xml.XmlDocument getPaperDocument(string sid,string examId,string strDate)
        {
            // The order sent is examId, sid, strDate, which differs from the method's parameter
            // order. Unlike getExamPaper, no BAD test is made, so any reply goes straight to
            // LoadXml.
            string result = API.Common.RequestHandler.SendMsg("EXAMINE", "GETPAPER2", new string[] {examId, sid, strDate});                 
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(result);
            return xmlDoc;
        }

        public static System.Data.DataSet getStudentErrLog(string storeId,string studentId)
        {
            // The inner query sums ErrTimes per question for this student and keeps only totals
            // above zero. For example, rows of 2 and 1 for one QuesId give 3 and are kept, while a
            // question whose rows sum to 0 is dropped. The result is joined to the question text,
            // options and key.
            string sSql = string.Format("select a.quesType,a.Descript,a.Option1,a.Option2,a.Option3,a.Option4,a.Option5,a.Option6,a.QuesKey,b.* from Store_Questions as a inner join (select QuesId,sum(ErrTimes) as ErrTimes from Rslt_Questions where studentId='{0}' group by QuesId having sum(ErrTimes)>0) as b on a.QuesId = b.QuesId", EscapeSql(studentId));
            // Runs against the question store chosen by storeId, through QuesStoreHandler rather
            // than RequestHandler.
            API.Common.QuesStoreHandler quHandler = new API.Common.QuesStoreHandler(storeId);
            return quHandler.ExecuteQuery(sSql, "Rslt_Questions");
        }

        private static string getStoreIdByExamId(string examId)
        {
            // The exam ID is escaped, and the StoreId comes back as the text ExecuteScalar
            // returns.
            string sSql = string.Format("select StoreId from Exam_List where ExamId='{0}'",EscapeSql(examId));
            return API.Common.RequestHandler.ExecuteScalar(sSql);
        }
 
        public static System.Data.DataSet getStoreList()
        {
            // Loads the question types and all stores with Type=0, with table names paired by
            // position as in getStudentResult.
            string[] sSql = { "select * from Store_QuestionType", "select * from Store_List where Type=0" };
            string[] taNames = new string[] { "Store_QuestionType", "Store_List" };
            return API.Common.RequestHandler.ExecuteQuery(sSql, taNames);
        }
        public static int setPassword(string sid,string pwd)
        {
            // Returns -1 without contacting the server when the new password contains a single
            // quote or a percent sign. Otherwise the value is placed in the SQL as given.
            if (pwd.Contains("'") || pwd.Contains("%")) return -1;
            // The new password goes into ExamneeId, the column that LoginCheck compares against.
            string sSql = string.Format("update Stdnt_BaseInfo set ExamneeId = '{0}' where StudentId = '{1}'", pwd, EscapeSql(sid));
            return API.Common.RequestHandler.ExecCommand(sSql);
        }

        public static System.Data.DataSet getGroupInfo()
        {
            string sSql = "select * from Stdnt_Group";
            return API.Common.RequestHandler.ExecuteQuery(sSql, "Stdnt_Group");
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="student"></param>
        /// <returns></returns>
        public static int AddStudentInfo(StudentEntity student)
        {
            // Uses named parameters, so the values need no escaping. The password from 密码 is
            // stored in ExamneeId.
            string sql = "insert into Stdnt_BaseInfo(StudentId,Name,Sex,GroupId,SchoolId,ExamneeId,OnlineState,Photo) values(@StudentId,@Name,@Sex,@GroupId,@SchoolId,@ExamneeId,@OnlineState,@Photo)";
            // 考号 and 姓名 are trimmed, so each must be non-null or Trim throws
            // NullReferenceException. The other fields pass unchanged.
            API.Common.SerialParameter[] param ={new API.Common.SerialParameter("@StudentId", student.考号.Trim()),
                                        new API.Common.SerialParameter("@Name", student.姓名.Trim()),
                                        new API.Common.SerialParameter("@Sex", student.性别),
                                        new API.Common.SerialParameter("@GroupId", student.班级),
                                        new API.Common.SerialParameter("@SchoolId", student.SchoolId),
                                        new API.Common.SerialParameter("@ExamneeId", student.密码),
                                        new API.Common.SerialParameter("@OnlineState",student.OnlineState), 
                                        new API.Common.SerialParameter("@Photo",student.Photo)};
            return API.Common.RequestHandler.ExecCommand(sql, param);
        }

        /// <summary>
        /// 更新用户
        /// </summary>
        /// <param name="student"></param>
        /// <returns></returns>
        public static int updateStudentInfo(StudentEntity student)
        {
            // Only Sex, GroupId and Photo change; name, password and online state keep their
            // stored values. The row is found by the trimmed 考号.
            string sql = "update Stdnt_BaseInfo set Sex=@Sex,GroupId=@GroupId,Photo=@Photo where StudentId = @StudentId";
            API.Common.SerialParameter[] param ={new API.Common.SerialParameter("@StudentId", student.考号.Trim()),
                                        new API.Common.SerialParameter("@Sex", student.性别),
                                        new API.Common.SerialParameter("@GroupId", student.班级),
                                        new API.Common.SerialParameter("@Photo",student.Photo)};
            return API.Common.RequestHandler.ExecCommand(sql, param);
        }

        /// <summary>
        /// 获取注册功能使能状态
        /// </summary>
        /// <returns></returns>
        public static bool getRegistFlag()
        {
            string strParam = "select ParaValue from  Sys_Param where ParaName='RegistOpenFlag'";
            string iflag = API.Common.RequestHandler.ExecuteScalar(strParam);
            // Registration counts as enabled only when the stored value is exactly "1".
            return iflag == "1";
        }

        public static bool getPwdBoxFlag()
        {
            string strParam = "select ParaValue from  Sys_Param where ParaName='ClosePwdFlag'";
            string iflag = API.Common.RequestHandler.ExecuteScalar(strParam);
            // The test is inverted: the password box is shown unless ClosePwdFlag is exactly "1",
            // so any other returned value keeps it on.
            return iflag != "1";
        }

        public static bool getUpdatePwdFlag()
        {
            string strParam = "select ParaValue from  Sys_Param where ParaName='UpdatePwdFlag'";
            string iflag = API.Common.RequestHandler.ExecuteScalar(strParam);
            // Likewise returns true unless UpdatePwdFlag is exactly "1".
            return iflag != "1";
        }

        public static bool getErrLogFlag()
        {
            string strParam = "select ParaValue from  Sys_Param where ParaName='ErrLogFlag'";
            string iflag = API.Common.RequestHandler.ExecuteScalar(strParam);
            // The error log is on only when ErrLogFlag is exactly "1".
            return iflag == "1";
        }

        public static System.Data.DataTable getSysParam()
        {
            string strParam = "select ParaName,ParaValue from Sys_Param";
            // Returns just the first table of the DataSet, which holds every parameter name and
            // value.
            return API.Common.RequestHandler.ExecuteQuery(strParam, "Sys_Param").Tables[0];
        }


        public static string getSysParam(string ParaName)
        {
            // The name is escaped, and the raw ParaValue text is returned for the caller to
            // interpret.
            string strParam = string.Format("select ParaValue from Sys_Param where ParaName='{0}'", EscapeSql(ParaName));
            return API.Common.RequestHandler.ExecuteScalar(strParam);
        }
    }
}
