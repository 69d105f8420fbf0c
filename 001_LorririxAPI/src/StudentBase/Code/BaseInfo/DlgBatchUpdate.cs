/*
 * Lets the user pick one editable, data-bound column of the student grid and a value, then writes
 * that value into the DataView row behind each selected grid row. Choosing a field rebuilds the
 * value list to suit that column's kind. Load selects the first field, which triggers that
 * rebuild. Changes stay in memory until the caller saves them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Lorririx.API.Common;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 批量修改：把选定行的某一列设为同一个值（仅在内存中，需再【保存】）
    /// </summary>
    public class DlgBatchUpdate : Form
    {
        private DataGridView dgvStudent;
        /// <summary>
        /// Rows are written by grid row index, so this must be the view the grid shows, in the same
        /// order.
        /// </summary>
        private DataView dvStudent;
        /// <summary>
        /// Holds the column's DataPropertyName, which is the DataTable column that gets written,
        /// not the grid column name.
        /// </summary>
        private string SelectedField;
        private object selecedValue;

        private Button btnOK;
        private ComboBox cmbField;
        private ComboBox cmbValue;
        private Button btnCancel;
        private Label label1;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        public DlgBatchUpdate(DataGridView dgv, DataView dv)
        {
            InitializeComponent();
            dgvStudent = dgv;
            dvStudent = dv;
        }

        private void DlgBatchUpdate_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn col in dgvStudent.Columns)
            {
                // Only visible, editable columns bound to a data field qualify; ValueField keeps
                // the grid column name so the handler can find the column again.
                if (col.Visible && !col.ReadOnly && col.DataPropertyName != "")
                    cmbField.Items.Add(new MyListItem { TextField = col.HeaderText, ValueField = col.Name });
            }
            if (cmbField.Items.Count > 0) cmbField.SelectedIndex = 0;
        }

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewColumn col = dgvStudent.Columns[((MyListItem)cmbField.SelectedItem).ValueField];
            SelectedField = col.DataPropertyName;
            DataGridViewComboBoxColumn cmbCol = col as DataGridViewComboBoxColumn;
            DataGridViewCheckBoxColumn chkCol = col as DataGridViewCheckBoxColumn;
            // DataSource is cleared before Items.Clear because a bound ComboBox does not allow its
            // Items to be changed.
            cmbValue.DataSource = null;
            cmbValue.Items.Clear();
            cmbValue.Text = "";
            cmbValue.DropDownStyle = cmbCol != null || chkCol != null ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (cmbCol != null && cmbCol.DataSource != null)
            {
                cmbValue.DisplayMember = cmbCol.DisplayMember;
                cmbValue.ValueMember = cmbCol.ValueMember;
                cmbValue.DataSource = cmbCol.DataSource;
            }
            else if (cmbCol != null)
            {
                foreach (object item in cmbCol.Items) cmbValue.Items.Add(item);
            }
            else if (chkCol != null)
            {
                cmbValue.Items.AddRange(new object[] { chkCol.TrueValue, chkCol.FalseValue });
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                // With a bound list, SelectedValue is the ValueMember value; with manually added
                // items it is null, so the shown or typed Text is written instead, e.g. "True" for
                // a checkbox column.
                selecedValue = cmbValue.SelectedValue ?? cmbValue.Text;
                foreach (DataGridViewRow dgvr in dgvStudent.SelectedRows)
                {
                    // Rows written before an exception keep their new value; the error is shown
                    // and the form is enabled again.
                    if (dgvr.Index > -1 && dgvr.Index < dvStudent.Count)
                        dvStudent[dgvr.Index].Row[SelectedField] = selecedValue;
                }
                MessageBox.Show("数据仅在内存更改，请注意【保存】！", "提示");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "操作失败");
            }
            this.Enabled = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.btnOK = new Button();
            this.cmbField = new ComboBox();
            this.cmbValue = new ComboBox();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(116, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(67, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // cmbField
            // 
            this.cmbField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbField.FormattingEnabled = true;
            this.cmbField.Location = new System.Drawing.Point(94, 30);
            this.cmbField.Name = "cmbField";
            this.cmbField.Size = new System.Drawing.Size(196, 20);
            this.cmbField.TabIndex = 0;
            this.cmbField.SelectedIndexChanged += new EventHandler(this.cmbField_SelectedIndexChanged);
            // 
            // cmbValue
            // 
            this.cmbValue.FormattingEnabled = true;
            this.cmbValue.Location = new System.Drawing.Point(94, 66);
            this.cmbValue.Name = "cmbValue";
            this.cmbValue.Size = new System.Drawing.Size(196, 20);
            this.cmbValue.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(196, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(47, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "字段：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "新值：";
            // 
            // DlgBatchUpdate
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(351, 189);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbValue);
            this.Controls.Add(this.cmbField);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgBatchUpdate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批量修改";
            this.Load += new EventHandler(this.DlgBatchUpdate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
