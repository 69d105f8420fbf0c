/*
 * Holds the signed-in examinee's details in static properties, so there is one set per process,
 * readable and writable from anywhere without passing an instance.
 */
using System.Drawing;

namespace Lorririx.NetExam.ExamClient.BLL
{
    public class Examnee
    {
        public static string ExamneeId { get; set; }

        public static string CardId { get; set; }

        public static string Name { get; set; }

        public static string Sex { get; set; }

        public static string GroupId { get; set; }

        public static string GroupName { get; set; }

        public static string Role { get; set; }

        public static string IPAdress { get; set; }

        public static Image Photo { get; set; }
       
    }
}
