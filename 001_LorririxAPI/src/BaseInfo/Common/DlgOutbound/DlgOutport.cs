/*
 * Exports the visible columns of a DataGridView to an .xlsx file through ClosedXML, with a header
 * row of column titles and one text row per grid row. The user edits or browses for the target
 * path, which defaults to the title in My Documents. The export button writes the workbook and
 * closes the dialog with OK; on any exception it shows the message and leaves the dialog open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 导出到 Excel：表格中可见的列，以列标题为首行（即导入向导的“标准格式”）
    /// </summary>
    public class DlgOutport : Form
    {
        private DataGridView dgv;
        private string title;

        private Label label1;
        private TextBox txtFileName;
        private Button btnBrowser;
        private Button btnOK;
        private Button btnCancel;
        private SaveFileDialog dlgSave;
        private System.ComponentModel.IContainer components = null;

        public DlgOutport(DataGridView dgv, string title)
        {
            InitializeComponent();
            this.dgv = dgv;
            this.title = title;
            Text = "导出" + title;
            txtFileName.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), title + ".xlsx");
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            // Seeds the save dialog with the current path so browsing starts from it.
            dlgSave.FileName = txtFileName.Text;
            if (dlgSave.ShowDialog() == DialogResult.OK) txtFileName.Text = dlgSave.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                List<DataGridViewColumn> cols = DataGridViewPrinter.VisibleColumns(dgv);
                using (XLWorkbook wb = new XLWorkbook())
                {
                    // The sheet is named after the dialog title.
                    IXLWorksheet ws = wb.Worksheets.Add(title);
                    for (int i = 0; i < cols.Count; i++) ws.Cell(1, i + 1).SetValue(cols[i].HeaderText);
                    // r is incremented before each row is written, so data starts on row 2 under
                    // the header; the grid's new-row placeholder is skipped.
                    int r = 1;
                    foreach (DataGridViewRow row in dgv.Rows)
                    {
                        if (row.IsNewRow) continue;
                        r++;
                        for (int i = 0; i < cols.Count; i++)
                        {
                            ws.Cell(r, i + 1).DataType = XLDataType.Text;
                            // Writes the raw cell Value, not the formatted text the print uses;
                            // null becomes an empty string.
                            ws.Cell(r, i + 1).SetValue(Convert.ToString(row.Cells[cols[i].Index].Value));
                        }
                    }
                    ws.Columns().AdjustToContents();
                    wb.SaveAs(txtFileName.Text.Trim());
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "导出失败");
            }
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
            this.label1 = new Label();
            this.txtFileName = new TextBox();
            this.btnBrowser = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.dlgSave = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "导出到：";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(71, 20);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(266, 21);
            this.txtFileName.TabIndex = 1;
            // 
            // btnBrowser
            // 
            this.btnBrowser.Location = new System.Drawing.Point(343, 19);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(52, 23);
            this.btnBrowser.TabIndex = 2;
            this.btnBrowser.Text = "浏览";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new EventHandler(this.btnBrowser_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(239, 64);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "导出";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(320, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // dlgSave
            // 
            this.dlgSave.DefaultExt = "xlsx";
            this.dlgSave.Filter = "Excel电子表格(*.xlsx)|*.xlsx";
            // 
            // DlgOutport
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(411, 103);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnBrowser);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgOutport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "导出";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
