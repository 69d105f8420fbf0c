/*
 * Reads an Access database file through the Jet OLE DB provider and scores a list of operation
 * steps against it. OperationAccess drives the work: for each step it reloads the named table with
 * getAccessData, checks one property (table exists, column type, a stored value, or primary key)
 * and adds that step's score when the check passes. The helpers Money, YN and GetDate reduce
 * expected and stored values to one text form so they can be compared as strings. The result
 * fraction and a per-step verdict string are written back onto the question's XML node.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Access;
using System.Data.OleDb;
using System.Data;

namespace Lorririx.NetExam.BLL
{
    public class AccessAssist
    {
        /// <summary>
        /// The Access application object is started by the constructor and only released by
        /// CloseAccess.
        /// </summary>
        private Microsoft.Office.Interop.Access._Application oAccess = null;
        private OleDbConnection con = null;

        private DataSet dsData = null;
        private DataSet ds = null;
        private int idx = 0;


        public AccessAssist()
        {
            this.oAccess = new Microsoft.Office.Interop.Access.ApplicationClass();
        }

        public DataSet getAccessData(string strTable, string strCon)
        {
            string strCmd = "";
            if (strTable.Trim().Equals("USER"))
            {
                strCmd = "select * from [" + strTable + "]";
            }
            else
                strCmd = "select * from [" + strTable.Trim().Replace("]", "") + "]";
            // strCon is used as the database file path, not a full connection string.
            this.con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strCon);

            // Each call replaces ds, so a DataSet returned earlier is emptied when the next table
            // is read.
            if (ds != null)
                ds.Clear();
            ds = new DataSet();

            con.Open();
            try
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(strCmd, con);
                // FillSchema loads column types and the primary key, which the type check (code 2)
                // and key check (code 4) in OperationAccess rely on; Fill alone would leave
                // PrimaryKey empty.
                oda.FillSchema(ds, SchemaType.Mapped, strTable);
                oda.Fill(ds, strTable);
                oda.Dispose();
            }
            finally
            {
                con.Close();
            }
            return ds;
        }

        /// <summary>
        /// Access操作评分：按操作码逐步判定数据库 strFile 中的表、字段类型、记录值和主键
        /// </summary>
        public void OperationAccess(System.Xml.XmlNode nodeQues, string[,] strParamValue, string[] strOprateCode, int[] iScore, string strFile)
        {
            // strResult collects one verdict per step, e.g. "错误|正确|" for two steps where only the
            // second passes.
            string strResult = "";
            decimal decSum = 0m, decFullScore = 0m;
            for (int i = 0; i < strOprateCode.Length; i++)
            {
                decFullScore += iScore[i];
                bool blJudge = false;
                try
                {
                    string strTable = strParamValue[i, 0];
                    // The table is reread for every step; a missing table or column throws and is
                    // caught below as a failed step, which is the only way code 1 can fail.
                    DataTable dt = getAccessData(strTable, strFile).Tables[strTable];
                    // The first character of each operation code is dropped, so "A3" selects case
                    // "3".
                    switch (strOprateCode[i].Substring(1).Trim())
                    {
                        case "1":   //建立表
                            blJudge = true;
                            break;
                        case "2":   //字段类型：P2字段，P3类型
                            // GetDataType returns "" for an unknown label, so that step never
                            // passes.
                            blJudge = dt.Columns[strParamValue[i, 1]].DataType.ToString() == GetDataType(strParamValue[i, 2]);
                            break;
                        case "3":   //记录：P2字段的值为P3
                            DataColumn col = dt.Columns[strParamValue[i, 1]];
                            // Expected values are normalised like stored ones: for a Boolean
                            // column, "是" becomes "True" and anything else "False"; for a decimal
                            // column, "12.5" becomes "￥12.50".
                            string strValue = col.DataType == typeof(bool) ? YN(strParamValue[i, 2]) : col.DataType == typeof(decimal) ? Money(strParamValue[i, 2]) : strParamValue[i, 2];
                            foreach (DataRow row in dt.Rows)
                            {
                                string strRowValue = row[col].ToString();
                                if (col.DataType == typeof(decimal)) strRowValue = Money(strRowValue);
                                else if (col.DataType == typeof(DateTime)) strRowValue = GetDate(strRowValue);
                                // One matching row is enough; the loop does not stop at the first
                                // match.
                                if (strRowValue == strValue) blJudge = true;
                            }
                            break;
                        case "4":   //主键：P2字段
                            foreach (DataColumn key in dt.PrimaryKey)
                            {
                                if (key.ColumnName == strParamValue[i, 1]) blJudge = true;
                            }
                            break;
                    }
                }
                catch
                {
                    blJudge = false;
                }
                if (blJudge) decSum += iScore[i];
                strResult += blJudge ? "正确|" : "错误|";
            }
            // With step scores 2 and 3, only the second passing and a Score attribute of 10, this
            // gives 3 / 5 * 10 = "6.00"; a zero total yields "0.00".
            nodeQues.Attributes["Result"].Value = (decFullScore > 0 ? decSum / decFullScore * Lorririx.API.Common.Func.ConvertToDecimal(nodeQues.Attributes["Score"].Value) : 0m).ToString("f2");
            nodeQues.Attributes["Answer"].Value = strResult;
        }

        public void CloseAccess()
        {
            if (this.oAccess != null)
            {
                // Quitting with acQuitSaveAll saves any open Access objects before the process
                // exits.
                this.oAccess.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveAll);
            }
            // Forcing a collection helps release the COM references to Access.
            GC.Collect();
        }

        public string GetDataType(string strDataTypeN)
        {
            string strDataType = "";
            switch (strDataTypeN)
            {
                case "文本":
                    strDataType = "System.String";
                    break;
                case "备注":
                    strDataType = "System.String";
                    break;
                case "超级链接":
                    strDataType = "System.String";
                    break;
                case "自动编号":
                    strDataType = "System.Int32";
                    break;
                case "是/否":
                    strDataType = "System.Boolean";
                    break;
                case "OLE 对象":
                    strDataType = "System.Byte[]";
                    break;
                case "货币":
                    strDataType = "System.Decimal";
                    break;
                case "日期/时间":
                    strDataType = "System.DateTime";
                    break;
                case "数字":
                    strDataType = "System.Int32";
                    break;
            }
            return strDataType;
        }


        public string Money(string strPara)
        {
            string strMoney = "";
            if (IsDigit(strPara))
            {
                // Any text with at least one digit is parsed as float; text such as "1a" throws
                // here, which OperationAccess catches as a failed step.
                strMoney = "￥" + float.Parse(strPara).ToString("f2");
            }
            return strMoney;
        }

        /// <summary>
        /// Matches when any character is a digit, not only when the whole string is numeric.
        /// </summary>
        private bool IsDigit(string strN)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strN, @"\d");
        }

        public string YN(string strPara)
        {
            string strYN = "False";
            // Only the exact text "是" maps to "True".
            if (strPara.Equals("是")) strYN = "True";
            return strYN;
        }

        public string GetDate(string strDate)
        {
            string strNewDate = "";
            if (strDate != "")
            {
                for (int i = 0; i < strDate.Length; i++)
                {
                    // Copies characters up to the first whitespace, so a date-time value keeps
                    // only its date part; empty input returns "".
                    if (strDate[i].ToString().Trim() == "")
                    {
                        break;
                    }
                    strNewDate = strNewDate + strDate[i].ToString();
                }
            }
            return strNewDate;
        }

    }
}
