/*
 * One tile in a question list. It keeps the question's type and id and shows its order number. It
 * turns light blue when Done is set, and SetResult colours it by score. Clicks on the label are
 * passed on as the control's own Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorririx.NetExam.ExamClient.UC
{
    /// <summary>题目列表中的一道题：题号，已答/未答，判分后的对错。</summary>
    public class ucSubjectTip : UserControl
    {
        public string SubjectType;
        public string SubjectId;
        private bool done;

        public ucSubjectTip(string subjectType, string subjectId, string orderNo)
        {
            InitializeComponent();
            SubjectType = subjectType;
            SubjectId = subjectId;
            lblNo.Text = orderNo;
        }

        /// <summary>已作答</summary>
        public bool Done
        {
            get { return done; }
            set { done = value; BackColor = value ? Color.LightSkyBlue : Color.White; }
        }

        /// <summary>判分结果：满分绿、零分红、部分得分橙</summary>
        public void SetResult(decimal score, decimal result)
        {
            // With a score of 5, a result of 5 or more is green, 2 is orange, and 0 or less is
            // coral.
            BackColor = result >= score ? Color.LightGreen : result > 0 ? Color.Orange : Color.LightCoral;
            toolTip1.SetToolTip(lblNo, string.Format("得分：{0} / {1}", result, score));
        }

        private Label lblNo;
        private ToolTip toolTip1;

        private void InitializeComponent()
        {
            this.lblNo = new Label();
            this.toolTip1 = new ToolTip();
            this.SuspendLayout();
            // lblNo
            this.lblNo.Cursor = Cursors.Hand;
            this.lblNo.Dock = DockStyle.Fill;
            this.lblNo.TextAlign = ContentAlignment.MiddleCenter;
            this.lblNo.Click += delegate (object s, EventArgs e) { this.OnClick(e); };
            // ucSubjectTip
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.lblNo);
            this.Margin = new Padding(2);
            this.Name = "ucSubjectTip";
            this.Size = new Size(30, 24);
            this.ResumeLayout(false);
        }
    }
}
