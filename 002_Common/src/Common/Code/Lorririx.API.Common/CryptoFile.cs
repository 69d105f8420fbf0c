/*
 * Reads and writes XML files that are AES-encrypted as a whole under a fixed key and IV, both
 * derived once from hashes of a built-in text. Read decrypts and then parses, and Write serializes
 * and then encrypts. ReadPaper also accepts plain XML, and Encrypto turns a plain file into the
 * encrypted form in place.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 加密文件（答卷 .epp、授权文件）的读写：AES 加密的 XML
    /// </summary>
    public class CryptoFile
    {
        private static readonly byte[] KEY = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("Lorririx.NetExam.CryptoFile"));
        /// <summary>
        /// SHA-256 gives a 32-byte key (AES-256), and MD5 gives the 16-byte IV that AES needs.
        /// </summary>
        private static readonly byte[] IV = new MD5CryptoServiceProvider().ComputeHash(KEY);

        private static SymmetricAlgorithm Algorithm()
        {
            Aes aes = Aes.Create();
            aes.Key = KEY;
            aes.IV = IV;
            return aes;
        }

        public static XmlDocument Read(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            using (SymmetricAlgorithm alg = Algorithm())
                data = alg.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities are not fetched while parsing.
            doc.XmlResolver = null;
            doc.LoadXml(Encoding.UTF8.GetString(data));
            return doc;
        }

        /// <summary>读取试卷：加密或明文的 XML，读不出时返回 null</summary>
        public static XmlDocument ReadPaper(string fileName)
        {
            try
            {
                return Read(fileName);
            }
            catch
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(fileName);
                    return doc;
                }
                catch
                {
                    return null;
                }
            }
        }

        public static void Write(ref XmlDocument doc, string fileName)
        {
            string dir = Path.GetDirectoryName(fileName);
            // A bare file name gives an empty directory, meaning the current one.
            if (dir != "" && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            byte[] data = Encoding.UTF8.GetBytes(doc.OuterXml);
            using (SymmetricAlgorithm alg = Algorithm())
                File.WriteAllBytes(fileName, alg.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>将明文 XML 文件就地加密</summary>
        public static void Encrypto(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            Write(ref doc, fileName);
        }
    }
}
