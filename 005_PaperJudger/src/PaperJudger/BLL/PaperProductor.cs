/*
 * Rebuilds a full paper from an answer-sheet stub. It clones the stub, loads every question of the
 * store named by the root's StoreId attribute, and adds the text and options to each Subject that
 * lacks them. The stub passed in stays unchanged.
 */
using System.Data;
using System.Xml;
using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>试卷 XML 的命名空间</summary>
    public static class ExamProductor
    {
        public const string PAPER_NAMESPACE = "http://www.lorririx.com/NetExam/Paper";
    }

    /// <summary>
    /// 组卷：服务器上没有完整试卷文件时，由答卷（垫卷）和题库中的试题还原完整试卷
    /// </summary>
    public static class PaperProductor
    {
        public static XmlDocument CreatePaperBySummary(XmlDocument stub)
        {
            XmlDocument paper = (XmlDocument)stub.Clone();
            // Without a StoreId attribute the indexer gives null, and reading Value throws.
            string storeId = paper.DocumentElement.Attributes["StoreId"].Value;
            DataTable ques = new QuestionStoreDac(storeId).ExecuteQuery("select * from Store_Questions", "Store_Questions").Tables[0];
            if (paper.SelectSingleNode("//Attachs") == null)
                paper.DocumentElement.AppendChild(paper.CreateElement("Attachs"));
            foreach (XmlElement subject in paper.SelectNodes("//Subject"))
            {
                // QuesId is converted to an int first, so the filter text is always numeric.
                DataRow[] rows = ques.Select("QuesId=" + Func.ConvertToInt32(subject.GetAttribute("QuesId")));
                // Subjects with no matching question, or that already have a Descript, are left as
                // they are, so a second run adds nothing.
                if (rows.Length == 0 || subject.SelectSingleNode("Descript") != null) continue;
                subject.AppendChild(paper.CreateElement("Descript")).InnerText = rows[0]["Descript"].ToString();
                XmlElement items = paper.CreateElement("Items");
                // Up to six options are used, and empty ones are skipped. Items is added only if
                // at least one option remains.
                for (int i = 1; i <= 6; i++)
                    if (rows[0]["Option" + i].ToString() != "")
                        items.AppendChild(paper.CreateElement("Item")).InnerText = rows[0]["Option" + i].ToString();
                if (items.HasChildNodes) subject.AppendChild(items);
            }
            return paper;
        }
    }
}
