/*
 * Mutable holder for one Schl_Baseinfo row, used by SchoolLogic both to read a school and, through
 * ID, to choose between insert and update when saving. Most fields start as empty strings so they
 * format into SQL as empty text, while id, executer and zoneCode start null. AuditFlag and Port
 * have non-empty defaults, and SchoolLogic parses AuditFlag as an integer.
 */
namespace Lorririx.NetExam.BLL
{
    ///<summary>
    ///学校实体类
    ///说明：学校基本信息
    ///</summary>
    public class SchoolEntity
    {
        /// <summary>
        /// A null or empty ID makes SchoolLogic insert a new row; any other value must parse as an
        /// integer, because it is placed unquoted in the update's where clause.
        /// </summary>
        private string id;
        private string schoolId="";//学校编号
        private string schoolName="";//学校名称
        private string address="";//地址 
        private string phone="";//电话 
        private string email="";//邮箱
        private string master="";//负责人
        private string executer;//执行人
        private string password="";//学校在打包时的统一密码
        /// <summary>
        /// Stored as text; getSchoolEntity overwrites it with the row's port column when a row
        /// exists.
        /// </summary>
        private string port="1103";//学校在打包时的统一端口
        private string license="";//授权号 
        /// <summary>
        /// Null by default; SchoolLogic's Esc passes null through and String.Format writes it as
        /// empty text.
        /// </summary>
        private string zoneCode;
        /// <summary>
        /// setSchoolInfo moves students and results away from this id to SchoolId; with the default
        /// empty string, those updates target rows whose SchoolId is empty.
        /// </summary>
        private string oldSchoolId="";
        /// <summary>
        /// Defaults to 0 so the numeric parse in SchoolLogic succeeds when the caller never sets
        /// it; a non-integer value throws before any SQL is sent.
        /// </summary>
        private string auditFlag = "0";
        /// <summary>
        /// GroupId and GroupName are saved together by updateSchoolInfo, while SchoolLogic.DelGroup
        /// clears only the GroupId column of affected schools.
        /// </summary>
        private string groupId="";
        private string groupName="";

        public SchoolEntity()
        {

        }

        public string ID
        {
            get
            {
                return id;
            }
            set
            {
               id=value;
            }
        }

        public string SchoolId
        {
            get
            {
                return schoolId;
            }
            set
            {
                schoolId=value;
            }
        }
        public string SchoolName
        {
            get
            {
                return schoolName;
            }
            set
            {
                schoolName=value;
            }
        }
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address=value;
            }
        }
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
            }
        }
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email=value;
            }
        }
        public string Master
        {
            get
            {
                return master;
            }
            set
            {
                master=value;
            }
        }
        public string Executer
        {
            get
            {
                return executer;
            }
            set
            {
                executer = value;
            }
        }
        public string ZoneCode
        {
            get
            {
                return zoneCode;
            }
            set
            {
                zoneCode=value;
            }
        }
        public string PassWord
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }
        public string Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }
        public string OldSchoolId
        {
            get
            {
                return oldSchoolId;
            }
            set
            {
                oldSchoolId=value;
            }
        }

        public string AuditFlag
        {
            get
            {
                return auditFlag;
            }
            set
            {
                auditFlag = value;
            }
        }

        public string GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }

        public string GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                groupName=value;
            }
        }
    }
}
