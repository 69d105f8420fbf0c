/*
 * Manages how students are placed into numbered batches (ExamTimeId) of an exam, and how their
 * per-exam rows in Stdnt_ExamInfo change state afterwards. Read methods build SQL text, filtered
 * by the SysEnv role, user and group, and return DataSets with named tables. Placement starts from
 * GetMaxExamTime. New batch numbers continue after the current maximum, Exam_Time rows are
 * inserted next to the students' Stdnt_ExamInfo rows, and all statements go to
 * RequestHandler.ExecCommand as a single array. The "_ALL_" group row added by ReadExamBaseInfo is
 * the range value that GetNonArrageStudentCount and getNoExamStudents treat as no filter. Later
 * actions such as continue, reset, open, close and hand-in operate on existing rows, either by
 * their ID or by student and exam.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 摘 要: 考生安排逻辑定义
    /// </summary>
    public class ExamTimeLogic
    {
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Integers are written unquoted in canonical form, so " 12" becomes 12. Any other text
        /// becomes an escaped quoted literal, so a'b becomes 'a''b'. This lets ID columns be
        /// compared without quotes when the input is numeric.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "'" + SqlText(value) + "'";
        }

        /// <summary>
        /// Allows only letters, digits and underscores, because the value is placed in the SQL as a
        /// column name and not inside quotes. For example, "GroupId" passes and "Group Id" throws
        /// an ArgumentException.
        /// </summary>
        private static string SqlName(string value)
        {
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    throw new ArgumentException("Invalid column name: " + value);
            }
            return value;
        }

        /// <summary>
        /// 读取考生和考试安排信息
        /// </summary>
        /// <returns></returns>
        public static DataSet ReadExamTimeInfo()
        {
            string[] strSelectString;
                  // An empty role, or role "1" or "6", sees every exam. Any other role sees only
                  // exams whose Master is empty, null or equal to the current UserId. The batch
                  // and group queries are the same for both branches.
                  if (SysEnv.UserRole == string.Empty || SysEnv.UserRole == "1"|| SysEnv.UserRole == "6")
                    strSelectString = new string[3]{"select a.*,b.ModeName from Exam_List as a left join Mode_List as b on a.ModeId=b.ModeId order by StartDate desc",
                                        "select ExamId,RoomId,ExamTimeId,StartTime,EndTime from Exam_Time order by ExamTimeId",
                                        "select * from exam_group order by GroupName"};
                else
                    strSelectString = new string[3]{"select a.*,b.ModeName from Exam_List as a left join Mode_List as b on a.ModeId=b.ModeId where (a.Master ='' or a.Master is null or a.Master = '" + SqlText(SysEnv.UserId) + "') order by StartDate desc",
                                        "select ExamId,RoomId,ExamTimeId,StartTime,EndTime from Exam_Time order by ExamTimeId",
                                        "select * from exam_group order by GroupName"};
            // The table names line up by position with the three queries, so
            // ds.Tables["Exam_Time"] holds the second result.
            string[] strTableNames = new string[3] { "Exam_List", "Exam_Time", "exam_group" };

            return RequestHandler.ExecuteQuery(strSelectString, strTableNames);
        }


        /// <summary>
        /// 读取考生和考试安排信息
        /// </summary>
        /// <returns></returns>
        public static DataSet get()
        {
            string[] strSelectString;


            // Both branches issue the same query, so the result is always every exam_group row,
            // ordered by GroupName.
            if (SysEnv.UserRole == string.Empty || SysEnv.UserRole == "1" || SysEnv.UserRole == "6")
                strSelectString = new string[1] { "select * from exam_group order by GroupName" };
            else
                strSelectString = new string[1] { "select * from exam_group order by GroupName" };

            string[] strTableNames = new string[1] { "exam_group" };

            return RequestHandler.ExecuteQuery(strSelectString, strTableNames);
        }

        /// <summary>
        /// 读取考生考试安排列表的信息
        /// </summary>
        /// <returns></returns>
        public static DataSet ReadExamStudentInfo(string examId)
        {
            string strSelectString;
            // Only rows with ExamTimeId above zero count as placed. An empty examId lists placed
            // students across all exams.
            if (examId != string.Empty)
                strSelectString = "select a.StudentId,a.Name,a.Sex,g.GroupName,b.Id,b.ExamId,b.RoomId," +
                    "b.RoomName,b.ComputeName,b.ExamTimeId,b.SeatNo,c.Name as OnlineState,b.RetryTimes,b.LoginTime,b.LeaveTime,b.UsedTime " +
                    " from ((Stdnt_BaseInfo as a inner join Stdnt_ExamInfo as b on a.StudentId = b.StudentId)" +
                    " left join Stdnt_Group g on a.GroupId = g.GroupId left join Code_OnlineState as c on b.OnlineState = c.ID) " +
                    " where b.ExamID = '" + SqlText(examId) + "' and   b.ExamTimeId > 0";
            else
                strSelectString = "select a.StudentId,a.Name,a.Sex,g.GroupName,b.Id,b.ExamId,b.RoomId," +
                    "b.RoomName,b.ComputeName,b.ExamTimeId,b.SeatNo,c.Name as OnlineState,b.RetryTimes,b.LoginTime,b.LeaveTime,b.UsedTime " +
                    " from ((Stdnt_BaseInfo as a inner join Stdnt_ExamInfo as b on a.StudentId = b.StudentId)" +
                    " left join Stdnt_Group g on a.GroupId = g.GroupId left join Code_OnlineState as c on b.OnlineState = c.ID) " +
                    " where b.ExamTimeId > 0";
            // When the current user has a group set, students are further limited to the groups
            // linked to UserId in Sys_User_Group.
            if (SysEnv.UserGroup != string.Empty)
            {
                strSelectString += " and a.GroupId in (select groupId from Sys_User_Group where userId = '" + SqlText(SysEnv.UserId) + "')";
            }
            return RequestHandler.ExecuteQuery(strSelectString, "Stdnt_ExamInfo");
        }
        /// <summary>
        /// 读取考生考试安排列表的信息
        /// </summary>
        /// <returns></returns>
        public static DataSet getMonitorStudentState(string examId)
        {
            string strSelectString;

            // Returns only StudentId and OnlineState, as a small query for refreshing online
            // state.
            strSelectString = "select StudentId,OnlineState from Stdnt_ExamInfo where ExamID = '" + SqlText(examId) + "' and ExamTimeId > 0";

            return RequestHandler.ExecuteQuery(strSelectString, "Stdnt_ExamInfo");
        }

        /// <summary>
        /// 读取考生考试安排的相关信息
        /// </summary>
        /// <returns></returns>
        public static DataSet ReadExamBaseInfo()
        {
            string[] strSelectString=null;
            //试卷
            if (SysEnv.UserRole == string.Empty || SysEnv.UserRole == "1"|| SysEnv.UserRole == "2")
            {
                strSelectString = new string[2]{"select a.*,b.ModeName from Exam_List as a left join Mode_List as b on a.ModeId=b.ModeId " +
                    " order by ExamId","select GroupId,GroupName from Stdnt_Group order by GroupId"};
            }
            else
            {
                strSelectString = new string[2]{string.Format("select a.*,b.ModeName from Exam_List as a left join Mode_List as b on a.ModeId=b.ModeId where a.Master = '{0}'" +
                    " order by ExamId", SqlText(SysEnv.UserId)),
                    string.Format("select a.GroupId,a.GroupName from Stdnt_Group a inner join Sys_User b on a.GroupId = b.GroupId where b.UserId = '{0}'" +
                    " order by a.GroupId",  SqlText(SysEnv.UserId))};
            }
            string[] strTableNames = new string[2] { "Exam_List", "Stdnt_Group" };

            DataSet ds= RequestHandler.ExecuteQuery(strSelectString, strTableNames);
            // The "_ALL_" choice is added at the top only when there is more than one group; with
            // one or no group the table is left as read.
            if (ds.Tables["Stdnt_Group"].Rows.Count > 1)
            {
                DataRow newRow = ds.Tables["Stdnt_Group"].NewRow();
                newRow["GroupId"] = "_ALL_";
                newRow["GroupName"] = "(所有考生)";
                ds.Tables["Stdnt_Group"].Rows.InsertAt(newRow, 0);
                // Accepting changes makes the inserted row part of the DataSet's original data
                // instead of a pending addition.
                ds.AcceptChanges();
            }
            return ds;
        }

        /// <summary>
        /// 获取未安排考试的考生数量
        /// </summary>
        public static int GetNonArrageStudentCount(string strRange, string ExamId)
        {
            string strSelectString, resultVal;
            // "_ALL_" counts every student with OnlineState '1' who has no row for this exam.
            // Otherwise the range is "groups|posts". For example, "A|" filters by group only. A
            // range with no '|' splits into a single part, which also gives a group-only filter.
            if (strRange == "_ALL_")
            {
                strSelectString = "select count(*) from Stdnt_BaseInfo where OnlineState='1' and StudentId not in " +
                  "(select StudentId from Stdnt_ExamInfo where ExamId = '" + SqlText(ExamId) + "')";
            }
            else
            {
                string strWhere = "";
                string[] ary = strRange.Split('|');
                if (ary[0] != string.Empty)
                    strWhere = string.Format(" and GroupId in ({0}) ", Func.AddFormat(ary[0]));
                if (ary.Length > 1 && ary[1] != string.Empty)
                {
                    // The post list is taken from the second part; the first format argument is
                    // not referenced by the pattern.
                    strWhere += string.Format(" and Post in ({1}) ", ary[0], Func.AddFormat(ary[1]));
                }
                strSelectString = string.Format("select count(*) from Stdnt_BaseInfo where OnlineState='1' {0} and StudentId not in" +
                    "(select StudentId from Stdnt_ExamInfo where ExamId = '{1}')", strWhere, SqlText(ExamId));
            }

            resultVal = RequestHandler.ExecuteScalar(strSelectString);
            return Func.ConvertToInt32(resultVal);
        }

        //获取没有安排考试的所有考生id
        public static DataSet getNoExamStudents(string strRange, string ExamId)
        {
            string[] strSelectString;

            // "_ALL_", "root" or "|" mean no filter. Otherwise the range is "Column:values", so
            // "Post:x" adds "and Post in (...)" with the column checked by SqlName. A range
            // without ':' adds no filter.
            if (strRange == "_ALL_" || strRange == "root" || strRange == "|")
            {
                // The second query returns the highest batch of this exam and the highest seat
                // number in it, which the caller can use to see where placement last stopped.
                strSelectString = new string[2]{"select StudentId from Stdnt_BaseInfo where OnlineState='1' and StudentId not in " +
                  "(select StudentId from Stdnt_ExamInfo where ExamId = '" + SqlText(ExamId) + "')",
                  "select ExamTimeId,max(SeatNo) as SeatNo from Stdnt_ExamInfo where ExamId = '" + SqlText(ExamId) + "' and ExamTimeId = (select max(ExamTimeId) from Stdnt_ExamInfo where ExamId = '" + SqlText(ExamId) + "')"};
            }
            else
            {
                string strWhere = "";
                string[] ary = strRange.Split(':');
                if (ary.Length > 1 && ary[0] != string.Empty)
                {
                    strWhere = string.Format(" and {0} in ({1}) ", SqlName(ary[0]), Func.AddFormat(ary[1]));
                }
                strSelectString = new string[2]{string.Format("select StudentId from Stdnt_BaseInfo where OnlineState='1' {0} and StudentId not in" +
                    "(select StudentId from Stdnt_ExamInfo where ExamId = '{1}')", strWhere, SqlText(ExamId)),
                    "select ExamTimeId,max(SeatNo) as SeatNo from Stdnt_ExamInfo where ExamId = '" + SqlText(ExamId) + "' and ExamTimeId = (select max(ExamTimeId) from Stdnt_ExamInfo where ExamId = '" + SqlText(ExamId) + "')"};
            }

            string[] strTableName = new string[2] { "Stdnt_BaseInfo", "Stdnt_ExamInfo" };

            return RequestHandler.ExecuteQuery(strSelectString, strTableName);
        }

        /// <summary>
        /// 根据给定的条件批量增加学生的考试安排
        /// If there have students arraged , then insert this students to them. Other wise create a new exam time 
        /// </summary>
        /// <param name="Range">条件</param>
        /// <param name="BeginTime">开始时间</param>
        /// <param name="EndTime">结束时间</param>
        public static void GenExamTime(string Range, string ExamId, int iRoomCapacity, string BeginTime, string EndTime, int iRtyTimes)
        {
            // Each student is placed in order, and a new batch starts when the current one reaches
            // iRoomCapacity. For example, with a current maximum batch of 2, a capacity of 30 and
            // 65 unplaced students, batch 3 gets seats 1 to 30, batch 4 gets seats 1 to 30 and
            // batch 5 gets seats 1 to 5.
            List<string> sql = new List<string>();
            int dbExamTimes = GetMaxExamTime(ExamId);
            int stepTime = 1;
            int alreadyWriteNumber = 0;
            int seatcount = 1;
            int curExamTime = dbExamTimes + stepTime;
            // The first new batch row is queued before any student, so it is created even if no
            // unplaced student matches the range.
            sql.Add(InsertNewExamTime(ExamId, curExamTime, BeginTime, EndTime));

            DataSet dsNoExamStudents = getNoExamStudents(Range, ExamId);
            if (dsNoExamStudents.Tables["Stdnt_BaseInfo"].Rows.Count > 0)
            {
                foreach (DataRow toread in dsNoExamStudents.Tables["Stdnt_BaseInfo"].Rows)
                {
                    // The check runs before each insert. With a capacity below 1, every student
                    // starts a new batch and the first queued batch stays empty. The second
                    // condition is always true inside the loop, because fewer students than the
                    // row count have been written at this point.
                    if (seatcount > iRoomCapacity && alreadyWriteNumber < dsNoExamStudents.Tables["Stdnt_BaseInfo"].Rows.Count)
                    {
                        stepTime++;
                        curExamTime = dbExamTimes + stepTime;
                        sql.Add(string.Format(@"insert into Exam_Time(ExamId,RoomId,ExamTimeId,StartTime,EndTime) values('{0}','{1}',{2},'{3}','{4}')", SqlText(ExamId), "1", curExamTime, SqlText(BeginTime), SqlText(EndTime)));
                        seatcount = 1;
                    }

                    // RoomId is always 1 and RoomName is empty. IsJudge and ExamType start at '0'
                    // and OnlineState at 0, and the retry limit is copied from iRtyTimes.
                    sql.Add(string.Format(@"insert into Stdnt_ExamInfo(StudentId,ExamId,RoomId,RoomName,ExamTimeId,SeatNo,IsJudge,ExamType,UsedTime,RetryTimes,OnlineState) values('{0}','{1}',{2},'{3}',{4},{5},'0','0',0,{6},0)",
                        SqlText(toread["StudentId"].ToString()), SqlText(ExamId), "1", "", curExamTime, seatcount, iRtyTimes));
                    alreadyWriteNumber++;
                    seatcount++;
                }
            }
            // Every batch and student insert is sent in one call, after all of them have been
            // built.
            RequestHandler.ExecCommand(sql.ToArray());
        }

        //正式考试安排后增加考生批次
        public static int GenExamTime(List<string> lstStudentIds, ExamEntity ee, int iRoomCapacity, int iRtyTimes)
        {
            // Places the given students in the order listed. Unlike the range overload, it checks
            // capacity after each insert, so no empty trailing batch is made. For example, with 60
            // students and a capacity of 30, after the 60th student the written count equals the
            // list count, and no batch 5 row is added after batches 3 and 4.
            List<string> sql = new List<string>();

            int dbExamTimes = GetMaxExamTime(ee.ExamID);
            int stepTime = 1;
            int alreadyWriteNumber = 0;
            int seatcount = 1;
            int curExamTime = dbExamTimes + stepTime;
            //新批次需要先增加一条exam_time的记录才可以。因为新建批次和修改批次时间是一个界面。所以在这里引用了examentity
            sql.Add(InsertNewExamTime(ee.ExamID, curExamTime, ee.ExamStartTime, ee.ExamStopTime));

            foreach (string sid in lstStudentIds)
            {
                sql.Add(string.Format(@"insert into Stdnt_ExamInfo(StudentId,ExamId,RoomId,ExamTimeId,SeatNo,IsJudge,ExamType,UsedTime,RetryTimes,OnlineState) values('{0}','{1}',{2},{3},{4},'0','0',0,{5},0)",
                    SqlText(sid), SqlText(ee.ExamID), "1", curExamTime, seatcount, iRtyTimes));
                alreadyWriteNumber++;
                seatcount++;

                if (seatcount > iRoomCapacity && alreadyWriteNumber < lstStudentIds.Count)
                {
                    stepTime++;
                    curExamTime = dbExamTimes + stepTime;
                    sql.Add(string.Format(@"insert into Exam_Time(ExamId,RoomId,ExamTimeId,StartTime,EndTime) values('{0}','{1}',{2},'{3}','{4}')", SqlText(ee.ExamID), "1", curExamTime, SqlText(ee.ExamStartTime), SqlText(ee.ExamStopTime)));
                    seatcount = 1;
                }
            }
            // Returns ExecCommand's result for the whole statement array.
            return RequestHandler.ExecCommand(sql.ToArray());
        }

        //正式考试安排后增加考生批次
        public static int GenExamTime(List<string> lstStudentIds, ExamEntity ee, int iRtyTimes)
        {
            // Puts every listed student in batch 1, seat 1, without creating an Exam_Time row, so
            // it relies on batch 1 already existing.
            List<string> sql = new List<string>();
            foreach (string sid in lstStudentIds)
            {
                sql.Add(string.Format(@"insert into Stdnt_ExamInfo(StudentId,ExamId,RoomId,ExamTimeId,SeatNo,IsJudge,ExamType,UsedTime,RetryTimes,OnlineState) values('{0}','{1}',{2},{3},{4},'0','0',0,{5},0)",
                    SqlText(sid), SqlText(ee.ExamID), "1", 1, 1, iRtyTimes));
            }
            return RequestHandler.ExecCommand(sql.ToArray());
        }

        /// <summary>
        /// 通过RoomID获取Room的详细信息
        /// </summary>
        /// <param name="RoomId">考场编号</param>
        /// <returns></returns>
        private static int[] GetRoomSeat(string RoomId)
        {
            // Returns rows, columns and capacity in that order. It stays {0,0,0} when no
            // Schl_Place row matches the room.
            int[] result = new int[] { 0, 0, 0 };
            string strSelectSql = "select * from Schl_Place where RoomId=" + SqlNumber(RoomId);
            DataSet result_ds = RequestHandler.ExecuteQuery(strSelectSql, "Schl_Place");
            if (result_ds.Tables[0].Rows.Count > 0)
            {
                result[0] = Func.ConvertToInt32(result_ds.Tables[0].Rows[0]["Rows"].ToString().Trim()); //行
                result[1] = Func.ConvertToInt32(result_ds.Tables[0].Rows[0]["Cols"].ToString().Trim()); //列
                result[2] = Func.ConvertToInt32(result_ds.Tables[0].Rows[0]["Capacity"].ToString().Trim()); //总人数
            }
            return result;

        }

        /// <summary>
        /// 取当前考试的考试批次。
        /// </summary>
        /// <param name="ExamId">考试编号</param>
        private static int GetMaxExamTime(string ExamId)
        {
            // A blank result counts as no batches, so the next batch numbering starts at 1.
            string strSql = string.Format("select max(ExamTimeId) from Exam_Time where ExamId='{0}'", SqlText(ExamId));
            string strExamTimes = RequestHandler.ExecuteScalar(strSql);
            if (strExamTimes.Trim() != string.Empty)
            {
                return Func.ConvertToInt32(strExamTimes);
            }
            return 0;
        }

        //生成考场
        /// <summary>
        /// 插入一条考场纪录
        /// 说明：编号按顺序排列，所以当前还没有添加的纪录ID号一定较ID大。
        /// </summary>
        /// <param name="strExamID"></param>
        /// <param name="ExamTimes"></param>
        /// <param name="strBeginTime"></param>
        /// <param name="strEndTime"></param>
        /// <returns></returns>
        private static string InsertNewExamTime(string strExamID, int ExamTimes, string strBeginTime, string strEndTime)
        {
            return string.Format(@"insert into Exam_Time(ExamId,RoomId,ExamTimeId,StartTime,EndTime) values('{0}','1',{1},'{2}','{3}')", SqlText(strExamID), ExamTimes, SqlText(strBeginTime), SqlText(strEndTime));
        }

        /// <summary>
        /// 判断当前批次是否可以编辑
        /// </summary>
        /// <param name="ExamID">考试编号</param>
        /// <param name="Times">安排编号</param>
        /// <returns></returns>更改为恢复后退出的情况必须认为是正在考试中
        private static bool IsUsing(string ExamID, string Times)
        {
            // Counts this batch's students whose OnlineState is '1' or '2'. Any such row makes the
            // batch count as in use.
            string strSql = "select count(*) from Stdnt_ExamInfo where ExamId='" + SqlText(ExamID) + "' and ExamTimeId =" + SqlNumber(Times) + " and (OnlineState='1' or OnlineState='2')";
            string strCount = RequestHandler.ExecuteScalar(strSql);
            return Func.ConvertToInt32(strCount) > 0;

        }

        /// <summary>
        /// 根据传入的考试编号考试安排编号来判断当前考试安排是否处于考试中
        /// </summary>
        /// <param name="ExamID">考试编号</param>
        /// <returns></returns>更改为恢复后退出的情况必须认为是正在考试中
        private static bool IsUsing(string ExamID)
        {
            // Same check as the batch overload, but across every batch of the exam.
            string strSql = "select count(*) from Stdnt_ExamInfo where ExamId='" + SqlText(ExamID) + "' and (OnlineState = '1' or OnlineState = '2')";
            string strCount = RequestHandler.ExecuteScalar(strSql);
            return Func.ConvertToInt32(strCount) > 0;
        }

        //删除一名未考试考生
        public static int DeleteStudentFromExam(List<string> lstId)
        {
            List<string> sql = new List<string>();
            foreach (string id in lstId)
            {
                // Removes placements by their Stdnt_ExamInfo ID and not by StudentId, so one
                // student's rows in other exams are untouched.
                sql.Add(string.Format("delete from Stdnt_ExamInfo where ID={0}", SqlNumber(id)));
            }
            return RequestHandler.ExecCommand(sql.ToArray());
        }

        //允许考生继续考
        public static int ContinueExam(List<string> lstId)
        {
            List<string> sql = new List<string>();          
            foreach (string id in lstId)
            {
                // Two statements per row. The first sets the continue state, and the second raises
                // RetryTimes to 1 only if it is below 1, so a retry count that is already positive
                // is kept.
                sql.Add(string.Format("update Stdnt_ExamInfo set IsJudge='0',ExamType='1',OnlineState='2'  where ID={0}", SqlNumber(id)));
                 sql.Add(string.Format("update Stdnt_ExamInfo set RetryTimes =1  where ID={0} and RetryTimes <1", SqlNumber(id)));
            }
            return RequestHandler.ExecCommand(sql.ToArray());
        }

        public static int ContinueExam(string examId, List<string> lstId)
        {
            List<string> sql = new List<string>();
            foreach (string id in lstId)
            {
                // Same as the ID overload, but matches by StudentId within one exam.
                sql.Add(string.Format("update Stdnt_ExamInfo set IsJudge='0',ExamType='1',OnlineState='2'  where StudentId='{0}' and ExamId='{1}'", SqlText(id), SqlText(examId)));
                sql.Add(string.Format("update Stdnt_ExamInfo set RetryTimes =1  where StudentId='{0}' and ExamId='{1}' and RetryTimes <1", SqlText(id), SqlText(examId)));
            }
            return RequestHandler.ExecCommand(sql.ToArray());
        }

        //重新开始考试
        public static int ResetExam(List<string> lstId)
        {
            List<string> sql = new List<string>();
            foreach (string id in lstId)
            {
                // Clears used time, login and leave times and the room name, and adds one to
                // RetryTimes, so each reset consumes one more retry.
                sql.Add(string.Format("update Stdnt_ExamInfo set IsJudge='0',ExamType='2',OnlineState='0',UsedTime=0,RetryTimes=RetryTimes+1,LoginTime='',LeaveTime='',RoomName='' where  ID={0}", SqlNumber(id)));
            }
            return RequestHandler.ExecCommand(sql.ToArray());
        }

        public static int ResetExam(string examId, List<string> lstId)
        {
            List<string> sql = new List<string>();
            foreach (string id in lstId)
            {
                sql.Add(string.Format("update Stdnt_ExamInfo set IsJudge='0',ExamType='2',OnlineState='0',UsedTime=0,RetryTimes=RetryTimes+1,LoginTime='',LeaveTime='',RoomName='' where  StudentID='{0}' and ExamId='{1}'", SqlText(id), SqlText(examId)));
            }
            return RequestHandler.ExecCommand(sql.ToArray());
        }


        //开启考试
        public static int OpenExam(List<string> StudentIds, string ExamID)
        {
            // Only rows in state '3', the state CloseEaxam sets, go back to '0'; rows in any other
            // state stay as they are.
            string strSql = "update Stdnt_ExamInfo set OnlineState='0' where StudentId in (" + Func.AddFormat(StudentIds) + ")  and ExamId='" + SqlText(ExamID) + "' and OnlineState = '3'";
            return RequestHandler.ExecCommand(strSql);
        }

        //交卷
        public static string CommitExam(List<string> lstSids, string ExamID)
        {
            List<string> paperlist = new List<string>();
            foreach (string sid in lstSids)
            {
                // Builds each student's stub path under the exam folder. For example, exam E1 and
                // student S9 give E1\S9\Stub_S9.epp.
                paperlist.Add(string.Format(@"{0}\{1}\Stub_{1}.epp", ExamID, sid));
            }
            RequestInfo ri = new RequestInfo();
            ri.Gate = "EXAMINE";
            ri.Operate = "JUDGEPAPER";
            ri.StoreId = ExamID;
            ri.Params = paperlist.ToArray();
            // The reply bytes from the judge request are decoded with Encoding.Default and
            // returned as text.
            return System.Text.Encoding.Default.GetString(RequestHandler.SendMsg(ri));
        }



        //关闭考试
        public static int CloseEaxam(List<string> lst)
        {
            // Sets state '3' and clears ComputeName for the given row IDs, which OpenExam can
            // later move back to '0'.
            string strSql = "update Stdnt_ExamInfo set OnlineState='3',ComputeName='' where Id in (" + Func.Serialize(lst) + ")";
            return RequestHandler.ExecCommand(strSql);
        }
    }
}
