/*
 * Client side of a line-based TCP protocol. Each request opens a new TcpClient and writes one
 * GB2312 command line whose fields are joined by colons. Depending on the call, it then waits for
 * a go-ahead line (SENDSQL, TRANSBEGIN, RECFILE or SENDPAPER) before moving raw bytes in 8192-byte
 * blocks, through SendStreamData, ReciveStreamData or inline loops. Calls without a serverIP
 * argument connect to the static endpoint iep, which only the parameterless TestConnect assigns,
 * so that method must run first. Many calls loop over up to three attempts and return an empty
 * default after swallowing errors; the paper calls and the three-argument CallSendFileService
 * throw BAD_MSG instead.
 */
using System;
using System.Net;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace Lorririx.API.Common
{

    /// <summary>
    /// SocketClient 的摘要说明。
    /// </summary>
    public class SocketClient
    {
        /// <summary>
        /// Message of the exception thrown by the paper calls and the three-argument
        /// CallSendFileService in place of whatever error they caught, so their callers see only
        /// this text.
        /// </summary>
        private const string BAD_MSG = "网络通讯失败！";

        /// <summary>
        /// Address parsed from SysEnv.ServerIP by TestConnect(); the other methods declare locals
        /// of the same name, so only TestConnect() writes this field.
        /// </summary>
        private static IPAddress ip = null;
        /// <summary>
        /// Endpoint used by every call without a serverIP argument. Only the parameterless
        /// TestConnect() assigns it, and it does so before attempting the connection, so it holds
        /// the server endpoint even when that test returns false; before that it is null, Connect
        /// on it throws ArgumentNullException, and those calls treat that as a connection failure.
        /// </summary>
        private static IPEndPoint iep = null;
        /// <summary>
        /// Shared by all static methods: each call stores its new TcpClient here and closes it in
        /// its finally block, so after a call it refers to the client that call created.
        /// </summary>
        private static TcpClient clientSocket = null;

        /// <summary>
        /// 通过主机名取得IP
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        public static IPAddress getIP(string hostName)
        {
            // Dns.GetHostAddresses returns a literal address string without querying DNS, so strIP
            // in TestConnect(string,int) may be either a host name or an address.
            IPAddress[] arrHostName = Dns.GetHostAddresses(hostName);

            foreach (IPAddress ipAddress in arrHostName)
            {
                // Returns the first address that Func.IsValidIP accepts, in the order the lookup
                // reports them; null when none is accepted.
                if (Func.IsValidIP(ipAddress.ToString()))
                {
                    return ipAddress;
                }
            }
            return null;
        }

        /// <summary>
        /// 测试服务器是否可以连接
        /// </summary>
        /// <returns></returns>
        public static bool TestConnect()
        {
            // IPAddress.Parse needs SysEnv.ServerIP to be a literal address; a host name throws,
            // the method returns false and iep keeps its previous value.
            try
            {
                ip = IPAddress.Parse(SysEnv.ServerIP);
                // iep is stored before Connect, so later calls reuse this endpoint whether or not
                // the probe succeeds.
                iep = new IPEndPoint(ip, SysEnv.ServerPort);
                clientSocket = new TcpClient();
                // A refused or unreachable server makes Connect throw, and the catch turns that
                // into false.
                clientSocket.Connect(iep);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // The probe connection is closed in every outcome; later calls open their own
                // connections to iep rather than reusing this one.
                if (clientSocket != null) clientSocket.Close();
            }
        }
        /// <summary>
        /// 测试服务器是否可以连接
        /// </summary>
        /// <param name="port">端口</param>
        ///  <param name="strIP">IP</param>
        /// <returns></returns>
        public static bool TestConnect(string strIP,int port)
        {
            try
            {
                // A null from getIP makes the IPEndPoint constructor throw ArgumentNullException,
                // which the catch reports as false. This overload leaves ip and iep untouched, so
                // it does not prepare the endpoint for the other calls.
                IPAddress hostIP = getIP(strIP);
                IPEndPoint hostEndPoint = new IPEndPoint(hostIP, port);
                clientSocket = new TcpClient();
                clientSocket.Connect(hostEndPoint);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (clientSocket != null) clientSocket.Close();
            }
        }


        /// <summary>
        /// Remote业务接口(简单的文字串命令,不含数据库数据或图文数据)
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string CallRemoteService(string command)
        {
            // Stays empty if all three attempts fail, so an empty result cannot be told apart from
            // a server that replied with nothing.
            string bufResult = "";
            // Each pass opens a new connection; a thrown error falls into the empty catch and the
            // loop tries again, while a completed exchange breaks out. Example: two connection
            // failures followed by a reply means three connections and the reply is returned.
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    NetworkStream ns = clientSocket.GetStream();
                    // Command text and reply are converted with the GB2312 code page, so
                    // characters outside that code page cannot be sent unchanged.
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    // WriteLine appends the platform newline, which ends the single command line.
                    sw.WriteLine(command);
                    sw.Flush();

                    // ReadToEnd returns only when the server closes its side, so the reply is
                    // delimited by the connection rather than by a length field.
                    bufResult = sr.ReadToEnd();
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }

        /// <summary>
        /// Remote接口(简单的文字串命令,不含数据库数据或图文数据)
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static object CallRemoteLicence(string command)
        {
            // Null when every attempt fails.
            object bufResult = null;
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    // A fresh RegInfo is passed to Serializer.Desrialize together with the reply
                    // text; the value that call returns, not reg itself, becomes the result.
                    RegInfo reg = new RegInfo() ;
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    // The fixed suffix goes out as an extra colon-separated field after the
                    // caller's command.
                    sw.WriteLine(command + ":XXX");
                    sw.Flush();

                    string code = sr.ReadToEnd();
                    // If Desrialize throws on the reply, the attempt counts as failed and a new
                    // connection is tried.
                    bufResult = Serializer.Desrialize<RegInfo>(reg, code);
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }
      
        /// <summary>
        /// Remote数据库操作业务接口
        /// </summary>
        /// <param name="command"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string CallRemoteService(string command, MessageBody msg)
        {
            string bufResult = "";
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    // The message is serialized inside the loop, so a serialization error also
                    // uses up an attempt; the byte length becomes the second field of the header.
                    byte[] bufSql = Serializer.MessageToBytes(msg);
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送数据记录命令
                    string cmdTran = command + ":" + bufSql.Length.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    // For a command "CMD" and a 1500-byte serialized message, the header line is
                    // "CMD:1500".
                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    // The payload is sent only after the server answers SENDSQL; any other first
                    // line skips the upload but still breaks out of the loop, so a refusal is not
                    // retried and the result stays empty.
                    if (sr.ReadLine() == "SENDSQL")
                    {
                        // SendStreamData writes exactly bufSql.Length bytes with no delimiter, so
                        // the length announced in the header is the only marker of where the
                        // payload ends.
                        SendStreamData(ref ns, bufSql);

                        // After the payload, the reply is everything received until the server
                        // closes the connection.
                        bufResult = sr.ReadToEnd();
                    }
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }

        /// <summary>
        /// Remote数据库DataSet操作业务接口
        /// </summary>
        /// <param name="command"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DataSet CallRemoteDataSet(string command, MessageBody msg)
        {
            string bufResult = "";
            // Starts as an empty DataSet, so callers get an empty set rather than null when the
            // server refuses, answers without RECDATA, or all attempts fail.
            DataSet ds = new DataSet();
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    byte[] bufSql = Serializer.MessageToBytes(msg);
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送数据记录命令
                    string cmdTran = command + ":" + bufSql.Length.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    if (sr.ReadLine() == "SENDSQL")
                    {
                        SendStreamData(ref ns, bufSql);
                        //Receive Data...
                        bufResult = sr.ReadLine();

                        // The reply is a header line "RECDATA:n" followed by n raw bytes. Example:
                        // "RECDATA:20000" reads 20000 bytes in chunks of 8192, 8192 and 3616 and
                        // converts them with DataFormatter.DataSetFromByte. A null line from a
                        // closed connection makes Split throw, which counts as a failed attempt.
                        if (bufResult.Split(':')[0] == "RECDATA")
                        {
                            // Func.ConvertToInt32 reads the length field; ReciveStreamData
                            // allocates that many bytes up front and fills them from the same
                            // network stream.
                            byte[] recData =
                            ReciveStreamData(Func.ConvertToInt32(bufResult.Split(':')[1]), ref ns);
                            ds = DataFormatter.DataSetFromByte(recData);
                        }
                    }

                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return ds;
        }

        /// <summary>
        /// Remote数据库DataSet操作业务接口
        /// </summary>
        /// <param name="command"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DataSet CallRemoteDataSet(string serverIP, int port, string command, MessageBody msg)
        {
            string bufResult = "";
            DataSet ds = new DataSet();
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    byte[] bufSql = Serializer.MessageToBytes(msg);

                    // These locals shadow the static ip and iep, so this overload neither needs
                    // TestConnect() nor changes the shared endpoint; the address is parsed on
                    // every attempt and must be a literal IP, not a host name.
                    IPAddress ip = IPAddress.Parse(serverIP);
                    IPEndPoint iep = new IPEndPoint(ip, port);
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送数据记录命令
                    string cmdTran = command + ":" + bufSql.Length.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    if (sr.ReadLine() == "SENDSQL")
                    {
                        SendStreamData(ref ns, bufSql);
                        //Receive Data...
                        bufResult = sr.ReadLine();

                        // Same RECDATA:n exchange as the overload above; any other header leaves
                        // the empty DataSet.
                        if (bufResult.Split(':')[0] == "RECDATA")
                        {
                            byte[] recData =
                            ReciveStreamData(Func.ConvertToInt32(bufResult.Split(':')[1]), ref ns);
                            ds = DataFormatter.DataSetFromByte(recData);
                        }
                    }

                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return ds;
        }

        /// <summary>
        /// Remote文件上传...
        /// </summary>
        /// <param name="command"></param>
        /// <param name="buff"></param>
        /// <returns></returns>
        public static string CallRemoteService(string command, byte[] buff)
        {
            string bufResult = "";
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送数据记录命令
                    string cmdTran = command + ":" + buff.Length.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    // The header carries the raw buffer length; for example, command "CMD" with
                    // 4096 bytes gives "CMD:4096". A null buff throws on Length and uses up an
                    // attempt.
                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    // The same SENDSQL go-ahead as the message overloads is required, even though
                    // the payload here is raw bytes rather than a serialized message.
                    if (sr.ReadLine() == "SENDSQL")
                    {
                        SendStreamData(ref ns, buff);

                        bufResult = sr.ReadToEnd();
                    }
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }


        /// <summary>
        /// Remote文件上传...
        /// </summary>
        /// <param name="command"></param>
        /// <param name="buff"></param>
        /// <returns></returns>
        public static string CallRemoteService(string serverIP, int port, string command, byte[] buff)
        {
            string bufResult = "";
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    clientSocket = new TcpClient();
                    // Parsed on each attempt; an invalid serverIP throws every time, so all three
                    // attempts fail and the empty string is returned.
                    IPAddress ip = IPAddress.Parse(serverIP);
                    IPEndPoint iep = new IPEndPoint(ip, port);
                    clientSocket.Connect(iep);

                    //发送数据记录命令
                    string cmdTran = command + ":" + buff.Length.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    if (sr.ReadLine() == "SENDSQL")
                    {
                        SendStreamData(ref ns, buff);

                        bufResult = sr.ReadToEnd();
                    }
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }



        public static string CallRemoteService(string serverIP, int port, string command)
        {
            string bufResult = "";
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    clientSocket = new TcpClient();
                    // Local endpoint built from the arguments; the static iep is neither used nor
                    // changed.
                    IPAddress ip = IPAddress.Parse(serverIP);
                    IPEndPoint iep = new IPEndPoint(ip, port);
                    clientSocket.Connect(iep);

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    sw.WriteLine(command);
                    sw.Flush();

                    // As in the single-argument overload, the reply runs until the server closes
                    // the connection.
                    bufResult = sr.ReadToEnd();

                    ns.Close();
                    break;

                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }


        /// <summary>
        /// CallRemoteVideo
        /// </summary>
        /// <param name="serverIP"></param>
        /// <param name="port"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string CallRemoteVideo(string serverIP, int port, char command)
        {
            string bufResult = "";
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    clientSocket = new TcpClient();
                    IPAddress ip = IPAddress.Parse(serverIP);
                    IPEndPoint iep = new IPEndPoint(ip, port);
                    clientSocket.Connect(iep);

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    // WriteLine(char) sends only the one character followed by the newline.
                    sw.WriteLine(command);
                    sw.Flush();

                    // Only the first reply line is read; a server that closes without sending a
                    // line yields null, and that null is returned because no exception occurs.
                    bufResult = sr.ReadLine();

                    ns.Close();
                    break;

                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }





        public static string CallRemoteService(string serverIP, int port, string command, MessageBody msg)
        {
            string bufResult = "";
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    byte[] bufSql = Serializer.MessageToBytes(msg);
                    clientSocket = new TcpClient();
                    IPAddress ip = IPAddress.Parse(serverIP);
                    IPEndPoint iep = new IPEndPoint(ip, port);
                    clientSocket.Connect(iep);

                    //发送数据记录命令
                    string cmdTran = command + ":" + bufSql.Length.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    if (sr.ReadLine() == "SENDSQL")
                    {
                        SendStreamData(ref ns, bufSql);

                        // Unlike the iep-based message overload, only one reply line is read after
                        // the payload; a closed connection makes it null.
                        bufResult = sr.ReadLine();
                    }
                    ns.Close();
                    break;

                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }



        /// <summary>
        /// 向远程服务器上传文件(上传协议)
        /// </summary>
        /// <param name="localFullFileName"></param>
        /// <param name="remoteRelativeFileName"></param>
        public static string CallSendFileService(string localFullFileName, string remoteRelativeFileName)
        {
            string bufResult = "";
            // The colon separates the fields of the command line, so colons in the remote name are
            // replaced with '>' before sending; for example, "d:x.txt" becomes "d>x.txt".
            remoteRelativeFileName = remoteRelativeFileName.Replace(":", ">");
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    // Length is read on each attempt; a missing local file makes it throw, so
                    // every attempt fails and an empty string is returned.
                    FileInfo fi = new FileInfo(localFullFileName);
                    long fileLen = fi.Length;
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送文件...
                    string cmd = "UPFILE:" + remoteRelativeFileName + ":" + fileLen.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    BinaryWriter bw = new BinaryWriter(ns);

                    // The header is "UPFILE:name:length"; for example, "UPFILE:d>x.txt:20000" for
                    // a 20000-byte file.
                    sw.WriteLine(cmd);
                    sw.Flush();
                    // The file body follows only after the server answers TRANSBEGIN. It is
                    // written raw, without its own length prefix, so the length in the header is
                    // what bounds it.
                    if (sr.ReadLine() == "TRANSBEGIN")
                    {
                        //创建文件流，打开文件
                        FileStream fs = fi.OpenRead();
                        try
                        {
                            //设置每次读取文件流的大小
                            byte[] buffer = new byte[8192];
                            //启动一次 循环来传输文件
                            int r;
                            // Read returns 0 only at end of file, so a 20000-byte file goes out as
                            // blocks of 8192, 8192 and 3616 bytes.
                            while ((r = fs.Read(buffer, 0, 8192)) != 0)
                            {
                                //从当前流中将 r 个字节的数据块写入文件流
                                bw.Write(buffer, 0, r);
                            }
                        }
                        finally
                        {
                            // Closed in finally so the local file handle is released even when a
                            // network write throws.
                            fs.Close();
                        }
                    }
                    // This line is read whether or not TRANSBEGIN was received. It becomes the
                    // method's result, and it is null if the server closed without sending it.
                    bufResult = sr.ReadLine();
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }

        public static string CallSendFileService(string command, string localFullFileName, string remoteRelativeFileName)
        {
            string bufResult = "";
            remoteRelativeFileName = remoteRelativeFileName.Replace(":", ">");
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    FileInfo fi = new FileInfo(localFullFileName);
                    long fileLen = fi.Length;
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送文件...
                    string cmd = command + ":" + remoteRelativeFileName + ":" + fileLen.ToString();

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    BinaryWriter bw = new BinaryWriter(ns);

                    // Same upload exchange, with a caller-supplied command in place of UPFILE.
                    sw.WriteLine(cmd);
                    sw.Flush();
                    if (sr.ReadLine() == "TRANSBEGIN")
                    {
                        //创建文件流，打开文件
                        FileStream fs = fi.OpenRead();
                        try
                        {
                            //设置每次读取文件流的大小
                            byte[] buffer = new byte[8192];
                            //启动一次 循环来传输文件
                            int r;
                            while ((r = fs.Read(buffer, 0, 8192)) != 0)
                            {
                                //从当前流中将 r 个字节的数据块写入文件流
                                bw.Write(buffer, 0, r);
                            }
                        }
                        finally
                        {
                            fs.Close();
                        }
                    }
                    bufResult = sr.ReadLine();
                    ns.Close();
                    break;
                }
                catch (Exception ex)
                {
                    // Throwing from inside the loop leaves the method at the first failure, so
                    // this overload makes only one attempt; the caught exception is replaced by
                    // BAD_MSG.
                    throw new Exception(BAD_MSG);
                }
                finally
                {
                    clientSocket.Close();
                }
            return bufResult;
        }


        /// <summary>
        /// 从远程服务器下载文件(下载协议)
        /// </summary>
        /// <param name="remoteRelativeFileName"></param>
        /// <param name="localFullFileName"></param>
        /// <returns></returns>
        public static bool CallDownFileService(string remoteRelativeFileName, string localFullFileName)
        {
            bool bRes = false;
            // Colons are replaced for the same field-separator reason as in the upload calls.
            remoteRelativeFileName = remoteRelativeFileName.Replace(":", ">");
            for (int kk = 0; kk < 3; kk++)
                try
                {
                    clientSocket = new TcpClient();
                    clientSocket.Connect(iep);

                    //发送文件...
                    string cmdTran = "DOWNFILE:" + remoteRelativeFileName;

                    NetworkStream ns = clientSocket.GetStream();
                    StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                    BinaryWriter bw = new BinaryWriter(ns);

                    sw.WriteLine(cmdTran);
                    sw.Flush();

                    // The expected reply is "RECFILE:x:length"; only the third field is used, as
                    // the byte count. A null line from a closed connection makes Split throw, and
                    // the attempt is retried.
                    string strMsg = sr.ReadLine();
                    string[] recMsg = strMsg.Split(':');
                    // Any other first field skips the transfer but still breaks out of the loop,
                    // so a refusal is not retried and the method returns false.
                    if (recMsg[0] == "RECFILE")
                    {
                        long fileLen = Int64.Parse(recMsg[2]);
                        BinaryReader br = new BinaryReader(ns);
                        // FileMode.Create truncates an existing local file, so if this transfer
                        // then fails, the delete below also removes whatever was there before.
                        FileStream fs = new FileStream(localFullFileName, FileMode.Create, FileAccess.Write);

                        // This first OK tells the server to start sending the file body.
                        sw.WriteLine("OK");
                        sw.Flush();

                        try
                        {
                            //设置每次读取文件流的大小
                            byte[] buffer = new byte[8192];
                            //启动一次 循环来传输文件
                            while (fileLen > 0)
                            {
                                // Read may return fewer bytes than asked for; the remaining count
                                // drives the loop. Example: with full reads, a length of 20000
                                // goes 20000, 11808, 3616, 0.
                                int r = br.Read(buffer, 0, 8192);
                                // Zero means the server closed early; fileLen stays positive and
                                // the result becomes false.
                                if (r == 0) break;

                                fs.Write(buffer, 0, r);
                                fileLen -= r;
                            }
                            bRes = fileLen == 0;
                        }
                        finally
                        {
                            fs.Close();
                            // A short file is deleted, so a partial download is not left under the
                            // target name.
                            if (!bRes) File.Delete(localFullFileName);
                        }

                        // This second OK acknowledges the body after the local file has been
                        // closed.
                        sw.WriteLine("OK");
                        sw.Flush();
                        sw.Close();
                    }

                    break;
                }
                catch
                {
                }
                finally
                {
                    clientSocket.Close();
                }
            return bRes;
        }

        /// <summary>
        /// 从远程服务器下载文件或者目录(下载协议)
        /// </summary>
        /// <param name="serverIP"></param>
        /// <param name="port">端口号</param>
        /// <param name="relativePath">远程文件夹</param>
        /// <param name="localWorkPath">保存到本地文件夹</param>
        /// <returns></returns>
        public static string CallDownFolderService(string serverIP, int port, string relativePath, string localWorkPath)
        {
            string bufResult = "";
            // The local folder is built from the original relativePath before colons are replaced;
            // for example, localWorkPath "C:\work" and relativePath "img" give "C:\work\img\".
            // Each received file name is appended to this path.
            localWorkPath = localWorkPath + "\\" + relativePath + "\\";
            if (!Directory.Exists(localWorkPath)) Directory.CreateDirectory(localWorkPath);

            // Only the copy sent to the server has its colons replaced with '>'.
            relativePath = relativePath.Replace(":", ">");
            // There is no retry loop here: one connection serves the whole folder, and any error
            // ends the transfer with the last tag read as the result.
            try
            {
                clientSocket = new TcpClient();
                var ip = IPAddress.Parse(serverIP);
                IPEndPoint iep = new IPEndPoint(ip, port);
                clientSocket.Connect(iep);

                string cmdTran = "DOWNFOLDER:" + relativePath;

                var ns = clientSocket.GetStream();
                var sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                var sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                var bw = new BinaryWriter(ns);

                sw.WriteLine(cmdTran);
                sw.Flush();

                #region

                // The server drives the loop with one tag line per step. TRANSEND or a tag
                // starting with BAD ends it, RECFILE:name:length delivers one file, and any other
                // tag is ignored while the loop waits for the next line.
                while (true)
                {
                    // A null line from a closed connection makes Split throw; the catch then
                    // leaves bufResult holding the previous tag, and that tag is returned.
                    string strMsg = sr.ReadLine();
                    string[] recMsg = strMsg.Split(':');
                    // The method returns this first field, so a complete transfer yields
                    // "TRANSEND" and a refusal yields the tag that starts with BAD.
                    bufResult = recMsg[0];

                    if (bufResult == "TRANSEND")
                    {
                        sw.Close();
                        break;
                    }
                    else if (bufResult.StartsWith("BAD"))
                    {
                        sw.Close();
                        break;
                    }
                    //接收文件
                    if (bufResult == "RECFILE")
                    {
                        var fileLen = Int64.Parse(recMsg[2]);
                        var br = new BinaryReader(ns);
                        // recMsg[1] is appended to the local folder path; if it contains folder
                        // separators, those subfolders must already exist, because only the top
                        // folder is created above.
                        var fs = new FileStream(localWorkPath + recMsg[1],
                        FileMode.Create, FileAccess.Write);

                        // Same OK, body, OK exchange as CallDownFileService, repeated for each
                        // file.
                        sw.WriteLine("OK");
                        sw.Flush();

                        try
                        {
                            //设置每次读取文件流的大小
                            var buffer = new byte[8192];
                            //启动一次 循环来传输文件
                            while (fileLen > 0)
                            {
                                // No length check follows this loop, so a file cut short by an
                                // early close is kept as written; the next ReadLine then returns
                                // null and ends the transfer through the catch.
                                int r = br.Read(buffer, 0, 8192);
                                if (r == 0) break;

                                fs.Write(buffer, 0, r);
                                fileLen -= r;
                            }
                        }
                        finally
                        {
                            fs.Close();
                        }
                        sw.WriteLine("OK");
                        sw.Flush();
                    }
                }
                #endregion
            }
            catch
            {
            }
            finally
            {
                clientSocket.Close();
            }

            return bufResult;
        }

        public static bool CallDownFileService(string command, string remoteRelativeFileName, string localFullFileName)
        {
            bool bRes = false;
            remoteRelativeFileName = remoteRelativeFileName.Replace(":", ">");
            // Single-attempt variant of the two-argument download with a caller-chosen command. It
            // uses the same RECFILE handshake, OK acknowledgements and deletion of a short file,
            // and every error simply yields false.
            try
            {
                clientSocket = new TcpClient();
                clientSocket.Connect(iep);

                //发送文件...
                string cmdTran = command + ":" + remoteRelativeFileName;

                NetworkStream ns = clientSocket.GetStream();
                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                BinaryWriter bw = new BinaryWriter(ns);

                sw.WriteLine(cmdTran);
                sw.Flush();

                string strMsg = sr.ReadLine();
                string[] recMsg = strMsg.Split(':');
                if (recMsg[0] == "RECFILE")
                {
                    long fileLen = Int64.Parse(recMsg[2]);
                    BinaryReader br = new BinaryReader(ns);
                    FileStream fs = new FileStream(localFullFileName, FileMode.Create, FileAccess.Write);

                    sw.WriteLine("OK");
                    sw.Flush();

                    try
                    {
                        //设置每次读取文件流的大小
                        byte[] buffer = new byte[8192];
                        //启动一次 循环来传输文件
                        while (fileLen > 0)
                        {
                            int r = br.Read(buffer, 0, 8192);
                            if (r == 0) break;

                            fs.Write(buffer, 0, r);
                            fileLen -= r;
                        }
                        bRes = fileLen == 0;
                    }
                    finally
                    {
                        fs.Close();
                        if (!bRes) File.Delete(localFullFileName);
                    }

                    sw.WriteLine("OK");
                    sw.Flush();
                    sw.Close();
                }
            }
            catch
            {
            }
            finally
            {
                clientSocket.Close();
            }
            return bRes;
        }


        /// <summary>
        /// 从远程服务器读取试卷
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string CallRemotePaper(string path)
        {
            string bufResult = "";
            try
            {
                clientSocket = new TcpClient();
                clientSocket.Connect(iep);

                // The request is the single line "GETPAPER2:path"; unlike in the file calls, path
                // is sent without colon replacement.
                string cmdTran = "GETPAPER2:" + path;

                NetworkStream ns = clientSocket.GetStream();
                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                sw.WriteLine(cmdTran);
                sw.Flush();

                // The paper text is everything sent until the server closes the connection.
                bufResult = sr.ReadToEnd();

                ns.Close();
            }

            catch (Exception ex)
            {
                // Any failure, including a connection error, is replaced with BAD_MSG; there is no
                // retry.
                throw new Exception(BAD_MSG);
            }
            finally
            {
                clientSocket.Close();
            }
            return bufResult;
        }
        public static byte[] ReadFile(string fileName)
        {
            // Stays null unless a RECFILE reply arrives, so null is returned for a refusal, a
            // closed connection, a short body or any exception.
            MemoryStream fileStream = null;
            try
            {
                clientSocket = new TcpClient();
                clientSocket.Connect(iep);

                // The name is sent without the colon replacement that the other download calls
                // apply.
                string cmdTran = "DOWNFILE:" + fileName;

                NetworkStream ns = clientSocket.GetStream();
                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                BinaryWriter bw = new BinaryWriter(ns);

                sw.WriteLine(cmdTran);
                sw.Flush();

                string strMsg = sr.ReadLine();
                // A null first line, from a server that closed at once, skips the transfer instead
                // of throwing.
                if (strMsg != null)
                {
                    string[] recMsg = strMsg.Split(':');
                    if (recMsg[0] == "RECFILE")
                    {
                        // int.Parse limits the announced length to the int range; a larger or
                        // malformed value throws and the catch returns null. The value also
                        // presizes the MemoryStream.
                        int fileLen = int.Parse(recMsg[2]);
                        BinaryReader br = new BinaryReader(ns);
                        fileStream = new MemoryStream(fileLen);

                        sw.WriteLine("OK");
                        sw.Flush();

                        //设置每次读取文件流的大小
                        byte[] buffer = new byte[8192];
                        //启动一次 循环来传输文件
                        while (fileLen > 0)
                        {
                            int r = br.Read(buffer, 0, 8192);
                            if (r == 0) break;
                            fileStream.Write(buffer, 0, r);
                            fileLen -= r;
                        }
                        // Dropping the stream marks a short read, so only a complete body is
                        // returned.
                        if (fileLen > 0) fileStream = null;

                        sw.WriteLine("OK");
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch
            {
                fileStream = null;
            }
            finally
            {
                clientSocket.Close();
            }
            // ToArray copies only the written bytes, so on success the result length equals the
            // announced length.
            return fileStream == null ? null : fileStream.ToArray();
        }

        public static string CallRemotePaper(string path, string strDate)
        {
            string bufResult = "";
            try
            {
                clientSocket = new TcpClient();
                clientSocket.Connect(iep);

                // Adds strDate as a third field; for example, path "p" and date "d" give
                // "GETPAPER2:p:d". Otherwise this matches the one-argument overload.
                string cmdTran = "GETPAPER2:" + path + ":" + strDate;

                NetworkStream ns = clientSocket.GetStream();
                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                BinaryWriter bw = new BinaryWriter(ns);

                sw.WriteLine(cmdTran);
                sw.Flush();

                bufResult = sr.ReadToEnd();

                ns.Close();
            }

            catch (Exception ex)
            {
                throw new Exception(BAD_MSG);
            }
            finally
            {
                clientSocket.Close();
            }
            return bufResult;
        }

        public static bool CallRemoteSavePaper(string path, string fileName, XmlDocument xmlPaper)
        {
            bool bRes = false;
            try
            {
                clientSocket = new TcpClient();
                clientSocket.Connect(iep);

                // The header is "SAVEPAPER2:path:fileName"; neither part has its colons replaced.
                string cmdTran = string.Format("SAVEPAPER2:{0}:{1}", path, fileName);

                NetworkStream ns = clientSocket.GetStream();
                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                // Created here but used only after the server answers SENDPAPER, writing GB2312
                // directly to the network stream.
                XmlTextWriter xw = new XmlTextWriter(ns, Encoding.GetEncoding("GB2312"));

                sw.WriteLine(cmdTran);
                sw.Flush();

                string strMsg = sr.ReadLine();
                // The XML is sent only on SENDPAPER; any other reply returns false without an
                // exception.
                if (strMsg == "SENDPAPER")
                {
                    xmlPaper.WriteTo(xw);
                    xw.Flush();
                    // The document has no length prefix; closing the XmlTextWriter also closes the
                    // underlying network stream.
                    xw.Close();
                    // true means the XML was written to the stream; no reply from the server is
                    // read to confirm it.
                    bRes = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(BAD_MSG);
            }
            finally
            {
                clientSocket.Close();
            }
            return bRes;
        }

        public static bool CallRemoteCommitPaper(string path, string fileName, XmlDocument xmlPaper, string workspace)
        {
            bool bRes = false;
            try
            {
                clientSocket = new TcpClient();
                clientSocket.Connect(iep);

                // The header is "COMMITPAPER:path:fileName". Like SAVEPAPER2 it waits for
                // SENDPAPER, but it sends the XML with a length prefix and keeps the stream open
                // for the workspace files.
                string cmdTran = string.Format("COMMITPAPER:{0}:{1}", path, fileName);

                NetworkStream ns = clientSocket.GetStream();
                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));
                BinaryWriter xw = new BinaryWriter(ns);
                XmlTextWriter xmlWriter = new XmlTextWriter(ns, Encoding.GetEncoding("GB2312"));

                sw.WriteLine(cmdTran);
                sw.Flush();

                string strMsg = sr.ReadLine();
                // After SENDPAPER the exchange is: send the byte length as its own line, read one
                // line whose content is not checked, send the bytes, then wait for TRANSBEGIN
                // before sending the workspace files.
                if (strMsg == "SENDPAPER")
                {
                    // Encoding.Unicode is UTF-16, two bytes per char, unlike the GB2312 text
                    // lines; for example, an OuterXml of 100 characters is sent as 200 bytes.
                    byte[] bufSql = Encoding.Unicode.GetBytes(xmlPaper.OuterXml);
                    sw.WriteLine(bufSql.Length);
                    sw.Flush();
                    string ret = sr.ReadLine();
                    SendStreamData(ref ns, bufSql);

                    string strFlag = sr.ReadLine();

                    if (strFlag == "TRANSBEGIN")
                    {
                        // A missing workspace folder sends no files but still ends with TRANSOVER,
                        // and the method still returns true.
                        if (Directory.Exists(workspace)) SendFolder(workspace, ref ns);
                        // TRANSOVER ends the list of files that SendFolder announced with its
                        // SENDFILE lines.
                        sw.WriteLine("TRANSOVER");
                        sw.Flush();

                        sw.Close();
                        // true only when TRANSBEGIN arrived; any other reply at either step
                        // returns false, while errors become BAD_MSG.
                        bRes = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(BAD_MSG);
            }
            finally
            {
                clientSocket.Close();
            }
            return bRes;
        }
        private static void SendFolder(string fullPath, ref NetworkStream ns)
        {
            // Its own reader and writer wrap the same network stream; SendFile writes file bodies
            // to that stream directly, between this writer's flushed header lines.
            StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
            StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

            //首先发送此目录的文件。注意文件名不要有分号。以免出错
            string[] fileNames = Directory.GetFiles(fullPath);

            //遍历所有的文件
            for (int j = 0; j < fileNames.Length; j++)
            {
                //发送者发送文件
                string strFileName = fileNames[j];
                FileInfo fi = new FileInfo(strFileName);
                // Only the folder's top-level files are sent, because GetFiles does not recurse.
                // Each file gets a header "SENDFILE:name:length", for example
                // "SENDFILE:a.png:5120".
                sw.WriteLine("SENDFILE:" + fi.Name + ":" + fi.Length);
                sw.Flush();

                //Client: 接收文件
                sr.ReadLine();

                // The line read after the header is the server's go-ahead and its content is
                // ignored; a zero-length file sends only the header, with no body and no second
                // reply.
                if (fi.Length > 0)
                {
                    //发送文件
                    SendFile(fi, ref ns);
                    // Waits for the server's reply to the body before the next header, so only one
                    // file is in flight at a time.
                    sr.ReadLine();
                }
            }
        }

        private static void SendFile(FileInfo fi, ref NetworkStream ns)
        {
            //创建二进制写入流
            BinaryWriter sw = new BinaryWriter(ns);
            try
            {
                //创建文件流，打开文件
                FileStream fs = fi.OpenRead();
                try
                {
                    long length = fi.Length;
                    //设置每次读取文件流的大小
                    byte[] buffer = new byte[8192];
                    //启动一次 循环来传输文件
                    int r;
                    // Copies the file in 8192-byte blocks until Read returns 0; no length is
                    // written here, because the header already announced it.
                    while ((r = fs.Read(buffer, 0, 8192)) != 0)
                    {
                        //从当前流中将 r 个字节的数据块写入文件流
                        sw.Write(buffer, 0, r);
                    }
                }
                finally
                {
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                string strMSG = string.Format("发送文件出错,异常消息为:{0}", ex.Message);
                // Any error, including a failed open or write, is rethrown as a new exception
                // whose message embeds the original text, without attaching the original as inner
                // exception.
                throw new Exception(strMSG);
            }
        }

        /// <summary>
        /// 广播消息到客户端
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="Msg"></param>
        /// <returns></returns>
        private string SendMsgToClient(string strIP, string Msg)
        {
            // A blank or whitespace IP returns an empty string without connecting; a null IP
            // throws here, before the try.
            if (strIP.Trim() == string.Empty) return "";

            TcpClient client = null;

            try
            {
                //发送数据到客户端
                IPAddress ip = IPAddress.Parse(strIP);
                // Connects to the fixed port 2001 on the given address, unlike the other calls,
                // which use SysEnv.ServerPort or a caller-supplied port.
                IPEndPoint iep = new IPEndPoint(ip, 2001);
                client = new TcpClient();
                client.Connect(iep);
                NetworkStream ns = client.GetStream();

                StreamReader sr = new StreamReader(ns, System.Text.Encoding.GetEncoding("GB2312"));
                StreamWriter sw = new StreamWriter(ns, System.Text.Encoding.GetEncoding("GB2312"));

                // The message is one line and no reply is read, so "OK" only means it was written
                // and flushed.
                sw.WriteLine(Msg);
                sw.Flush();

                ns.Close();
            }
            catch (Exception ex)
            {
                // Failures are reported in the return value as "BAD:" plus the exception message,
                // never thrown.
                return "BAD:" + ex.Message;
            }
            finally
            {
                if (client != null) client.Close();
            }

            return "OK";
        }

        /// <summary>
        /// 将XML数据库格式化成DataSet
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public static DataSet XmlToDataSet(string xmlData)
        {
            // Only the exact empty string returns early; null reaches the StringReader
            // constructor, which throws, and the catch likewise returns null.
            if (xmlData == string.Empty) return null;

            StringReader stream = null;
            XmlTextReader reader = null;
            try
            {
                DataSet xmlDS = new DataSet();
                stream = new StringReader(xmlData);
                reader = new XmlTextReader(stream);
                // A null XmlResolver stops the reader from fetching external resources, such as
                // DTDs that the data refers to.
                reader.XmlResolver = null;
                // ReadXml builds tables and columns from the XML, inferring them when no schema is
                // included; malformed XML throws and the method returns null.
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        #region Socket文件传输协议
        /// <summary>
        /// Socket传输协议(发送二进制数据流)
        /// </summary>
        /// <param name="ns"></param>
        /// <param name="buff"></param>
        private static void SendStreamData(ref NetworkStream ns, byte[] buff)
        {
            int length = buff.Length;
            //已发送的字节数
            int offset = 0;
            int sent = length;

            int r = 0;

            // The BinaryWriter is left open, because disposing it would close the network stream
            // that the caller keeps reading from.
            BinaryWriter bw = new BinaryWriter(ns);
            // Writes buff in blocks of at most 8192 bytes and flushes each one; for example, 20000
            // bytes go as 8192, 8192 and 3616. An empty array writes nothing.
            while (length > 0)
            {
                r = Math.Min(length, 8192);
                bw.Write(buff, offset, r);
                bw.Flush();
                length -= r;
                offset += r;
            }
        }

        /// <summary>
        /// Socket读取数据流协议...
        /// </summary>
        /// <param name="total"></param>
        /// <param name="ns"></param>
        private static byte[] ReciveStreamData(int total, ref NetworkStream ns)
        {
            // Allocated at the announced size, so the caller always gets exactly total bytes back.
            byte[] buff = new byte[total];

            int offset = 0;
            int r = 0;
            int read;

            BinaryReader bw = new BinaryReader(ns);
            while (total > 0)
            {
                r = Math.Min(total, 8192);
                // Each read asks for at most 8192 bytes and may get fewer; the loop continues from
                // the new offset until total reaches 0. Example: total 10000 might be read as 8192
                // and then 1808.
                read = bw.Read(buff, offset, r);

                // A zero read means the peer closed early; the loop stops, the unfilled tail of
                // buff stays zero, and no error is raised.
                if (read == 0) break;

                total -= read;
                offset += read;
            }
            return buff;
        }
        #endregion
    }
}
