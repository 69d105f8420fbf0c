/*
 * Lists the signed-in student's wrongly answered questions for each question bank and lets them
 * redo those questions as a practice paper. Loading first checks a server flag. When error logging
 * is off, it shows a notice, disables the bank list and the redo button, and never binds a bank.
 * Otherwise, binding the bank list raises the selection event, which fetches the error log into
 * the grid. The redo button fetches a paper of wrong questions and hands it to
 * FmPractise.OpenTrainPaper.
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
    /// <summary>我的错题：题库中做错的题，错题重做（EXAMINE/GETERRPAPER）。</summary>
    public class FmErrorList : Form
    {
        private FmSpace owner;

        public FmErrorList(FmSpace owner)
        {
            InitializeComponent();
            this.owner = owner;
        }

        private void FmErrorList_Load(object sender, EventArgs e)
        {
            try
            {
                if (!ExamLogic.getErrLogFlag())
                {
                    lblOff.Visible = true;
                    cboStore.Enabled = btnRedo.Enabled = false;
                    return;
                }
                // DisplayMember and ValueMember are set before DataSource so that, once bound,
                // SelectedValue is the StoreId string the other handlers expect.
                cboStore.DisplayMember = "StoreName";
                cboStore.ValueMember = "StoreId";
                cboStore.DataSource = ExamLogic.getStoreList().Tables["Store_List"];
            }
            catch (Exception ex) { MessageBox.Show("未能取得题库列表：" + ex.Message, "提示"); }
        }

        private void cboStore_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips events where SelectedValue is not a string, such as when nothing is selected;
            // any fetch failure leaves the grid empty instead of showing an error.
            if (!(cboStore.SelectedValue is string)) return;
            try
            {
                dgvError.DataSource = ExamLogic.getStudentErrLog((string)cboStore.SelectedValue, SysEnv.UserId).Tables[0];
                FmPractise.ShowColumns(dgvError, new string[] { "quesType", "Descript", "QuesKey", "ErrTimes" }, new string[] { "题型", "题目", "答案", "错误次数" });
            }
            catch { dgvError.DataSource = null; }
        }

        private void dgvError_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (dgvError.Columns[e.ColumnIndex].DataPropertyName == "quesType" && e.Value != null)
                e.Value = Func.GetQuestionTypeName(e.Value.ToString());
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            if (!(cboStore.SelectedValue is string)) return;
            try
            {
                XmlDocument paper = ExamLogic.getErrLogPaper(SysEnv.UserId, (string)cboStore.SelectedValue);
                // A null paper means the bank holds none of this student's wrong questions;
                // otherwise the paper opens in practice mode with a fixed 30-minute limit.
                if (paper == null)
                    MessageBox.Show("该题库中没有您的错题。", "提示");
                else
                    FmPractise.OpenTrainPaper(owner, paper, (string)cboStore.SelectedValue, cboStore.Text + "（错题重做）", 30);
            }
            catch (Exception ex)
            {
                MessageBox.Show("未能取得错题试卷：" + ex.Message, "提示");
            }
        }

        private Label label1;
        private ComboBox cboStore;
        private Button btnRedo;
        private Label lblOff;
        private DataGridView dgvError;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cboStore = new ComboBox();
            this.btnRedo = new Button();
            this.lblOff = new Label();
            this.dgvError = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvError)).BeginInit();
            this.SuspendLayout();
            // label1
            this.label1.Location = new Point(12, 15);
            this.label1.Size = new Size(40, 20);
            this.label1.Text = "题库：";
            // cboStore
            this.cboStore.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboStore.Location = new Point(55, 12);
            this.cboStore.Name = "cboStore";
            this.cboStore.Size = new Size(260, 20);
            this.cboStore.SelectedIndexChanged += new EventHandler(this.cboStore_SelectedIndexChanged);
            // btnRedo
            this.btnRedo.Location = new Point(330, 10);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new Size(90, 25);
            this.btnRedo.Text = "错题重做";
            this.btnRedo.Click += new EventHandler(this.btnRedo_Click);
            // lblOff
            this.lblOff.ForeColor = Color.Red;
            this.lblOff.Location = new Point(24, 60);
            this.lblOff.Size = new Size(400, 24);
            this.lblOff.Text = "错题记录功能未开启。";
            this.lblOff.Visible = false;
            // dgvError
            this.dgvError.AllowUserToAddRows = false;
            this.dgvError.AllowUserToDeleteRows = false;
            this.dgvError.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvError.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvError.BackgroundColor = Color.White;
            this.dgvError.Location = new Point(12, 44);
            this.dgvError.Name = "dgvError";
            this.dgvError.ReadOnly = true;
            this.dgvError.RowHeadersVisible = false;
            this.dgvError.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvError.Size = new Size(676, 418);
            this.dgvError.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvError_CellFormatting);
            // FmErrorList
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 474);
            this.Controls.Add(this.lblOff);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboStore);
            this.Controls.Add(this.btnRedo);
            this.Controls.Add(this.dgvError);
            this.Name = "FmErrorList";
            this.Text = "我的错题";
            this.Load += new EventHandler(this.FmErrorList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvError)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
