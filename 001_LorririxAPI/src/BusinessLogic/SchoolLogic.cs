/*
 * Static data access for schools, school groups, system parameters and bulk clean-up; each method
 * builds SQL text and hands it to RequestHandler to query or execute. Caller values are spliced
 * into the SQL. Text goes through Esc to double single quotes, numeric ids go through Num to be
 * re-printed as plain integers, and comma-separated school lists go through InList. Saves choose
 * insert or update by whether SchoolEntity.ID is null or empty. Multi-query reads return one
 * DataSet whose tables take the names listed alongside the queries, matched by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Lorririx.API.Common;
using System.IO;
using System.Globalization;

namespace Lorririx.NetExam.BLL
{
    public class SchoolLogic
    {
        /// <summary>
        /// 在系统初始化的时候加载处理
        /// </summary>
        public static DataSet InitializeLoad()
        {
            string[] sqlStrs = new string[]
            {
                "select a.*,b.RoleName from Sys_User as a left join Sys_Role as b on a.Role = b.RoleId",
                "select Id,schoolId,schoolName,Executer,Address,Telephone from Schl_Baseinfo",
                "select * from Sys_Param"

            };

            string[] tableNames = new string[] { "Sys_User", "Schl_Baseinfo", "Sys_Param" };

            return RequestHandler.ExecuteQuery(sqlStrs, tableNames);

        }

        /// <summary>
        /// Only the first row is mapped, and columns not read here, such as ZoneCode and AuditFlag,
        /// keep their defaults; with no rows, the entity keeps Port 1103 and a null ID.
        /// </summary>
        public static SchoolEntity getSchoolEntity()
        {
            SchoolEntity entity = new SchoolEntity();
            string sqlStr = "select * from Schl_Baseinfo";
            DataSet dataSet = RequestHandler.ExecuteQuery(sqlStr, "Schl_Baseinfo");
            if (dataSet != null && dataSet.Tables.Count>0 && dataSet.Tables[0].Rows.Count > 0)
            {
                entity.ID = dataSet.Tables[0].Rows[0]["id"].ToString();
                entity.SchoolId = dataSet.Tables[0].Rows[0]["schoolid"].ToString();
                entity.SchoolName = dataSet.Tables[0].Rows[0]["schoolName"].ToString();
                entity.Executer = dataSet.Tables[0].Rows[0]["Executer"].ToString();
                entity.Address = dataSet.Tables[0].Rows[0]["Address"].ToString();
                entity.Phone = dataSet.Tables[0].Rows[0]["Telephone"].ToString();
                entity.Port = dataSet.Tables[0].Rows[0]["port"].ToString();
            }
            return entity;
        }

        /// <summary>
        /// The returned DataSet holds groups first and schools second.
        /// </summary>
        public static DataSet getSchoolInfo()
        {

            string[] sqlStrs = new string[] { "select * from Schl_Group", "select * from Schl_Baseinfo" };

            string[] tableNames = new string[] { "Schl_Group", "Schl_BaseInfo" };
            return RequestHandler.ExecuteQuery(sqlStrs, tableNames);
        }       

        public static int getSchoolCount()
        {
            string sqlStr = "select count(*) from Schl_Baseinfo";
            string o = RequestHandler.ExecuteScalar(sqlStr);
            return Func.ConvertToInt32(o);
        }

        /// <summary>
        /// Expects RequestHandler to return a DataSet with at least one table; a null result throws
        /// when Tables is read.
        /// </summary>
        public static DataTable getGroupList()
        {
            string sqlStr = "select GroupId,GroupName,ParentId from Schl_Group";
            DataSet ds = RequestHandler.ExecuteQuery(sqlStr, "Schl_Group");

            return ds.Tables[0];
        }

        /// <summary>
        /// The group rows are stored under the table name Code_Zone. count(b.StudentId) gives 0 for
        /// a school without students, because the null StudentId produced by the left join is not
        /// counted.
        /// </summary>
        public static DataSet ReadZoneTreeData(string zoneCode)
        {
            string zc = zoneCode.TrimEnd(new char[] { '0' });
            string[] sqlStrs = new string[] { "select * from Schl_Group",
            "select a.*,count(b.StudentId) as StdntCount from Schl_BaseInfo a left join Stdnt_BaseInfo b on a.SchoolId = b.SchoolId group by a.ID" };
            string[] tabs = new string[] { "Code_Zone","Schl_BaseInfo" };

            return RequestHandler.ExecuteQuery(sqlStrs, tabs);
        }

        /// <summary>
        /// Students are counted per SchoolId in a subquery and then left-joined, so StdntCount is
        /// null, not 0, for a school with no students; schools are sorted by schoolId.
        /// </summary>
        public static DataSet getUnitInfo(string zoneCode)
        {
            string[] sqlStrs = new string[] { "select * from Schl_Group",
            string.Format("select a.*,b.StdntCount from Schl_BaseInfo a left join (select SchoolId, count(*) as StdntCount from Stdnt_BaseInfo group by SchoolId) as  b on a.SchoolId = b.SchoolId order by a.schoolId",zoneCode) };
            string[] tabs = new string[] { "Schl_Group", "Schl_BaseInfo" };

            return RequestHandler.ExecuteQuery(sqlStrs, tabs);
        }

        /// <summary>
        /// Students of one school are returned in ascending StudentId order; Esc stops a quote in
        /// schoolId from ending the literal.
        /// </summary>
        public static DataSet getStudentInfo(string schoolId)
        {
            string sqlStr = String.Format("select * from Stdnt_BaseInfo where SchoolId = '{0}' order by StudentId asc", Esc(schoolId));

            return RequestHandler.ExecuteQuery(sqlStr, "Stdnt_BaseInfo");
        }

        /// <summary>
        /// Trailing zeros are stripped so the code works as a prefix: 320100 becomes 3201, and like
        /// '3201%' matches 3201 and every code under it. A code made only of zeros trims to empty,
        /// and like '%' then matches every row. Zones and schools are filtered by the prefix, but
        /// the third query counts students for every school that has any, since the inner join
        /// drops schools with none.
        /// </summary>
        public static DataSet ReadSchoolStudentCount(string zoneCode)
        {
          string zc = Esc(zoneCode.TrimEnd(new char[] { '0' }));
          string[] sqlStrs = new string[] { 
              "select * from Code_Zone where DM like '" + zc + "%'",
              "select SchoolId,SchoolName from Schl_BaseInfo where ZoneCode like '" + zc + "%'",             
              "select b.SchoolId,b.SchoolName,count(*) as StudentCount from (Stdnt_BaseInfo j inner join Schl_Baseinfo b on j.SchoolId=b.SchoolId) group by b.SchoolId,b.SchoolName  order by b.SchoolId asc"
          };


            string[] tabs = new string[] { "Code_Zone", "Schl_BaseInfo" , "Stdnt_BaseInfo" };

            return RequestHandler.ExecuteQuery(sqlStrs, tabs);
        }


        /// <summary>
        /// Writes one insert or update that also covers the group and password columns. AuditFlag
        /// and ID go in unquoted, so Num throws if either is not an integer. Returns true when
        /// RequestHandler reports more than zero.
        /// </summary>
        public static bool updateSchoolInfo(SchoolEntity se)
        {

            string sqlStr;
            if (se.ID == null || se.ID == "")
                sqlStr = string.Format("insert into Schl_Baseinfo(schoolId,schoolName,ZoneCode,Executer,address,telephone,groupId,groupName,Pwd,AuditFlag) values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}',{9})",
                    Esc(se.SchoolId), Esc(se.SchoolName), Esc(se.ZoneCode), Esc(se.Executer),Esc(se.Address), Esc(se.Phone), Esc(se.GroupId), Esc(se.GroupName), Esc(se.PassWord), Num(se.AuditFlag));
            else
                sqlStr = string.Format("update Schl_Baseinfo set schoolId = '{0}',schoolName='{1}',ZoneCode = '{2}',Executer='{3}',address='{4}',telephone = '{5}',groupId = '{6}',groupName = '{7}',Pwd = '{8}',AuditFlag = {9} where Id = {10}",
                    Esc(se.SchoolId), Esc(se.SchoolName), Esc(se.ZoneCode),Esc(se.Executer), Esc(se.Address), Esc(se.Phone), Esc(se.GroupId), Esc(se.GroupName), Esc(se.PassWord), Num(se.AuditFlag), Num(se.ID));

            

            return RequestHandler.ExecCommand(sqlStr) > 0;
        }

        /// <summary>
        /// Saves the school without the group or password columns, then moves student and result
        /// rows from OldSchoolId to the new SchoolId, so changing a school's id keeps its linked
        /// rows. The three statements are sent together as one array.
        /// </summary>
        public static bool setSchoolInfo(SchoolEntity se)
        {
            string[] sqlStr = new string[3];
            if (se.ID == null || se.ID == "")
                sqlStr[0] = string.Format("insert into Schl_Baseinfo(schoolId,schoolName,ZoneCode,Executer,address,telephone,AuditFlag) values('{0}','{1}','{2}','{3}','{4}','{5}',{6})",
                    Esc(se.SchoolId), Esc(se.SchoolName), Esc(se.ZoneCode), Esc(se.Executer), Esc(se.Address), Esc(se.Phone), Num(se.AuditFlag));
            else
                sqlStr[0] = string.Format("update Schl_Baseinfo set schoolId = '{0}',schoolName='{1}',ZoneCode = '{2}',Executer='{3}',address='{4}',telephone = '{5}',AuditFlag = {6} where id = {7}", Esc(se.SchoolId),
                    Esc(se.SchoolName), Esc(se.ZoneCode),Esc(se.Executer), Esc(se.Address), Esc(se.Phone), Num(se.AuditFlag), Num(se.ID));

            sqlStr[1] = string.Format("update Stdnt_BaseInfo set SchoolId = '{0}' where SchoolId = '{1}'", Esc(se.SchoolId), Esc(se.OldSchoolId));
            sqlStr[2] = string.Format("update Rslt_List set SchoolId = '{0}' where SchoolId = '{1}'", Esc(se.SchoolId), Esc(se.OldSchoolId));

            return RequestHandler.ExecCommand(sqlStr)>0;
        }

        /// <summary>
        /// Runs the same insert or update as the first statement of setSchoolInfo, but leaves
        /// student and result rows untouched.
        /// </summary>
        public static bool setCenterInfo(SchoolEntity se)
        {
            string sqlStr;
            if (se.ID == null || se.ID == "")
                sqlStr = string.Format("insert into Schl_Baseinfo(schoolId,schoolName,ZoneCode,Executer,address,telephone,AuditFlag) values('{0}','{1}','{2}','{3}','{4}','{5}',{6})",
                    Esc(se.SchoolId), Esc(se.SchoolName), Esc(se.ZoneCode), Esc(se.Executer), Esc(se.Address), Esc(se.Phone), Num(se.AuditFlag));
            else
                sqlStr = string.Format("update Schl_Baseinfo set schoolId = '{0}',schoolName='{1}',ZoneCode = '{2}',Executer='{3}',address='{4}',telephone = '{5}',AuditFlag = {6} where id = {7}", Esc(se.SchoolId),
                    Esc(se.SchoolName), Esc(se.ZoneCode), Esc(se.Executer), Esc(se.Address), Esc(se.Phone), Num(se.AuditFlag), Num(se.ID));
            
            return RequestHandler.ExecCommand(sqlStr) > 0;
        }

        /// <summary>
        /// With no ID, a new row holding only the port is inserted and the other columns take their
        /// database defaults; otherwise only the port of that row changes.
        /// </summary>
        public static bool setPort(SchoolEntity school)
        {
            string sqlStr;
            if (school.ID == null || school.ID == "")
                sqlStr = string.Format("insert into Schl_Baseinfo(port) values('{0}')", Esc(school.Port));
            else
                sqlStr = string.Format("update Schl_Baseinfo set port = '{0}' where id = {1}", Esc(school.Port), Num(school.ID));

            return RequestHandler.ExecCommand(sqlStr)>0?true:false;
        }

        #region 数据初始化
        /// <summary>
        /// Deletes the ExamPage folder under path and creates it again empty; an exception from
        /// either step is caught and ignored, so the method returns normally either way.
        /// </summary>
        public static void EmptyPaper(string path)
        {
            try
            {
                FileSystemHelper.DelTree(path + "\\ExamPage");
                Directory.CreateDirectory(path + "\\ExamPage");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 初始化数据（学校版和考生版使用）
        /// </summary>
        public static void DataInitialize()
        {
            // Clears the school, student, exam, mode, paper and result tables in one batch;
            // Sys_User, Sys_Param, Schl_Group and Store_List are not in the list and keep their
            // rows.
            string[] sqlStrs = new string[] { "delete from Schl_BaseInfo", "delete from Schl_Msg", "delete from Stdnt_BaseInfo",
                      "delete from Stdnt_ExamInfo", "delete from Exam_List","delete from Mode_List","delete from Mode_Param","delete from Paper_List",
                     "delete from Paper_Questions", "delete from Rslt_List","delete from Stdnt_Group",  "delete from Schl_Place" , "delete from Exam_Time"};

            RequestHandler.ExecCommand(sqlStrs);
        }

        /// <summary>
        /// Each flag acts on its own, in this fixed order, with each block sent as a separate
        /// RequestHandler call. Clearing results also sets IsJudge to '0' on every Stdnt_ExamInfo
        /// row. delPaper clears the ExamPage folder through RequestHandler and touches no table.
        /// </summary>
        public static void EmptyData(bool delSchl, bool delStudent, bool delResult, bool delMode,bool delExamInfo, bool delPaper)
        {           
            if (delSchl)
            {
                string sqlStr = "delete from Schl_BaseInfo";
                RequestHandler.ExecCommand(sqlStr);
            }

            if (delResult)
            {
                string[] sqlStrs = new string[] { "delete from Rslt_List", "update Stdnt_ExamInfo set IsJudge='0'" };
                RequestHandler.ExecCommand(sqlStrs);
            }

            if (delExamInfo)
            {
                string[] sqlStrs = new string[] { "delete from Exam_Time", "delete from Exam_List"};
                RequestHandler.ExecCommand(sqlStrs);
            }

            if (delMode)
            {
                string[] sqlStrs = new string[] { "delete from Paper_Questions", "delete from Paper_List","delete from Mode_List"};
                RequestHandler.ExecCommand(sqlStrs);
            }

            if (delStudent)
            {
                string[] sqlStrs = new string[] {"delete from Stdnt_BaseInfo","delete from Stdnt_ExamInfo" };
                RequestHandler.ExecCommand(sqlStrs);
            }
            if (delPaper)
            {
                RequestHandler.ClearDir("ExamPage");
            }
        }

        #endregion


        /// <summary>
        /// Leaves out the store whose id is '1'; returns null when no DataSet or table comes back.
        /// </summary>
        public static DataTable ReadStoreListEnableDel()
        {
            string sqlStr = "select storeId,storeName from  Store_List where storeId <> '1'";
            DataSet dataSet = RequestHandler.ExecuteQuery(sqlStr,"Store_List");
            if (dataSet != null && dataSet.Tables.Count > 0 )
                return dataSet.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// InList turns the comma-separated ids into quoted literals, e.g. A1,'B2' gives in
        /// ('A1','B2'); the schools, their students and their Exam_School links are then removed
        /// for every listed id.
        /// </summary>
        public static bool DeleteSchool(string SchoolIds)
        {
            string idList = InList(SchoolIds);
            string[] sqlStrs = new string[] { "delete from Schl_BaseInfo where SchoolId in (" + idList + ")" , 
            "delete from Stdnt_BaseInfo where SchoolId in (" + idList + ")",
            "delete from Exam_School where SchoolId in (" + idList + ")"};

            return RequestHandler.ExecCommand(sqlStrs)>0;
        }

        #region 系统参数信息
        /// <summary>
        /// Returns all parameter rows, or null when no table comes back.
        /// </summary>
        public static DataTable getSysParam()
        {
            string sqlStr = "select * from Sys_Param";
            DataSet dataSet = RequestHandler.ExecuteQuery(sqlStr, "Sys_Param");
            if (dataSet != null && dataSet.Tables.Count > 0)
                return dataSet.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// Looks up one value by its name and returns RequestHandler's scalar result as a string.
        /// </summary>
        public static string getSysParam(string paramName)
        {
            string sqlStr = string.Format("select ParaValue from Sys_Param where ParaName = '{0}'", Esc(paramName));

            return RequestHandler.ExecuteScalar(sqlStr);
        }

        /// <summary>
        /// Deletes every parameter and re-inserts the six fixed names, each with value '0', so any
        /// other parameter names are lost. The names are constants and go in without Esc. The
        /// result is RequestHandler's count for the seven-statement batch.
        /// </summary>
        public static int resetSysParam()
        {
            List<string> sqlStrs = new List<string>();
            sqlStrs.Add("delete from Sys_Param");
            string[] paraNames = new string[]{"RegistOpenFlag","PaperSaveOption","UpdatePwdFlag","ErrLogFlag","AutoBakSpan","ClosePwdFlag"};
            foreach(string p in paraNames)
            {
                sqlStrs.Add( string.Format("insert into Sys_Param(ParaName,ParaValue) values('{0}','0')", p));
            }

            return RequestHandler.ExecCommand(sqlStrs.ToArray());
        }
        /// <summary>
        /// Only updates a name that already exists; if none matches, nothing is inserted and the
        /// count is 0. Any exception turns into -1, which keeps it apart from the 0 of no match.
        /// </summary>
        public static int setSysParam(string paramName, string paramVal)
        {
            string sqlStr = string.Format("update Sys_Param set ParaValue = '{0}'  where ParaName = '{1}'", Esc(paramVal), Esc(paramName));

            try
            {
                return RequestHandler.ExecCommand(sqlStr);
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region  分组
        /// <summary>
        /// parentId is stored as given; a null parentId becomes empty text in the row.
        /// </summary>
        public static int AddGroup(string GroupId, string GroupName, string parentId)
        {
            string sqlStr = "insert into Schl_Group(GroupId,GroupName,ParentId) values('" + Esc(GroupId) + "','" + Esc(GroupName) + "','"+Esc(parentId)+"')";            
            return RequestHandler.ExecCommand(sqlStr);
        }

        /// <summary>
        /// Removes the group and clears GroupId on the schools that pointed at it; their GroupName
        /// and any groups whose ParentId is this group are left unchanged.
        /// </summary>
        public static void DelGroup(string GroupId)
        {
            string[] sqlStr = new string[2];
            sqlStr[0]="delete from Schl_Group where GroupId='" + Esc(GroupId) + "'";
            sqlStr[1] = "update Schl_BaseInfo set GroupId='' where GroupId='" + Esc(GroupId) + "'";
            RequestHandler.ExecCommand(sqlStr);
        }

        /// <summary>
        /// Only Schl_Group changes; copies of the name stored in Schl_BaseInfo.GroupName keep the
        /// old text.
        /// </summary>
        public static void UpdateGroup(string oldGroupId, string GroupName)
        {
            string sqlStr = "update Schl_Group set  GroupName = '" + Esc(GroupName) + "' where GroupId='" + Esc(oldGroupId) + "'";
            RequestHandler.ExecCommand(sqlStr);
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted literal, e.g. it's becomes
        /// it''s; null is returned as null and prints as empty text in String.Format.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses the value as a 64-bit integer with invariant culture and prints it back, so only
        /// digits and an optional sign reach the SQL: " 42 " gives 42 and "+7" gives 7. Null throws
        /// ArgumentNullException, text like 5a throws FormatException, and values beyond the range
        /// of long throw OverflowException, all before any SQL is sent.
        /// </summary>
        private static string Num(string value)
        {
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on commas, trims each part, and strips one surrounding pair of single quotes
        /// (turning doubled quotes inside back into single ones) or of double quotes, then escapes
        /// and re-quotes the part. For example a, 'b''c' ,"d" gives 'a','b''c','d'. Null or empty
        /// input yields a single empty literal ''.
        /// </summary>
        private static string InList(string ids)
        {
            List<string> items = new List<string>();
            foreach (string part in (ids ?? "").Split(','))
            {
                string id = part.Trim();
                if (id.Length >= 2 && id[0] == '\'' && id[id.Length - 1] == '\'')
                    id = id.Substring(1, id.Length - 2).Replace("''", "'");
                else if (id.Length >= 2 && id[0] == '"' && id[id.Length - 1] == '"')
                    id = id.Substring(1, id.Length - 2);
                items.Add("'" + Esc(id) + "'");
            }
            return string.Join(",", items.ToArray());
        }

        #region 数据库升级
        /// <summary>
        /// Sends each statement in its own call, in array order, so later updates can use columns
        /// added earlier, e.g. Stdnt_Group.ParentId is set to 'root' only after it is added. Blank
        /// group ids become 'root', a null Store_List.Type becomes 0, and TotalScore is recomputed
        /// as the sum of the part scores, with ifnull counting a missing part as 0.
        /// </summary>
        public static void DatabaseUpgrade()
        {
            string[] sqlStrs = new string[]{
                //题型表
                "alter table Mode_Param add column Title varchar(100)",
                "alter table Mode_Param add column KnowText varchar(100)",
                "alter table Mode_Param add column EasyText varchar(100)",
                "alter table Mode_Param add column QuesTypeText varchar(100)",
                "alter table Mode_Param add column OrderIdx int",

                 //试题库
                "alter table Store_Questions add column RepeatFlag varchar(20)",

                 //试卷表
                "alter table Paper_Questions add column Title varchar(100)",

                 //考试小组
                "CREATE TABLE exam_group(GroupId VARCHAR(50) NOT NULL,GroupName VARCHAR(50) NOT NULL,ParentId VARCHAR(50) NOT NULL)",

                //学校分组
                "CREATE TABLE Schl_Group(GroupId varchar(36) NOT NULL,GroupName Varchar(60) NOT NULL)",

                //考场和学校对应
                "CREATE TABLE Exam_School(ExamId VARCHAR(50) NOT NULL, SchoolId VARCHAR(50) NOT NULL,Status int)",

                //状态码
                "CREATE TABLE Code_SchoolStatus(Id int NOT NULL, Name VARCHAR(50) NOT NULL,PRIMARY KEY(Id))",

                //学校注册密码
                "CREATE TABLE Store_Pwd (Passwords varchar(30)  NULL)",

                //用户的管理组
                "CREATE TABLE [Sys_User_Group]([ID] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT, [UserID] varchar(36) NOT NULL,[GroupId]  varchar(36))",

                //标准分
                "CREATE TABLE [Rslt_Standard]([ItemId] VARCHAR(4) NOT NULL,[Level] varchar(10) NOT NULL,[Score] real NULL )",

                //评估知识点
                "CREATE TABLE [Eval_Knowledge]([ID] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,     [ItemId] varchar(4) NOT NULL, [Code] varchar(10) NOT NULL, [Name] varchar(30) NOT NULL, [ParentCode] varchar(10) NOT NULL)",

                //学校表
                "alter table Schl_BaseInfo add column GroupId varchar(36)",

                 "alter table Schl_BaseInfo add column GroupName varchar(60)",

                 "alter table Schl_BaseInfo add column Pwd varchar(60)",
                
                //学校分组表
                "alter table Schl_Group add column ParentId varchar(50)",
                //考生表
                "alter table Stdnt_BaseInfo add column CardId varchar(18)",
                "alter table Stdnt_BaseInfo add column GroupName varchar(100)",
                "alter table Stdnt_BaseInfo add column FaceId varchar(32)",
                 "alter table Stdnt_BaseInfo add column PWD varchar(32)",

                 //学生考试信息表
                "alter table Stdnt_ExamInfo drop column RETRYTIMES",
                "alter table Stdnt_ExamInfo add column RetryTimes int",

                //成绩表
                  "alter table Rslt_Questions add column [Name] varchar(20)",

                //Exam_List
                "alter table Exam_List add column RetryTimes int",
                "alter table Exam_List add column [Range] varchar(200)",
                "alter table Exam_List add column MinTimeLen int",
                "alter table Exam_list add column GroupId VARCHAR(36)",                
                "alter table Exam_list modify COLUMN RANGE VARCHAR(500)",

                //Store_List
                "alter table Store_List add column Flag int",
                "alter table Store_List add column GroupId varchar(36)",
                "alter table Store_List add column SortId int",
                "alter table Store_List add column Type int",                

                //试题表                
                "alter table Store_Questions add column KnowText varchar(100)",

                //试卷表
                "alter table Paper_List add column FilePath varchar(255)",

                //成绩表
                "alter table Rslt_List add column LoginTime varchar(20)",
                "alter table Rslt_List add column UseTime int",
                 "alter table Rslt_List add column Input real",

                 //用户表
                 "alter table sys_user add column GroupId varchar(20)",

                //考试分组缺省根目录
                "alter table Stdnt_Group add column ParentId varchar(10)",
                "update Stdnt_Group set ParentId='root' where ParentId is null or ParentId=''",
              
                "update Store_List set GroupId='root' where GroupId is null or GroupId=''",
                "update Store_List set Type=0 where Type is null",

                 "update Exam_List set GroupId='root' where GroupId is null or GroupId=''",
            

                "update User_Role set Power='1|0|1|1|0|0|0|0' where RoleId='3'",

                 "update Rslt_List set TotalScore = ifnull(Single,0)+ifnull(Multi,0)+ifnull(Judge,0)+ifnull(Calking,0)+ifnull(Apply,0)+ifnull(Input,0)+ifnull(Oprate,0)"
                };

            foreach (string cmd in sqlStrs)
                RequestHandler.ExecCommand(cmd);

        }
        #endregion
    }
}
