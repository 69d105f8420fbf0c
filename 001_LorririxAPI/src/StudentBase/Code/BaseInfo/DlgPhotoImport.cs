/*
 * Imports student photos from a folder: each image whose file name without extension equals a
 * StudentId is resized to 120×160 and stored for that student. The student table comes from the
 * constructor, or is read on the first import and then kept. The log shows a summary at the top
 * and lists each file that was not imported.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.UI
{
    /// <summary>
    /// 批量导入照片：文件夹中以考号命名的照片，缩放为 120×160 后存入考生信息
    /// </summary>
    public class DlgPhotoImport : Form
    {
        private DataTable tblStudent;

        private Label label1;
        private TextBox txtFolder;
        private Button btnBrowser;
        private Label label2;
        private ListBox lstLog;
        private Button btnOK;
        private Button btnCancel;
        private FolderBrowserDialog dlgFolder;
        private System.ComponentModel.IContainer components = null;

        public DlgPhotoImport() : this(null)
        {
        }

        public DlgPhotoImport(DataTable students)
        {
            InitializeComponent();
            tblStudent = students;
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            if (dlgFolder.ShowDialog() == DialogResult.OK) txtFolder.Text = dlgFolder.SelectedPath;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(txtFolder.Text.Trim()))
            {
                MessageBox.Show("请选择照片所在的文件夹。", "提示");
                return;
            }
            btnOK.Enabled = false;
            lstLog.Items.Clear();
            int n = 0, miss = 0;
            try
            {
                // Loaded lazily once and reused by later imports.
                if (tblStudent == null) tblStudent = StudentLogic.ReadStudents().Tables[0];
                foreach (string file in Directory.GetFiles(txtFolder.Text.Trim()))
                {
                    string ext = Path.GetExtension(file).ToLower();
                    // Other file types are skipped silently and are not counted as not imported.
                    if (ext != ".jpg" && ext != ".jpeg" && ext != ".png" && ext != ".bmp") continue;
                    string id = Path.GetFileNameWithoutExtension(file);
                    // Single quotes are doubled to keep the DataTable filter literal well formed.
                    if (tblStudent.Select("StudentId='" + id.Replace("'", "''") + "'").Length == 0)
                    {
                        miss++;
                        lstLog.Items.Add(Path.GetFileName(file) + "：没有考号为 " + id + " 的考生");
                        continue;
                    }
                    byte[] pic;
                    // The image is disposed before saving, so the file is no longer held open.
                    using (Image img = Image.FromFile(file))
                        pic = Func.ImageToByte(Func.ResizeImage(img, 120, 160));
                    if (StudentLogic.UpdatePhoto(pic, id)) n++;
                    else
                    {
                        miss++;
                        lstLog.Items.Add(Path.GetFileName(file) + "：保存失败");
                    }
                    // Lets the log repaint while a large folder is processed.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop; files not yet reached are counted in neither total.
                lstLog.Items.Add("导入出错：" + ex.Message);
            }
            // Example: two matching JPGs, one JPG for an unknown id and one text file give 2
            // imported and 1 not imported.
            lstLog.Items.Insert(0, string.Format("共导入 {0} 张照片，{1} 个文件未导入。", n, miss));
            // After any successful import, closing the dialog reports OK to the caller.
            if (n > 0) btnCancel.DialogResult = DialogResult.OK;
            btnOK.Enabled = true;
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
            this.txtFolder = new TextBox();
            this.btnBrowser = new Button();
            this.label2 = new Label();
            this.lstLog = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.dlgFolder = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "照片文件夹：";
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(95, 15);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(248, 21);
            this.txtFolder.TabIndex = 1;
            // 
            // btnBrowser
            // 
            this.btnBrowser.Location = new System.Drawing.Point(349, 14);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(52, 23);
            this.btnBrowser.TabIndex = 2;
            this.btnBrowser.Text = "浏览";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new EventHandler(this.btnBrowser_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(93, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(257, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "照片以考号命名，如 20230001.jpg（jpg/png/bmp）";
            // 
            // lstLog
            // 
            this.lstLog.FormattingEnabled = true;
            this.lstLog.ItemHeight = 12;
            this.lstLog.Location = new System.Drawing.Point(14, 66);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(387, 160);
            this.lstLog.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(245, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "导入";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(326, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgPhotoImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(415, 275);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lstLog);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnBrowser);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPhotoImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "批量导入照片";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
