/*
 * A Windows Forms dialog that chooses SQLite, SQL Server or MySQL as the data source, collects its
 * connection details, can create a database, and stores the choice. On load it copies the current
 * source and parameters from SysEnv into the matching panel, and the source radio buttons switch
 * which panel is visible. The save and create handlers build a connection string and test it by
 * opening a connection. They then write SysEnv.DataSourse and SysEnv.ConnString and call
 * ConfigHelper.setConnectionString. SysEnv.ConnString is shared state: the create handlers point
 * it at the target before calling a helper's create method and put back the saved value if that
 * call throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
namespace Lorririx.API.Common
{
    public class DlgSetConn : Form
    {
        private GroupBox groupBox8;
        private Panel pnlSourceSqlServer;
        private Button btnCreateDataBase;
        private ComboBox cmbSqlDataBaseList;
        private Label label23;
        private TextBox txtSqlPassword;
        private Label label24;
        private TextBox txtSqlUid;
        private Label label25;
        private RadioButton rdbSqlUser;
        private RadioButton rdbTrusted;
        private TextBox txtSqlServer;
        private Label label26;
        private Panel pnlSQLite;
        private Label label27;
        private Button btnFileOpen;
        private TextBox txtAccessFile;
        private GroupBox groupBox7;
        private RadioButton rdbSQLite;
        private Label label17;
        private RadioButton rdbSql;
        private RadioButton rdbMySql;
        private Button btnSaveConnection;
        private PictureBox pictureBox2;
        private Button btnCreateDb;
        private Button btnExit;
        private Panel pnlMySql;
        private TextBox txtMySqlPwd;
        private Label label18;
        private TextBox txtMySqlUid;
        private Label label19;
        private TextBox txtMySqlServer;
        private Label label20;
        private Button btnCreateMySql;
        private TextBox txtMysqlDb;
        private Label label1;

        /// <summary>
        /// Database name used by the SQL Server and SQLite create buttons, both for the connection
        /// string and for the SQLite file name. The MySQL paths use their own literals instead.
        /// </summary>
        private string DEFAULT_DB_NAME = "WelrovoExam";

        private IContainer components = null;

        public DlgSetConn()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Same as the default constructor, but replaces DEFAULT_DB_NAME. InitializeComponent runs
        /// first, and it does not read the field.
        /// </summary>
        public DlgSetConn(string defaultDbName)
        {
            InitializeComponent();
            DEFAULT_DB_NAME = defaultDbName;
        }

        /// <summary>
        /// Chooses the branch by a case-insensitive match on SysEnv.DataSourse, and any other value
        /// falls to SQLite. The SQL Server and MySQL branches index getConnectionParam as server,
        /// database, user id and password, so the array needs at least four entries. For SQLite,
        /// ConnString itself is the file path.
        /// </summary>
        private void DlgSetConn_Load(object sender, EventArgs e)
        {
            if (SysEnv.DataSourse.ToUpper() == "SQLSERVER")
            {
                rdbSql.Checked = true;
                string[] cp = SysEnv.getConnectionParam();
                txtSqlServer.Text = cp[0];
                cmbSqlDataBaseList.Text = cp[1];
                txtSqlUid.Text = cp[2];
                txtSqlPassword.Text = cp[3];
            }
            else if (SysEnv.DataSourse.ToUpper() == "MYSQL")
            {
                rdbMySql.Checked = true;
                string[] cp = SysEnv.getConnectionParam();
                txtMySqlServer.Text = cp[0];
                txtMysqlDb.Text = cp[1];
                txtMySqlUid.Text =cp[2] ;
                txtMySqlPwd.Text = cp[3];

            }
            else
            {
                rdbSQLite.Checked = true;
                txtAccessFile.Text = SysEnv.ConnString;
            }
        }
        /// <summary>
        /// Shared CheckedChanged handler for all three source radio buttons. Each panel's
        /// visibility follows its own button, so exactly one panel shows. The SQLite file-create
        /// button is enabled only while SQLite is selected.
        /// </summary>
        private void rdbSQLite_CheckedChanged(object sender, EventArgs e)
        {
            pnlSourceSqlServer.Visible = rdbSql.Checked;
            btnCreateDb.Enabled = rdbSQLite.Checked;
            pnlSQLite.Visible = rdbSQLite.Checked;
            pnlMySql.Visible = rdbMySql.Checked;
        }

        /// <summary>
        /// Wired to both authentication radio buttons. The user id and password boxes are editable
        /// only under SQL Server authentication.
        /// </summary>
        private void rdbTrusted_CheckedChanged(object sender, EventArgs e)
        {
            txtSqlUid.Enabled = txtSqlPassword.Enabled = rdbSqlUser.Checked;
        }

        /// <summary>
        /// Fills the list only while it is empty. Once it is data-bound, Items.Count is nonzero, so
        /// later drop-downs do not query the server again. Under Windows authentication an empty
        /// user id is passed. A null table is treated as a failed connection.
        /// </summary>
        private void cmbSqlDataBaseList_DropDown(object sender, EventArgs e)
        {
            if (cmbSqlDataBaseList.Items.Count == 0)
            {
                DataTable dt = ConfigHelper.GetSqlDataBaseList(txtSqlServer.Text.Trim(), rdbTrusted.Checked ? "" : txtSqlUid.Text.Trim(), txtSqlPassword.Text.Trim());
                if (dt != null)
                {
                    cmbSqlDataBaseList.DisplayMember = "name";
                    cmbSqlDataBaseList.DataSource = dt;
                }
                else
                {
                    MessageBox.Show("无法连接sql server 数据库！");
                }
            }
        }

        /// <summary>
        /// Creates the application database on SQL Server. It first connects to master, because the
        /// target database does not exist yet.
        /// </summary>
        private void btnCreateDataBase_Click(object sender, EventArgs e)
        {
            string oldConn = SysEnv.ConnString;

            // Example with the default boxes (server ".\sqlserver2005", user and password "sa",
            // SQL authentication): "server=.\sqlserver2005;user id=sa;password=sa;persist security
            // info=False;database=master". When Windows authentication is chosen, ";integrated
            // security=SSPI" is appended.
            string connString = string.Format(@"server={0};user id={1};password={2};persist security info=False;database=master",
            txtSqlServer.Text.Trim(), txtSqlUid.Text.Trim(), txtSqlPassword.Text.Trim()) + (rdbTrusted.Checked ? ";integrated security=SSPI" : "");

            if (ConnectSqlTest(connString))
            {
                // ConnString is switched to master before CreateSqlDataBase runs, and the catch
                // below puts oldConn back if anything in the try block throws.
                SysEnv.ConnString = connString;

                try
                {
                    SqlDbHelper.CreateSqlDataBase();

                    SysEnv.DataSourse = "SQLSERVER";
                    // Rebuilt with the same parameters but with DEFAULT_DB_NAME as the database,
                    // and then persisted.
                    SysEnv.ConnString = string.Format(@"server={0};user id={1};password={2};persist security info=False;database=" + DEFAULT_DB_NAME,
                        txtSqlServer.Text.Trim(), txtSqlUid.Text.Trim(), txtSqlPassword.Text.Trim()) + (rdbTrusted.Checked ? ";integrated security=SSPI" : "");
                    ConfigHelper.setConnectionString();
                    // A combo box bound through DataSource rejects direct changes to Items, so the
                    // name is inserted only when no list has been loaded.
                    if (cmbSqlDataBaseList.DataSource == null) cmbSqlDataBaseList.Items.Insert(0, DEFAULT_DB_NAME);
                    cmbSqlDataBaseList.Text = DEFAULT_DB_NAME;

                    DbMapper.Close();


                    MessageBox.Show("创建成功！");
                    // Setting DialogResult on a form shown with ShowDialog closes it and returns
                    // OK to the caller.
                    DialogResult = DialogResult.OK;

                }
                catch (Exception ex)
                {
                    SysEnv.ConnString = oldConn;
                    MessageBox.Show(ex.Message, "创建失败");
                }

            }
            else
            {
                MessageBox.Show("无法连接sql server 数据库！");
                this.Enabled = true;
            }
        }

        /// <summary>
        /// With MySQL selected the filter offers .mdb files; otherwise it offers .db files. The
        /// chosen path goes into the SQLite path box.
        /// </summary>
        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (rdbMySql.Checked)
                dlg.Filter = "Access数据库(*.mdb)|*.mdb";
            else
                dlg.Filter = "db数据库(*.db)|*.db";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtAccessFile.Text = dlg.FileName.Trim();
            }
        }

        /// <summary>
        /// The form is disabled while the connection is tested. The finally block re-enables it on
        /// every path, including early messages and exceptions.
        /// </summary>
        private void btnSaveConnection_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            try
            {
                if (rdbSql.Checked)
                {
                    // An empty database name stops the save before any connection attempt.
                    if (cmbSqlDataBaseList.Text.Trim() != "")
                    {
                        string connString = string.Format(@"server={0};user id={1};password={2};persist security info=False;database={3}",
                            txtSqlServer.Text.Trim(), txtSqlUid.Text.Trim(), txtSqlPassword.Text.Trim(), cmbSqlDataBaseList.Text) + (rdbTrusted.Checked ? ";integrated security=SSPI" : "");

                        if (ConnectSqlTest(connString))
                        {
                            SysEnv.DataSourse = "SQLSERVER";
                            SysEnv.ConnString = connString;
                            ConfigHelper.setConnectionString();

                            DbMapper.Close();
                            MessageBox.Show("设置成功！");
                            DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            MessageBox.Show("无法连接sql server 数据库！");
                            this.Enabled = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("请选择数据库！");
                    }
                }
                else if (rdbSQLite.Checked)
                {
                    // For SQLite the only check is that the file exists. The path is stored as-is
                    // as the connection string.
                    if (File.Exists(txtAccessFile.Text.Trim()))
                    {
                        SysEnv.DataSourse = "SQLITE";
                        SysEnv.ConnString = txtAccessFile.Text.Trim();
                        ConfigHelper.setConnectionString();
                        DbMapper.Close();
                        MessageBox.Show("设置成功！");
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show("文件不存在！");
                    }
                }
                else if (rdbMySql.Checked)
                {

                    // When the database box is blank, "mogoexam" is used. The builder also fixes
                    // utf8, user variables, zero dates and a pool of at most 50.
                    MySqlConnectionStringBuilder msb = new MySqlConnectionStringBuilder();
                    msb.Server = txtMySqlServer.Text;
                    msb.Database = txtMysqlDb.Text.Trim() == string.Empty ? "mogoexam" : txtMysqlDb.Text.Trim();
                    msb.UserID = txtMySqlUid.Text;
                    msb.Password = txtMySqlPwd.Text;
                    msb.CharacterSet = "utf8";
                    msb.AllowUserVariables = true;
                    msb.AllowZeroDateTime = true;
                    msb.MaximumPoolSize = 50;
                    MySqlConnection conn = new MySqlConnection(msb.ConnectionString);
                    // Open throws when the server is unreachable or the login fails, and the outer
                    // catch reports it. Ping is a second liveness check.
                    conn.Open();
                    if (conn.Ping())
                    {
                        conn.Close();
                        SysEnv.DataSourse = "MYSQL";
                        SysEnv.ConnString = msb.ConnectionString;
                        ConfigHelper.setConnectionString();
                        MessageBox.Show("设置成功！");
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show("连接失败！");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "连接发生异常");
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true only if Open succeeds, and any exception becomes false. The using block
        /// disposes the connection whatever the outcome.
        /// </summary>
        private bool ConnectSqlTest(string connStr)
        {
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connStr))
            {

                try
                {
                    conn.Open();
                    return true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }

        }

        /// <summary>
        /// Creates a new SQLite file under the application's Data folder. For example, with
        /// StartupPath C:\App and the default name, the path is C:\App\Data\WelrovoExam.db.
        /// </summary>
        private void btnCreateDb_Click(object sender, EventArgs e)
        {
            string oldConn = SysEnv.ConnString;
            // ConnString is set to the new path before CreateDataBase runs and is restored from
            // oldConn if the file already exists or creation throws.
            SysEnv.ConnString = Application.StartupPath + "\\Data\\" + DEFAULT_DB_NAME + ".db";
            if (!File.Exists(SysEnv.ConnString))
            {
                this.Enabled = false;

                try
                {

                    SQLiteHelper.CreateDataBase();
                    SysEnv.DataSourse = "SQLITE";
                    // On success the new path goes into the path box, but this handler does not
                    // call ConfigHelper.setConnectionString. The choice is persisted when the save
                    // button is pressed.
                    txtAccessFile.Text = SysEnv.ConnString;
                    DbMapper.Close();
                    MessageBox.Show("创建成功！");
                }
                catch (Exception ex)
                {
                    SysEnv.ConnString = oldConn;
                    MessageBox.Show(ex.Message, "创建发生异常");
                }
                finally
                {
                    this.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("数据库文件  " + SysEnv.ConnString + "已经存在，无需创建！");
                SysEnv.ConnString = oldConn;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Connects without a database, issues CREATE DATABASE, and then reconnects the builder to
        /// the new database for the schema step.
        /// </summary>
        private void btnCreateMySql_Click(object sender, EventArgs e)
        {
            try
            {
                MySqlConnectionStringBuilder msb = new MySqlConnectionStringBuilder();
                msb.Add("Data Source", txtMySqlServer.Text);
                msb.Add("User Id", txtMySqlUid.Text);
                msb.Add("Password", txtMySqlPwd.Text);
                msb.CharacterSet = "utf8";
                MySqlConnection conn = new MySqlConnection(msb.ConnectionString);
                conn.Open();
                if (conn.Ping())
                {
                    // A blank box falls back to the literal "WelrovoExam", not DEFAULT_DB_NAME.
                    // Backticks inside the name are doubled so it stays within the quoted
                    // identifier.
                    string dbName = txtMysqlDb.Text.Trim() == string.Empty ? "WelrovoExam" : txtMysqlDb.Text.Trim();
                    string sql = string.Format("create database `{0}`  DEFAULT CHARACTER SET utf8 COLLATE utf8_general_ci;", dbName.Replace("`", "``"));
                    MySqlCommand comm = new MySqlCommand(sql, conn);
                    comm.CommandType = CommandType.Text;
                    int count = comm.ExecuteNonQuery();
                    comm.Dispose();
                    // Only a positive affected-row count goes on to schema creation. If the
                    // database already exists, ExecuteNonQuery throws, and the catch shows the
                    // message.
                    if (count > 0)
                    {
                        msb.Add("Database", dbName);

                        // ConnString must point at the new database before
                        // MySqlHelper.CreateDataBase runs. DataSourse is then set and both values
                        // are persisted.
                        SysEnv.ConnString = msb.ConnectionString;
                        MySqlHelper.CreateDataBase();
                        SysEnv.DataSourse = "MYSQL";
                        ConfigHelper.setConnectionString();
                        MessageBox.Show("创建成功！");
                        DialogResult = DialogResult.OK;
                    }
                    conn.Close();
                }
                else
                {
                    MessageBox.Show("连接失败！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "数据库创建发生异常");
            }
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. The SQLite panel is the only one visible at start, and its
        /// radio button starts checked. The SQL Server radio button is hidden, so that source can
        /// only be shown when load finds SQLSERVER.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgSetConn));
            this.groupBox8 = new GroupBox();
            this.pnlSQLite = new Panel();
            this.btnCreateDb = new Button();
            this.label27 = new Label();
            this.btnFileOpen = new Button();
            this.txtAccessFile = new TextBox();
            this.pnlMySql = new Panel();
            this.txtMysqlDb = new TextBox();
            this.label1 = new Label();
            this.btnCreateMySql = new Button();
            this.txtMySqlPwd = new TextBox();
            this.label18 = new Label();
            this.txtMySqlUid = new TextBox();
            this.label19 = new Label();
            this.txtMySqlServer = new TextBox();
            this.label20 = new Label();
            this.pnlSourceSqlServer = new Panel();
            this.btnCreateDataBase = new Button();
            this.cmbSqlDataBaseList = new ComboBox();
            this.label23 = new Label();
            this.txtSqlPassword = new TextBox();
            this.label24 = new Label();
            this.txtSqlUid = new TextBox();
            this.label25 = new Label();
            this.rdbSqlUser = new RadioButton();
            this.rdbTrusted = new RadioButton();
            this.txtSqlServer = new TextBox();
            this.label26 = new Label();
            this.groupBox7 = new GroupBox();
            this.rdbSQLite = new RadioButton();
            this.label17 = new Label();
            this.rdbSql = new RadioButton();
            this.rdbMySql = new RadioButton();
            this.btnSaveConnection = new Button();
            this.pictureBox2 = new PictureBox();
            this.btnExit = new Button();
            this.groupBox8.SuspendLayout();
            this.pnlSQLite.SuspendLayout();
            this.pnlMySql.SuspendLayout();
            this.pnlSourceSqlServer.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.pnlMySql);
            this.groupBox8.Controls.Add(this.pnlSourceSqlServer);
            this.groupBox8.Location = new Point(94, 102);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new Size(503, 244);
            this.groupBox8.TabIndex = 55;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "连接参数";
            // 
            // pnlSQLite
            // 
            this.pnlSQLite.Controls.Add(this.btnCreateDb);
            this.pnlSQLite.Controls.Add(this.label27);
            this.pnlSQLite.Controls.Add(this.btnFileOpen);
            this.pnlSQLite.Controls.Add(this.txtAccessFile);
            this.pnlSQLite.Location = new Point(0, 0);
            this.pnlSQLite.Name = "pnlSQLite";
            this.pnlSQLite.Size = new Size(465, 197);
            this.pnlSQLite.TabIndex = 45;
            // 
            // btnCreateDb
            // 
            this.btnCreateDb.Location = new Point(389, 51);
            this.btnCreateDb.Name = "btnCreateDb";
            this.btnCreateDb.Size = new Size(44, 23);
            this.btnCreateDb.TabIndex = 12;
            this.btnCreateDb.Text = "创建";
            this.btnCreateDb.UseVisualStyleBackColor = true;
            this.btnCreateDb.Click += new EventHandler(this.btnCreateDb_Click);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new Point(11, 33);
            this.label27.Name = "label27";
            this.label27.Size = new Size(65, 12);
            this.label27.TabIndex = 2;
            this.label27.Text = "文件路径：";
            // 
            // btnFileOpen
            // 
            this.btnFileOpen.Location = new Point(390, 24);
            this.btnFileOpen.Name = "btnFileOpen";
            this.btnFileOpen.Size = new Size(43, 23);
            this.btnFileOpen.TabIndex = 1;
            this.btnFileOpen.Text = "浏览";
            this.btnFileOpen.UseVisualStyleBackColor = true;
            this.btnFileOpen.Click += new EventHandler(this.btnFileOpen_Click);
            // 
            // txtAccessFile
            // 
            this.txtAccessFile.Location = new Point(82, 25);
            this.txtAccessFile.Multiline = true;
            this.txtAccessFile.Name = "txtAccessFile";
            this.txtAccessFile.Size = new Size(302, 91);
            this.txtAccessFile.TabIndex = 0;
            // 
            // pnlMySql
            // 
            this.groupBox8.Controls.Add(this.pnlSQLite);
            this.pnlMySql.Controls.Add(this.txtMysqlDb);
            this.pnlMySql.Controls.Add(this.label1);
            this.pnlMySql.Controls.Add(this.btnCreateMySql);
            this.pnlMySql.Controls.Add(this.txtMySqlPwd);
            this.pnlMySql.Controls.Add(this.label18);
            this.pnlMySql.Controls.Add(this.txtMySqlUid);
            this.pnlMySql.Controls.Add(this.label19);
            this.pnlMySql.Controls.Add(this.txtMySqlServer);
            this.pnlMySql.Controls.Add(this.label20);
            this.pnlMySql.Location = new Point(24, 24);
            this.pnlMySql.Name = "pnlMySql";
            this.pnlMySql.Size = new Size(459, 190);
            this.pnlMySql.TabIndex = 46;
            this.pnlMySql.Visible = false;
            // 
            // txtMysqlDb
            // 
            this.txtMysqlDb.Location = new Point(87, 111);
            this.txtMysqlDb.Name = "txtMysqlDb";
            this.txtMysqlDb.Size = new Size(127, 21);
            this.txtMysqlDb.TabIndex = 14;
            this.txtMysqlDb.Text = "WelrovoExam";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(38, 114);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "数据库：";
            // 
            // btnCreateMySql
            // 
            this.btnCreateMySql.Location = new Point(220, 112);
            this.btnCreateMySql.Name = "btnCreateMySql";
            this.btnCreateMySql.Size = new Size(44, 20);
            this.btnCreateMySql.TabIndex = 12;
            this.btnCreateMySql.Text = "创建";
            this.btnCreateMySql.UseVisualStyleBackColor = true;
            this.btnCreateMySql.Click += new EventHandler(this.btnCreateMySql_Click);
            // 
            // txtMySqlPwd
            // 
            this.txtMySqlPwd.Location = new Point(273, 71);
            this.txtMySqlPwd.Name = "txtMySqlPwd";
            this.txtMySqlPwd.Size = new Size(127, 21);
            this.txtMySqlPwd.TabIndex = 7;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(237, 74);
            this.label18.Name = "label18";
            this.label18.Size = new Size(41, 12);
            this.label18.TabIndex = 6;
            this.label18.Text = "密码：";
            // 
            // txtMySqlUid
            // 
            this.txtMySqlUid.Location = new Point(87, 71);
            this.txtMySqlUid.Name = "txtMySqlUid";
            this.txtMySqlUid.Size = new Size(127, 21);
            this.txtMySqlUid.TabIndex = 5;
            this.txtMySqlUid.Text = "root";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(39, 74);
            this.label19.Name = "label19";
            this.label19.Size = new Size(53, 12);
            this.label19.TabIndex = 4;
            this.label19.Text = "用户名：";
            // 
            // txtMySqlServer
            // 
            this.txtMySqlServer.Location = new Point(87, 31);
            this.txtMySqlServer.Name = "txtMySqlServer";
            this.txtMySqlServer.Size = new Size(127, 21);
            this.txtMySqlServer.TabIndex = 1;
            this.txtMySqlServer.Text = "localhost";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(39, 35);
            this.label20.Name = "label20";
            this.label20.Size = new Size(53, 12);
            this.label20.TabIndex = 0;
            this.label20.Text = "服务器：";
            // 
            // pnlSourceSqlServer
            // 
            this.pnlSourceSqlServer.Controls.Add(this.btnCreateDataBase);
            this.pnlSourceSqlServer.Controls.Add(this.cmbSqlDataBaseList);
            this.pnlSourceSqlServer.Controls.Add(this.label23);
            this.pnlSourceSqlServer.Controls.Add(this.txtSqlPassword);
            this.pnlSourceSqlServer.Controls.Add(this.label24);
            this.pnlSourceSqlServer.Controls.Add(this.txtSqlUid);
            this.pnlSourceSqlServer.Controls.Add(this.label25);
            this.pnlSourceSqlServer.Controls.Add(this.rdbSqlUser);
            this.pnlSourceSqlServer.Controls.Add(this.rdbTrusted);
            this.pnlSourceSqlServer.Controls.Add(this.txtSqlServer);
            this.pnlSourceSqlServer.Controls.Add(this.label26);
            this.pnlSourceSqlServer.Location = new Point(21, 20);
            this.pnlSourceSqlServer.Name = "pnlSourceSqlServer";
            this.pnlSourceSqlServer.Size = new Size(465, 200);
            this.pnlSourceSqlServer.TabIndex = 43;
            this.pnlSourceSqlServer.Visible = false;
            // 
            // btnCreateDataBase
            // 
            this.btnCreateDataBase.Location = new Point(274, 155);
            this.btnCreateDataBase.Name = "btnCreateDataBase";
            this.btnCreateDataBase.Size = new Size(44, 20);
            this.btnCreateDataBase.TabIndex = 11;
            this.btnCreateDataBase.Text = "创建";
            this.btnCreateDataBase.UseVisualStyleBackColor = true;
            this.btnCreateDataBase.Click += new EventHandler(this.btnCreateDataBase_Click);
            // 
            // cmbSqlDataBaseList
            // 
            this.cmbSqlDataBaseList.FormattingEnabled = true;
            this.cmbSqlDataBaseList.Location = new Point(81, 155);
            this.cmbSqlDataBaseList.Name = "cmbSqlDataBaseList";
            this.cmbSqlDataBaseList.Size = new Size(192, 20);
            this.cmbSqlDataBaseList.TabIndex = 9;
            this.cmbSqlDataBaseList.DropDown += new EventHandler(this.cmbSqlDataBaseList_DropDown);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(34, 158);
            this.label23.Name = "label23";
            this.label23.Size = new Size(53, 12);
            this.label23.TabIndex = 8;
            this.label23.Text = "数据库：";
            // 
            // txtSqlPassword
            // 
            this.txtSqlPassword.Location = new Point(81, 127);
            this.txtSqlPassword.Name = "txtSqlPassword";
            this.txtSqlPassword.Size = new Size(192, 21);
            this.txtSqlPassword.TabIndex = 7;
            this.txtSqlPassword.Text = "sa";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new Point(44, 130);
            this.label24.Name = "label24";
            this.label24.Size = new Size(41, 12);
            this.label24.TabIndex = 6;
            this.label24.Text = "密码：";
            // 
            // txtSqlUid
            // 
            this.txtSqlUid.Location = new Point(81, 100);
            this.txtSqlUid.Name = "txtSqlUid";
            this.txtSqlUid.Size = new Size(192, 21);
            this.txtSqlUid.TabIndex = 5;
            this.txtSqlUid.Text = "sa";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new Point(33, 103);
            this.label25.Name = "label25";
            this.label25.Size = new Size(53, 12);
            this.label25.TabIndex = 4;
            this.label25.Text = "用户名：";
            // 
            // rdbSqlUser
            // 
            this.rdbSqlUser.AutoSize = true;
            this.rdbSqlUser.Checked = true;
            this.rdbSqlUser.Location = new Point(53, 75);
            this.rdbSqlUser.Name = "rdbSqlUser";
            this.rdbSqlUser.Size = new Size(173, 16);
            this.rdbSqlUser.TabIndex = 3;
            this.rdbSqlUser.TabStop = true;
            this.rdbSqlUser.Text = "使用Sql Server身份验证(&Q)";
            this.rdbSqlUser.UseVisualStyleBackColor = true;
            this.rdbSqlUser.CheckedChanged += new EventHandler(this.rdbTrusted_CheckedChanged);
            // 
            // rdbTrusted
            // 
            this.rdbTrusted.AutoSize = true;
            this.rdbTrusted.Location = new Point(53, 53);
            this.rdbTrusted.Name = "rdbTrusted";
            this.rdbTrusted.Size = new Size(155, 16);
            this.rdbTrusted.TabIndex = 2;
            this.rdbTrusted.Text = "使用Windows身份验证(&W)";
            this.rdbTrusted.UseVisualStyleBackColor = true;
            this.rdbTrusted.CheckedChanged += new EventHandler(this.rdbTrusted_CheckedChanged);
            // 
            // txtSqlServer
            // 
            this.txtSqlServer.Location = new Point(85, 13);
            this.txtSqlServer.Name = "txtSqlServer";
            this.txtSqlServer.Size = new Size(192, 21);
            this.txtSqlServer.TabIndex = 1;
            this.txtSqlServer.Text = ".\\sqlserver2005";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(33, 18);
            this.label26.Name = "label26";
            this.label26.Size = new Size(53, 12);
            this.label26.TabIndex = 0;
            this.label26.Text = "服务器：";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rdbSQLite);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.rdbSql);
            this.groupBox7.Controls.Add(this.rdbMySql);
            this.groupBox7.Location = new Point(94, 30);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new Size(503, 47);
            this.groupBox7.TabIndex = 54;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "数据源";
            // 
            // rdbSQLite
            // 
            this.rdbSQLite.AutoSize = true;
            this.rdbSQLite.Checked = true;
            this.rdbSQLite.Location = new Point(108, 20);
            this.rdbSQLite.Name = "rdbSQLite";
            this.rdbSQLite.Size = new Size(143, 16);
            this.rdbSQLite.TabIndex = 49;
            this.rdbSQLite.TabStop = true;
            this.rdbSQLite.Text = "系统默认数据库(*.db)";
            this.rdbSQLite.UseVisualStyleBackColor = true;
            this.rdbSQLite.CheckedChanged += new EventHandler(this.rdbSQLite_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(27, 22);
            this.label17.Name = "label17";
            this.label17.Size = new Size(77, 12);
            this.label17.TabIndex = 48;
            this.label17.Text = "数据源类型：";
            // 
            // rdbSql
            // 
            this.rdbSql.AutoSize = true;
            this.rdbSql.Location = new Point(371, 20);
            this.rdbSql.Name = "rdbSql";
            this.rdbSql.Size = new Size(83, 16);
            this.rdbSql.TabIndex = 46;
            this.rdbSql.Text = "Sql Server";
            this.rdbSql.UseVisualStyleBackColor = true;
            this.rdbSql.Visible = false;
            this.rdbSql.CheckedChanged += new EventHandler(this.rdbSQLite_CheckedChanged);
            // 
            // rdbMySql
            // 
            this.rdbMySql.AutoSize = true;
            this.rdbMySql.Location = new Point(286, 20);
            this.rdbMySql.Name = "rdbMySql";
            this.rdbMySql.Size = new Size(53, 16);
            this.rdbMySql.TabIndex = 47;
            this.rdbMySql.Text = "MySql";
            this.rdbMySql.UseVisualStyleBackColor = true;
            this.rdbMySql.CheckedChanged += new EventHandler(this.rdbSQLite_CheckedChanged);
            // 
            // btnSaveConnection
            // 
            this.btnSaveConnection.Location = new Point(431, 375);
            this.btnSaveConnection.Name = "btnSaveConnection";
            this.btnSaveConnection.Size = new Size(75, 23);
            this.btnSaveConnection.TabIndex = 53;
            this.btnSaveConnection.Text = "确定";
            this.btnSaveConnection.UseVisualStyleBackColor = true;
            this.btnSaveConnection.Click += new EventHandler(this.btnSaveConnection_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new Point(37, 35);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(36, 37);
            this.pictureBox2.TabIndex = 52;
            this.pictureBox2.TabStop = false;
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Location = new Point(522, 375);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(75, 23);
            this.btnExit.TabIndex = 56;
            this.btnExit.Text = "取消";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // DlgSetConn
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new Size(632, 427);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.btnSaveConnection);
            this.Controls.Add(this.pictureBox2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSetConn";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置数据源";
            this.Load += new EventHandler(this.DlgSetConn_Load);
            this.groupBox8.ResumeLayout(false);
            this.pnlSQLite.ResumeLayout(false);
            this.pnlSQLite.PerformLayout();
            this.pnlMySql.ResumeLayout(false);
            this.pnlMySql.PerformLayout();
            this.pnlSourceSqlServer.ResumeLayout(false);
            this.pnlSourceSqlServer.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
