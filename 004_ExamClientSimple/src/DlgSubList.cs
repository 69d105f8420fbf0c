using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient.UC;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>题目列表：已答标记、未答题数，点题号定位到题目，判分后显示对错。</summary>
    public class DlgSubList : Form
    {
        private FmExamPaper owner;

        public DlgSubList(XmlDocument paper, FmExamPaper owner)
        {
            InitializeComponent();
            // With TopLevel off, the form can be hosted as a child control inside another
            // container.
            this.TopLevel = false;
            this.owner = owner;
            foreach (XmlNode nd in paper.SelectNodes("//Subject"))
            {
                // Each Subject needs QuesType, QuesId, OrderNo and Answer attributes, or a
                // NullReferenceException is thrown. A blank Answer leaves the tip undone.
                ucSubjectTip tip = new ucSubjectTip(nd.Attributes["QuesType"].Value.Trim(), nd.Attributes["QuesId"].Value.Trim(), nd.Attributes["OrderNo"].Value.Trim());
                tip.Done = nd.Attributes["Answer"].Value.Trim() != "";
                tip.Click += new EventHandler(tip_Click);
                flpSubjects.Controls.Add(tip);
            }
            ShowCount();
        }

        private void tip_Click(object sender, EventArgs e)
        {
            // Errors while locating a subject are ignored, so a click cannot end the exam session.
            try { owner.LocateSubject((ucSubjectTip)sender); }
            catch { }
        }

        private ucSubjectTip Find(string quesId)
        {
            // Linear scan that returns the first tip with a matching QuesId, or null.
            foreach (ucSubjectTip tip in flpSubjects.Controls)
                if (tip.SubjectId == quesId) return tip;
            return null;
        }

        public void SetDone(string quesId)
        {
            ucSubjectTip tip = Find(quesId);
            if (tip != null) tip.Done = true;
            ShowCount();
        }

        public int getNonDoneCount()
        {
            int n = 0;
            foreach (ucSubjectTip tip in flpSubjects.Controls)
                if (!tip.Done) n++;
            return n;
        }

        private void ShowCount()
        {
            lblCount.Text = string.Format("共 {0} 题，未答 {1} 题", flpSubjects.Controls.Count, getNonDoneCount());
        }

        /// <summary>显示判分结果</summary>
        public void BindingAnswer(XmlDocument judged)
        {
            // Totals include subjects that have no tip in the list. For example, 7 of 10 points
            // shows "得分 7 / 10" in place of the unanswered count.
            decimal total = 0, got = 0;
            foreach (XmlNode nd in judged.SelectNodes("//Subject"))
            {
                decimal score = Func.ConvertToDecimal(nd.Attributes["Score"].Value), result = Func.ConvertToDecimal(nd.Attributes["Result"].Value);
                ucSubjectTip tip = Find(nd.Attributes["QuesId"].Value.Trim());
                if (tip != null) tip.SetResult(score, result);
                total += score;
                got += result;
            }
            lblCount.Text = string.Format("得分 {0} / {1}", got, total);
        }

        private FlowLayoutPanel flpSubjects;
        private Label lblCount;

        private void InitializeComponent()
        {
            this.flpSubjects = new FlowLayoutPanel();
            this.lblCount = new Label();
            this.SuspendLayout();
            // flpSubjects
            this.flpSubjects.AutoScroll = true;
            this.flpSubjects.Dock = DockStyle.Fill;
            this.flpSubjects.Name = "flpSubjects";
            // lblCount
            this.lblCount.Dock = DockStyle.Bottom;
            this.lblCount.ForeColor = Color.Blue;
            this.lblCount.Height = 24;
            this.lblCount.Name = "lblCount";
            this.lblCount.TextAlign = ContentAlignment.MiddleCenter;
            // DlgSubList
            this.BackColor = Color.White;
            this.ClientSize = new Size(184, 300);
            this.Controls.Add(this.flpSubjects);
            this.Controls.Add(this.lblCount);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ControlBox = false;
            this.Name = "DlgSubList";
            this.ShowInTaskbar = false;
            this.Text = "题目列表";
            this.ResumeLayout(false);
        }
    }
}
