/*
 * Carries an exam ID, slot and room numbers, and start and stop times as mutable public fields.
 */
namespace Lorririx.NetExam.BLL
{
    using System.Runtime.CompilerServices;

    public class ExamTimeEntity
    {
        public string ExamID = "";
        public int ExamTimeId = 0;
        public int RoomId = 0;
        /// <summary>
        /// Times stay as text, defaulting to empty rather than null, and are not parsed or checked
        /// here.
        /// </summary>
        public string StartTime = "";
        public string StopTime = "";
    }
}
