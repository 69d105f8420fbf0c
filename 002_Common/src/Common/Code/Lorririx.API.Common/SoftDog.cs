/*
 * Reads and updates an encrypted XML licence file and decides whether the program counts as
 * registered. CheckLicence loads the file through ReadLicence and compares a code derived from the
 * product ID and a machine code with the stored registration code. If they differ, it falls back
 * to a dated trial path driven by the ExpireDay and LastRunDay entries. Reads and rewrites of an
 * existing file go through CryptoFile, and each writer rereads the file itself, so the RegInfo a
 * caller holds only reflects the values the check methods set on it. CheckRegistCode verifies a
 * code, then either creates a new licence or updates the existing one.
 */
namespace Lorririx.API.Common
{
    using Lorririx.API.Device;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Stateless set of static helpers; every method takes the licence path, and none keeps
    /// anything between calls.
    /// </summary>
    public class SoftDog
    {
        /// <summary>
        /// Uses the machine code from GetCpuId. On success the returned RegInfo carries IsReg and,
        /// on the trial path, a display string in ProdID. Person is set to "-1" when access is
        /// refused by date checks and to "0" when any step throws.
        /// </summary>
        public static RegInfo CheckLicence(string licenceFile)
        {
            RegInfo info = new RegInfo();
            try
            {
                info.MacCode = GetCpuId();
                FileInfo info2 = new FileInfo(licenceFile);
                if (info2.Exists)
                {
                    ReadLicence(licenceFile, ref info);
                    // A matching code means a full registration and skips every date check. The
                    // trial fields are only consulted when this comparison fails.
                    if (md5Encrypt(info.ProdID + info.MacCode) == info.RegCode)
                    {
                        info.IsReg = true;
                    }
                    else if (info.SpairDay == string.Empty)
                    {
                        if (info.ProdID == "f9756ba6-f4a2-425b-aeac-1c9dcf73b11b")
                        {
                            _WriteSpairDate(licenceFile);
                        }
                    }
                    else
                    {
                        DateTime time;
                        TimeSpan span;
                        // With no recorded run day, today stands in, so a first run passes the
                        // backward-clock test below.
                        if (info.LastRunDay != "")
                        {
                            time = DateTime.Parse(info.LastRunDay);
                        }
                        else
                        {
                            time = DateTime.Now.Date;
                        }
                        // Today earlier than the recorded last run day means the clock was set
                        // back; for example, a last run three days ahead of today refuses access.
                        if (DateTime.Now.Date.CompareTo(time) < 0)
                        {
                            info.IsReg = false;
                            info.Person = "-1";
                        }
                        else
                        {
                            // The expiry comparison is inclusive, so the expiry day itself still
                            // counts as valid.
                            if (DateTime.Now.Date.CompareTo(DateTime.Parse(info.SpairDay)) <= 0)
                            {
                                // Rewrites the file only when the day has moved on or no run day
                                // was stored, so normal use causes at most one write per day.
                                if ((DateTime.Now.Date.CompareTo(time) > 0) || (info.LastRunDay == ""))
                                {
                                    info.LastRunDay = DateTime.Now.ToString("yyyy-MM-dd");
                                    WriteLastRunDate(licenceFile);
                                }
                                info.IsReg = true;
                                if (info.ProdID == "f9756ba6-f4a2-425b-aeac-1c9dcf73b11b")
                                {
                                    // From here ProdID no longer holds the product ID but a
                                    // display value, "#" for this product and a remaining-days
                                    // message otherwise.
                                    info.ProdID = "#";
                                }
                                else
                                {
                                    // Days counts whole days: an expiry five days after today
                                    // gives "5", and the expiry day itself gives "0".
                                    span = DateTime.Parse(info.SpairDay).Subtract(DateTime.Now.Date);
                                    info.ProdID = "(您的使用期还剩：" + span.Days.ToString() + " 天)";
                                }
                            }
                            else
                            {
                                // Expired trial: refused, and the last run day is still advanced
                                // to today.
                                info.IsReg = false;
                                info.Person = "-1";
                                info.LastRunDay = DateTime.Now.ToString("yyyy-MM-dd");
                                WriteLastRunDate(licenceFile);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                info.IsReg = false;
                info.RegCode = "";
                info.Person = "0";
            }
            return info;
        }

        /// <summary>
        /// Same checks as the other overload but with a caller-supplied machine code. It has no
        /// special product-ID case, never sets Person, and in the expired branch leaves IsReg as
        /// the new RegInfo had it.
        /// </summary>
        public static RegInfo CheckLicence(string licenceFile, string macCode)
        {
            RegInfo info = new RegInfo();
            try
            {
                info.MacCode = macCode;
                FileInfo info2 = new FileInfo(licenceFile);
                if (info2.Exists)
                {
                    ReadLicence(licenceFile, ref info);
                    if (md5Encrypt(info.ProdID + info.MacCode) == info.RegCode)
                    {
                        info.IsReg = true;
                    }
                    else if (info.SpairDay != "")
                    {
                        DateTime time;
                        TimeSpan span;
                        if (info.LastRunDay != "")
                        {
                            time = DateTime.Parse(info.LastRunDay);
                        }
                        else
                        {
                            time = DateTime.Now.Date;
                        }
                        if (DateTime.Now.Date.CompareTo(time) < 0)
                        {
                            info.IsReg = false;
                        }
                        else
                        {
                            if (DateTime.Now.Date.CompareTo(DateTime.Parse(info.SpairDay)) <= 0)
                            {
                                if ((DateTime.Now.Date.CompareTo(time) > 0) || (info.LastRunDay == ""))
                                {
                                    info.LastRunDay = DateTime.Now.ToString("yyyy-MM-dd");
                                    WriteLastRunDate(licenceFile);
                                }
                                info.IsReg = true;
                                span = DateTime.Parse(info.SpairDay).Subtract(DateTime.Now.Date);
                                // Trial message shown to the user, carrying the same whole-day
                                // count as the other overload.
                                info.ProdID = "(试用许可。您的试用期还剩：" + span.Days.ToString() + " 天)";
                            }
                            else
                            {
                                // Expired: only the last run day is advanced; IsReg is not touched
                                // in this branch.
                                info.LastRunDay = DateTime.Now.ToString("yyyy-MM-dd");
                                WriteLastRunDate(licenceFile);
                            }
                        }
                    }
                }
            }
            catch
            {
                info.IsReg = false;
                info.RegCode = "";
            }
            return info;
        }

        /// <summary>
        /// Returns the decrypted licence document only for a full registration whose code matches
        /// this machine. Trial licences, a missing file and read errors all give null.
        /// </summary>
        public static XmlDocument GetLicence(string licenceFile)
        {
            RegInfo regInfo = new RegInfo();
            try
            {
                regInfo.MacCode = GetCpuId();
                FileInfo info = new FileInfo(licenceFile);
                if (info.Exists)
                {
                    XmlDocument document = ReadLicence(licenceFile, ref regInfo);
                    if (md5Encrypt(regInfo.ProdID + regInfo.MacCode) == regInfo.RegCode)
                    {
                        return document;
                    }
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Reads the fields without any code or date check. Returns null when the file is absent or
        /// cannot be read.
        /// </summary>
        public static RegInfo GetRegInfo(string licenceFile)
        {
            RegInfo regInfo = new RegInfo();
            try
            {
                FileInfo info = new FileInfo(licenceFile);
                if (info.Exists)
                {
                    ReadLicence(licenceFile, ref regInfo);
                    return regInfo;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The code must equal md5Encrypt(prodId + macCode). On a match it is saved with an empty
        /// authorisation value; on a mismatch the file is left untouched.
        /// </summary>
        public static bool CheckRegistCode(string licenceFile, string prodId, string macCode, string regCode)
        {
            if (md5Encrypt(prodId + macCode) == regCode)
            {
                SaveRegistInfo(licenceFile, prodId, regCode, "");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates only the ProductID and RegistCode values in an existing file, leaving the trial
        /// dates and other entries as they were. Throws if the file or the Selvavio/NetExam/V4.0
        /// path is missing.
        /// </summary>
        public static void WriteRegistInfo(string licenceFile, string prodId, string regCode)
        {
            CryptoFile file = new CryptoFile();
            XmlDocument document = CryptoFile.Read(licenceFile);
            foreach (XmlNode node in document["Selvavio"]["NetExam"]["V4.0"])
            {
                if (node.Name == "ProductID")
                {
                    if (node.Attributes.GetNamedItem("key").Value == "ID")
                    {
                        node.Attributes.GetNamedItem("value").Value = prodId;
                    }
                }
                if (node.Name == "RegistCode")
                {
                    if (node.Attributes.GetNamedItem("key").Value == "Code")
                    {
                        node.Attributes.GetNamedItem("value").Value = regCode;
                    }
                }
            }
            CryptoFile.Write(ref document,licenceFile);
        }

        /// <summary>
        /// Machine code is the serial number of disk 0. It falls back to AtapiDevice's host machine
        /// code when the serial is blank or reading it throws.
        /// </summary>
        private static string GetCpuId()
        {
            string hostMachineCode;
            try
            {
                HardDiskInfo hddInfo = AtapiDevice.GetHddInfo(0);
                if (hddInfo.SerialNumber.ToString().Trim() == string.Empty)
                {
                    return AtapiDevice.getHostMachineCode();
                }
                hostMachineCode = hddInfo.SerialNumber.ToString();
            }
            catch
            {
                hostMachineCode = AtapiDevice.getHostMachineCode();
            }
            return hostMachineCode;
        }

        /// <summary>
        /// Walks the children of Selvavio/NetExam/V4.0 and copies a value only when both the
        /// element name and its key attribute match. Elements that are missing leave their RegInfo
        /// fields untouched, and a later duplicate overwrites an earlier one. A child without a key
        /// attribute makes GetNamedItem return null and throws. The document is returned so
        /// GetLicence can hand it out.
        /// </summary>
        public static XmlDocument ReadLicence(string licenceFile, ref RegInfo regInfo)
        {
            CryptoFile file = new CryptoFile();
            XmlDocument document = CryptoFile.Read(licenceFile);
            foreach (XmlNode node in document["Selvavio"]["NetExam"]["V4.0"])
            {
                if (node.Name == "Customer")
                {
                    if (node.Attributes.GetNamedItem("key").Value == "Name")
                    {
                        regInfo.Customer = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "ProductID")
                {
                    if (node.Attributes.GetNamedItem("key").Value == "ID")
                    {
                        regInfo.ProdID = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "RegistCode")
                {
                    if (node.Attributes.GetNamedItem("key").Value == "Code")
                    {
                        regInfo.RegCode = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "Authorize")
                {
                    if (node.Attributes.GetNamedItem("key").Value == "Code")
                    {
                        regInfo.Authorize = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "ExpireDay")
                {
                    // Attributes["key"] finds the same attribute as GetNamedItem("key") above.
                    if (node.Attributes["key"].Value == "Date")
                    {
                        regInfo.SpairDay = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "LastRunDay")
                {
                    if (node.Attributes["key"].Value == "Date")
                    {
                        regInfo.LastRunDay = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "Person")
                {
                    if (node.Attributes["key"].Value == "Num")
                    {
                        regInfo.Person = node.Attributes.GetNamedItem("value").Value;
                    }
                }
                if (node.Name == "LogoInfo")
                {
                    if (node.Attributes["key"].Value == "logo")
                    {
                        regInfo.LOGO = node.Attributes.GetNamedItem("value").Value;
                    }
                }
            }
            return document;
        }

        /// <summary>
        /// A first registration creates the file with default trial entries; otherwise only the
        /// product ID and code are replaced.
        /// </summary>
        private static void SaveRegistInfo(string licenceFile, string prodId, string regCode, string authorize)
        {
            if (!File.Exists(licenceFile))
            {
                CreateLicence(licenceFile, prodId, regCode, authorize);
            }
            else
            {
                WriteRegistInfo(licenceFile, prodId, regCode);
            }
        }

        /// <summary>
        /// Sets ExpireDay to 15 days from now only if it is still empty, so an existing expiry is
        /// never extended. It sets LastRunDay to today every time. Does nothing if the file is
        /// missing.
        /// </summary>
        private static void _WriteSpairDate(string licenceFile)
        {
            CryptoFile file = new CryptoFile();
            FileInfo info = new FileInfo(licenceFile);
            if (info.Exists)
            {
                XmlDocument document = CryptoFile.Read(info.FullName);
                foreach (XmlNode node in document["Selvavio"]["NetExam"]["V4.0"])
                {
                    if (node.Name == "ExpireDay")
                    {
                        if ((node.Attributes["key"].Value == "Date") && (node.Attributes.GetNamedItem("value").Value == ""))
                        {
                            node.Attributes.GetNamedItem("value").Value = DateTime.Now.AddDays(15.0).ToString("yyyy-MM-dd");
                        }
                    }
                    if (node.Name == "LastRunDay")
                    {
                        if (node.Attributes["key"].Value == "Date")
                        {
                            node.Attributes.GetNamedItem("value").Value = DateTime.Now.ToString("yyyy-MM-dd");
                        }
                    }
                }
                CryptoFile.Write(ref document,info.FullName);
            }
        }

        /// <summary>
        /// Finds the first LastRunDay element anywhere in the document and writes today's date into
        /// it. The file is rewritten only if such an element exists. Callers put the same string
        /// into their RegInfo so the two stay in step.
        /// </summary>
        private static void WriteLastRunDate(string licenceFile)
        {
            CryptoFile file = new CryptoFile();
            FileInfo info = new FileInfo(licenceFile);
            if (info.Exists)
            {
                XmlDocument document = CryptoFile.Read(info.FullName);
                XmlNode node = document.SelectSingleNode(".//LastRunDay");
                if (node != null)
                {
                    node.Attributes.GetNamedItem("value").Value = DateTime.Now.ToString("yyyy-MM-dd");
                    CryptoFile.Write(ref document,info.FullName);
                }
            }
        }

        /// <summary>
        /// Writes the plain XML layout that ReadLicence expects, then encrypts the file in place.
        /// The defaults are a 90-day expiry, a last run day of today, Person "5", and empty
        /// Customer and LogoInfo values. Does nothing if the file already exists.
        /// </summary>
        private static void CreateLicence(string licenceFile, string prodId, string regCode, string authorize)
        {
            CryptoFile file = new CryptoFile();
            FileInfo info = new FileInfo(licenceFile);
            if (!info.Exists)
            {
                XmlTextWriter writer = new XmlTextWriter(licenceFile, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("Selvavio");
                writer.WriteStartElement("NetExam");
                writer.WriteStartElement("V4.0");
                writer.WriteStartElement("Customer");
                writer.WriteAttributeString("key", "Name");
                writer.WriteAttributeString("value", "");
                writer.WriteEndElement();
                writer.WriteStartElement("ProductID");
                writer.WriteAttributeString("key", "ID");
                writer.WriteAttributeString("value", prodId);
                writer.WriteEndElement();
                writer.WriteStartElement("RegistCode");
                writer.WriteAttributeString("key", "Code");
                writer.WriteAttributeString("value", regCode);
                writer.WriteEndElement();
                writer.WriteStartElement("Authorize");
                writer.WriteAttributeString("key", "Code");
                writer.WriteAttributeString("value", authorize);
                writer.WriteEndElement();
                writer.WriteStartElement("ExpireDay");
                writer.WriteAttributeString("key", "Date");
                writer.WriteAttributeString("value", DateTime.Now.AddDays(90.0).ToString("yyyy-MM-dd"));
                writer.WriteEndElement();
                writer.WriteStartElement("LastRunDay");
                writer.WriteAttributeString("key", "Date");
                writer.WriteAttributeString("value", DateTime.Now.Date.ToString("yyyy-MM-dd"));
                writer.WriteEndElement();
                writer.WriteStartElement("Person");
                writer.WriteAttributeString("key", "Num");
                writer.WriteAttributeString("value", "5");
                writer.WriteEndElement();
                writer.WriteStartElement("LogoInfo");
                writer.WriteAttributeString("key", "logo");
                writer.WriteAttributeString("value", "");
                writer.WriteEndElement();
                // These three calls close V4.0, NetExam and Selvavio in that order.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // Flush and close must come before encryption so the whole plain file is on disk
                // and no longer held open by the writer.
                writer.Flush();
                writer.Close();
                CryptoFile.Encrypto(info.FullName);
            }
        }

        /// <summary>
        /// MD5 over the UTF-16 bytes of the input, returned as two hex digits per byte separated by
        /// hyphens.
        /// </summary>
        private static string Encoding(string strOriginal)
        {
            byte[] buffer = new UnicodeEncoding().GetBytes(strOriginal);
            byte[] buffer2 = ((HashAlgorithm) CryptoConfig.CreateFromName("MD5")).ComputeHash(buffer);
            return BitConverter.ToString(buffer2);
        }

        /// <summary>
        /// Uses the platform's default text encoding, so the same string can give different bytes
        /// where that default differs.
        /// </summary>
        private static byte[] getbyte(string str)
        {
            return System.Text.Encoding.Default.GetBytes(str);
        }

        /// <summary>
        /// Despite its name this is Triple DES encryption in ECB mode, with the key being the MD5
        /// hash of a decoded constant, and the result is returned as Base64. A fixed key and ECB
        /// make the output deterministic, which the equality checks against stored registration
        /// codes rely on. Blank input returns an empty string.
        /// </summary>
        private static string md5Encrypt(string plainText)
        {
            if (plainText.Trim() == "")
            {
                return "";
            }
            string str = null;
            byte[] buffer = getbyte(Func.TextDecode("aH2DWVx8acktRsW2AV0Z2/jTrM8J3N1bXMhKtM1C5f0="));
            try
            {
                // ASCII encoding turns any non-ASCII character into '?', so such characters do not
                // change the result in distinct ways.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(plainText);
                byte[] rgbKey = null;
                // A 16-byte MD5 hash serves as a two-key Triple DES key.
                rgbKey = new MD5CryptoServiceProvider().ComputeHash(buffer);
                TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
                provider.Key = rgbKey;
                provider.Mode = CipherMode.ECB;
                // Default PKCS7 padding always adds 1 to 8 bytes; for example, 40 input bytes
                // become 48 encrypted bytes and 64 Base64 characters.
                str = Convert.ToBase64String(provider.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
            catch (Exception exception)
            {
                string message = exception.Message;
                throw;
            }
            return str;
        }

        /// <summary>
        /// Reverses the md5Encrypt scheme with a caller-supplied key text, which must produce the
        /// same bytes under the default encoding to recover the input. Blank input returns an empty
        /// string.
        /// </summary>
        private static string md5Decrypt(string encryptedString, string strkey)
        {
            if (encryptedString.Trim() == "")
            {
                return "";
            }
            string str = null;
            byte[] inputBuffer = null;
            byte[] buffer2 = getbyte(strkey);
            try
            {
                // Malformed Base64 throws here, and a wrong key usually fails when the padding is
                // removed; both are rethrown.
                inputBuffer = Convert.FromBase64String(encryptedString);
                byte[] rgbKey = null;
                rgbKey = new MD5CryptoServiceProvider().ComputeHash(buffer2);
                TripleDESCryptoServiceProvider provider = new TripleDESCryptoServiceProvider();
                provider.Key = rgbKey;
                provider.Mode = CipherMode.ECB;
                str = System.Text.Encoding.ASCII.GetString(provider.CreateDecryptor().TransformFinalBlock(inputBuffer, 0, inputBuffer.Length));
            }
            catch (Exception exception)
            {
                string message = exception.Message;
                throw;
            }
            return str;
        }
    }
}
