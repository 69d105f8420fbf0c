using System;
using System.Linq;
using Microsoft.Office.Interop.Access;
using System.Data.OleDb;
using System.Data;

namespace Lorririx.NetExam.BLL
{
    public class AccessAssist
    {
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
            this.con = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strCon);

            if (ds != null)
                ds.Clear();
            ds = new DataSet();

            con.Open();
            OleDbDataAdapter oda = new OleDbDataAdapter(strCmd, con);
            oda.FillSchema(ds, SchemaType.Mapped, strTable);
            oda.Fill(ds, strTable);
            oda.Dispose();
            con.Close();
            return ds;
        }

        public void CloseAccess()
        {
            if (this.oAccess != null)
            {
                this.oAccess.Quit(Microsoft.Office.Interop.Access.AcQuitOption.acQuitSaveAll);
            }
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
                strMoney = "￥" + float.Parse(strPara).ToString("f2");
            }
            return strMoney;
        }

        private bool IsDigit(string strN)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strN, @"\d");
        }

        public string YN(string strPara)
        {
            string strYN = "False";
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
