/*
 * Reads and writes student records and student groups in Stdnt_BaseInfo, Stdnt_Group,
 * Stdnt_ExamInfo and Sys_User_Group through RequestHandler. Some methods run parameterized
 * commands, some run literal SQL built with EscapeSql, and the get...Sql methods only return
 * statement text, which callers can batch and pass to CommitSql. The listing queries look at
 * SysEnv.UserGroup; when it is non-empty, they return only groups linked to SysEnv.UserId in
 * Sys_User_Group. StudentEntityFactory turns a row from those student queries back into a
 * StudentEntity. Deleting or renaming a group also rewrites GroupId on student rows, so those
 * students move to 'root' or to the new id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lorririx.API.Common;
using System.IO;
using System.Drawing;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 考生信息逻辑类
    /// </summary>
    public class StudentLogic
    {
        public StudentLogic()
        { 
        
        }
        
        //通过数据行对象创建一个考生对象
        public static StudentEntity StudentEntityFactory(DataRow row)
        {
            // The column names must match the select lists in getInitialData and ReadStudents, or
            // the row indexer throws. ExamneeId fills 密码, Role fills 部门 and Post fills 批次. Only
            // Name is trimmed, Photo is not copied, and SchoolId comes from SysEnv.ProdID rather
            // than from the row.
            StudentEntity student=new StudentEntity();
            student.考号=row["StudentId"].ToString();
            student.姓名 = row["Name"].ToString().Trim();
            student.性别 = row["Sex"].ToString();
            student.证件号 = row["CardId"].ToString();
            student.分组 = row["GroupId"].ToString();
            student.密码 = row["ExamneeId"].ToString();
            student.部门 = row["Role"].ToString();
            student.批次 = row["Post"].ToString();
            student.OnlineState = row["OnlineState"].ToString();
            student.SchoolId = SysEnv.ProdID;
            return student;
        }

        //转义Sql字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, for
            // example O'Neil becomes O''Neil. A null input returns null, which string.Format
            // writes as an empty string, so the statement gets ''.
            return value == null ? null : value.Replace("'", "''");
        }

        //将逗号分隔的考号列表转换为带引号的Sql值列表
        private static string QuoteIdList(string ids)
        {
            // Turns a comma-separated id string into a quoted SQL list. For example, a, 'b''c',d
            // becomes 'a','b''c','d'. An empty string gives one empty item, '', and a null string
            // throws at Split.
            List<string> items = new List<string>();
            foreach (string part in ids.Split(','))
            {
                string id = part.Trim();
                // An id that is already wrapped in quotes is unwrapped and un-escaped first, so
                // EscapeSql below does not double its quotes a second time.
                if (id.Length >= 2 && id[0] == '\'' && id[id.Length - 1] == '\'')
                    id = id.Substring(1, id.Length - 2).Replace("''", "'");
                items.Add("'" + EscapeSql(id) + "'");
            }
            return string.Join(",", items.ToArray());
        }

        /// <summary>
        /// 获取树形分组列表
        /// </summary>
        public static DataSet getInitialData()
        {
            // Runs three queries in one ExecuteQuery call, and the names array gives each result
            // table its name: groups, students joined to their group name, and Sys_Param.
            DataSet _ds;
            String[] _ss = new string[3];
            String[] names = { "Stdnt_Group", "Stdnt_BaseInfo", " Sys_Param" };
            if (SysEnv.UserGroup != string.Empty)
            {
                _ss[0] = string.Format("select * from Stdnt_Group where GroupId in (select groupId from Sys_User_Group where UserId='{0}')",SysEnv.UserId);
                // A restricted user also sees students whose GroupId is null or 'root', so
                // ungrouped students stay visible. The left join keeps students whose group row is
                // missing, with GroupName null.
                _ss[1] = string.Format(@"select j.StudentId,j.SchoolId,j.Name,j.Sex,j.CardId,j.Post,j.Role,j.GroupId,b.GroupName,j.Photo,j.ExamneeId,j.OnlineState from (Stdnt_BaseInfo j left join Stdnt_Group b on j.GroupId=b.GroupId) where j.GroupId in (select groupId from Sys_User_Group where UserId='{0}') or j.GroupId is null or j.GroupId='root' order by j.StudentId asc", SysEnv.UserId);
                _ss[2] = "select * from Sys_Param";
                _ds = RequestHandler.ExecuteQuery(_ss, names);            
            }
            else
            {
                // The unrestricted branch selects four group columns, while the restricted branch
                // above selects every column.
                _ss[0] = "select GroupId,GroupName,SchoolId,ParentId from Stdnt_Group";
                _ss[1] = @"select j.StudentId,j.SchoolId,j.Name,j.Sex,j.CardId,j.Post,j.Role,j.GroupId,b.GroupName,j.Photo,j.ExamneeId,j.OnlineState from (Stdnt_BaseInfo j left join Stdnt_Group b on j.GroupId=b.GroupId) order by j.StudentId asc";
                _ss[2] = "select * from Sys_Param";
                _ds = RequestHandler.ExecuteQuery(_ss, names);
            }
            return _ds;
        }
        public static DataTable getGroupList()
        {
            String sql = "";
            DataSet _ds = null;

            if (SysEnv.UserGroup != string.Empty)
            {
                sql = string.Format("select GroupId,GroupName,SchoolId,ParentId from Stdnt_Group where GroupId in (select groupId from Sys_User_Group where UserId='{0}')", SysEnv.UserId);
                _ds = RequestHandler.ExecuteQuery(sql, "Stdnt_Group");
            }
            else
            {
                sql = "select GroupId,GroupName,SchoolId,ParentId from Stdnt_Group";
                _ds = RequestHandler.ExecuteQuery(sql, "Stdnt_Group");
            }
            // Only one query was run, so the first table is the Stdnt_Group result.
            return _ds.Tables[0];

        }
        /// <summary>
        /// 读取考生信息
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet ReadStudents()
        {
            string sql;
            // The restricted branch uses an inner join. Students whose GroupId has no matching
            // Stdnt_Group row are therefore left out, unlike in getInitialData, which also admits
            // null and 'root'.
            if (SysEnv.UserGroup != string.Empty)
                sql = string.Format(@"select j.StudentId,j.SchoolId,j.Name,j.Sex,j.CardId,j.Post,j.Role,j.GroupId,b.GroupName,j.Photo,j.ExamneeId,j.OnlineState from (Stdnt_BaseInfo j inner join Stdnt_Group b on j.GroupId=b.GroupId) where j.GroupId in (select groupId from Sys_User_Group where UserId='{0}') order by j.StudentId asc", SysEnv.UserId);
            else
                sql = "select j.StudentId,j.SchoolId,j.Name,j.Sex,j.CardId,j.Post,j.Role,j.GroupId,b.GroupName,j.Photo,j.ExamneeId,j.OnlineState from (Stdnt_BaseInfo j left join Stdnt_Group b on j.GroupId=b.GroupId) order by j.StudentId asc";
            return RequestHandler.ExecuteQuery(sql, "Stdnt_BaseInfo");
        }

        /// <summary>
        /// 添加考生信息
        /// </summary>
        /// <param name="student">考生实体对象</param>
        public static void Add(StudentEntity student)
        {
            //检查考生信息记录是否已经存在
            if (!StudentIsExist(student.考号))
            {
                // Reaches this insert only when StudentIsExist found no row with this 考号;
                // otherwise the else branch throws.
                string sql = "insert into Stdnt_BaseInfo(StudentId,Name,Sex,GroupId,CardId,Post,Role,SchoolId,ExamneeId,OnlineState,Photo) values(@StudentId,@Name,@Sex,@GroupId,@CardId,@Post,@Role,@SchoolId,@ExamneeId,@OnlineState,@Photo)";

                // 考号, 姓名 and 证件号 are trimmed before storing, so each of them must be non-null or
                // Trim throws. Photo is passed as it is.
                SerialParameter[] parameters = new SerialParameter[]
                {
                    new SerialParameter("@StudentId" , student.考号.Trim()),
                    new SerialParameter("@Name" , student.姓名.Trim()),
                    new SerialParameter("@Sex" , student.性别),
                    new SerialParameter("@GroupId",student.分组),
                    new SerialParameter("@CardId" , student.证件号.Trim()),
                    new SerialParameter("@Role" , student.部门),
                    new SerialParameter("@Post" , student.批次),
                    new SerialParameter("@SchoolId" , student.SchoolId),
                    new SerialParameter("@ExamneeId" , student.密码),
                    new SerialParameter("@OnlineState" , student.OnlineState),
                    new SerialParameter("@Photo" , student.Photo)
                };
                
                RequestHandler.ExecCommand(sql, parameters);
            }
            else
            {
                throw new Exception("考号重复！");
            }
        }
        //生成添加考生信息在线考试版的人员Sql语句
        public static string getInsertSql(StudentEntity student)
        {
                // Returns statement text without running it, so the caller can batch it through
                // CommitSql. Unlike Add, it makes no duplicate check and leaves out the Photo
                // column, and only 考号 is trimmed.
                return string.Format("insert into Stdnt_BaseInfo(StudentId,Name,Sex,CardId,GroupId,Role,Post,SchoolId,ExamneeId,OnlineState) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}')", EscapeSql(student.考号.Trim()), EscapeSql(student.姓名), EscapeSql(student.性别), EscapeSql(student.证件号), EscapeSql(student.分组), EscapeSql(student.部门), EscapeSql(student.批次), student.SchoolId, EscapeSql(student.密码), EscapeSql(student.OnlineState));
        }
        /// <summary>
        /// 修改考生信息在线考试版
        /// </summary>
        /// <param name="student">考生对象</param>
        public static void Update(StudentEntity student)
        {
            RequestHandler.ExecCommand(getUpdateSql(student));   
        }
        //生成修改考生信息的Sql语句,在线考试版
        public static string getUpdateSql(StudentEntity student)
        { 
            // The WHERE clause matches on OldId, so the 考号 itself can be changed; OldId must hold
            // the id the row had before the edit. Photo and SchoolId are not touched.
            return string.Format("update Stdnt_BaseInfo set StudentId = '{0}', Name='{1}',Sex='{2}',GroupId='{3}',Role = '{4}',Post = '{5}',ExamneeId = '{6}',OnlineState = '{7}',CardId='{8}' where StudentId='{9}'", EscapeSql(student.考号), EscapeSql(student.姓名), EscapeSql(student.性别), EscapeSql(student.分组), EscapeSql(student.部门), EscapeSql(student.批次), EscapeSql(student.密码), EscapeSql(student.OnlineState), EscapeSql(student.证件号), EscapeSql(student.OldId));
        }
        /// <summary>
        /// 提交Sql语句在线考试版,并返回操作结果
        /// </summary>
        /// <param name="sqls">sql语句列表</param>
        public static int CommitSql(string[] sqls)
        {
            // Returns whatever count RequestHandler.ExecCommand reports for the whole batch.
            return RequestHandler.ExecCommand(sqls); 
        }
        /// <summary>
        /// 更新照片
        /// </summary>
        /// <param name="FileName">照片名称</param>
        public static void UpdatePhoto(string FileName, string StudentID)
        {
            // Reads the file into a byte array sized by the stream length, then stores it with a
            // parameterized update. A missing file throws from File.OpenRead before any database
            // work.
            FileStream fs = File.OpenRead(FileName);//OpenRead
            byte[] bt = new byte[fs.Length];
            fs.Read(bt,0,bt.Length);
            fs.Close();
            
            SerialParameter[] par=new SerialParameter[]
            {
                new SerialParameter("@pic",bt),
                new SerialParameter("@StudentId",StudentID)
            };
            String sql = "update Stdnt_BaseInfo set Photo=@pic  where StudentId=@StudentId";
            RequestHandler.ExecCommand(sql, par);
        }
        /// <summary>
        /// 更新照片
        /// </summary>
        /// <param name="content">照片内容</param>
        public static bool UpdatePhoto(byte[] content, string StudentID)
        {
            SerialParameter[] par = new SerialParameter[]
            {
                new SerialParameter("@pic",content),
                new SerialParameter("@StudentId",StudentID)
            };
            String sql = "update Stdnt_BaseInfo set Photo=@pic  where StudentId=@StudentId";
            // Returns true only when ExecCommand reports more than zero, so an id that matches no
            // row gives false.
            return RequestHandler.ExecCommand(sql, par) > 0;
            
        }
        /// <summary>
        /// 删除考生信息
        /// </summary>
        public static bool DelStudentInfo(string strStudentID)
        {
            // For example, 1001,1002 becomes '1001','1002'. The same list removes the base record
            // and the exam records in one batch, and the result is true when the batch reports
            // more than zero.
            string idList = QuoteIdList(strStudentID);
            string[] sql = new string[2]{
                "delete from Stdnt_BaseInfo where StudentId in (" + idList + ")",
                "delete from Stdnt_ExamInfo where StudentId in (" + idList + ")"
            };
            return RequestHandler.ExecCommand(sql) > 0;
        }

        /// <summary>
        /// 考生是否存在
        /// </summary>
        private static bool StudentIsExist(string strStudentID)
        {
            // Func.ConvertToInt32 turns the scalar text into a count, and any count above zero
            // means the 考号 is taken.
            String sql = "select count(*) from Stdnt_BaseInfo where StudentId='" + EscapeSql(strStudentID) + "'";
            String countStr = RequestHandler.ExecuteScalar(sql);
            return Func.ConvertToInt32(countStr) > 0;
        }

        /// <summary>
        /// 设置考生的分组
        /// </summary>
        public static void SetGroup(string GroupId, string StudentId)
        {
            String sql = "update Stdnt_BaseInfo set GroupId = @GroupId where StudentId=@StudentId";
            SerialParameter[] par = new SerialParameter[]
            {
                new SerialParameter("@GroupId", GroupId),
                new SerialParameter("@StudentId", StudentId)
            };
            RequestHandler.ExecCommand(sql, par);
        }

        /// <summary>
        /// 增加考生分组
        /// </summary>
        public static int AddGroup(string GroupId, string GroupName,string parentId)
        {
            return RequestHandler.ExecCommand(getInsertGroupSql(GroupId, GroupName, parentId));
        }

        public static string[] getInsertGroupSql(string GroupId, string GroupName, string parentId)
        {
            List<string> sql = new List<string>();
            // For a role "2" user or a group-restricted user, the new group is also linked to the
            // current user in Sys_User_Group, so it appears in their filtered group and student
            // queries. AddGroup sends both statements in one ExecCommand call.
            if (SysEnv.UserRole == "2" || SysEnv.UserGroup != string.Empty)//分中心用户操作
            {
                sql.Add(string.Format("insert into Stdnt_Group(GroupId,GroupName,ParentId) values('{0}','{1}','{2}')",
                EscapeSql(GroupId), EscapeSql(GroupName), EscapeSql(parentId)));
                sql.Add(string.Format("insert into Sys_User_Group(userId,groupId) values('{0}','{1}')",SysEnv.UserId,EscapeSql(GroupId)));
            }
            else//市级用户添加
            {
                sql.Add(string.Format("insert into Stdnt_Group(GroupId,GroupName,ParentId) values('{0}','{1}','{2}')",
                    EscapeSql(GroupId), EscapeSql(GroupName), EscapeSql(parentId)));            
            }
            return sql.ToArray();
        }
        //删除分组
        public static void DelGroup(string GroupId)
        {
            string[] sql = new String[2];
            // The group row is deleted and its students are moved to 'root', which the restricted
            // query in getInitialData always includes.
            sql[0] = "delete from Stdnt_Group where GroupId='" + EscapeSql(GroupId) + "'";
            sql[1] = "update Stdnt_BaseInfo set GroupId='root' where GroupId='" + EscapeSql(GroupId) + "'";
            RequestHandler.ExecCommand(sql);
        }
        //修改考生分组
        public static void UpdateGroup(string oldGroupId, string newGroupId, string GroupName)
        {
            //判断新的Id是否已经存在
            String sql = "select count(*) from Stdnt_Group where  (GroupId <> '" + EscapeSql(oldGroupId) + "' and GroupId='" + EscapeSql(newGroupId) + "') or (GroupId <> '" + EscapeSql(oldGroupId) + "' and  GroupName = '" + EscapeSql(GroupName) + "') ";
            // The count covers other groups that already use newGroupId or GroupName. The renamed
            // row itself is excluded by GroupId <> oldGroupId, so keeping the same id or name
            // passes. If group C already has the name X, renaming group A to X counts 1 and
            // throws.
            String countStr = RequestHandler.ExecuteScalar(sql);
            if (Func.ConvertToInt32(countStr) == 0)
            {
                // Updates the group row and the student rows in one batch, so students follow the
                // group to its new id.
                string[] _sql = new String[2];
                _sql[0] = "update Stdnt_Group set GroupId = '" + EscapeSql(newGroupId) + "', GroupName = '" + EscapeSql(GroupName) + "' where GroupId='" + EscapeSql(oldGroupId) + "'";
                _sql[1] = "update Stdnt_BaseInfo set GroupId='" + EscapeSql(newGroupId) + "' where GroupId='" + EscapeSql(oldGroupId) + "'";
                RequestHandler.ExecCommand(_sql);
            }
            else
                throw new Exception("分组编号或名称已经存在。");
        }

        public static string getUpdateGroupSql(string oldGroupId, string newGroupId, string GroupName,string ParentId)
        {
            // Changes only the name and parent of the row found by oldGroupId and leaves its
            // GroupId as it is.
            return "update Stdnt_Group set GroupName = '" + EscapeSql(GroupName) + "', ParentId = '" + EscapeSql(ParentId) + "' where GroupId='" + EscapeSql(oldGroupId) + "'";
        }

        //检查分组是否已经存在
        public static bool GroupIsExist(string GroupId, string GroupName)
        {
            // True when any group matches either the id or the name, so a name clash alone is
            // enough.
            String sql = "select count(*) from Stdnt_Group where GroupId='" + EscapeSql(GroupId) + "' or GroupName = '" + EscapeSql(GroupName) + "'";
            String countStr = RequestHandler.ExecuteScalar(sql);

            return Func.ConvertToInt32( countStr ) > 0;
        }

        //清除考生照片
        public static void ClearPhoto(string studentID)
        {
            // Sets Photo to null instead of an empty array, so the column holds no image data at
            // all.
            string sql = "update Stdnt_BaseInfo set Photo=null where StudentId = @StudentId";
            SerialParameter[] par = new SerialParameter[]
            {
                new SerialParameter("@StudentId", studentID)
            };
            RequestHandler.ExecCommand(sql, par);
        }

        //获取考生总数
        public static int getStudentCount()
        {
            // Counts every student with no SysEnv.UserGroup filter, unlike the listing queries
            // above.
            string sql = "select count(StudentId) from Stdnt_BaseInfo";
            string value = RequestHandler.ExecuteScalar(sql);
            return Func.ConvertToInt32(value);
        }
        /// <summary>
        /// 获取人员抓拍照片
        /// </summary>
        /// <param name="StudentID">人员考号</param>
        /// <param name="ExamId">考试编号</param>
        /// <returns>照片</returns>
        public static Image getCapturePhoto(string StudentID,string ExamId)
        {
            string sql = string.Format("select Photo from Stdnt_ExamInfo where StudentId='{0}' and ExamId = '{1}'",EscapeSql(StudentID),EscapeSql(ExamId));
            DataSet ds = RequestHandler.ExecuteQuery(sql, "Stdnt_ExamInfo");
            // DBNull converts to an empty string, so a missing row and a null Photo both fall
            // through to return null.
            if (ds.Tables["Stdnt_ExamInfo"].Rows.Count > 0&&ds.Tables["Stdnt_ExamInfo"].Rows[0]["Photo"].ToString().Length>0)
            {
                // The cast expects the column to hold binary data. The MemoryStream is left open
                // because Image.FromStream needs the stream for as long as the image is used.
                byte[] photo = (byte[])ds.Tables["Stdnt_ExamInfo"].Rows[0]["Photo"];
                MemoryStream mem = new MemoryStream(photo);
                return Image.FromStream(mem);
            }
            return null;            
        }
    }
     /// <summary>
     /// ExamSite and ExamCenter are fixed at 0 and 1, so stored numeric forms keep their meaning
     /// even if the members are reordered.
     /// </summary>
     public enum VersoinType
    {
        /// <summary>
        /// 考点版
        /// </summary>        
        ExamSite = 0,
        /// <summary>
        /// 企业版
        /// </summary>
        ExamCenter = 1
    }
}
