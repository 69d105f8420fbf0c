/*
 * Shows the candidate's exams and opens the chosen one as a live exam paper. On load, each child
 * element of the server's exam XML becomes an ExamEntity. Its grid row shows the name, formatted
 * times, length and state label, and the entity itself is kept in the row's Tag. Starting, by
 * button or by double-clicking a data row, reads that Tag and asks the server for the paper with
 * the exam's current state. It then hides the main space form and opens FmExamPaper.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>我的考试：考生的考试（EXAMINE/GOIN），进入考试（EXAMINE/GETPAPER）。</summary>
    public class FmExamList : Form
    {
        /// <summary>
        /// Labels are picked by the numeric OnlineState: a state of 2 shows the third entry, and
        /// states of 10 or more fall back to the raw state text.
        /// </summary>
        private static readonly string[] States = { "未开始", "考试中", "可续考", "已关闭", "异常中断", "", "", "", "", "已完成" };

        public FmExamList()
        {
            InitializeComponent();
        }

        private void FmExamList_Load(object sender, EventArgs e)
        {
            try
            {
                XmlDocument doc = ExamLogic.LoadExamInfo(SysEnv.UserId);
                foreach (XmlNode nd in doc.DocumentElement.ChildNodes)
                {
                    ExamEntity exam = new ExamEntity();
                    exam.ExamID = Val(nd, "ExamId");
                    exam.ExamName = Val(nd, "ExamName");
                    exam.ExamStartTime = Val(nd, "StartDate");
                    exam.ExamStopTime = Val(nd, "EndDate");
                    exam.ExamTimeLength = Func.ConvertToInt32(Val(nd, "TimeSpan"));
                    exam.MinTimeLen = Func.ConvertToInt32(Val(nd, "MinTimeLen"));
                    exam.Option = Val(nd, "Option");
                    exam.StoreId = Val(nd, "StoreId");
                    exam.TrainMode = Val(nd, "TrainMode");
                    exam.ExamState = Val(nd, "OnlineState");
                    int state = Func.ConvertToInt32(exam.ExamState);
                    int i = dgvExam.Rows.Add(exam.ExamName, Time(exam.ExamStartTime), Time(exam.ExamStopTime), exam.ExamTimeLength, state < States.Length ? States[state] : exam.ExamState);
                    dgvExam.Rows[i].Tag = exam;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("未能取得考试信息：" + ex.Message, "提示");
                return;
            }
            // Only reached when loading succeeded, so the empty notice stays hidden after an
            // error.
            lblNone.Visible = dgvExam.Rows.Count == 0;
        }

        private static string Val(XmlNode nd, string name)
        {
            XmlNode c = nd.SelectSingleNode(name);
            // A missing child element yields an empty string rather than null, so the entity
            // fields and numeric conversions always receive text.
            return c == null ? "" : c.InnerText.Trim();
        }

        private static string Time(string s)
        {
            DateTime t;
            // Text that parses is shown as year-month-day hour:minute; anything else, including
            // empty text, is shown unchanged.
            return DateTime.TryParse(s, out t) ? t.ToString("yyyy-MM-dd HH:mm") : s;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (dgvExam.CurrentRow == null) return;
            try
            {
                ExamEntity exam = (ExamEntity)dgvExam.CurrentRow.Tag;
                string msg;
                XmlDocument paper = ExamLogic.getExamPaper(exam.ExamID, Examnee.ExamneeId, exam.ExamState, out msg);
                if (paper == null)
                {
                    // On failure the message loses its first three characters and any leading
                    // colons, so "abc:text" appears as "text"; a message of three characters or
                    // fewer gets a generic notice.
                    MessageBox.Show(msg.Length > 3 ? msg.Substring(3).TrimStart(':') : "未能取得试卷。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                FormCache.FmSpaceInstance.Hide();
                new FmExamPaper(paper, exam).Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("未能取得试卷：" + ex.Message, "提示");
            }
        }

        private Label lblTitle;
        private DataGridView dgvExam;
        private Label lblNone;
        private Button btnStart;

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.dgvExam = new DataGridView();
            this.lblNone = new Label();
            this.btnStart = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvExam)).BeginInit();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 12);
            this.lblTitle.Size = new Size(200, 24);
            this.lblTitle.Text = "我的考试";
            // dgvExam
            this.dgvExam.AllowUserToAddRows = false;
            this.dgvExam.AllowUserToDeleteRows = false;
            this.dgvExam.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvExam.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvExam.BackgroundColor = Color.White;
            this.dgvExam.Columns.Add("ExamName", "考试名称");
            this.dgvExam.Columns.Add("StartDate", "开始时间");
            this.dgvExam.Columns.Add("EndDate", "结束时间");
            this.dgvExam.Columns.Add("TimeSpan", "时长(分钟)");
            this.dgvExam.Columns.Add("State", "状态");
            this.dgvExam.Location = new Point(12, 44);
            this.dgvExam.MultiSelect = false;
            this.dgvExam.Name = "dgvExam";
            this.dgvExam.ReadOnly = true;
            this.dgvExam.RowHeadersVisible = false;
            this.dgvExam.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvExam.Size = new Size(676, 380);
            this.dgvExam.CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) btnStart_Click(s, e); };
            // lblNone
            this.lblNone.Location = new Point(24, 90);
            this.lblNone.Size = new Size(400, 24);
            this.lblNone.Text = "目前没有您的考试。";
            this.lblNone.Visible = false;
            // btnStart
            this.btnStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnStart.Location = new Point(588, 434);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(100, 28);
            this.btnStart.Text = "进入考试";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // FmExamList
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 474);
            this.Controls.Add(this.lblNone);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.dgvExam);
            this.Controls.Add(this.btnStart);
            this.Name = "FmExamList";
            this.Text = "我的考试";
            this.Load += new EventHandler(this.FmExamList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvExam)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
