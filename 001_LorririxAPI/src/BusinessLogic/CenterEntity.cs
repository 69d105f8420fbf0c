/*
 * Plain holder for the one record that CenterLogic reads from and writes to Edu_BaseInfo, with one
 * string property per stored column.
 */
namespace Lorririx.NetExam.BLL
{
    ///<summary>
    ///中心实体类
    ///说明：教育局或考培中心基本信息
    ///</summary>
    public class CenterEntity
    {
        public string EduId { get; set; }
        public string EduName { get; set; }
        public string TouchMan { get; set; }
        public string Address { get; set; }
        public string telePhone { get; set; }


        public CenterEntity()
        {

        }
    }
}
