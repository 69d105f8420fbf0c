/*
 * Reads the data printed on admission tickets and seat cards. Each query joins the student's base
 * record to their exam placement and left-joins the batch times, so a placement with no matching
 * Exam_Time row still comes back, with empty StartTime and EndTime. The query is assembled as text
 * and passed to RequestHandler.ExecuteQuery, and the result comes back as a DataSet whose table is
 * named "Examnees". Every caller-supplied value goes through SqlText before it is placed inside
 * quotes.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 摘 要: 考生准考证与座位卡管理逻辑定义
    /// </summary>
    public class CertPrinter
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null input returns null, which string concatenation then
        /// treats as empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取给定考试场次下考生考证信息。
        /// </summary>
        /// <param name="ExamId">考试编号</param>
        /// <param name="ExamTimeId">场次编号</param>
        /// <returns></returns>
        public static DataSet getStudents(string ExamId, string ExamTimeId)
        {
            string strWhere;
            // Only an exactly empty string drops the batch filter and returns every batch of the
            // exam. A null ExamTimeId still takes this branch, so the filter compares ExamTimeId
            // with an empty literal.
            if (ExamTimeId != string.Empty)
            {
                strWhere = "s.ExamId = '" + SqlText(ExamId) + "' and s.ExamTimeId = '" + SqlText(ExamTimeId) + "'";
            }
            else
            {
                strWhere = "s.ExamId = '" + SqlText(ExamId) + "'";
            }
            string strSelectString = "select a.StudentId,a.ExamneeId,a.Name,a.Sex,a.Photo,s.RoomName" +
                ",s.SeatNo,k.StartTime,k.EndTime from ((Stdnt_BaseInfo as a inner join Stdnt_ExamInfo s on " +
                "a.StudentId = s.StudentId) left join Exam_Time k on s.ExamId=k.ExamId and s.ExamTimeId=k.ExamTimeId) where " + strWhere;
            return RequestHandler.ExecuteQuery(strSelectString, "Examnees");
        }

        /// <summary>
        /// 指定要获取的特定考试场次下考生考证信息。
        /// </summary>
        /// <param name="ExamId">考试编号</param>
        /// <param name="lst">考生列表</param>
        /// <returns></returns>
        public static DataSet getStudents(string ExamId, List<string> lst)
        {
            //选择项名
            string stuIds = "";

            // Builds a quoted, comma-separated list with a trailing comma, which the next step
            // trims; for example ["a","b"] becomes ('a','b').
            foreach (string sid in lst)
            {
                stuIds += "'" + SqlText(sid) + "',";
            }

            stuIds = "(" + stuIds.TrimEnd(',') + ")";

            string strSelectString = "select a.StudentId,a.ExamneeId,a.Name,a.Sex,a.Photo,s.RoomName" +
                ",s.SeatNo,k.StartTime,k.EndTime from ((Stdnt_BaseInfo as a inner join Stdnt_ExamInfo s on " +
                "a.StudentId = s.StudentId) left join Exam_Time k on s.ExamId=k.ExamId and s.ExamTimeId=k.ExamTimeId) where s.ExamId ='" +
                SqlText(ExamId) + "' and  s.StudentId in " + stuIds;

            return RequestHandler.ExecuteQuery(strSelectString, "Examnees");
        }

        /// <summary>
        /// 获取指定考试编号下所有考生
        /// </summary>
        /// <param name="strExamId">考试编号</param>
        /// <returns></returns>
        public static DataSet getAllStudents(string strExamId)
        {
            //选择项名
            string strSelectString = "select s.StudentId,a.ExamneeId,a.Name,a.Sex,a.Photo,s.RoomName" +
                ",s.SeatNo,k.StartTime,k.EndTime from ((Stdnt_BaseInfo as a inner join Stdnt_ExamInfo s on a.StudentId = s.StudentId) left join Exam_Time k on s.ExamId=k.ExamId and " +
                "s.ExamTimeId=k.ExamTimeId) where s.ExamId='" + SqlText(strExamId) + "'";
            // Gives the same columns as getStudents, for every batch of the exam, with no student
            // or batch filter.
            return RequestHandler.ExecuteQuery(strSelectString, "Examnees");
        }


        /// <summary>
        /// 获取单个考生考证信息。
        /// </summary>
        /// <param name="studentId">考生编号</param>
        /// <returns></returns>
        public static DataSet getSingleStudent(string studentId)
        {
            //选择项名
            string strSelectString = "select s.StudentId,a.ExamneeId,a.SchoolId,a.Name,a.Sex,a.Photo" +
                ",s.RoomId,s.RoomName,s.ExamTimeId,s.SeatNo,k.StartTime,k.EndTime from((Stdnt_BaseInfo as a inner join Stdnt_ExamInfo s on a.StudentId = s.StudentId) left join Exam_Time k on s.ExamId=k.ExamId" +
                " and s.ExamTimeId=k.ExamTimeId) where s.StudentId='" + SqlText(studentId) + "'";
            // There is no ExamId filter, so a student placed in several exams gives one row per
            // exam. This query also returns SchoolId, RoomId and ExamTimeId, which the list
            // queries leave out.
            return RequestHandler.ExecuteQuery(strSelectString, "Examnees");
        }
    }
}
