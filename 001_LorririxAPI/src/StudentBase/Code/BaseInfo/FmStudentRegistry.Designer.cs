namespace Lorririx.NetExam.UI
{
    partial class FmStudentRegistry
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmStudentRegistry));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.MenuStrip();
            this.tBtnImport = new System.Windows.Forms.ToolStripButton();
            this.tBtnSave = new System.Windows.Forms.ToolStripButton();
            this.tBtnRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tBtnDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNewFolder = new System.Windows.Forms.ToolStripButton();
            this.bbtnBatchEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmbSearchKey = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.btnAudit = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnAccept = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRefuse = new System.Windows.Forms.ToolStripMenuItem();
            this.ddlMore = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbtnAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bbtnImportPhoto = new System.Windows.Forms.ToolStripMenuItem();
            this.tBtnOutport = new System.Windows.Forms.ToolStripMenuItem();
            this.tBtnPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mniSetGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.miRegChennel = new System.Windows.Forms.ToolStripMenuItem();
            this.miAllowEditPwd = new System.Windows.Forms.ToolStripMenuItem();
            this.miClosePwdBox = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.ColStudentNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSex = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColCardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColRole = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColPost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPwd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStatus = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnDelPic = new System.Windows.Forms.Button();
            this.btnImportPic = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnCam = new System.Windows.Forms.Button();
            this.pnlDetail = new System.Windows.Forms.Panel();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.pnlPhoto = new System.Windows.Forms.Panel();
            this.picPhoto = new System.Windows.Forms.PictureBox();
            this.tsDetail = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsbCloseDetail = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniAddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniDelGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mniRenameGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvStudent = new System.Windows.Forms.DataGridView();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tvGroup = new System.Windows.Forms.TreeView();
            this.ucMsg1 = new Lorririx.API.Controls.ucMsg();
            this.toolStrip1.SuspendLayout();
            this.pnlDetail.SuspendLayout();
            this.pnlPhoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).BeginInit();
            this.tsDetail.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudent)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnImport,
            this.tBtnSave,
            this.tBtnRedo,
            this.toolStripSeparator1,
            this.tBtnDel,
            this.toolStripSeparator3,
            this.btnNewFolder,
            this.bbtnBatchEdit,
            this.toolStripSeparator4,
            this.cmbSearchKey,
            this.toolStripLabel3,
            this.btnAudit,
            this.ddlMore,
            this.toolStripLabel2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStrip1.ShowItemToolTips = true;
            this.toolStrip1.Size = new System.Drawing.Size(1166, 41);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tBtnImport
            // 
            this.tBtnImport.Image = ((System.Drawing.Image)(resources.GetObject("tBtnImport.Image")));
            this.tBtnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnImport.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnImport.Name = "tBtnImport";
            this.tBtnImport.Size = new System.Drawing.Size(36, 37);
            this.tBtnImport.Text = "导入";
            this.tBtnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnImport.ToolTipText = "导入现有电子数据";
            this.tBtnImport.Click += new System.EventHandler(this.tBtnImport_Click);
            // 
            // tBtnSave
            // 
            this.tBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tBtnSave.Image")));
            this.tBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnSave.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnSave.Name = "tBtnSave";
            this.tBtnSave.Size = new System.Drawing.Size(36, 37);
            this.tBtnSave.Text = "保存";
            this.tBtnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnSave.Click += new System.EventHandler(this.tBtnSave_Click);
            // 
            // tBtnRedo
            // 
            this.tBtnRedo.Image = ((System.Drawing.Image)(resources.GetObject("tBtnRedo.Image")));
            this.tBtnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnRedo.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnRedo.Name = "tBtnRedo";
            this.tBtnRedo.Size = new System.Drawing.Size(36, 37);
            this.tBtnRedo.Text = "撤销";
            this.tBtnRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnRedo.ToolTipText = "撤消";
            this.tBtnRedo.Click += new System.EventHandler(this.tBtnRedo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 41);
            // 
            // tBtnDel
            // 
            this.tBtnDel.Image = ((System.Drawing.Image)(resources.GetObject("tBtnDel.Image")));
            this.tBtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnDel.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnDel.Name = "tBtnDel";
            this.tBtnDel.Size = new System.Drawing.Size(36, 37);
            this.tBtnDel.Text = "删除";
            this.tBtnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnDel.Click += new System.EventHandler(this.tBtnDel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 41);
            // 
            // btnNewFolder
            // 
            this.btnNewFolder.Image = ((System.Drawing.Image)(resources.GetObject("btnNewFolder.Image")));
            this.btnNewFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewFolder.Margin = new System.Windows.Forms.Padding(2);
            this.btnNewFolder.Name = "btnNewFolder";
            this.btnNewFolder.Size = new System.Drawing.Size(60, 37);
            this.btnNewFolder.Text = "添加分组";
            this.btnNewFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNewFolder.Click += new System.EventHandler(this.mniAddGroup_Click);
            // 
            // bbtnBatchEdit
            // 
            this.bbtnBatchEdit.Image = ((System.Drawing.Image)(resources.GetObject("bbtnBatchEdit.Image")));
            this.bbtnBatchEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bbtnBatchEdit.Margin = new System.Windows.Forms.Padding(2);
            this.bbtnBatchEdit.Name = "bbtnBatchEdit";
            this.bbtnBatchEdit.Size = new System.Drawing.Size(60, 37);
            this.bbtnBatchEdit.Text = "批量修改";
            this.bbtnBatchEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bbtnBatchEdit.ToolTipText = "批量修改";
            this.bbtnBatchEdit.Click += new System.EventHandler(this.tBtnEdit_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 41);
            // 
            // cmbSearchKey
            // 
            this.cmbSearchKey.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cmbSearchKey.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbSearchKey.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.cmbSearchKey.DropDownWidth = 121;
            this.cmbSearchKey.ForeColor = System.Drawing.Color.Gray;
            this.cmbSearchKey.Name = "cmbSearchKey";
            this.cmbSearchKey.Size = new System.Drawing.Size(100, 41);
            this.cmbSearchKey.Text = "(考号或姓名)";
            this.cmbSearchKey.Enter += new System.EventHandler(this.cmbSearchKey_Enter);
            this.cmbSearchKey.Leave += new System.EventHandler(this.cmbSearchKey_Leave);
            this.cmbSearchKey.TextChanged += new System.EventHandler(this.cmbSearchKey_TextChanged);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel3.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(68, 38);
            this.toolStripLabel3.Text = "快速检索：";
            // 
            // btnAudit
            // 
            this.btnAudit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAccept,
            this.btnRefuse});
            this.btnAudit.Image = ((System.Drawing.Image)(resources.GetObject("btnAudit.Image")));
            this.btnAudit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAudit.Name = "btnAudit";
            this.btnAudit.Size = new System.Drawing.Size(45, 38);
            this.btnAudit.Text = "开关";
            this.btnAudit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAudit.ToolTipText = "考生状态开关";
            // 
            // btnAccept
            // 
            this.btnAccept.Image = ((System.Drawing.Image)(resources.GetObject("btnAccept.Image")));
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(124, 22);
            this.btnAccept.Text = "开启考生";
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnRefuse
            // 
            this.btnRefuse.Image = ((System.Drawing.Image)(resources.GetObject("btnRefuse.Image")));
            this.btnRefuse.Name = "btnRefuse";
            this.btnRefuse.Size = new System.Drawing.Size(124, 22);
            this.btnRefuse.Text = "关闭考生";
            this.btnRefuse.Click += new System.EventHandler(this.btnRefuse_Click);
            // 
            // ddlMore
            // 
            this.ddlMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnAdd,
            this.toolStripSeparator2,
            this.bbtnImportPhoto,
            this.tBtnOutport,
            this.tBtnPrint,
            this.toolStripMenuItem2,
            this.mniSetGroup,
            this.toolStripMenuItem3,
            this.miRegChennel,
            this.miAllowEditPwd,
            this.miClosePwdBox});
            this.ddlMore.Image = ((System.Drawing.Image)(resources.GetObject("ddlMore.Image")));
            this.ddlMore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ddlMore.Name = "ddlMore";
            this.ddlMore.Size = new System.Drawing.Size(61, 38);
            this.ddlMore.Text = "更多";
            this.ddlMore.ToolTipText = "更多功能";
            // 
            // tbtnAdd
            // 
            this.tbtnAdd.Name = "tbtnAdd";
            this.tbtnAdd.Size = new System.Drawing.Size(208, 22);
            this.tbtnAdd.Text = "单个添加";
            this.tbtnAdd.Click += new System.EventHandler(this.tbtnAdd_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // bbtnImportPhoto
            // 
            this.bbtnImportPhoto.Name = "bbtnImportPhoto";
            this.bbtnImportPhoto.Size = new System.Drawing.Size(208, 22);
            this.bbtnImportPhoto.Text = "批量导入照片";
            this.bbtnImportPhoto.Click += new System.EventHandler(this.tBtnImportPhoto_Click);
            // 
            // tBtnOutport
            // 
            this.tBtnOutport.Name = "tBtnOutport";
            this.tBtnOutport.Size = new System.Drawing.Size(208, 22);
            this.tBtnOutport.Text = "导出考生信息";
            this.tBtnOutport.Click += new System.EventHandler(this.tBtnOutport_Click);
            // 
            // tBtnPrint
            // 
            this.tBtnPrint.Name = "tBtnPrint";
            this.tBtnPrint.Size = new System.Drawing.Size(208, 22);
            this.tBtnPrint.Text = "打印";
            this.tBtnPrint.Click += new System.EventHandler(this.tBtnPrint_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(205, 6);
            // 
            // mniSetGroup
            // 
            this.mniSetGroup.Name = "mniSetGroup";
            this.mniSetGroup.Size = new System.Drawing.Size(208, 22);
            this.mniSetGroup.Text = "批量维护分组";
            this.mniSetGroup.Click += new System.EventHandler(this.btnSetGroup_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(205, 6);
            // 
            // miRegChennel
            // 
            this.miRegChennel.CheckOnClick = true;
            this.miRegChennel.Name = "miRegChennel";
            this.miRegChennel.Size = new System.Drawing.Size(208, 22);
            this.miRegChennel.Text = "开启考生注册通道";
            this.miRegChennel.CheckedChanged += new System.EventHandler(this.miRegChennel_CheckedChanged);
            this.miRegChennel.Click += new System.EventHandler(this.miRegChennel_Click);
            // 
            // miAllowEditPwd
            // 
            this.miAllowEditPwd.CheckOnClick = true;
            this.miAllowEditPwd.Name = "miAllowEditPwd";
            this.miAllowEditPwd.Size = new System.Drawing.Size(208, 22);
            this.miAllowEditPwd.Text = "允许考生修改密码";
            this.miAllowEditPwd.CheckedChanged += new System.EventHandler(this.miAllowEditPwd_CheckedChanged);
            this.miAllowEditPwd.Click += new System.EventHandler(this.miAllowEditPwd_Click);
            // 
            // miClosePwdBox
            // 
            this.miClosePwdBox.CheckOnClick = true;
            this.miClosePwdBox.Name = "miClosePwdBox";
            this.miClosePwdBox.Size = new System.Drawing.Size(208, 22);
            this.miClosePwdBox.Text = "关闭考试终端登录密码框";
            this.miClosePwdBox.Click += new System.EventHandler(this.miClosePwdBox_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(232, 38);
            this.toolStripLabel2.Text = "注意：未开启的考生(红色)不能安排考试。";
            // 
            // ColStudentNo
            // 
            this.ColStudentNo.DataPropertyName = "StudentId";
            this.ColStudentNo.HeaderText = "考号";
            this.ColStudentNo.Name = "ColStudentNo";
            // 
            // ColName
            // 
            this.ColName.DataPropertyName = "Name";
            this.ColName.HeaderText = "姓名";
            this.ColName.Name = "ColName";
            // 
            // ColSex
            // 
            this.ColSex.DataPropertyName = "Sex";
            this.ColSex.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.ColSex.HeaderText = "性别";
            this.ColSex.Items.AddRange(new object[] {
            "男",
            "女"});
            this.ColSex.Name = "ColSex";
            this.ColSex.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColSex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColSex.Width = 50;
            // 
            // ColCardId
            // 
            this.ColCardId.DataPropertyName = "CardId";
            this.ColCardId.HeaderText = "证件号";
            this.ColCardId.Name = "ColCardId";
            this.ColCardId.Width = 160;
            // 
            // ColGroup
            // 
            this.ColGroup.DataPropertyName = "GroupId";
            this.ColGroup.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.ColGroup.HeaderText = "分组";
            this.ColGroup.Name = "ColGroup";
            this.ColGroup.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColGroup.Width = 120;
            // 
            // ColRole
            // 
            this.ColRole.DataPropertyName = "Role";
            this.ColRole.HeaderText = "部门";
            this.ColRole.Name = "ColRole";
            // 
            // ColPost
            // 
            this.ColPost.DataPropertyName = "Post";
            this.ColPost.HeaderText = "批次";
            this.ColPost.Name = "ColPost";
            // 
            // colPwd
            // 
            this.colPwd.DataPropertyName = "ExamneeId";
            this.colPwd.HeaderText = "登录密码";
            this.colPwd.Name = "colPwd";
            // 
            // ColStatus
            // 
            this.ColStatus.DataPropertyName = "OnlineState";
            this.ColStatus.FalseValue = "0";
            this.ColStatus.HeaderText = "开关状态";
            this.ColStatus.IndeterminateValue = "null";
            this.ColStatus.Name = "ColStatus";
            this.ColStatus.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColStatus.TrueValue = "1";
            // 
            // btnDelPic
            // 
            this.btnDelPic.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelPic.Image = ((System.Drawing.Image)(resources.GetObject("btnDelPic.Image")));
            this.btnDelPic.Location = new System.Drawing.Point(191, 60);
            this.btnDelPic.Name = "btnDelPic";
            this.btnDelPic.Size = new System.Drawing.Size(25, 25);
            this.btnDelPic.TabIndex = 37;
            this.toolTip1.SetToolTip(this.btnDelPic, "清除照片");
            this.btnDelPic.UseVisualStyleBackColor = false;
            this.btnDelPic.Click += new System.EventHandler(this.btnDelPic_Click);
            // 
            // btnImportPic
            // 
            this.btnImportPic.BackColor = System.Drawing.SystemColors.Control;
            this.btnImportPic.Image = ((System.Drawing.Image)(resources.GetObject("btnImportPic.Image")));
            this.btnImportPic.Location = new System.Drawing.Point(191, 32);
            this.btnImportPic.Name = "btnImportPic";
            this.btnImportPic.Size = new System.Drawing.Size(25, 25);
            this.btnImportPic.TabIndex = 19;
            this.toolTip1.SetToolTip(this.btnImportPic, "选择照片文件");
            this.btnImportPic.UseVisualStyleBackColor = false;
            this.btnImportPic.Click += new System.EventHandler(this.btnImportPic_Click);
            // 
            // btnCam
            // 
            this.btnCam.Image = ((System.Drawing.Image)(resources.GetObject("btnCam.Image")));
            this.btnCam.Location = new System.Drawing.Point(191, 3);
            this.btnCam.Name = "btnCam";
            this.btnCam.Size = new System.Drawing.Size(25, 25);
            this.btnCam.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnCam, "视频拍照");
            this.btnCam.UseVisualStyleBackColor = true;
            this.btnCam.Click += new System.EventHandler(this.btnVideoCatch_Click);
            // 
            // pnlDetail
            // 
            this.pnlDetail.Controls.Add(this.propertyGrid1);
            this.pnlDetail.Controls.Add(this.pnlPhoto);
            this.pnlDetail.Controls.Add(this.tsDetail);
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlDetail.Location = new System.Drawing.Point(946, 41);
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(220, 479);
            this.pnlDetail.TabIndex = 58;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ControlDark;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 175);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid1.Size = new System.Drawing.Size(220, 304);
            this.propertyGrid1.TabIndex = 2;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // pnlPhoto
            // 
            this.pnlPhoto.Controls.Add(this.btnCam);
            this.pnlPhoto.Controls.Add(this.btnDelPic);
            this.pnlPhoto.Controls.Add(this.btnImportPic);
            this.pnlPhoto.Controls.Add(this.picPhoto);
            this.pnlPhoto.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPhoto.Location = new System.Drawing.Point(0, 25);
            this.pnlPhoto.Name = "pnlPhoto";
            this.pnlPhoto.Size = new System.Drawing.Size(220, 150);
            this.pnlPhoto.TabIndex = 1;
            // 
            // picPhoto
            // 
            this.picPhoto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picPhoto.Location = new System.Drawing.Point(48, 1);
            this.picPhoto.Name = "picPhoto";
            this.picPhoto.Size = new System.Drawing.Size(126, 148);
            this.picPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPhoto.TabIndex = 0;
            this.picPhoto.TabStop = false;
            // 
            // tsDetail
            // 
            this.tsDetail.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tsDetail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsbCloseDetail});
            this.tsDetail.Location = new System.Drawing.Point(0, 0);
            this.tsDetail.Name = "tsDetail";
            this.tsDetail.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsDetail.Size = new System.Drawing.Size(220, 25);
            this.tsDetail.TabIndex = 0;
            this.tsDetail.Text = "toolStrip1";
            this.tsDetail.Click += new System.EventHandler(this.tsDetail_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.ForeColor = System.Drawing.Color.White;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(80, 22);
            this.toolStripLabel1.Text = "考生详细信息";
            // 
            // tsbCloseDetail
            // 
            this.tsbCloseDetail.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbCloseDetail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsbCloseDetail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCloseDetail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCloseDetail.Name = "tsbCloseDetail";
            this.tsbCloseDetail.Size = new System.Drawing.Size(23, 22);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(943, 41);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 479);
            this.splitter1.TabIndex = 59;
            this.splitter1.TabStop = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniAddGroup,
            this.toolStripMenuItem1,
            this.mniDelGroup,
            this.mniRenameGroup});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 76);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // mniAddGroup
            // 
            this.mniAddGroup.Name = "mniAddGroup";
            this.mniAddGroup.Size = new System.Drawing.Size(100, 22);
            this.mniAddGroup.Text = "新增";
            this.mniAddGroup.Click += new System.EventHandler(this.mniAddGroup_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(97, 6);
            // 
            // mniDelGroup
            // 
            this.mniDelGroup.Name = "mniDelGroup";
            this.mniDelGroup.Size = new System.Drawing.Size(100, 22);
            this.mniDelGroup.Text = "删除";
            this.mniDelGroup.Click += new System.EventHandler(this.mniDelGroup_Click);
            // 
            // mniRenameGroup
            // 
            this.mniRenameGroup.Name = "mniRenameGroup";
            this.mniRenameGroup.Size = new System.Drawing.Size(100, 22);
            this.mniRenameGroup.Text = "改名";
            this.mniRenameGroup.Click += new System.EventHandler(this.mniRenameGroup_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "5470.png");
            this.imageList1.Images.SetKeyName(1, "30647.png");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvStudent);
            this.panel1.Controls.Add(this.splitter2);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(943, 479);
            this.panel1.TabIndex = 61;
            // 
            // dgvStudent
            // 
            this.dgvStudent.AllowDrop = true;
            this.dgvStudent.AllowUserToDeleteRows = false;
            this.dgvStudent.AllowUserToOrderColumns = true;
            this.dgvStudent.BackgroundColor = System.Drawing.Color.White;
            this.dgvStudent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColStudentNo,
            this.ColName,
            this.ColSex,
            this.ColCardId,
            this.ColGroup,
            this.ColRole,
            this.ColPost,
            this.colPwd,
            this.ColStatus});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvStudent.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvStudent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStudent.Location = new System.Drawing.Point(213, 0);
            this.dgvStudent.Name = "dgvStudent";
            this.dgvStudent.RowTemplate.Height = 23;
            this.dgvStudent.Size = new System.Drawing.Size(730, 479);
            this.dgvStudent.TabIndex = 2;
            this.dgvStudent.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvStudent_DataBindingComplete);
            this.dgvStudent.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvStudent_DataError);
            this.dgvStudent.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvStudent_RowPostPaint);
            this.dgvStudent.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvStudent_RowsAdded);
            this.dgvStudent.SelectionChanged += new System.EventHandler(this.dgvStudent_SelectionChanged);
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(210, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 479);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tvGroup);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(210, 479);
            this.panel2.TabIndex = 0;
            // 
            // tvGroup
            // 
            this.tvGroup.AllowDrop = true;
            this.tvGroup.ContextMenuStrip = this.contextMenuStrip1;
            this.tvGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvGroup.HideSelection = false;
            this.tvGroup.ImageIndex = 0;
            this.tvGroup.ImageList = this.imageList1;
            this.tvGroup.ItemHeight = 20;
            this.tvGroup.Location = new System.Drawing.Point(0, 0);
            this.tvGroup.Name = "tvGroup";
            this.tvGroup.SelectedImageIndex = 0;
            this.tvGroup.ShowNodeToolTips = true;
            this.tvGroup.Size = new System.Drawing.Size(210, 479);
            this.tvGroup.TabIndex = 2;
            this.tvGroup.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvGroup_AfterLabelEdit);
            this.tvGroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvGroup_AfterSelect);
            this.tvGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvGroup_MouseDown);
            // 
            // ucMsg1
            // 
            this.ucMsg1.BackColor = System.Drawing.SystemColors.Info;
            this.ucMsg1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucMsg1.Location = new System.Drawing.Point(457, 273);
            this.ucMsg1.Name = "ucMsg1";
            this.ucMsg1.Size = new System.Drawing.Size(271, 46);
            this.ucMsg1.TabIndex = 60;
            this.ucMsg1.Visible = false;
            // 
            // FmStudentRegistry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1166, 520);
            this.Controls.Add(this.ucMsg1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FmStudentRegistry";
            this.Text = "FmStudentRegistry";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlDetail.ResumeLayout(false);
            this.pnlDetail.PerformLayout();
            this.pnlPhoto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPhoto)).EndInit();
            this.tsDetail.ResumeLayout(false);
            this.tsDetail.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStudent)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Data.DataSet ds;
        private System.Data.DataView dv;
        private System.Data.DataTable tblGroup;
        private System.Windows.Forms.MenuStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tBtnImport;
        private System.Windows.Forms.ToolStripButton tBtnDel;
        private System.Windows.Forms.Button btnDelPic;
        private System.Windows.Forms.Button btnImportPic;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripComboBox cmbSearchKey;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlDetail;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Panel pnlPhoto;
        private System.Windows.Forms.Button btnCam;
        private System.Windows.Forms.PictureBox picPhoto;
        public System.Windows.Forms.ToolStrip tsDetail;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton tsbCloseDetail;
        private System.Windows.Forms.Splitter splitter1;
        private Lorririx.NetExam.BLL.StudentEntity student = null;
        private string strRowFilter = "";
        private System.Windows.Forms.ToolStripButton tBtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tBtnRedo;
        private System.Windows.Forms.ToolStripButton bbtnBatchEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripDropDownButton btnAudit;
        private System.Windows.Forms.ToolStripMenuItem btnAccept;
        private System.Windows.Forms.ToolStripMenuItem btnRefuse;
        private Lorririx.API.Controls.ucMsg ucMsg1;
        private System.Windows.Forms.ToolStripDropDownButton ddlMore;
        private System.Windows.Forms.ToolStripMenuItem bbtnImportPhoto;
        private System.Windows.Forms.ToolStripMenuItem tBtnPrint;
        private System.Windows.Forms.ToolStripMenuItem tBtnOutport;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mniDelGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mniRenameGroup;
        private System.Windows.Forms.ToolStripMenuItem mniAddGroup;
        private System.Windows.Forms.ToolStripButton btnNewFolder;
        private string GroupId = "root";
        private string GroupName="全部分组";
        private System.Collections.Generic.List<string> lstGroup = new System.Collections.Generic.List<string>();
        private object locker = new object();
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvStudent;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TreeView tvGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mniSetGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem miRegChennel;
        private System.Windows.Forms.ToolStripMenuItem miAllowEditPwd;
        private System.Windows.Forms.ToolStripMenuItem miClosePwdBox;
        private System.Windows.Forms.ToolStripMenuItem tbtnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStudentNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColName;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColSex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCardId;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRole;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColPost;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPwd;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColStatus;
    }
}
