using System.ComponentModel;

namespace Lorririx.NetExam.BLL
{
    ///<summary>
    ///学生实体类
    ///说明：学生基本信息
    ///</summary>
    public class StudentEntity
    {
        /// <summary>
        /// Fields do not all match their property names: 部门 reads and writes role, and 批次 reads and
        /// writes post.
        /// </summary>
        private string studentId;
        private string schoolId;
        private string name;
        private string sex;
        private string post;
        private string role;
        private string group;
        private string pwd;
        private string oldId;
        private string state;

        private string cardid;

        public StudentEntity()
        {
            
        }
        /// <summary>
        /// 考号
        /// </summary>
        public string 考号
        {
            get
            {
                return studentId;
            }
            set
            {
                studentId = value;
            }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string 姓名
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public string 性别
        {
            get
            {
                return sex;
            }
            set
            {
                sex = value;
            }
        }

        /// <summary>
        /// Backed by cardid and visible, like the other Chinese-named properties.
        /// </summary>
        public string 证件号
        {
            get
            {
                return cardid;
            }
            set
            {
                cardid = value;
            }
        }
        /// <summary>
        /// 分组
        /// </summary>
        public string 分组
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }
        /// <summary>
        /// 部门
        /// </summary>
        public string 部门
        {
            get
            {
                return role;
            }
            set
            {
                role=value;
            }
        }
        /// <summary>
        /// 批次
        /// </summary>
        public string 批次
        {
            get
            {
                return post;
            }
            set
            {
                post=value;
            }
        }

        /// <summary>
        /// Has no Browsable(false), so it appears in property-listing components next to the other
        /// visible properties.
        /// </summary>
        public string 密码
        {
            get
            {
                return pwd;
            }
            set
            {
                pwd = value;
            }
        }

        /// <summary>
        /// Hidden from property lists, so it has to be set in code rather than edited through such
        /// a component.
        /// </summary>
        [Browsable(false)]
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
        [Browsable(false)]
        public string OldId
        {
            get
            {
                return oldId;
            }
            set
            {
                oldId=value;
            }
        }

        [Browsable(false)]
        public string OnlineState
        {
            get
            {
                return state;
            }
            set
            {
                state=value;
            }
        }

        /// <summary>
        /// An auto-property with no named field; it stays null until set.
        /// </summary>
        [Browsable(false)]
        public byte[] Photo
        {
            get;
            set;
        }

    }
}
