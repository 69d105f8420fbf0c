// Stand-in for the product's exam server, which is not in this code. A console program that answers every request
// the client code sends over the TCP protocol of 002 SocketClient (one request per connection, text in GB2312),
// computing each reply from the request and the database with the project's own server-side classes
// (DbMapper, QuestionStoreDac, DataFormatter, ServerJudger). Its files (answer sheets, papers, materials under
// Material/store_<id>, backups) live under its own folder. The HTTP site on port 8888 is left out (see README).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Lorririx.API.Common;
using Lorririx.NetExam.BLL;

namespace Lorririx.NetExam.Server
{
    public static class ExamServer
    {
        private static readonly Encoding GB = Encoding.GetEncoding("GB2312");

        public static void Main()
        {
            int port = Start(SysEnv.ServerPort);
            Console.WriteLine("考试服务器已启动：{0}:{1}，数据源 {2}", SysEnv.ServerIP, port, SysEnv.DataSourse);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>在 SysEnv.ServerIP 的端口 port（0 为任一空闲端口）上开始服务，返回端口</summary>
        public static int Start(int port)
        {
            SysEnv.ErrLogFlag = Convert.ToString(DbMapper.ExecuteScalar("select ParaValue from Sys_Param where ParaName='ErrLogFlag'")) == "1";
            TcpListener listener = new TcpListener(IPAddress.Parse(SysEnv.ServerIP), port);
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                        try { Handle(client.GetStream()); }
                        catch (Exception ex) { Console.WriteLine(ex); }
            });
            t.IsBackground = true;
            t.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static void Handle(NetworkStream ns)
        {
            string line = ReadLine(ns);
            if (line == null) return;
            string[] f = line.Split(':');
            switch (f[0])
            {
                case "EXECOMM":
                case "EXESCAL":
                case "EXEQUERY":
                case "IMPORT":
                case "REQUEST":
                    WriteLine(ns, "SENDSQL");
                    object obj = DataFormatter.RetrieveObjectDecompress(Read(ns, long.Parse(f[f.Length - 1])));
                    if (f[0] == "EXEQUERY")
                        SendDataSet(ns, (MessageBody)obj);
                    else
                        Write(ns, f[0] == "EXECOMM" ? Command((MessageBody)obj) : f[0] == "EXESCAL" ? Scalar((MessageBody)obj)
                            : f[0] == "IMPORT" ? Import((DataTable)obj).ToString() : Request((RequestInfo)obj));
                    break;
                case "UPFILE":
                    Receive(ns, f[1], long.Parse(f[2]));
                    WriteLine(ns, "OK");
                    break;
                case "DOWNFILE":
                    SendFile(ns, LocalPath(f[1]));
                    break;
                case "DOWNFOLDER":
                    foreach (string file in Directory.GetFiles(LocalPath(f[1])))
                        SendFile(ns, file);
                    WriteLine(ns, "TRANSEND");
                    break;
                case "CLEARDIR":
                    FileSystemHelper.DelTree(LocalPath(f[1]));
                    Write(ns, "OK");
                    break;
                case "BACKUPDB":
                    if (f[1] != "")
                    {
                        Backup(LocalPath(f[1]));
                        SendFile(ns, LocalPath(f[1]));
                    }
                    else
                    {
                        string name = "Backup/" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
                        Backup(LocalPath(name));
                        Write(ns, name);
                    }
                    break;
                case "GETPAPER2":   // 旧协议：路径所指的试卷文件，有日期时为其带日期的副本 Paper_x(日期).epp；写完即关闭
                    Write(ns, ReadPaper(f.Length > 2 ? Path.ChangeExtension(f[1], null) + "(" + string.Join(":", f, 2, f.Length - 2) + ")" + Path.GetExtension(f[1]) : f[1]));
                    break;
                case "SAVEPAPER2":   // 旧协议：SENDPAPER 后收 GB2312 的试卷 XML，直到客户端关闭连接
                    WriteLine(ns, "SENDPAPER");
                    MemoryStream xml = new MemoryStream();
                    ns.CopyTo(xml);
                    Save(f[1] + "\\" + f[2], Encoding.UTF8.GetBytes(GB.GetString(xml.ToArray())));
                    break;
                case "COMMITPAPER":   // 旧协议：收 UTF-16 的垫卷和工作目录的文件，存入路径所指目录后判卷
                    string stub = f[1] + "\\" + f[2];
                    WriteLine(ns, "SENDPAPER");
                    long length = long.Parse(ReadLine(ns));
                    WriteLine(ns, "OK");
                    Save(stub, Encoding.UTF8.GetBytes(Encoding.Unicode.GetString(Read(ns, length))));
                    WriteLine(ns, "TRANSBEGIN");
                    string[] sf;
                    while ((sf = (ReadLine(ns) ?? "").Split(':'))[0] == "SENDFILE")
                    {
                        WriteLine(ns, "OK");
                        if (long.Parse(sf[2]) == 0) continue;
                        Save(f[1] + "\\" + sf[1], Read(ns, long.Parse(sf[2])));
                        WriteLine(ns, "OK");
                    }
                    ServerJudger.JudgeByStub(LocalPath(stub));
                    break;
                case "RESTOREDB":
                    if (f[1] != "")
                    {
                        Receive(ns, f[1], long.Parse(f[2]));
                        WriteLine(ns, Restore(LocalPath(f[1])).ToString());
                    }
                    else
                        Write(ns, Restore(LocalPath(f[2])).ToString());
                    break;
                default:   // 包括授权请求：本服务器不发放授权
                    Write(ns, "BAD:不支持的请求");
                    break;
            }
        }

        #region 数据库
        private static string Command(MessageBody msg)
        {
            if (msg.StoreId != "")
                return new QuestionStoreDac(msg.StoreId).ExecCommand(msg.Sqls).ToString();
            if (msg.Sqls.Length == 1)
                return DbMapper.ExecCommand(msg.Sqls[0], msg.Params).ToString();
            return DbMapper.ExecCommand(msg.Sqls).ToString();
        }

        private static string Scalar(MessageBody msg)
        {
            return Convert.ToString(DbMapper.ExecuteScalar(msg.Sqls[0], msg.Params));
        }

        private static void SendDataSet(NetworkStream ns, MessageBody msg)
        {
            DataSet ds;
            try
            {
                ds = msg.StoreId != "" ? new QuestionStoreDac(msg.StoreId).ExecuteQuery(msg.Sqls, msg.TableNames)
                    : DbMapper.ExecuteQuery(msg.Sqls, msg.TableNames, msg.Params);
            }
            catch (Exception ex)
            {
                WriteLine(ns, "BAD:" + ex.Message.Replace("\n", " "));
                return;
            }
            byte[] data = DataFormatter.DataSetToByte(ds);
            WriteLine(ns, "RECDATA:" + data.Length);
            Thread.Sleep(50);   // 客户端读取 RECDATA 行后才读数据，先让它取走这一行
            ns.Write(data, 0, data.Length);
        }

        /// <summary>导入：按主键删除旧行后插入（不导入 ID、PHOTO 列）</summary>
        private static int Import(DataTable tbl)
        {
            foreach (string c in new string[] { "ID", "PHOTO" })
                if (tbl.Columns.Contains(c)) tbl.Columns.Remove(c);
            int count = 0;
            foreach (DataRow row in tbl.Rows)
                count += Insert(tbl, row, true);
            return count;
        }

        private static int Insert(DataTable tbl, DataRow row, bool replace)
        {
            List<string> cols = new List<string>(), names = new List<string>();
            List<SerialParameter> prams = new List<SerialParameter>();
            foreach (DataColumn c in tbl.Columns)
            {
                cols.Add(SysEnv.DataSourse == "MYSQL" ? "`" + c.ColumnName + "`" : "[" + c.ColumnName + "]");
                names.Add("@p" + c.Ordinal);
                prams.Add(new SerialParameter("@p" + c.Ordinal, row[c] == DBNull.Value ? null : row[c]));
            }
            if (replace && tbl.PrimaryKey.Length > 0)
            {
                List<string> where = new List<string>();
                foreach (DataColumn c in tbl.PrimaryKey)
                    where.Add(c.ColumnName + "=@p" + c.Ordinal);
                DbMapper.ExecCommand(string.Format("delete from {0} where {1}", tbl.TableName, string.Join(" and ", where)), prams.ToArray());
            }
            return DbMapper.ExecCommand(string.Format("insert into {0}({1}) values({2})", tbl.TableName, string.Join(",", cols), string.Join(",", names)), prams.ToArray());
        }

        /// <summary>备份：所有表连同结构写成一个 DataSet XML 文件</summary>
        private static void Backup(string file)
        {
            string sql = SysEnv.DataSourse == "MYSQL" ? "show tables" : SysEnv.DataSourse == "SQLITE" ? "select name from sqlite_master where type='table' and name not like 'sqlite%'" : "select name from sys.tables";
            List<string> sqls = new List<string>(), names = new List<string>();
            foreach (DataRow row in DbMapper.ExecuteQuery(sql, "tables").Tables[0].Rows)
            {
                names.Add(row[0].ToString());
                sqls.Add("select * from " + row[0]);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            DbMapper.ExecuteQuery(sqls.ToArray(), names.ToArray(), null).WriteXml(file, XmlWriteMode.WriteSchema);
        }

        /// <summary>恢复：清空备份中的每个表后写回其中的行，返回行数</summary>
        private static int Restore(string file)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(file, XmlReadMode.ReadSchema);
            int count = 0;
            foreach (DataTable tbl in ds.Tables)
            {
                DbMapper.ExecCommand("delete from " + tbl.TableName);
                foreach (DataRow row in tbl.Rows)
                    count += Insert(tbl, row, false);
            }
            return count;
        }
        #endregion

        #region 业务请求
        private static string Request(RequestInfo ri)
        {
            string[] p = ri.Params;
            if (ri.Gate != "EXAMINE") return "BAD:不支持的请求";
            switch (ri.Operate)
            {
                case "GOIN":
                    return DbMapper.ExecuteQuery(new string[] { "select a.ExamId,a.ExamName,a.StartDate,a.EndDate,a.TimeSpan,a.MinTimeLen,a.`Option`,a.StoreId,a.TrainMode,a.State,a.Notice,b.OnlineState from Exam_List a inner join Stdnt_ExamInfo b on a.ExamId=b.ExamId where b.StudentId=@sid and a.State='1' order by a.StartDate" },
                        new string[] { "Exam_List" }, new SerialParameter[] { new SerialParameter("@sid", p[0]) }).GetXml();
                case "GETPAPER":
                    return GetPaper(p[0], p[1]);
                case "GETPAPER2":
                    return ReadPaper(string.Format("ExamPage/{0}/{1}/Paper_{1}({2}).epp", p[0], p[1], p[2]));
                case "GETPAPER3":
                    DataTable rnd = StoreQuery(p[1], string.Format("select * from Store_Questions order by {0} limit {1}", SysEnv.DataSourse == "MYSQL" ? "rand()" : "random()", Func.ConvertToInt32(p[2])));
                    return rnd.Rows.Count == 0 ? "BAD" : BuildPaper("-1", p[0], p[1], rnd, null);
                case "GETERRPAPER":
                    DataTable err = StoreQuery(p[1], string.Format("select a.* from Store_Questions a inner join (select QuesId from Rslt_Questions where StudentId='{0}' group by QuesId having sum(ErrTimes)>0) b on a.QuesId=b.QuesId", p[0].Replace("'", "''")));
                    return err.Rows.Count == 0 ? "BAD" : BuildPaper("-1", p[0], p[1], err, null);
                case "SAVEPAPER":
                    Save(p[0], ri.Buff);
                    return "OK";
                case "COMMITPAPER":
                    return ServerJudger.JudgeByStub(LocalPath(p[2])).ToString();
                case "JUDGEPAPER":
                    ServerJudger.BatchJudgeByPaper(ri.StoreId, p);
                    return "OK";
                case "UPDATESTATUS":
                    DbMapper.ExecCommand("update Stdnt_ExamInfo set OnlineState=@state" + (p[2] != "1" ? "" : SysEnv.DataSourse == "MYSQL" ? ",LoginTime=now()" : ",LoginTime=datetime('now','localtime')") + " where ExamId=@examId and StudentId=@sid",
                        new SerialParameter[] { new SerialParameter("@state", p[2]), new SerialParameter("@examId", p[0]), new SerialParameter("@sid", p[1]) });
                    return "OK";
            }
            return "BAD:不支持的请求";
        }

        /// <summary>服务器目录下的试卷文件（加密或明文）的 XML</summary>
        private static string ReadPaper(string remote)
        {
            XmlDocument doc = CryptoFile.ReadPaper(LocalPath(remote));
            return doc == null ? "BAD:找不到答卷" : doc.OuterXml;
        }

        /// <summary>考生的考试试卷：考试的模式所组的试卷，题目取自题库</summary>
        private static string GetPaper(string examId, string studentId)
        {
            SerialParameter[] prams = { new SerialParameter("@examId", examId), new SerialParameter("@sid", studentId) };
            object state = DbMapper.ExecuteScalar("select OnlineState from Stdnt_ExamInfo where ExamId=@examId and StudentId=@sid", prams);
            if (state == null) return "BAD:您没有本场考试的安排。";
            if (state.ToString() == "9" || state.ToString() == "3") return "BAD:本场考试您已交卷或已被关闭。";
            DataSet ds = DbMapper.ExecuteQuery(new string[] {
                "select a.StoreId,b.PaperId from Exam_List a inner join Paper_List b on a.ModeId=b.ModeId where a.ExamId=@examId order by b.PaperId",
                "select q.QuesId,q.Score from Exam_List a inner join Paper_List b on a.ModeId=b.ModeId inner join Paper_Questions q on q.PaperId=b.PaperId where a.ExamId=@examId and b.PaperId=(select min(c.PaperId) from Paper_List c where c.ModeId=a.ModeId) order by q.QuesType,q.OrderId" },
                new string[] { "Paper_List", "Paper_Questions" }, prams);
            if (ds.Tables[0].Rows.Count == 0) return "BAD:本场考试还没有试卷。";
            string storeId = ds.Tables[0].Rows[0]["StoreId"].ToString();
            Dictionary<string, string> scores = new Dictionary<string, string>();
            List<string> ids = new List<string>();
            foreach (DataRow row in ds.Tables[1].Rows)
            {
                ids.Add(row["QuesId"].ToString());
                scores[row["QuesId"].ToString()] = row["Score"].ToString();
            }
            DataTable ques = StoreQuery(storeId, "select * from Store_Questions where QuesId in (" + (ids.Count == 0 ? "0" : string.Join(",", ids)) + ")");
            return BuildPaper(examId, studentId, storeId, ques, scores);
        }

        private static DataTable StoreQuery(string storeId, string sql)
        {
            return new QuestionStoreDac(storeId).ExecuteQuery(sql, "Store_Questions").Tables[0];
        }

        /// <summary>按题型排序生成试卷 XML（根 Rslt_List，每题一个 Subject）</summary>
        private static string BuildPaper(string examId, string studentId, string storeId, DataTable ques, Dictionary<string, string> scores)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Rslt_List");
            doc.AppendChild(root);
            root.SetAttribute("ExamId", examId);
            root.SetAttribute("ExamneeId", studentId);
            root.SetAttribute("StoreId", storeId);
            XmlElement subjects = doc.CreateElement("Subjects");
            root.AppendChild(subjects);
            root.AppendChild(doc.CreateElement("Attachs"));
            int order = 0;
            foreach (DataRow row in ques.Select("", "QuesType,QuesId"))
            {
                string id = row["QuesId"].ToString(), type = row["QuesType"].ToString(), key = row["QuesKey"].ToString();
                XmlElement s = doc.CreateElement("Subject");
                s.SetAttribute("QuesId", id);
                s.SetAttribute("OrderNo", (++order).ToString());
                s.SetAttribute("QuesType", type);
                s.SetAttribute("Score", scores != null && scores.ContainsKey(id) ? scores[id] : (row["Score"] == DBNull.Value ? "1" : row["Score"].ToString()));
                s.SetAttribute("Key", type == "3" ? Func.ConvertJudgeResult(key) : key);
                s.SetAttribute("Answer", "");
                s.SetAttribute("Image", row["ImagePath"].ToString());
                s.SetAttribute("Result", "0");
                s.SetAttribute("Analytic", row["Analytic"].ToString());
                s.SetAttribute("Param", row["Content"].ToString());
                s.SetAttribute("KnowRange", row["KnowRange"].ToString());
                XmlElement desc = doc.CreateElement("Descript");
                desc.InnerText = row["Descript"].ToString();
                s.AppendChild(desc);
                XmlElement items = doc.CreateElement("Items");
                for (int i = 1; i <= 6; i++)
                    if (row["Option" + i].ToString() != "")
                        items.AppendChild(doc.CreateElement("Item")).InnerText = row["Option" + i].ToString();
                if (items.HasChildNodes) s.AppendChild(items);
                subjects.AppendChild(s);
            }
            return doc.OuterXml;
        }
        #endregion

        #region 传输
        /// <summary>服务器目录下的文件（客户端以 > 代替 :，以 \ 分隔）</summary>
        private static string LocalPath(string remote)
        {
            return Path.Combine(SysEnv.AppPath, remote.Replace('>', ':').Replace('\\', '/').TrimStart('/'));
        }

        private static string ReadLine(NetworkStream ns)
        {
            MemoryStream ms = new MemoryStream();
            int b;
            while ((b = ns.ReadByte()) != -1 && b != '\n')
                ms.WriteByte((byte)b);
            if (b == -1 && ms.Length == 0) return null;
            return GB.GetString(ms.ToArray()).TrimEnd('\r');
        }

        private static void WriteLine(NetworkStream ns, string text)
        {
            Write(ns, text + "\r\n");
        }

        private static void Write(NetworkStream ns, string text)
        {
            byte[] data = GB.GetBytes(text);
            ns.Write(data, 0, data.Length);
            ns.Flush();
        }

        private static byte[] Read(NetworkStream ns, long length)
        {
            byte[] buff = new byte[length];
            int pos = 0, r;
            while (pos < length && (r = ns.Read(buff, pos, (int)(length - pos))) > 0)
                pos += r;
            return buff;
        }

        /// <summary>接收客户端上传的文件</summary>
        private static void Receive(NetworkStream ns, string remote, long length)
        {
            WriteLine(ns, "TRANSBEGIN");
            Save(remote, Read(ns, length));
        }

        /// <summary>把数据写成服务器目录下的文件，目录不存在时建立</summary>
        private static void Save(string remote, byte[] data)
        {
            string file = LocalPath(remote);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
        }

        /// <summary>RECFILE:文件名:长度，等客户端 OK 后发送内容，再等 OK</summary>
        private static void SendFile(NetworkStream ns, string file)
        {
            if (!File.Exists(file))
            {
                WriteLine(ns, "BAD:文件不存在");
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            WriteLine(ns, string.Format("RECFILE:{0}:{1}", Path.GetFileName(file), data.Length));
            if (ReadLine(ns) != "OK") return;
            ns.Write(data, 0, data.Length);
            ReadLine(ns);
        }
        #endregion
    }
}
