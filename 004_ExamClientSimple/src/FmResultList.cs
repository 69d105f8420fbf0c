/*
 * Lists the logged-in student's results in a grid with an exam filter, and shows a chosen graded
 * answer sheet as HTML in the embedded browser. On load, one DataSet from ExamLogic gives an
 * Exam_List table for the combo box and a Rslt_List table, whose DefaultView is bound to the grid.
 * Picking an exam sets a row filter on that shared view. The button, or a double-click on a data
 * row, fetches the paper for the current row's ExamId and JudgeDate.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>我的成绩：按考试筛选成绩，查看判过分的答卷（EXAMINE/GETPAPER2）。</summary>
    public class FmResultList : Form
    {
        /// <summary>
        /// Stays null until Load succeeds; the filter handler checks for this.
        /// </summary>
        private DataView results;

        public FmResultList()
        {
            InitializeComponent();
        }

        private void FmResultList_Load(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = ExamLogic.getStudentResult(SysEnv.UserId);
                DataTable exams = ds.Tables["Exam_List"];
                // A row with an empty ExamId goes in at index 0, so the combo box shows it first.
                // The filter handler reads an empty value as no filter.
                DataRow all = exams.NewRow();
                all["ExamId"] = "";
                all["ExamName"] = "全部考试";
                exams.Rows.InsertAt(all, 0);
                results = ds.Tables["Rslt_List"].DefaultView;
                dgvResult.DataSource = results;
                FmPractise.ShowColumns(dgvResult, new string[] { "ExamName", "JudgeDate", "Single", "Multi", "Judge", "Calking", "Oprate", "Apply", "TotalScore" },
                    new string[] { "考试名称", "交卷时间", "单选", "多选", "判断", "填空", "操作", "简答", "总分" });
                cboExam.DisplayMember = "ExamName";
                cboExam.ValueMember = "ExamId";
                // Binding can raise SelectedIndexChanged. Because results is already assigned, the
                // first row then clears the filter.
                cboExam.DataSource = exams;
            }
            catch (Exception ex) { MessageBox.Show("未能取得成绩：" + ex.Message, "提示"); }
        }

        private void cboExam_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Quotes are doubled for the filter expression. For example, ab'c gives
            // ExamId='ab''c', and the empty value shows every result.
            if (results != null && cboExam.SelectedValue is string)
                results.RowFilter = (string)cboExam.SelectedValue == "" ? "" : string.Format("ExamId='{0}'", ((string)cboExam.SelectedValue).Replace("'", "''"));
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            // When the grid is empty there is no current row, and nothing happens.
            if (dgvResult.CurrentRow == null) return;
            try
            {
                DataRowView row = (DataRowView)dgvResult.CurrentRow.DataBoundItem;
                // The paper is keyed by user, exam and the JudgeDate value as text.
                XmlDocument paper = ExamLogic.getPaperDocument(SysEnv.UserId, row["ExamId"].ToString(), row["JudgeDate"].ToString());
                string subTitle = string.Format("考号：{0}&nbsp;&nbsp;&nbsp;&nbsp;姓名：{1}&nbsp;&nbsp;&nbsp;&nbsp;得分:{2}", SysEnv.UserId, Examnee.Name, row["TotalScore"]);
                webBrowser1.DocumentText = ExamPage.getHtmlPaperView(paper, row["ExamName"].ToString(), subTitle);
            }
            catch
            {
                // Any failure, whether fetching or rendering, shows this one message and leaves
                // the browser as it was.
                MessageBox.Show("未能取得这份答卷。", "提示");
            }
        }

        private Label label1;
        private ComboBox cboExam;
        private Button btnView;
        private DataGridView dgvResult;
        private WebBrowser webBrowser1;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cboExam = new ComboBox();
            this.btnView = new Button();
            this.dgvResult = new DataGridView();
            this.webBrowser1 = new WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // label1
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(40, 20);
            this.label1.Text = "考试：";
            // cboExam
            this.cboExam.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboExam.Location = new Point(55, 12);
            this.cboExam.Name = "cboExam";
            this.cboExam.Size = new Size(260, 20);
            this.cboExam.SelectedIndexChanged += new EventHandler(this.cboExam_SelectedIndexChanged);
            // btnView
            this.btnView.Location = new Point(330, 10);
            this.btnView.Name = "btnView";
            this.btnView.Size = new Size(90, 25);
            this.btnView.Text = "查看答卷";
            this.btnView.Click += new EventHandler(this.btnView_Click);
            // dgvResult
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvResult.BackgroundColor = Color.White;
            this.dgvResult.Location = new Point(12, 44);
            this.dgvResult.MultiSelect = false;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvResult.Size = new Size(676, 170);
            this.dgvResult.CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) btnView_Click(s, e); };
            // webBrowser1
            this.webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser1.Location = new Point(12, 222);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(676, 240);
            // FmResultList
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 474);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboExam);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.dgvResult);
            this.Controls.Add(this.webBrowser1);
            this.Name = "FmResultList";
            this.Text = "我的成绩";
            this.Load += new EventHandler(this.FmResultList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
