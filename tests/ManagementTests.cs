/*
 * Exercises the examinee register, site manager and group selection dialog the way a user would,
 * and checks each result both on screen and in the database. Ui opens a form, finds its controls
 * and menu items, reaches private fields and handlers by reflection, and answers any modal box a
 * click opens. ManagementTests reseeds its M/MG rows before each test and deletes them after.
 * Tests that save wrap the click in Ui.Licensed, which sets the static SysEnv licence flags and
 * then clears them. Unlicensed saves are expected to be refused with a capacity of 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;
using Lorririx.NetExam.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the management screens (001) as a user does: shows a form, clicks its buttons and menu items, and answers
    /// each message box (OK/Yes, its text kept) or dialog (given to a callback) that a handler opens.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Returns the message box texts in the order they appeared. While action runs, a modal
        /// MessageBox or ShowDialog pumps messages, so the timer's Tick fires inside that loop and
        /// can close the box the action is blocked on.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> dialog = null)
        {
            // The texts of every message box answered during this run.
            var texts = new List<string>();
            // Each open form is handled at most once, so a box or dialog still open on a later
            // tick is not answered or passed to the callback again.
            var seen = new HashSet<Form>();
            var timer = new Timer { Interval = 150 };
            timer.Tick += delegate
            {
                // Copies OpenForms first, because setting DialogResult closes a form and removes
                // it from the live collection during the loop.
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    if (!f.Visible || !seen.Add(f)) continue;
                    // The message box is recognised by its runtime type name, and its text and
                    // buttons are read from private fields on that type.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)Field(f, "msgbox_text"));
                        var buttons = (MessageBoxButtons)Field(f, "msgbox_buttons");
                        // Setting DialogResult on a modal form ends its loop. A Yes/No or
                        // Yes/No/Cancel box gets Yes, so delete confirmations go ahead, and any
                        // other box gets OK.
                        f.DialogResult = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (f.Modal && dialog != null)
                        f.BeginInvoke(dialog, f);
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            // Lets the messages queued by Show, such as the form's Load, run before the caller
            // reads the controls.
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls by Name. When nothing matches, indexing [0] throws, so
            // a misspelled name fails the test straight away.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Tries toolbar and menu items before buttons, so one name can refer to either. For
        /// example, "tBtnSave" is found in toolStrip1 and "btnOK" falls through to a Button.
        /// </summary>
        public static void Click(Form form, string item)
        {
            foreach (Control c in form.Controls.Find("toolStrip1", true))
            {
                ToolStripItem i = Item(((ToolStrip)c).Items, item);
                if (i != null) { i.PerformClick(); return; }
            }
            Find<Button>(form, item).PerformClick();
        }

        /// <summary>
        /// Depth-first search through drop-down items, returning the first item with that Name, or
        /// null.
        /// </summary>
        private static ToolStripItem Item(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem i in items)
            {
                if (i.Name == name) return i;
                var sub = i is ToolStripDropDownItem ? Item(((ToolStripDropDownItem)i).DropDownItems, name) : null;
                if (sub != null) return sub;
            }
            return null;
        }

        public static object Field(object o, string name)
        {
            // Looks only at non-public instance fields declared on the object's runtime type.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Used to raise handlers the tests can't click. For example, Call(fm, "mniDelGroup_Click",
        /// null, EventArgs.Empty) passes args [null, EventArgs.Empty] as sender and e.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Breadth-first search from the first root node only. It returns the first node whose Text
        /// equals text, or null.
        /// </summary>
        public static TreeNode Node(TreeView tv, string text)
        {
            var all = new List<TreeNode>();
            for (var q = new Queue<TreeNode>(new[] { tv.Nodes[0] }); q.Count > 0;)
            {
                var n = q.Dequeue();
                if (n.Text == text) return n;
                foreach (TreeNode c in n.Nodes) q.Enqueue(c);
            }
            return null;
        }

        public static string Scalar(string sql)
        {
            return RequestHandler.ExecuteScalar(sql);
        }

        /// <summary>Runs the body as a registered licence for n records would allow, then back to unregistered.</summary>
        public static void Licensed(int n, Action body)
        {
            // Capacity is the record limit the save check compares against. With the defaults
            // restored below, refusal messages report 0.
            SysEnv.IsReg = true;
            SysEnv.Capacity = n;
            // Resets in finally, so a failing body does not leave later tests licensed.
            try { body(); }
            finally { SysEnv.IsReg = false; SysEnv.Capacity = 0; }
        }
    }

    /// <summary>Management (001): the examinee register, the exam sites, groups and switches against the server stand-in.</summary>
    public class ManagementTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts from freshly seeded
        /// M001-M003.
        /// </summary>
        public ManagementTests()
        {
            Seed();
        }

        public void Dispose()
        {
            // Runs after every test, whether it passed or failed.
            CleanUp();
        }

        /// <summary>Removes what these tests add, leaving the shared test data as the other tests expect it.</summary>
        internal static void CleanUp()
        {
            // Deletes by the prefixes and group names the tests use. '管理%' also covers groups the
            // tests add or rename, such as 管理1班乙组 and 管理3班, and '新分组%' and '三区%' cover site groups
            // the tests add.
            RequestHandler.ExecCommand(new[] {
                "delete from Stdnt_BaseInfo where StudentId like 'M0%'", "delete from Stdnt_Group where GroupId like 'MG%' or GroupName like '管理%'",
                "delete from Sys_User_Group where UserId='mgr'", "delete from Schl_BaseInfo where SchoolId like 'K0%'",
                "delete from Schl_Group where GroupId like 'KG%' or GroupName like '新分组%' or GroupName like '三区%'" });
        }

        /// <summary>The server, with examinees M001-M003 in groups MG1 (管理1班) and MG2 (管理2班) made afresh.</summary>
        internal static void Seed()
        {
            // Before inserting, deletes any rows left from an earlier run, so the fixed keys do
            // not collide.
            ServerFixture.Start();
            RequestHandler.ExecCommand(new[] {
                "delete from Stdnt_BaseInfo where StudentId like 'M0%'", "delete from Stdnt_Group where GroupId like 'MG%' or GroupName like '管理%'",
                "insert into Stdnt_Group(GroupId,GroupName,ParentId) values('MG1','管理1班','root'),('MG2','管理2班','root')",
                "insert into Stdnt_BaseInfo(StudentId,Name,Sex,GroupId,CardId,Post,Role,ExamneeId,OnlineState) values" +
                "('M001','赵一','男','MG1','c1','p1','r1','1','1'),('M002','钱二','女','MG1','c2','p2','r2','2','1'),('M003','孙三','男','MG2','c3','p3','r3','3','1')" });
        }

        /// <summary>Sites K001-K003 in site groups KG1 (一区) and KG2 (二区) made afresh.</summary>
        internal static void SeedSites()
        {
            // K002 has no Telephone and K003 has AuditFlag 0. Only K001 and K002 are in KG1, so
            // selecting 一区 shows exactly those two.
            RequestHandler.ExecCommand(new[] {
                "delete from Schl_BaseInfo where SchoolId like 'K0%'", "delete from Schl_Group where GroupId like 'KG%' or GroupName like '新分组%'",
                "insert into Schl_Group(GroupId,GroupName,ParentId) values('KG1','一区','root'),('KG2','二区','root')",
                "insert into Schl_BaseInfo(SchoolId,SchoolName,GroupId,Telephone,AuditFlag) values('K001','一中','KG1','010',1),('K002','二中','KG1',null,1),('K003','三中','KG2',null,0)" });
        }

        internal static FmStudentRegistry Register(out DataGridView dgv, out TreeView tv)
        {
            var fm = Ui.Show(new FmStudentRegistry());
            dgv = Ui.Find<DataGridView>(fm, "dgvStudent");
            tv = Ui.Find<TreeView>(fm, "tvGroup");
            return fm;
        }

        /// <summary>
        /// Skips the grid's blank new-row line and reads the first column as the ID. A null cell
        /// value would throw.
        /// </summary>
        internal static List<string> Ids(DataGridView dgv)
        {
            var ids = new List<string>();
            foreach (DataGridViewRow r in dgv.Rows)
                if (!r.IsNewRow) ids.Add(r.Cells[0].Value.ToString());
            return ids;
        }

        /// <summary>
        /// Rows are collected in grid order, not argument order. If no row matches, rows[0] throws.
        /// </summary>
        internal static void Select(DataGridView dgv, params string[] ids)
        {
            var rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow r in dgv.Rows)
                if (!r.IsNewRow && Array.IndexOf(ids, r.Cells[0].Value.ToString()) >= 0) rows.Add(r);
            // Setting CurrentCell changes the selection, so the selection is cleared afterwards
            // and the wanted rows are reselected.
            dgv.CurrentCell = rows[0].Cells[0];
            dgv.ClearSelection();
            foreach (var r in rows) r.Selected = true;
        }

        [Fact]
        public void RegisterLoadsAndFiltersByGroupAndBySearchTogether()
        {
            using (var fm = Register(out var dgv, out var tv))
            {
                var search = Ui.Find<MenuStrip>(fm, "toolStrip1").Items["cmbSearchKey"];
                // Assert.Subset checks that every listed ID is among the grid's IDs. S001 comes
                // from the shared test data.
                Assert.Subset(new HashSet<string>(Ids(dgv)), new HashSet<string> { "M001", "M002", "M003", "S001" });
                tv.SelectedNode = Ui.Node(tv, "管理1班");
                Assert.Equal(new[] { "M001", "M002" }, Ids(dgv));
                // Setting Text filters at once, with no events pumped, and the filter combines
                // with the selected group. "钱" matches only M002's name, and "M00" matches both
                // MG1 IDs but not MG2's.
                search.Text = "钱";
                Assert.Equal(new[] { "M002" }, Ids(dgv));
                search.Text = "M00";
                Assert.Equal(new[] { "M001", "M002" }, Ids(dgv));
                // Changing the group keeps the search text "M00", which leaves only M003 in MG2.
                tv.SelectedNode = Ui.Node(tv, "管理2班");
                Assert.Equal(new[] { "M003" }, Ids(dgv));
                // Clears the search before selecting the root, so the later subset check sees the
                // unfiltered list.
                search.Text = "";
                tv.SelectedNode = tv.Nodes[0];
                Assert.Subset(new HashSet<string>(Ids(dgv)), new HashSet<string> { "M001", "M002", "M003" });
            }
        }

        [Fact]
        public void RegisterSaveIsRefusedWhenUnregistered()
        {
            using (var fm = Register(out var dgv, out var tv))
            {
                // In 管理1班 the first DataView row is M001. Its unsaved rename must not reach the
                // database.
                tv.SelectedNode = Ui.Node(tv, "管理1班");
                ((DataView)Ui.Field(fm, "dv"))[0]["Name"] = "改名";
                // Without Licensed, the save is refused with a message box naming capacity 0.
                Assert.Equal(new[] { "抱歉,当前授权最多只能录入 0 个考生。" }, Ui.Run(() => Ui.Click(fm, "tBtnSave")));
                Assert.Equal("赵一", Ui.Scalar("select Name from Stdnt_BaseInfo where StudentId='M001'"));
            }
        }

        [Fact]
        public void RegisterEditsThroughGridAndDetailsSavesUndoesAndDeletes()
        {
            Ui.Licensed(1000, () =>
            {
                using (var fm = Register(out var dgv, out var tv))
                {
                    tv.SelectedNode = Ui.Node(tv, "管理1班");
                    var dv = (DataView)Ui.Field(fm, "dv");
                    // Selecting a row loads a StudentEntity for it into the property grid.
                    Select(dgv, "M002");
                    var grid = Ui.Find<PropertyGrid>(fm, "propertyGrid1");
                    var student = (StudentEntity)grid.SelectedObject;
                    Assert.Equal("M002", student.考号);
                    student.部门 = "教务处";
                    student.批次 = "第二批";
                    student.证件号 = "110";
                    // Setting the entity's properties raises no event. Invoking the protected
                    // OnPropertyValueChanged fires the form's handler, which marks the row as
                    // changed.
                    Ui.Call(grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(grid.SelectedGridItem, ""));
                    dv[0]["Name"] = "赵一一";
                    // Saves two rows: M002, edited in the details grid, and M001, edited in the
                    // data grid. The check below shows 部门 stored as Role, 批次 as Post and 证件号 as
                    // CardId.
                    Ui.Click(fm, "tBtnSave");
                    Assert.Equal("保存成功,共保存 2 条记录。", Ui.Find<Label>(fm, "lblMsg").Text);
                    Assert.Equal("教务处|第二批|110", Ui.Scalar("select concat(Role,'|',Post,'|',CardId) from Stdnt_BaseInfo where StudentId='M002'"));
                    Assert.Equal("赵一一", Ui.Scalar("select Name from Stdnt_BaseInfo where StudentId='M001'"));

                    dv[0]["Name"] = "撤消我";
                    // tBtnRedo reverts the unsaved edit to the last saved name.
                    Ui.Click(fm, "tBtnRedo");
                    Assert.Equal("赵一一", dv[0]["Name"]);

                    Select(dgv, "M001");
                    dv[1]["Name"] = "钱二二";   // 删除别的考生后，未保存的修改仍可保存
                    // The delete confirmation is answered Yes. Afterwards M002 becomes dv[0] and
                    // still carries its pending rename.
                    Ui.Run(() => Ui.Click(fm, "tBtnDel"));
                    Assert.Equal(new[] { "M002" }, Ids(dgv));
                    Assert.Equal("0", Ui.Scalar("select count(*) from Stdnt_BaseInfo where StudentId='M001'"));
                    Ui.Click(fm, "tBtnSave");
                    Assert.Equal("钱二二", Ui.Scalar("select Name from Stdnt_BaseInfo where StudentId='M002'"));
                    dv[0]["Name"] = new string('名', 31);   // 数据库拒收：提示失败
                    // This click is not wrapped in Ui.Run, so the test expects the failure to be
                    // reported only in lblMsg.
                    Ui.Click(fm, "tBtnSave");
                    Assert.Equal("抱歉，操作失败了，请重新试一下吧。", Ui.Find<Label>(fm, "lblMsg").Text);
                }
            });
        }

        [Fact]
        public void RegisterOpensAndClosesExamineesThenSaves()
        {
            Ui.Licensed(1000, () =>
            {
                using (var fm = Register(out var dgv, out var tv))
                {
                    tv.SelectedNode = Ui.Node(tv, "管理1班");
                    Select(dgv, "M001", "M002");
                    // btnRefuse sets OnlineState 0 on both selected rows. group_concat(distinct)
                    // returning "0" means every MG1 row is now 0.
                    Ui.Click(fm, "btnRefuse");
                    Ui.Click(fm, "tBtnSave");
                    Assert.Equal("0", Ui.Scalar("select group_concat(distinct OnlineState) from Stdnt_BaseInfo where GroupId='MG1'"));
                    Select(dgv, "M002");
                    // btnAccept reopens M002 only, so after saving M001 stays 0 and M002 is 1.
                    Ui.Click(fm, "btnAccept");
                    Ui.Click(fm, "tBtnSave");
                    Assert.Equal("M001:0,M002:1", Ui.Scalar("select group_concat(concat(StudentId,':',OnlineState) order by StudentId) from Stdnt_BaseInfo where GroupId='MG1'"));
                }
            });
        }

        [Fact]
        public void RegisterGroupsAreAddedRenamedMaintainedAndDeleted()
        {
            using (var fm = Register(out var dgv, out var tv))
            {
                tv.SelectedNode = Ui.Node(tv, "管理1班");
                // btnNewFolder opens a modal naming dialog. The callback types the name, confirms
                // and closes it, and the new group goes under the selected 管理1班.
                Ui.Run(() => Ui.Click(fm, "btnNewFolder"), dlg =>
                {
                    Ui.Find<TextBox>(dlg, "txtName").Text = "管理1班甲组";
                    Ui.Click(dlg, "btnOK");
                    dlg.Close();
                });
                var added = Ui.Node(tv, "管理1班甲组");
                Assert.Equal("管理1班", added.Parent.Text);

                tv.SelectedNode = added;
                // The rename handler is invoked directly. The database check confirms that
                // renaming kept the group under MG1.
                Ui.Run(() => Ui.Call(fm, "mniRenameGroup_Click", null, EventArgs.Empty), dlg =>
                {
                    Ui.Find<TextBox>(dlg, "txtName").Text = "管理1班乙组";
                    Ui.Click(dlg, "btnOK");
                });
                Assert.Equal("MG1", Ui.Scalar("select ParentId from Stdnt_Group where GroupName='管理1班乙组'"));

                // Edits the dialog's bound DataTable directly: MG2 is moved under MG1 and renamed,
                // and confirming rebuilds the tree.
                Ui.Run(() => Ui.Click(fm, "mniSetGroup"), dlg =>
                {
                    var groups = (DataTable)Ui.Find<DataGridView>(dlg, "dgvGroup").DataSource;
                    groups.Select("GroupId='MG2'")[0]["ParentId"] = "MG1";
                    groups.Select("GroupId='MG2'")[0]["GroupName"] = "管理3班";
                    Ui.Click(dlg, "btnOK");
                });
                Assert.Equal("管理1班", Ui.Node(tv, "管理3班").Parent.Text);

                tv.SelectedNode = Ui.Node(tv, "管理1班乙组");
                // Ui.Run answers the delete confirmation Yes, which removes the group from both
                // the tree and Stdnt_Group.
                Ui.Run(() => Ui.Call(fm, "mniDelGroup_Click", null, EventArgs.Empty));
                Assert.Null(Ui.Node(tv, "管理1班乙组"));
                Assert.Equal("0", Ui.Scalar("select count(*) from Stdnt_Group where GroupName='管理1班乙组'"));
            }
        }

        [Fact]
        public void RegisterSwitchesSaveTheirFlagsAndTheChannelNeedsALicence()
        {
            using (var fm = Register(out var dgv, out var tv))
            {
                string pwd = Ui.Scalar("select ParaValue from Sys_Param where ParaName='UpdatePwdFlag'");
                // Each click flips UpdatePwdFlag, so two clicks return it to its starting value.
                Ui.Click(fm, "miAllowEditPwd");
                Assert.NotEqual(pwd, Ui.Scalar("select ParaValue from Sys_Param where ParaName='UpdatePwdFlag'"));
                Ui.Click(fm, "miAllowEditPwd");
                Assert.Equal(pwd, Ui.Scalar("select ParaValue from Sys_Param where ParaName='UpdatePwdFlag'"));

                Ui.Click(fm, "miClosePwdBox");
                Assert.Equal("1", Ui.Scalar("select ParaValue from Sys_Param where ParaName='ClosePwdFlag'"));
                Ui.Click(fm, "miClosePwdBox");
                Assert.Equal("0", Ui.Scalar("select ParaValue from Sys_Param where ParaName='ClosePwdFlag'"));

                // Unlicensed, miRegChennel shows a refusal box and leaves RegistOpenFlag at 0.
                Assert.Equal(new[] { "抱歉，此功能需要注册后才能使用!。" }, Ui.Run(() => Ui.Click(fm, "miRegChennel")));
                Assert.Equal("0", Ui.Scalar("select ParaValue from Sys_Param where ParaName='RegistOpenFlag'"));
                Ui.Licensed(1000, () => Ui.Click(fm, "miRegChennel"));
                Assert.Equal("1", Ui.Scalar("select ParaValue from Sys_Param where ParaName='RegistOpenFlag'"));
                // Resets the flag through the business layer, so other tests see the channel
                // closed.
                SchoolLogic.setSysParam("RegistOpenFlag", "0");
            }
        }

        [Fact]
        public void UserGroupsAreChosenForAUser()
        {
            // Removes the user's group links, so the dialog opens with nothing checked.
            RequestHandler.ExecCommand("delete from Sys_User_Group where UserId='mgr'");
            using (var dlg = Ui.Show(new DlgSelectGroup("mgr")))
            {
                var tv = Ui.Find<TreeView>(dlg, "tvGroup");
                Ui.Node(tv, "管理1班").Checked = true;
                // Confirming writes one Sys_User_Group row for each checked group. Reopening the
                // dialog shows the saved choice checked again.
                Ui.Click(dlg, "btnOK");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            Assert.Equal("MG1", Ui.Scalar("select group_concat(GroupId) from Sys_User_Group where UserId='mgr'"));
            using (var dlg = Ui.Show(new DlgSelectGroup("mgr")))
                Assert.True(Ui.Node(Ui.Find<TreeView>(dlg, "tvGroup"), "管理1班").Checked);
        }

        [Fact]
        public void SitesLoadFilterSaveSetGroupUndoAndDelete()
        {
            // Site rows are seeded here only, since the constructor seeds examinees.
            SeedSites();
            using (var fm = Ui.Show(new FmSiteManager()))
            {
                var dgv = Ui.Find<DataGridView>(fm, "dgvSchool");
                var tv = Ui.Find<TreeView>(fm, "tvGroup");
                tv.SelectedNode = Ui.Node(tv, "一区");
                Assert.Equal(new[] { "K001", "K002" }, Ids(dgv));
                Ui.Find<MenuStrip>(fm, "toolStrip1").Items["cmbSearchKey"].Text = "二";
                Assert.Equal(new[] { "K002" }, Ids(dgv));
                Ui.Find<MenuStrip>(fm, "toolStrip1").Items["cmbSearchKey"].Text = "";
                tv.SelectedNode = tv.Nodes[0];

                Select(dgv, "K002");
                Ui.Run(() => Ui.Click(fm, "bbtnBatchEdit"), dlg =>
                {
                    // The batch edit dialog applies the chosen group, KG2, to the selected K002
                    // row without saving it.
                    Ui.Find<ComboBox>(dlg, "cmbValue").SelectedValue = "KG2";
                    Ui.Click(dlg, "btnOK");
                    dlg.Close();
                });
                // The refused save leaves the database unchanged, but the pending change is kept
                // and a licensed save then writes it.
                Assert.Equal(new[] { "抱歉,当前授权最多只能录入 0 个考点。" }, Ui.Run(() => Ui.Click(fm, "tBtnSave")));
                Assert.Equal("KG1", Ui.Scalar("select GroupId from Schl_BaseInfo where SchoolId='K002'"));
                Ui.Licensed(1000, () => Ui.Click(fm, "tBtnSave"));
                Assert.StartsWith("保存成功", Ui.Find<Label>(fm, "lblMsg").Text);
                Assert.Equal("KG2", Ui.Scalar("select GroupId from Schl_BaseInfo where SchoolId='K002'"));

                var dv = (DataView)Ui.Field(fm, "dvSchl");
                // DataView.Find searches on the view's Sort key, so this relies on dvSchl being
                // sorted by SchoolId.
                var k1 = dv[dv.Find("K001")];
                k1["SchoolName"] = "撤消我";
                Ui.Click(fm, "tBtnRedo");
                Assert.Equal("一中", k1["SchoolName"]);

                Select(dgv, "K001");
                // The delete is confirmed with Yes and goes straight to the database.
                Ui.Run(() => Ui.Click(fm, "tBtnDel"));
                Assert.Equal("0", Ui.Scalar("select count(*) from Schl_BaseInfo where SchoolId='K001'"));
            }
        }

        [Fact]
        public void SiteGroupsAreAddedRenamedAndDeleted()
        {
            // Removes site groups left by earlier runs, so the new group's default name is found
            // exactly once.
            RequestHandler.ExecCommand("delete from Schl_Group where GroupName like '新分组%' or GroupName like '三区%'");
            using (var fm = Ui.Show(new FmSiteManager()))
            {
                var tv = Ui.Find<TreeView>(fm, "tvGroup");
                tv.SelectedNode = tv.Nodes[0];
                // Adds a child named 新分组（未命名） under the selected root.
                Ui.Call(fm, "mniAddGroup_Click", null, EventArgs.Empty);
                var node = Ui.Node(tv, "新分组（未命名）");
                Assert.NotNull(node);
                // Raises the label-edit handler directly with the new label, which saves 三区 under
                // root.
                Ui.Call(fm, "tvGroup_AfterLabelEdit", tv, new NodeLabelEditEventArgs(node, "三区"));
                node = Ui.Node(tv, "三区");
                Assert.Equal("root", Ui.Scalar("select ParentId from Schl_Group where GroupName='三区'"));
                Assert.Null(tv.SelectedNode);   // 重绑分组后未选分组：删除不问也不删
                Assert.Empty(Ui.Run(() => Ui.Call(fm, "mniDelGroup_Click", null, EventArgs.Empty)));
                tv.SelectedNode = Ui.Node(tv, "三区");
                // With 三区 selected again, the confirmation is answered Yes and the group is
                // deleted.
                Ui.Run(() => Ui.Call(fm, "mniDelGroup_Click", null, EventArgs.Empty));
                Assert.Null(Ui.Node(tv, "三区"));
            }
        }
    }
}
