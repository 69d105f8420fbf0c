/*
 * Carries one answer sheet's identity and grading totals between the judging code and the result
 * insert. ClientJudger adds each question's points with += to one of seven category totals.
 * TotalScore sums those totals on every read, and CommiteResult stores all of them with one
 * decimal. StoreId and MaterailPath tell the judging code where to find operation steps and the
 * student's material. A further group of per-question fields holds a key, answer, SQL text, score
 * and result.
 */
namespace Lorririx.NetExam.BLL
{
    //除了单选、多选、判断以及操作题外，还有填空、撰写回复、输入等
   
    /// <summary>
    /// 判卷结果
    /// </summary>
    public class ResultEntity
    {
        /// <summary>
        /// Backing fields of QuesId, Score and Result; they start empty or zero.
        /// </summary>
        private string _quesId = "";
        private double _dscore = 0;
        private double _dresult = 0;

        /// <summary>
        /// JudgePaper fills this from the root's ExamneeId attribute; it is stored in the StudentId
        /// column.
        /// </summary>
        public string ExamneeId { get;set;}
        /// <summary>
        /// Stored in the Name column; nothing in the judging methods sets it, so the caller must.
        /// </summary>
        public string ExaneeName { get; set; }
        public string SchoolId { get; set; }
        public string ExamId { get; set; }
        public string ExamName { get; set; }
        /// <summary>
        /// Passed as text into the JudgeDate column.
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        /// Has no setter, so it always reflects the seven current category totals, e.g. Single 10
        /// plus Oprate 7.5 gives 17.5.
        /// </summary>
        public double TotalScore //计算当前卷子的总分
        {
            get
            {
                try
                {
                    return this.SingleScore + this.MultiScore + this.JudgeScore +
                           this.FillScore + this.OprateScore + this.ReplyScore + this.InputScore;
                }
                catch
                {
                    return 0;
                }                
            }
        }

        /// <summary>
        /// Every category total starts at 0 and is only ever increased by the judging loop, so one
        /// entity must be used for one sheet.
        /// </summary>
        private double dSingle = 0.00;
        public double SingleScore
        {
            get
            {
                return dSingle;
            }
            set
            {
                dSingle = value;
            }
        }

        private double dMany = 0.00;
        public double MultiScore
        {
            get
            {
                return dMany;
            }
            set
            {
                dMany = value;
            }
        }

        private double dJudge = 0.00;
        public double JudgeScore
        {
            get
            {
                return dJudge;
            }
            set
            {
                dJudge = value;
            }
        }

        /// <summary>
        /// Holds the fill-in-the-blank (type 4) total, which is written to the Calking column.
        /// </summary>
        private double dCalking = 0.00;
        public double FillScore
        {
            get
            {
                return dCalking;
            }
            set
            {
                dCalking = value;
            }
        }

        /// <summary>
        /// The reply total goes to the Apply column, the operation total to Oprate and the input
        /// total to Input.
        /// </summary>
        private double dReply = 0.00;
        private double dOprate = 0.00;
        private double dInput = 0.00;
        public double OprateScore
        {
            get
            {
                return dOprate;
            }
            set
            {
                dOprate = value;
            }
        }

        public double InputScore
        {
            get
            {
                return dInput;
            }
            set
            {
                dInput = value;
            }
        }

        public double ReplyScore
        {
            get
            {
                return dReply;
            }
            set
            {
                dReply = value;
            }
        }
        
        //额外属性:考生答案路径,标题库文件名,考生答案文件夹名

        public string StoreId { get; set; }
        /// <summary>
        /// Root of the student material folders; a type-5 question's folder is this path, the
        /// QuesId and the Image attribute joined with backslashes.
        /// </summary>
        public string MaterailPath { get; set; }
        
        
        /// <summary>
        /// 在判卷过程，一定要注意，这些属性是判定文件的属性
        /// </summary>
        public string QuesId
        {
            get
            {
                return this._quesId;
            }
            set
            {
                this._quesId = value;
            }
        }






        /// <summary>
        /// 标准答案
        /// </summary>
        private string _key = "";
        public string Key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        /// <summary>
        /// 学生答案
        /// </summary>
        private string _answer = "";
        public string Answer
        {
            get
            {
                return this._answer;
            }
            set
            {
                this._answer = value;
            }
        }

        /// <summary>
        /// 试题SQL
        /// </summary>
        private string _sql = "";
        public string Sql
        {
            get
            {
                return this._sql;
            }
            set
            {
                this._sql = value;
            }
        }

        /// <summary>
        /// 试题分值
        /// </summary>
        public double Score
        {
            get
            {
                return this._dscore;
            }
            set
            {
                this._dscore = value;
            }
        }

        /// <summary>
        /// 判题得分
        /// </summary>
        public double Result
        {
            get
            {
                return this._dresult;
            }
            set
            {
                this._dresult = value;
            }
        }
    }
}
