/*
 * Reads and replaces the student groups assigned to a system user. It builds SQL strings with
 * single quotes doubled in the values and passes them to RequestHandler.
 */
using System.Collections.Generic;
using System.Data;
using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 系统用户可管理的考生分组（Sys_User_Group）
    /// </summary>
    public static class UserDal
    {
        /// <summary>全部考生分组（Stdnt_Group）与该用户已有的分组（Sys_User_Group）</summary>
        public static DataSet getUserGroup(string userId)
        {
            string[] sqls = { "select GroupId,GroupName,ParentId from Stdnt_Group",
                string.Format("select * from Sys_User_Group where UserId='{0}'", userId.Replace("'", "''")) };
            // Returns both results in one DataSet, with tables named Stdnt_Group and
            // Sys_User_Group.
            return RequestHandler.ExecuteQuery(sqls, new string[] { "Stdnt_Group", "Sys_User_Group" });
        }

        /// <summary>以选定的分组替换该用户的分组</summary>
        public static bool UpdateUserGroup(string userId, List<string> groupIds, string groupNames)
        {
            string id = userId.Replace("'", "''");
            List<string> sqls = new List<string>();
            // Existing rows are deleted first, then one insert runs per id, so an empty list
            // leaves the user with no groups. Returns true when ExecCommand reports a positive
            // count.
            sqls.Add(string.Format("delete from Sys_User_Group where UserId='{0}'", id));
            foreach (string g in groupIds)
                sqls.Add(string.Format("insert into Sys_User_Group(UserId,GroupId) values('{0}','{1}')", id, g.Replace("'", "''")));
            return RequestHandler.ExecCommand(sqls.ToArray()) > 0;
        }
    }
}
