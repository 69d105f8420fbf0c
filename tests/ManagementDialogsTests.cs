/*
 * Drives the management forms and dialogs through the Ui helper. The flows are grid export with
 * DlgOutport and import wizards that read the exported workbook back, in-memory batch edits,
 * page-by-page grid printing, photo import from a folder, camera capture, and adding one examinee
 * or one site. Ui.Run clicks a control, optionally works the dialog that opens, and returns the
 * messages shown. Tests that change server data call Seed first, and Dispose then runs
 * ManagementTests.CleanUp. Outside Ui.Licensed the tests expect the messages of an unregistered
 * program, with capacity 0 or a registration demand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.UI;
using Xunit;

namespace Tests
{
    /// <summary>Management dialogs (001): import, export, photos, camera, add one, batch edit.</summary>
    public class ManagementDialogsTests : IDisposable
    {
        /// <summary>
        /// Set only by Seed, so Dispose, which xUnit calls after each test, skips cleanup for tests
        /// that work purely in memory.
        /// </summary>
        private bool seeded;

        public void Dispose()
        {
            if (seeded) ManagementTests.CleanUp();
        }

        /// <summary>The server with the examinees and sites of ManagementTests made afresh.</summary>
        private void Seed()
        {
            ManagementTests.Seed();
            ManagementTests.SeedSites();
            seeded = true;
        }

        private static string Temp(string name)
        {
            // A new folder on each call lets the tests reuse the same file names. The photo test
            // takes this folder without creating the file itself.
            string dir = Path.Combine(Path.GetTempPath(), "mgmt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>A grid like the register's: 考号, 姓名, 性别 (combo), 批次, and a hidden 照片 column.</summary>
        private static DataGridView Grid(Form form, out DataView dv)
        {
            var tbl = new DataTable("Stdnt_BaseInfo");
            foreach (var c in new[] { "StudentId", "Name", "Sex", "Post", "Photo" }) tbl.Columns.Add(c);
            tbl.Rows.Add("0012", "张三", "男", "第一批", "x");
            tbl.Rows.Add("0013", "李四", "女", "", "y");
            tbl.Rows.Add("0014", "王五", "男", "第一批", "z");
            // AcceptChanges makes every row Unchanged, so the batch test can tell which rows an
            // edit touched.
            tbl.AcceptChanges();
            dv = new DataView(tbl);
            // AutoGenerateColumns is off so that only the five declared columns appear. The data
            // source is bound after the form is shown.
            var dgv = new DataGridView { AutoGenerateColumns = false, Dock = DockStyle.Fill };
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColStudentNo", HeaderText = "考号", DataPropertyName = "StudentId" });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColName", HeaderText = "姓名", DataPropertyName = "Name" });
            var sex = new DataGridViewComboBoxColumn { Name = "ColSex", HeaderText = "性别", DataPropertyName = "Sex" };
            sex.Items.AddRange("男", "女");
            dgv.Columns.Add(sex);
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColPost", HeaderText = "批次", DataPropertyName = "Post" });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "ColPhoto", HeaderText = "照片", DataPropertyName = "Photo", Visible = false });
            form.Controls.Add(dgv);
            Ui.Show(form);
            dgv.DataSource = dv;
            return dgv;
        }

        private static void Export(DataGridView dgv, string title, string file)
        {
            // Exports the grid to the given file and expects the dialog to close with OK.
            using (var dlg = Ui.Show(new DlgOutport(dgv, title)))
            {
                Ui.Find<TextBox>(dlg, "txtFileName").Text = file;
                Ui.Click(dlg, "btnOK");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
        }

        [Fact]
        public void BatchUpdateSetsOneColumnOfTheSelectedRowsInMemory()
        {
            using (var form = new Form())
            {
                var dgv = Grid(form, out var dv);
                dgv.Rows[0].Selected = true;
                dgv.Rows[2].Selected = true;
                var texts = Ui.Run(() =>
                {
                    using (var dlg = Ui.Show(new DlgBatchUpdate(dgv, dv)))
                    {
                        var field = Ui.Find<ComboBox>(dlg, "cmbField");
                        // The four items are the visible columns, with the hidden photo column
                        // left out. Index 3 is 批次 and index 2 is 性别.
                        Assert.Equal(4, field.Items.Count);
                        field.SelectedIndex = 3;
                        Ui.Find<ComboBox>(dlg, "cmbValue").Text = "第二批";
                        Ui.Click(dlg, "btnOK");
                        field.SelectedIndex = 2;
                        var value = Ui.Find<ComboBox>(dlg, "cmbValue");
                        // For a combo column, the value list is filled from that column's own
                        // items.
                        Assert.Equal(new object[] { "男", "女" }, new[] { value.Items[0], value.Items[1] });
                        value.SelectedIndex = 1;
                        Ui.Click(dlg, "btnOK");
                    }
                });
                Assert.Equal("数据仅在内存更改，请注意【保存】！", texts[0]);
                // Only the selected rows 0 and 2 receive 第二批, and row 1 keeps its empty value.
                Assert.Equal(new[] { "第二批", "", "第二批" }, new[] { dv[0]["Post"], dv[1]["Post"], dv[2]["Post"] });
                Assert.Equal(new[] { "女", "女", "女" }, new[] { dv[0]["Sex"], dv[1]["Sex"], dv[2]["Sex"] });
                // Row 1 was already 女, and its Unchanged state shows that neither edit wrote to
                // it.
                Assert.Equal(DataRowState.Unchanged, dv[1].Row.RowState);
                Assert.Equal(DataRowState.Modified, dv[2].Row.RowState);
            }
        }

        [Fact]
        public void GridIsPrintedOnAsManyPagesAsItsRowsNeed()
        {
            using (var form = new Form())
            {
                var dgv = Grid(form, out var dv);
                for (int i = 0; i < 60; i++) dv.Table.Rows.Add("1" + i, "学生" + i, "男", "", "");
                // Document is a private static method of DataGridViewPrinter, reached by
                // reflection. OnBeginPrint and OnPrintPage are then called as a print controller
                // would call them.
                var doc = (System.Drawing.Printing.PrintDocument)typeof(DataGridViewPrinter)
                    .GetMethod("Document", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { dgv });
                Ui.Call(doc, "OnBeginPrint", new System.Drawing.Printing.PrintEventArgs());
                int pages = 0, perPage = 1;
                using (var page = new Bitmap(600, 800))
                using (var g = Graphics.FromImage(page))
                    for (bool more = true; more; pages++)
                    {
                        // Rows per page is estimated as the 700-pixel margin height divided by the
                        // font height plus 8, minus one header row. A 12-pixel font gives 700/20 =
                        // 35, so 34 rows. The 63 rows (3 seeded plus 60) then need (63+33)/34 = 2
                        // pages.
                        perPage = (int)(700 / (dgv.Font.GetHeight(g) + 8)) - 1;
                        g.Clear(Color.White);
                        var e = new System.Drawing.Printing.PrintPageEventArgs(g, new Rectangle(50, 50, 500, 700), new Rectangle(0, 0, 600, 800), null);
                        Ui.Call(doc, "OnPrintPage", e);
                        // The top-left corner of the margin must not be white, which shows that
                        // each page drew something.
                        Assert.NotEqual(Color.White.ToArgb(), page.GetPixel(50, 50).ToArgb());
                        more = e.HasMorePages;
                    }
                // Integer ceiling division of the row count by the rows per page.
                Assert.Equal((63 + perPage - 1) / perPage, pages);
            }
        }

        /// <summary>Runs an import wizard on a standard-format file and returns the messages it showed.</summary>
        private static List<string> Import(Form page, string file, string sheet)
        {
            // The first Next shows the preview of a standard-format file and the second one
            // finishes the import. The dialog is then closed so that Ui.Run returns.
            return Ui.Run(() => Ui.Click(page, "tBtnImport"), dlg =>
            {
                Ui.Find<ComboBox>(dlg, "txtTableName").DataSource = new DataImport().GetExcelTables(file);
                Ui.Find<TextBox>(dlg, "txtFilePath").Text = file;
                Ui.Click(dlg, "btnNext");
                Ui.Click(dlg, "btnNext");
                dlg.Close();
            });
        }

        [Fact]
        public void RegisterExportsItsExamineesAndImportsThemBackWithinTheLicence()
        {
            Seed();
            string file = Temp("考生报名册.xlsx");
            using (var fm = ManagementTests.Register(out var dgv, out var tv))
            {
                tv.SelectedNode = Ui.Node(tv, "管理1班");
                Export(dgv, "考生报名册", file);
                // The exported examinees are deleted so that the import has to add them again.
                RequestHandler.ExecCommand("delete from Stdnt_BaseInfo where GroupId='MG1'");

                Assert.Equal(new[] { "抱歉，此功能需要注册后才能使用!。" }, Ui.Run(() => Ui.Click(fm, "tBtnImport")));
                int count = Func.ConvertToInt32(Ui.Scalar("select count(*) from Stdnt_BaseInfo"));
                List<string> texts = null;
                // Capacity set to the current count plus 1 cannot take the two exported rows, so
                // the whole import is refused and nothing is added.
                Ui.Licensed(count + 1, () => texts = Import(fm, file, "考生报名册"));
                Assert.Equal(new[] { string.Format("抱歉,当前授权最多只能录入 {0} 个考生。", count + 1) }, texts);
                Assert.Equal("0", Ui.Scalar("select count(*) from Stdnt_BaseInfo where GroupId='MG1'"));

                // Capacity plus 2 fits both rows. The imported rows get OnlineState 1.
                Ui.Licensed(count + 2, () => texts = Import(fm, file, "考生报名册"));
                Assert.Equal(new[] { "导入成功。" }, texts);
                Assert.Equal("M001:赵一:男:c1:MG1:r1:p1:1:1,M002:钱二:女:c2:MG1:r2:p2:2:1", Ui.Scalar(
                    "select group_concat(concat_ws(':',StudentId,Name,Sex,CardId,GroupId,Role,Post,ExamneeId,OnlineState) order by StudentId) from Stdnt_BaseInfo where GroupId='MG1'"));
                // Selecting the group again reloads the grid with the imported rows.
                tv.SelectedNode = Ui.Node(tv, "管理1班");
                Assert.Equal(new[] { "M001", "M002" }, ManagementTests.Ids(dgv));
            }
        }

        [Fact]
        public void ImportWizardsGoBackFromThePreviewAndRecheckABadRowOnRetry()
        {
            Seed();
            foreach (var page in new Form[] { new FmStudentRegistry(), new FmSiteManager() })
                using (Ui.Show(page))
                {
                    bool sites = page is FmSiteManager;
                    string file = Temp("坏行.xlsx"), step = null;
                    using (var wb = new ClosedXML.Excel.XLWorkbook())
                    {
                        var ws = wb.AddWorksheet("坏行");
                        ws.Cell(1, 1).Value = sites ? "SchoolId" : "StudentId";
                        ws.Cell(1, 2).Value = sites ? "SchoolName" : "Name";
                        ws.Cell(1, 3).Value = sites ? "Telephone" : "Sex";
                        // Row 2 has only a third-column value, so it is dropped as empty. That
                        // makes row 3, which has a name but no id, the first record, and it is
                        // rejected.
                        ws.Cell(2, 3).Value = "1";      // 无编号无名称：删去的空行
                        ws.Cell(3, 2).Value = "缺号";   // 缺编号
                        wb.SaveAs(file);
                    }
                    List<string> texts = null;
                    Ui.Licensed(1000, () => texts = Ui.Run(() => Ui.Click(page, "tBtnImport"), dlg =>
                    {
                        Ui.Find<ComboBox>(dlg, "txtTableName").DataSource = new DataImport().GetExcelTables(file);
                        Ui.Find<TextBox>(dlg, "txtFilePath").Text = file;
                        Ui.Click(dlg, "btnNext");   // 标准格式：直接预览
                        Ui.Click(dlg, "btnPrev");   // 回到第一步
                        step = Ui.Field(dlg, "iStep").ToString();
                        // Clicking Next three times goes to the preview, finishes, and finishes
                        // again. The same message appearing twice shows that the bad row is
                        // checked again on the retry.
                        for (int i = 0; i < 3; i++) Ui.Click(dlg, "btnNext");   // 预览、完成、再次完成
                        dlg.Close();
                    }));
                    // After Prev, iStep is expected to be back at 0.
                    Assert.Equal("0", step);
                    string msg = sites ? "记录1：学校代码和名称 不允许为空。" : "记录1：考号或姓名 不允许为空。";
                    Assert.Equal(new[] { msg, msg }, texts);
                }
        }

        [Fact]
        public void SitesAreExportedAndImportedBack()
        {
            Seed();
            string file = Temp("考点信息.xlsx");
            using (var fm = Ui.Show(new FmSiteManager()))
            {
                var tv = Ui.Find<TreeView>(fm, "tvGroup");
                tv.SelectedNode = Ui.Node(tv, "一区");
                Export(Ui.Find<DataGridView>(fm, "dgvSchool"), "考点信息", file);
                RequestHandler.ExecCommand("delete from Schl_BaseInfo where GroupId='KG1'");
                int count = Func.ConvertToInt32(Ui.Scalar("select count(*) from Schl_BaseInfo"));
                List<string> texts = null;
                Ui.Licensed(count + 2, () => texts = Import(fm, file, "考点信息"));
                Assert.Equal(new[] { "导入成功。" }, texts);
                // concat_ws skips NULL values, so K002, which has no telephone, shows four fields.
                Assert.Equal("K001:一中:KG1:010:1,K002:二中:KG1:1", Ui.Scalar(
                    "select group_concat(concat_ws(':',SchoolId,SchoolName,GroupId,Telephone,AuditFlag) order by SchoolId) from Schl_BaseInfo where GroupId='KG1'"));
                // Subset is used because the grid may list other sites besides the imported ones.
                Assert.Subset(new HashSet<string>(ManagementTests.Ids(Ui.Find<DataGridView>(fm, "dgvSchool"))), new HashSet<string> { "K001", "K002" });
            }
        }

        [Fact]
        public void PhotosFromAFolderAreMatchedByExamineeNumber()
        {
            Seed();
            string dir = Path.GetDirectoryName(Temp("x"));
            foreach (var name in new[] { "M001.png", "Q999.jpg", "readme.txt" })
                using (var bmp = new Bitmap(300, 400)) bmp.Save(Path.Combine(dir, name), ImageFormat.Png);
            using (var fm = ManagementTests.Register(out var dgv, out var tv))
            {
                var texts = new List<string>();
                Ui.Run(() => Ui.Click(fm, "bbtnImportPhoto"), dlg =>
                {
                    Ui.Find<TextBox>(dlg, "txtFolder").Text = dir;
                    Ui.Click(dlg, "btnOK");
                    foreach (var item in Ui.Find<ListBox>(dlg, "lstLog").Items) texts.Add(item.ToString());
                    Ui.Click(dlg, "btnCancel");
                });
                Assert.Equal(new[] { "共导入 1 张照片，1 个文件未导入。", "Q999.jpg：没有考号为 Q999 的考生" }, texts);
            }
            var photo = (byte[])RequestHandler.ExecuteQuery("select Photo from Stdnt_BaseInfo where StudentId='M001'", "p").Tables[0].Rows[0][0];
            using (var img = Image.FromStream(new MemoryStream(photo)))
                Assert.Equal(new Size(120, 160), img.Size);
        }

        [Fact]
        public void CameraPictureGoesToTheCurrentExamineeWhoseNextComesUp()
        {
            Seed();
            byte[] shot;
            using (var bmp = new Bitmap(120, 160))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                shot = ms.ToArray();
            }
            using (var fm = ManagementTests.Register(out var dgv, out var tv))
            {
                tv.SelectedNode = Ui.Node(tv, "管理1班");
                ManagementTests.Select(dgv, "M001");
                // Calls the camera handler directly with the bytes. The picture is saved to the
                // current examinee and the grid moves to the next row, whose picture box is empty.
                Ui.Call(fm, "dlgVideo_SendMsg", shot);
                Assert.Equal("M002", dgv.CurrentRow.Cells[0].Value);
                Assert.Null(Ui.Find<PictureBox>(fm, "picPhoto").Image);
                Assert.Equal(shot, (byte[])RequestHandler.ExecuteQuery("select Photo from Stdnt_BaseInfo where StudentId='M001'", "p").Tables[0].Rows[0][0]);

                ManagementTests.Select(dgv, "M001");
                Assert.Equal(new Size(120, 160), Ui.Find<PictureBox>(fm, "picPhoto").Image.Size);
                Ui.Run(() => Ui.Click(fm, "btnDelPic"));
                // After the photo is deleted, the scalar query returns an empty string.
                Assert.Equal("", Ui.Scalar("select Photo from Stdnt_BaseInfo where StudentId='M001'"));
            }
        }

        [Fact]
        public void OneExamineeAndOneSiteAreAddedWithinTheLicence()
        {
            Seed();
            Action<Form> examinee = dlg =>
            {
                Ui.Find<TextBox>(dlg, "txtStudentId").Text = "M009";
                Ui.Find<TextBox>(dlg, "txtName").Text = "吴九";
                // Index 1 of the sex combo is 女, as the stored row confirms.
                Ui.Find<ComboBox>(dlg, "cmbSex").SelectedIndex = 1;
                Ui.Find<ComboBox>(dlg, "cmbGroup").SelectedValue = "MG2";
                Ui.Find<TextBox>(dlg, "txtPost").Text = "第三批";
                Ui.Click(dlg, "btnOK");
                // A refused entry leaves the dialog open, so it is closed here to let Ui.Run
                // return.
                if (dlg.Visible) dlg.Close();
            };
            using (var fm = ManagementTests.Register(out var dgv, out var tv))
            {
                Assert.Equal(new[] { "抱歉,当前授权最多只能录入 0 个考生。" }, Ui.Run(() => Ui.Click(fm, "tbtnAdd"), examinee));
                Ui.Licensed(1000, () => Ui.Run(() => Ui.Click(fm, "tbtnAdd"), examinee));
                Assert.Equal("吴九:女:MG2:第三批:1", Ui.Scalar("select concat_ws(':',Name,Sex,GroupId,Post,OnlineState) from Stdnt_BaseInfo where StudentId='M009'"));
                Assert.Contains("M009", ManagementTests.Ids(dgv));
                // Adding the same number again, with the licence in force, is expected to be
                // refused as a duplicate.
                Assert.Equal(new[] { "考号重复！" }, Ui.Run(() => Ui.Licensed(1000, () => Ui.Click(fm, "tbtnAdd")), examinee));
            }
            Action<Form> site = dlg =>
            {
                Ui.Find<TextBox>(dlg, "txtSchoolId").Text = "K009";
                Ui.Find<TextBox>(dlg, "txtSchoolName").Text = "九中";
                Ui.Find<ComboBox>(dlg, "cmbGroup").SelectedValue = "KG2";
                Ui.Click(dlg, "btnOK");
                if (dlg.Visible) dlg.Close();
            };
            using (var fm = Ui.Show(new FmSiteManager()))
            {
                Assert.Equal(new[] { "抱歉,当前授权最多只能录入 0 个考点。" }, Ui.Run(() => Ui.Click(fm, "btnAddSite"), site));
                Ui.Licensed(1000, () => Ui.Run(() => Ui.Click(fm, "btnAddSite"), site));
                // The site row also stores the group name of KG2.
                Assert.Equal("九中:KG2:二区:1", Ui.Scalar("select concat_ws(':',SchoolName,GroupId,GroupName,AuditFlag) from Schl_BaseInfo where SchoolId='K009'"));
                Assert.Contains("K009", ManagementTests.Ids(Ui.Find<DataGridView>(fm, "dgvSchool")));
                // A duplicate site number is expected to fail to save, with its own message.
                Assert.Equal(new[] { "保存失败，考点编号可能已经存在。" }, Ui.Run(() => Ui.Licensed(1000, () => Ui.Click(fm, "btnAddSite")), site));
            }
        }
    }
}
