/*
 * Edits the student group list in a grid bound to a DataTable, then saves every change in one go.
 * Load marks the loaded rows as unchanged and binds a copy of them, plus a root entry, as the
 * choices for the parent column. Save turns added and modified rows into SQL that is committed
 * together. Only after that commit succeeds does it remove the deleted groups, one by one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 批量维护考生分组：在表格中新增、改名、调整上级分组、删除（选中行按 Delete 键），一并保存
    /// </summary>
    public class DlgGroupSet : Form
    {
        private DataTable tblGroup;

        private DataGridView dgvGroup;
        private DataGridViewTextBoxColumn colGroupName;
        private DataGridViewComboBoxColumn colParent;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public DlgGroupSet()
        {
            InitializeComponent();
        }

        private void DlgGroupSet_Load(object sender, EventArgs e)
        {
            try
            {
                tblGroup = StudentLogic.getGroupList();
                // New grid rows start under root; AcceptChanges makes the loaded rows Unchanged so
                // that RowState later reflects only the user's edits.
                tblGroup.Columns["ParentId"].DefaultValue = "root";
                tblGroup.AcceptChanges();
                // The parent choices are a snapshot, so groups added in this session cannot be
                // picked as parents until the dialog is reopened.
                DataTable parents = tblGroup.Copy();
                DataRow root = parents.NewRow();
                root["GroupId"] = "root";
                root["GroupName"] = "全部分组";
                parents.Rows.InsertAt(root, 0);
                colParent.DisplayMember = "GroupName";
                colParent.ValueMember = "GroupId";
                colParent.DataSource = parents;
                dgvGroup.AutoGenerateColumns = false;
                dgvGroup.DataSource = tblGroup;
            }
            catch
            {
                MessageBox.Show("分组加载失败。", "提示");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both calls push a cell that is still being edited into its DataRow, so its RowState
            // is current before the scan.
            dgvGroup.EndEdit();
            BindingContext[tblGroup].EndCurrentEdit();
            List<string> sqls = new List<string>();
            List<string> deleted = new List<string>();
            foreach (DataRow row in tblGroup.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    // A deleted row only exposes its Original version.
                    deleted.Add(row["GroupId", DataRowVersion.Original].ToString());
                    continue;
                }
                if (row.RowState == DataRowState.Unchanged) continue;
                string name = row["GroupName"].ToString().Trim();
                // Any invalid row stops the whole save before anything is written.
                if (name == "" || row["ParentId"].ToString() == row["GroupId"].ToString())
                {
                    MessageBox.Show("分组名称不能为空，分组也不能是自己的上级分组。", "提示");
                    return;
                }
                if (row.RowState == DataRowState.Added)
                    sqls.AddRange(StudentLogic.getInsertGroupSql(Func.ShortGuid(), name, row["ParentId"].ToString()));
                else
                    sqls.Add(StudentLogic.getUpdateGroupSql(row["GroupId"].ToString(), row["GroupId"].ToString(), name, row["ParentId"].ToString()));
            }
            try
            {
                if (sqls.Count > 0 && StudentLogic.CommitSql(sqls.ToArray()) <= 0)
                {
                    MessageBox.Show("保存失败。", "提示");
                    return;
                }
                // Deletions run only once the inserts and updates have committed, or when there
                // were none.
                foreach (string id in deleted) StudentLogic.DelGroup(id);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "保存失败");
            }
        }

        /// <summary>
        /// The empty handler keeps the grid from showing its default error dialog, e.g. for a
        /// ParentId that is not in the choice list.
        /// </summary>
        private void dgvGroup_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvGroup = new DataGridView();
            this.colGroupName = new DataGridViewTextBoxColumn();
            this.colParent = new DataGridViewComboBoxColumn();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvGroup
            // 
            this.dgvGroup.BackgroundColor = System.Drawing.Color.White;
            this.dgvGroup.Columns.AddRange(new DataGridViewColumn[] {
            this.colGroupName,
            this.colParent});
            this.dgvGroup.Location = new System.Drawing.Point(12, 12);
            this.dgvGroup.Name = "dgvGroup";
            this.dgvGroup.RowTemplate.Height = 23;
            this.dgvGroup.Size = new System.Drawing.Size(400, 300);
            this.dgvGroup.TabIndex = 0;
            this.dgvGroup.DataError += new DataGridViewDataErrorEventHandler(this.dgvGroup_DataError);
            // 
            // colGroupName
            // 
            this.colGroupName.DataPropertyName = "GroupName";
            this.colGroupName.HeaderText = "分组名称";
            this.colGroupName.Name = "colGroupName";
            this.colGroupName.Width = 170;
            // 
            // colParent
            // 
            this.colParent.DataPropertyName = "ParentId";
            this.colParent.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.colParent.FlatStyle = FlatStyle.Flat;
            this.colParent.HeaderText = "上级分组";
            this.colParent.Name = "colParent";
            this.colParent.Width = 170;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 324);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "保存";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgGroupSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 359);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvGroup);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGroupSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批量维护分组";
            this.Load += new EventHandler(this.DlgGroupSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroup)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
