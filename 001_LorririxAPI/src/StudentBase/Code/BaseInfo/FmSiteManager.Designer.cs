namespace Lorririx.NetExam.UI
{
    partial class FmSiteManager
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmSiteManager));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("分组");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.MenuStrip();
            this.tBtnImport = new System.Windows.Forms.ToolStripButton();
            this.btnAddSite = new System.Windows.Forms.ToolStripButton();
            this.tBtnDel = new System.Windows.Forms.ToolStripButton();
            this.tBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bbtnBatchEdit = new System.Windows.Forms.ToolStripButton();
            this.tBtnRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tBtnOutport = new System.Windows.Forms.ToolStripButton();
            this.tBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tBtnSearch = new System.Windows.Forms.ToolStripButton();
            this.cmbSearchKey = new System.Windows.Forms.ToolStripComboBox();
            this.dgvSchool = new System.Windows.Forms.DataGridView();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.tvGroup = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniAddGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniDelGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.mniRenameGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.ucMsg1 = new Lorririx.API.Controls.ucMsg();
            this.ColSchoolId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroupName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColExecuter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTelephone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPwd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAudit = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSchool)).BeginInit();
            this.pnlTree.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tBtnImport,
            this.btnAddSite,
            this.tBtnDel,
            this.tBtnSave,
            this.toolStripSeparator1,
            this.bbtnBatchEdit,
            this.tBtnRedo,
            this.toolStripSeparator3,
            this.tBtnOutport,
            this.tBtnPrint,
            this.toolStripLabel2,
            this.tBtnSearch,
            this.cmbSearchKey});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.toolStrip1.ShowItemToolTips = true;
            this.toolStrip1.Size = new System.Drawing.Size(903, 41);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tBtnImport
            // 
            this.tBtnImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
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
            // btnAddSite
            // 
            this.btnAddSite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.btnAddSite.Image = ((System.Drawing.Image)(resources.GetObject("btnAddSite.Image")));
            this.btnAddSite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddSite.Margin = new System.Windows.Forms.Padding(2);
            this.btnAddSite.Name = "btnAddSite";
            this.btnAddSite.Size = new System.Drawing.Size(60, 37);
            this.btnAddSite.Text = "单个添加";
            this.btnAddSite.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAddSite.ToolTipText = "导入现有电子数据";
            this.btnAddSite.Click += new System.EventHandler(this.btnAddSite_Click);
            // 
            // tBtnDel
            // 
            this.tBtnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tBtnDel.Image = ((System.Drawing.Image)(resources.GetObject("tBtnDel.Image")));
            this.tBtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnDel.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnDel.Name = "tBtnDel";
            this.tBtnDel.Size = new System.Drawing.Size(36, 37);
            this.tBtnDel.Text = "删除";
            this.tBtnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnDel.Click += new System.EventHandler(this.tBtnDel_Click);
            // 
            // tBtnSave
            // 
            this.tBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tBtnSave.Image")));
            this.tBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnSave.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnSave.Name = "tBtnSave";
            this.tBtnSave.Size = new System.Drawing.Size(36, 37);
            this.tBtnSave.Text = "保存";
            this.tBtnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnSave.Click += new System.EventHandler(this.tBtnSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 41);
            // 
            // bbtnBatchEdit
            // 
            this.bbtnBatchEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.bbtnBatchEdit.Image = ((System.Drawing.Image)(resources.GetObject("bbtnBatchEdit.Image")));
            this.bbtnBatchEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bbtnBatchEdit.Margin = new System.Windows.Forms.Padding(2);
            this.bbtnBatchEdit.Name = "bbtnBatchEdit";
            this.bbtnBatchEdit.Size = new System.Drawing.Size(60, 37);
            this.bbtnBatchEdit.Text = "设置分组";
            this.bbtnBatchEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.bbtnBatchEdit.ToolTipText = "批量修改";
            this.bbtnBatchEdit.Click += new System.EventHandler(this.bbtnBatchEdit_Click);
            // 
            // tBtnRedo
            // 
            this.tBtnRedo.Image = ((System.Drawing.Image)(resources.GetObject("tBtnRedo.Image")));
            this.tBtnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnRedo.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnRedo.Name = "tBtnRedo";
            this.tBtnRedo.Size = new System.Drawing.Size(23, 37);
            this.tBtnRedo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnRedo.ToolTipText = "撤消";
            this.tBtnRedo.Click += new System.EventHandler(this.tBtnRedo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 41);
            // 
            // tBtnOutport
            // 
            this.tBtnOutport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tBtnOutport.Image = ((System.Drawing.Image)(resources.GetObject("tBtnOutport.Image")));
            this.tBtnOutport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnOutport.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnOutport.Name = "tBtnOutport";
            this.tBtnOutport.Size = new System.Drawing.Size(36, 37);
            this.tBtnOutport.Text = "导出";
            this.tBtnOutport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnOutport.ToolTipText = "导出到Excel";
            this.tBtnOutport.Click += new System.EventHandler(this.tBtnOutport_Click);
            // 
            // tBtnPrint
            // 
            this.tBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.tBtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("tBtnPrint.Image")));
            this.tBtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnPrint.Margin = new System.Windows.Forms.Padding(2);
            this.tBtnPrint.Name = "tBtnPrint";
            this.tBtnPrint.Size = new System.Drawing.Size(36, 37);
            this.tBtnPrint.Text = "打印";
            this.tBtnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tBtnPrint.Click += new System.EventHandler(this.tBtnPrint_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(80, 33);
            // 
            // tBtnSearch
            // 
            this.tBtnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tBtnSearch.Image = ((System.Drawing.Image)(resources.GetObject("tBtnSearch.Image")));
            this.tBtnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tBtnSearch.Name = "tBtnSearch";
            this.tBtnSearch.Size = new System.Drawing.Size(23, 38);
            this.tBtnSearch.ToolTipText = "快速筛选";
            // 
            // cmbSearchKey
            // 
            this.cmbSearchKey.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbSearchKey.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.cmbSearchKey.DropDownWidth = 121;
            this.cmbSearchKey.Name = "cmbSearchKey";
            this.cmbSearchKey.Size = new System.Drawing.Size(121, 41);
            this.cmbSearchKey.TextChanged += new System.EventHandler(this.cmbSearchKey_TextChanged);
            // 
            // dgvSchool
            // 
            this.dgvSchool.AllowUserToAddRows = false;
            this.dgvSchool.AllowUserToDeleteRows = false;
            this.dgvSchool.AllowUserToOrderColumns = true;
            this.dgvSchool.BackgroundColor = System.Drawing.Color.White;
            this.dgvSchool.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSchool.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColSchoolId,
            this.ColName,
            this.colGroupName,
            this.ColExecuter,
            this.ColTelephone,
            this.ColAddress,
            this.colZone,
            this.colPwd,
            this.ColAudit});
            this.dgvSchool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSchool.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvSchool.Location = new System.Drawing.Point(0, 0);
            this.dgvSchool.Name = "dgvSchool";
            this.dgvSchool.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgvSchool.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvSchool.RowTemplate.Height = 23;
            this.dgvSchool.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSchool.Size = new System.Drawing.Size(727, 479);
            this.dgvSchool.TabIndex = 0;
            this.dgvSchool.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSchool_CellEndEdit);
            this.dgvSchool.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSchool_CellValueChanged);
            this.dgvSchool.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvSchool_DataBindingComplete);
            this.dgvSchool.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSchool_DataError);
            this.dgvSchool.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvSchool_RowPostPaint);
            this.dgvSchool.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvSchool_RowsAdded);
            this.dgvSchool.SelectionChanged += new System.EventHandler(this.dgvSchool_SelectionChanged);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(173, 41);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 479);
            this.splitter1.TabIndex = 59;
            this.splitter1.TabStop = false;
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.tvGroup);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTree.Location = new System.Drawing.Point(0, 41);
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(173, 479);
            this.pnlTree.TabIndex = 60;
            // 
            // tvGroup
            // 
            this.tvGroup.ContextMenuStrip = this.contextMenuStrip1;
            this.tvGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvGroup.ImageIndex = 0;
            this.tvGroup.ImageList = this.imageList1;
            this.tvGroup.ItemHeight = 20;
            this.tvGroup.LabelEdit = true;
            this.tvGroup.Location = new System.Drawing.Point(0, 0);
            this.tvGroup.Name = "tvGroup";
            treeNode1.Name = "节点0";
            treeNode1.Tag = "All";
            treeNode1.Text = "分组";
            this.tvGroup.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvGroup.SelectedImageIndex = 0;
            this.tvGroup.Size = new System.Drawing.Size(173, 479);
            this.tvGroup.TabIndex = 0;
            this.tvGroup.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvGroup_AfterLabelEdit);
            this.tvGroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvGroup_AfterSelect);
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
            this.imageList1.Images.SetKeyName(0, "folder_16.png");
            this.imageList1.Images.SetKeyName(1, "学校.ico");
            this.imageList1.Images.SetKeyName(2, "学校科室.ICO");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvSchool);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(176, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(727, 479);
            this.panel1.TabIndex = 62;
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "11436.png");
            this.imageList2.Images.SetKeyName(1, "1060996.png");
            this.imageList2.Images.SetKeyName(2, "20111122120337648_easyicon_cn_16.png");
            this.imageList2.Images.SetKeyName(3, "523853.png");
            // 
            // ucMsg1
            // 
            this.ucMsg1.BackColor = System.Drawing.SystemColors.Info;
            this.ucMsg1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ucMsg1.Location = new System.Drawing.Point(316, 237);
            this.ucMsg1.Name = "ucMsg1";
            this.ucMsg1.Size = new System.Drawing.Size(271, 46);
            this.ucMsg1.TabIndex = 63;
            this.ucMsg1.Visible = false;
            // 
            // ColSchoolId
            // 
            this.ColSchoolId.DataPropertyName = "SchoolId";
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.ColSchoolId.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColSchoolId.HeaderText = "考点编号";
            this.ColSchoolId.Name = "ColSchoolId";
            this.ColSchoolId.Width = 140;
            // 
            // ColName
            // 
            this.ColName.DataPropertyName = "SchoolName";
            this.ColName.HeaderText = "考点名称";
            this.ColName.Name = "ColName";
            this.ColName.Width = 140;
            // 
            // colGroupName
            // 
            this.colGroupName.DataPropertyName = "GroupId";
            this.colGroupName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colGroupName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colGroupName.HeaderText = "所属分组";
            this.colGroupName.Name = "colGroupName";
            // 
            // ColExecuter
            // 
            this.ColExecuter.DataPropertyName = "Executer";
            this.ColExecuter.HeaderText = "负责人";
            this.ColExecuter.Name = "ColExecuter";
            // 
            // ColTelephone
            // 
            this.ColTelephone.DataPropertyName = "Telephone";
            this.ColTelephone.HeaderText = "联系方式";
            this.ColTelephone.Name = "ColTelephone";
            this.ColTelephone.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColTelephone.Width = 120;
            // 
            // ColAddress
            // 
            this.ColAddress.DataPropertyName = "Address";
            this.ColAddress.HeaderText = "地址";
            this.ColAddress.Name = "ColAddress";
            this.ColAddress.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColAddress.Width = 160;
            // 
            // colZone
            // 
            this.colZone.DataPropertyName = "ZoneCode";
            this.colZone.HeaderText = "所属区域";
            this.colZone.Name = "colZone";
            this.colZone.Visible = false;
            // 
            // colPwd
            // 
            this.colPwd.DataPropertyName = "Pwd";
            this.colPwd.HeaderText = "连接口令";
            this.colPwd.Name = "colPwd";
            this.colPwd.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPwd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPwd.Visible = false;
            // 
            // ColAudit
            // 
            this.ColAudit.DataPropertyName = "AuditFlag";
            this.ColAudit.FalseValue = "0";
            this.ColAudit.HeaderText = "开启状态";
            this.ColAudit.IndeterminateValue = "Null";
            this.ColAudit.Name = "ColAudit";
            this.ColAudit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColAudit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColAudit.TrueValue = "1";
            // 
            // FmSiteManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(903, 520);
            this.Controls.Add(this.ucMsg1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlTree);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FmSiteManager";
            this.Text = "FmStudentRegistry";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSchool)).EndInit();
            this.pnlTree.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tBtnImport;
        private System.Windows.Forms.ToolStripButton tBtnDel;
        private System.Windows.Forms.ToolStripButton tBtnOutport;
        private System.Windows.Forms.ToolStripButton tBtnPrint;
        private System.Windows.Forms.DataGridView dgvSchool;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox cmbSearchKey;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStripButton tBtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tBtnRedo;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.TreeView tvGroup;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mniAddGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mniDelGroup;
        private System.Windows.Forms.ToolStripMenuItem mniRenameGroup;
        private System.Windows.Forms.ToolStripButton bbtnBatchEdit;
        private System.Windows.Forms.ToolStripButton tBtnSearch;
        private API.Controls.ucMsg ucMsg1;
        private System.Windows.Forms.ToolStripButton btnAddSite;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSchoolId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colGroupName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColExecuter;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTelephone;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPwd;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColAudit;
    }
}
