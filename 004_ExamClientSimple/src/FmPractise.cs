using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;
using Lorririx.NetExam.ExamClient.BLL;

namespace Lorririx.NetExam.ExamClient
{
    /// <summary>练一练：开放的题库，抽一份练习卷（EXAMINE/GETPAPER3）在练习模式下作答。</summary>
    public class FmPractise : Form
    {
        private FmSpace owner;

        public FmPractise(FmSpace owner)
        {
            InitializeComponent();
            this.owner = owner;
        }

        private void FmPractise_Load(object sender, EventArgs e)
        {
            try
            {
                dgvStore.DataSource = ExamLogic.getStoreOpenList().Tables[0];
                ShowColumns(dgvStore, new string[] { "StoreName", "QuesCount", "TimeSpan" }, new string[] { "题库", "题数", "时长(分钟)" });
            }
            catch (Exception ex) { MessageBox.Show("未能取得题库列表：" + ex.Message, "提示"); }
        }

        /// <summary>只显示给定的列并设列标题</summary>
        internal static void ShowColumns(DataGridView dgv, string[] names, string[] heads)
        {
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                // Names and heads are matched by position, so heads needs at least as many entries
                // as names; a column whose DataPropertyName is not listed is hidden.
                int i = Array.IndexOf(names, c.DataPropertyName);
                c.Visible = i >= 0;
                if (i >= 0) c.HeaderText = heads[i];
            }
        }

        /// <summary>练习模式打开试卷：提交后判分、显示答案</summary>
        internal static void OpenTrainPaper(FmSpace owner, XmlDocument paper, string storeId, string name, int minutes)
        {
            ExamEntity exam = new ExamEntity();
            // The exam ID comes from the paper's root ExamId attribute, while the option string
            // and the "-1" train mode are the same fixed values for every practice paper.
            exam.ExamID = paper.DocumentElement.GetAttribute("ExamId");
            exam.ExamName = name;
            exam.StoreId = storeId;
            exam.ExamTimeLength = minutes;
            exam.Option = "1|1|0|1|0|0|0|0";
            exam.TrainMode = "-1";
            // The owner is hidden before the paper opens and is not shown again here.
            owner.Hide();
            new FmExamPaper(paper, exam).Show();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (dgvStore.CurrentRow == null) return;
            try
            {
                DataRowView row = (DataRowView)dgvStore.CurrentRow.DataBoundItem;
                // The bank's question count is passed on as text, and the time limit comes from
                // the row's TimeSpan converted to whole minutes.
                XmlDocument paper = ExamLogic.getPratisePaper(Examnee.ExamneeId, row["StoreId"].ToString(), row["QuesCount"].ToString());
                if (paper == null)
                    MessageBox.Show("该题库暂时没有可练习的题目。", "提示");
                else
                    OpenTrainPaper(owner, paper, row["StoreId"].ToString(), row["StoreName"] + "（练习）", Func.ConvertToInt32(row["TimeSpan"].ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show("未能取得练习试卷：" + ex.Message, "提示");
            }
        }

        private Label lblTitle;
        private DataGridView dgvStore;
        private Button btnStart;

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.dgvStore = new DataGridView();
            this.btnStart = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStore)).BeginInit();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Font = new Font("宋体", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 12);
            this.lblTitle.Size = new Size(200, 24);
            this.lblTitle.Text = "练一练";
            // dgvStore
            this.dgvStore.AllowUserToAddRows = false;
            this.dgvStore.AllowUserToDeleteRows = false;
            this.dgvStore.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvStore.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvStore.BackgroundColor = Color.White;
            this.dgvStore.Location = new Point(12, 44);
            this.dgvStore.MultiSelect = false;
            this.dgvStore.Name = "dgvStore";
            this.dgvStore.ReadOnly = true;
            this.dgvStore.RowHeadersVisible = false;
            this.dgvStore.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvStore.Size = new Size(676, 380);
            this.dgvStore.CellDoubleClick += delegate (object s, DataGridViewCellEventArgs e) { if (e.RowIndex >= 0) btnStart_Click(s, e); };
            // btnStart
            this.btnStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnStart.Location = new Point(588, 434);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(100, 28);
            this.btnStart.Text = "开始练习";
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // FmPractise
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 474);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.dgvStore);
            this.Controls.Add(this.btnStart);
            this.Name = "FmPractise";
            this.Text = "练一练";
            this.Load += new EventHandler(this.FmPractise_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStore)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
