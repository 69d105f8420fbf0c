/*
 * A plain record of one exam as read from Exam_List.
 */
namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 考试（Exam_List）
    /// </summary>
    public class ExamEntity
    {
        public string ExamID = "";
        public string ExamName = "";
        /// <summary>
        /// The start and stop times are kept as text, not DateTime, so any parsing is left to the
        /// code that reads them.
        /// </summary>
        public string ExamStartTime = "";
        public string ExamStopTime = "";
        /// <summary>考试时长（分钟）</summary>
        public int ExamTimeLength;
        /// <summary>最短考试时间（分钟）</summary>
        public int MinTimeLen;
        /// <summary>考试选项，以 | 分隔的标志位</summary>
        public string Option = "";
        public string StoreId = "";
        public string ExamState = "";
        /// <summary>"-1" 为练习模式</summary>
        public string TrainMode = "";
    }
}
