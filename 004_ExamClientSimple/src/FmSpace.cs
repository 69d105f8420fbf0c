/*
 * Runs the main client window: a title bar, a left column with the examinee's photo, details and a
 * menu, and a right-hand pnlContainer that hosts one child form at a time. The constructor
 * registers the window in FormCache and applies branding from SysEnv. On Load, BindStudentInfo
 * fills the shared static Examnee fields and the labels, and then the exam list opens. Each menu
 * link creates a new child form and passes it, with its menu panel, to ShowModul, which highlights
 * that panel and swaps the container's contents.
 */
using System;
using Lorririx.NetExam.ExamClient.BLL;
using System.Windows.Forms;
using Lorririx.API.Common;
using System.Reflection;

namespace Lorririx.NetExam.ExamClient {
    public class FmSpace : Form {

        private Panel pnlTitle;
        private PictureBox picLogo;
        private Label lblProdName;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private PictureBox picPhoto;
        private Panel panel3;
        private Label lblId;
        private Label lblName;
        private Label lblGroup;
        private Panel pnlExamList;
        private LinkLabel lnkMyExam;
        private Panel pnlPractise;
        private LinkLabel lnkPractise;
        private Panel pnlResult;
        private LinkLabel lnkMyScore;
        private Panel pnlContainer;
        private Panel pnlError;
        private LinkLabel lnkMyError;
        private Panel panel10;
        private LinkLabel lnkExit;
        private Panel pnlSetPwd;
        private LinkLabel lnkSetPwd;
        private Label lblVertion;
        private Label label1;
        private Panel panel6;
        private Label label2;
        private Label label3;
        private Label label4;
        private Panel pnlFace;
        private LinkLabel lnkFace;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FmSpace() {
            InitializeComponent();
            // Set right after InitializeComponent, before Load creates any child form.
            FormCache.FmSpaceInstance = this;

            lblVertion.Text = "V" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (SysEnv.ProdName != String.Empty)
                lblProdName.Text = SysEnv.ProdName;
            // An empty LOGO keeps the designer's resource image; otherwise the string is converted
            // to an icon and drawn as a bitmap.
            if (SysEnv.LOGO != String.Empty) {
                System.Drawing.Icon image = Func.ConvertStrToIcon(SysEnv.LOGO);
                picLogo.Image = image.ToBitmap();
            }
            // If the file exists but cannot be loaded, the error is swallowed and the designer
            // background stays.
            try {
                if (System.IO.File.Exists(Application.StartupPath + "\\images\\title.jpg")) {
                    pnlTitle.BackgroundImage = System.Drawing.Image.FromFile(Application.StartupPath + "\\images\\title.jpg");
                }
            } catch { }
        }

        /// <summary>
        /// Binds the examinee first, then opens the exam list with its menu entry highlighted.
        /// </summary>
        private void FmSpace_Load(object sender, EventArgs e) {
            BindStudentInfo();        
            ShowModul(new FmExamList(),pnlExamList);
        }

        /// <summary>
        /// All six menu panels are reset to White and only the chosen one is set to WhiteSmoke; a
        /// null panel highlights the exam list entry. Any exception is swallowed, which can leave
        /// the container empty.
        /// </summary>
        public void ShowModul(Form Modul,Panel pnl) {
            try {
                pnlExamList.BackColor = pnlFace.BackColor = pnlError.BackColor = pnlPractise.BackColor = pnlResult.BackColor = pnlSetPwd.BackColor = System.Drawing.Color.White;
                if (pnl != null)
                    pnl.BackColor = System.Drawing.Color.WhiteSmoke;
                else
                    pnlExamList.BackColor = System.Drawing.Color.WhiteSmoke;

                pnlContainer.Controls.Clear();
                // TopLevel must be false before the Controls.Add below, because a top-level form
                // cannot be added as a child control.
                Modul.TopLevel = false;
                Modul.FormBorderStyle = FormBorderStyle.None;
                Modul.Dock = DockStyle.Fill;
                Modul.FormBorderStyle = FormBorderStyle.None;
                pnlContainer.Controls.Add(Modul);
                Modul.Show();
            } catch { }
        }

        /// <summary>
        /// Only the first row is read. With no rows, the labels keep their designer text. An
        /// exception, such as a missing column, abandons the remaining steps without notice.
        /// </summary>
        public void BindStudentInfo() {
            try {
                System.Data.DataSet ds = ExamLogic.LoadExamneeInfo(SysEnv.UserId);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
                    Examnee.ExamneeId = ds.Tables[0].Rows[0]["StudentId"].ToString();
                    Examnee.Name = ds.Tables[0].Rows[0]["Name"].ToString();
                    Examnee.GroupId = ds.Tables[0].Rows[0]["GroupId"].ToString();
                    Examnee.GroupName = ds.Tables[0].Rows[0]["Group_Name"].ToString();
                    Examnee.CardId = ds.Tables[0].Rows[0]["CardId"].ToString();
                    Examnee.Role = ds.Tables[0].Rows[0]["Role"].ToString();
                    // Takes the first entry of the local address list.
                    Examnee.IPAdress = ConfigHelper.getLocalAddressList()[0];
                    Examnee.Sex= ds.Tables[0].Rows[0]["Sex"].ToString();

                    lblId.Text = Examnee.ExamneeId;
                    lblName.Text = Examnee.Name;
                    lblGroup.Text = Examnee.GroupName;
                    // A DBNull photo converts to an empty string, so picPhoto keeps its designer
                    // image.
                    if (ds.Tables[0].Rows[0]["Photo"].ToString() != String.Empty) {
                        Examnee.Photo = Func.ByteToImage((byte[])ds.Tables[0].Rows[0]["Photo"]);
                        picPhoto.Image = Examnee.Photo;
                    }
                }
            } catch { }
        }

        private void lnkMyExam_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            this.ShowModul(new FmExamList(), pnlExamList);            
        }
        
        private void lnkExit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The application exits only when the user answers OK.
            if (MessageBox.Show("确定退出考试终端吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                Application.Exit();
            }
        }

        private void lnkPractise_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {            
            // FmPractise, FmErrorList and FmFace receive this window; the other child forms do
            // not.
            this.ShowModul(new FmPractise(this), pnlPractise);
        }

        private void lnkMyScore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            this.ShowModul(new FmResultList(), pnlResult);
        }

        private void lnkMyError_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {            
            this.ShowModul(new FmErrorList(this), pnlError);
        }

        private void lnkSetPwd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            this.ShowModul(new FmPersonInfo(), pnlSetPwd);
        }

        private void lnkFace_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            this.ShowModul(new FmFace(this), pnlFace );
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlFace starts hidden, so lnkFace cannot be clicked until it is made visible.
        /// pnlExamList starts White and the other menu panels start Transparent until ShowModul
        /// recolours them. The left table's rows are 180 and 101 pixels, and the menu row takes the
        /// rest.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmSpace));
            this.pnlTitle = new Panel();
            this.lblVertion = new Label();
            this.picLogo = new PictureBox();
            this.lblProdName = new Label();
            this.panel2 = new Panel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.picPhoto = new PictureBox();
            this.panel3 = new Panel();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblGroup = new Label();
            this.lblName = new Label();
            this.lblId = new Label();
            this.panel6 = new Panel();
            this.pnlFace = new Panel();
            this.lnkFace = new LinkLabel();
            this.label1 = new Label();
            this.panel10 = new Panel();
            this.lnkExit = new LinkLabel();
            this.pnlPractise = new Panel();
            this.lnkPractise = new LinkLabel();
            this.pnlSetPwd = new Panel();
            this.lnkSetPwd = new LinkLabel();
            this.pnlExamList = new Panel();
            this.lnkMyExam = new LinkLabel();
            this.pnlError = new Panel();
            this.lnkMyError = new LinkLabel();
            this.pnlResult = new Panel();
            this.lnkMyScore = new LinkLabel();
            this.pnlContainer = new Panel();
            this.pnlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.pnlFace.SuspendLayout();
            this.panel10.SuspendLayout();
            this.pnlPractise.SuspendLayout();
            this.pnlSetPwd.SuspendLayout();
            this.pnlExamList.SuspendLayout();
            this.pnlError.SuspendLayout();
            this.pnlResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTitle.BackgroundImage")));
            this.pnlTitle.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlTitle.Controls.Add(this.lblVertion);
            this.pnlTitle.Controls.Add(this.picLogo);
            this.pnlTitle.Controls.Add(this.lblProdName);
            this.pnlTitle.Dock = DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(947, 81);
            this.pnlTitle.TabIndex = 13;
            // 
            // lblVertion
            // 
            this.lblVertion.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblVertion.AutoSize = true;
            this.lblVertion.BackColor = System.Drawing.Color.Transparent;
            this.lblVertion.ForeColor = System.Drawing.Color.White;
            this.lblVertion.Location = new System.Drawing.Point(886, 47);
            this.lblVertion.Name = "lblVertion";
            this.lblVertion.Size = new System.Drawing.Size(0, 12);
            this.lblVertion.TabIndex = 44;
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(24, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(48, 48);
            this.picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 3;
            this.picLogo.TabStop = false;
            // 
            // lblProdName
            // 
            this.lblProdName.AutoSize = true;
            this.lblProdName.BackColor = System.Drawing.Color.Transparent;
            this.lblProdName.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblProdName.ForeColor = System.Drawing.Color.White;
            this.lblProdName.Location = new System.Drawing.Point(87, 30);
            this.lblProdName.Name = "lblProdName";
            this.lblProdName.Size = new System.Drawing.Size(336, 29);
            this.lblProdName.TabIndex = 1;
            this.lblProdName.Text = "蓝鲸网络考试系统 [考试终端]";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 81);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 590);
            this.panel2.TabIndex = 14;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel6, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 180F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 101F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 590);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.picPhoto);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(192, 174);
            this.panel1.TabIndex = 0;
            // 
            // picPhoto
            // 
            this.picPhoto.Image = ((System.Drawing.Image)(resources.GetObject("picPhoto.Image")));
            this.picPhoto.InitialImage = ((System.Drawing.Image)(resources.GetObject("picPhoto.InitialImage")));
            this.picPhoto.Location = new System.Drawing.Point(29, 10);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(134, 154);
            this.picPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picPhoto.TabIndex = 0;
            this.picPhoto.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.lblGroup);
            this.panel3.Controls.Add(this.lblName);
            this.panel3.Controls.Add(this.lblId);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(4, 185);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(192, 95);
            this.panel3.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(23, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "班级：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(23, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "姓名：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(23, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "考号：";
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(70, 68);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(29, 12);
            this.lblGroup.TabIndex = 2;
            this.lblGroup.Text = "班级";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(70, 42);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "姓名";
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(70, 16);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(29, 12);
            this.lblId.TabIndex = 0;
            this.lblId.Text = "考号";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.panel10);
            this.panel6.Controls.Add(this.pnlPractise);
            this.panel6.Controls.Add(this.pnlSetPwd);
            this.panel6.Controls.Add(this.pnlExamList);
            this.panel6.Controls.Add(this.pnlError);
            this.panel6.Controls.Add(this.pnlResult);
            this.panel6.Controls.Add(this.pnlFace);
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(4, 287);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(192, 313);
            this.panel6.TabIndex = 13;
            // 
            // pnlFace
            // 
            this.pnlFace.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlFace.Controls.Add(this.lnkFace);
            this.pnlFace.Location = new System.Drawing.Point(36, 15);
            this.pnlFace.Name = "pnlFace";
            this.pnlFace.Size = new System.Drawing.Size(120, 30);
            this.pnlFace.TabIndex = 5;
            this.pnlFace.Visible = false;
            // 
            // lnkFace
            // 
            this.lnkFace.AutoSize = true;
            this.lnkFace.Location = new System.Drawing.Point(34, 9);
            this.lnkFace.Name = "lnkFace";
            this.lnkFace.Size = new System.Drawing.Size(53, 12);
            this.lnkFace.TabIndex = 0;
            this.lnkFace.TabStop = true;
            this.lnkFace.Text = "首    页";
            this.lnkFace.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkFace_LinkClicked);
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.label1.Location = new System.Drawing.Point(13, 283);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 11);
            this.label1.TabIndex = 9;
            this.label1.Text = "蓝鲸软件工作室   bluewhale-studio.example";
            // 
            // panel10
            // 
            this.panel10.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.panel10.BackColor = System.Drawing.Color.Transparent;
            this.panel10.Controls.Add(this.lnkExit);
            this.panel10.Location = new System.Drawing.Point(36, 238);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(120, 28);
            this.panel10.TabIndex = 12;
            // 
            // lnkExit
            // 
            this.lnkExit.AutoSize = true;
            this.lnkExit.ForeColor = System.Drawing.Color.Red;
            this.lnkExit.Location = new System.Drawing.Point(34, 8);
            this.lnkExit.Name = "lnkExit";
            this.lnkExit.Size = new System.Drawing.Size(53, 12);
            this.lnkExit.TabIndex = 1;
            this.lnkExit.TabStop = true;
            this.lnkExit.Text = "退出登录";
            this.lnkExit.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkExit_LinkClicked);
            // 
            // pnlPractise
            // 
            this.pnlPractise.BackColor = System.Drawing.Color.Transparent;
            this.pnlPractise.Controls.Add(this.lnkPractise);
            this.pnlPractise.Location = new System.Drawing.Point(36, 51);
            this.pnlPractise.Name = "pnlPractise";
            this.pnlPractise.Size = new System.Drawing.Size(120, 30);
            this.pnlPractise.TabIndex = 5;
            // 
            // lnkPractise
            // 
            this.lnkPractise.AutoSize = true;
            this.lnkPractise.Location = new System.Drawing.Point(34, 9);
            this.lnkPractise.Name = "lnkPractise";
            this.lnkPractise.Size = new System.Drawing.Size(53, 12);
            this.lnkPractise.TabIndex = 1;
            this.lnkPractise.TabStop = true;
            this.lnkPractise.Text = "练 一 练";
            this.lnkPractise.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkPractise_LinkClicked);
            // 
            // pnlSetPwd
            // 
            this.pnlSetPwd.BackColor = System.Drawing.Color.Transparent;
            this.pnlSetPwd.Controls.Add(this.lnkSetPwd);
            this.pnlSetPwd.Location = new System.Drawing.Point(36, 159);
            this.pnlSetPwd.Name = "pnlSetPwd";
            this.pnlSetPwd.Size = new System.Drawing.Size(120, 30);
            this.pnlSetPwd.TabIndex = 10;
            // 
            // lnkSetPwd
            // 
            this.lnkSetPwd.AutoSize = true;
            this.lnkSetPwd.Location = new System.Drawing.Point(34, 9);
            this.lnkSetPwd.Name = "lnkSetPwd";
            this.lnkSetPwd.Size = new System.Drawing.Size(53, 12);
            this.lnkSetPwd.TabIndex = 1;
            this.lnkSetPwd.TabStop = true;
            this.lnkSetPwd.Text = "个人信息";
            this.lnkSetPwd.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkSetPwd_LinkClicked);
            // 
            // pnlExamList
            // 
            this.pnlExamList.BackColor = System.Drawing.Color.White;
            this.pnlExamList.Controls.Add(this.lnkMyExam);
            this.pnlExamList.Location = new System.Drawing.Point(36, 14);
            this.pnlExamList.Name = "pnlExamList";
            this.pnlExamList.Size = new System.Drawing.Size(120, 30);
            this.pnlExamList.TabIndex = 4;
            // 
            // lnkMyExam
            // 
            this.lnkMyExam.AutoSize = true;
            this.lnkMyExam.Location = new System.Drawing.Point(34, 9);
            this.lnkMyExam.Name = "lnkMyExam";
            this.lnkMyExam.Size = new System.Drawing.Size(53, 12);
            this.lnkMyExam.TabIndex = 0;
            this.lnkMyExam.TabStop = true;
            this.lnkMyExam.Text = "我的考试";
            this.lnkMyExam.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMyExam_LinkClicked);
            // 
            // pnlError
            // 
            this.pnlError.BackColor = System.Drawing.Color.Transparent;
            this.pnlError.Controls.Add(this.lnkMyError);
            this.pnlError.Location = new System.Drawing.Point(36, 123);
            this.pnlError.Name = "pnlError";
            this.pnlError.Size = new System.Drawing.Size(120, 30);
            this.pnlError.TabIndex = 7;
            // 
            // lnkMyError
            // 
            this.lnkMyError.AutoSize = true;
            this.lnkMyError.Location = new System.Drawing.Point(34, 9);
            this.lnkMyError.Name = "lnkMyError";
            this.lnkMyError.Size = new System.Drawing.Size(53, 12);
            this.lnkMyError.TabIndex = 1;
            this.lnkMyError.TabStop = true;
            this.lnkMyError.Text = "我的错题";
            this.lnkMyError.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMyError_LinkClicked);
            // 
            // pnlResult
            // 
            this.pnlResult.BackColor = System.Drawing.Color.Transparent;
            this.pnlResult.Controls.Add(this.lnkMyScore);
            this.pnlResult.Location = new System.Drawing.Point(36, 87);
            this.pnlResult.Name = "pnlResult";
            this.pnlResult.Size = new System.Drawing.Size(120, 30);
            this.pnlResult.TabIndex = 6;
            // 
            // lnkMyScore
            // 
            this.lnkMyScore.AutoSize = true;
            this.lnkMyScore.Location = new System.Drawing.Point(34, 9);
            this.lnkMyScore.Name = "lnkMyScore";
            this.lnkMyScore.Size = new System.Drawing.Size(53, 12);
            this.lnkMyScore.TabIndex = 1;
            this.lnkMyScore.TabStop = true;
            this.lnkMyScore.Text = "我的成绩";
            this.lnkMyScore.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMyScore_LinkClicked);
            // 
            // pnlContainer
            // 
            this.pnlContainer.BorderStyle = BorderStyle.FixedSingle;
            this.pnlContainer.Dock = DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(200, 81);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(747, 590);
            this.pnlContainer.TabIndex = 15;
            // 
            // FmSpace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(947, 671);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FmSpace";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "网络考试系统--考试终端";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.FmSpace_Load);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.pnlFace.ResumeLayout(false);
            this.pnlFace.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.pnlPractise.ResumeLayout(false);
            this.pnlPractise.PerformLayout();
            this.pnlSetPwd.ResumeLayout(false);
            this.pnlSetPwd.PerformLayout();
            this.pnlExamList.ResumeLayout(false);
            this.pnlExamList.PerformLayout();
            this.pnlError.ResumeLayout(false);
            this.pnlError.PerformLayout();
            this.pnlResult.ResumeLayout(false);
            this.pnlResult.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
