/*
 * Holds one student as shown in a grid. The Chinese-named properties become grid columns under
 * those names, while Browsable(false) hides the bookkeeping ones. ExamLogic reads it when adding
 * or updating Stdnt_BaseInfo rows.
 */
using System.ComponentModel;

namespace Lorririx.NetExam.ExamClient.BLL
{
    /// <summary>
    /// DataGridView对应实体
    /// </summary>
    public class StudentEntity
    {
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

        public string 考号 { get { return studentId; } set { studentId = value; } }
        public string 姓名 { get { return name; } set { name = value; } }
        public string 性别 { get { return sex; } set { sex = value; } }
        public string 证件号 { get { return cardid; } set { cardid = value; } }
        public string 班级 { get { return group; } set { group = value; } }
        public string 岗位 { get { return post; } set { post = value; } }
        public string 人员类别 { get { return role; } set { role = value; } }
        /// <summary>
        /// Holds the password, which AddStudentInfo stores in the ExamneeId column.
        /// </summary>
        public string 密码 { get { return pwd; } set { pwd = value; } }

        [Browsable(false)]
        public string SchoolId { get { return schoolId; } set { schoolId = value; } }
        [Browsable(false)]
        public string OldId { get { return oldId; } set { oldId = value; } }
        [Browsable(false)]
        public string OnlineState { get { return state; } set { state = value; } }

        public byte[] Photo { get; set; }//照片

    }
}
