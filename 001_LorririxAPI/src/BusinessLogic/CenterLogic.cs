/*
 * Reads and replaces the row of Edu_BaseInfo, converting between it and a CenterEntity through
 * RequestHandler. Saving deletes every existing row before inserting the new one, so the table is
 * treated as holding at most one record.
 */
using System;
using System.Linq;

using System.Data;

using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    public class CenterLogic
    {
        /// <summary>
        /// Only the first row is mapped; when the query returns no rows, an entity with every
        /// property null is returned instead of null.
        /// </summary>
        public static CenterEntity getCenterInfo()
        {
            CenterEntity entity = new CenterEntity();
            string sqlStr = "select * from Edu_BaseInfo";
            DataSet dataSet = RequestHandler.ExecuteQuery(sqlStr, "Edu_BaseInfo");
            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                entity.EduId = dataSet.Tables[0].Rows[0]["EduId"].ToString();
                entity.EduName = dataSet.Tables[0].Rows[0]["EduName"].ToString();
                entity.TouchMan = dataSet.Tables[0].Rows[0]["TouchMan"].ToString();
                entity.Address = dataSet.Tables[0].Rows[0]["Address"].ToString();
                entity.telePhone = dataSet.Tables[0].Rows[0]["telePhone"].ToString();
            }
            return entity;
        }

                public static int setCenterInfo(CenterEntity entity)
        {
            // The delete comes before the insert so the new row replaces whatever was there; {0}
            // appears twice, so EduId is also written into ZoneCode.
            string[] cmdStrs = new string[] { 
                "delete from Edu_BaseInfo",
                String.Format("insert into Edu_BaseInfo(ZoneCode,EduId,EduName,TouchMan,Address,telePhone) values('{0}','{0}','{1}','{2}','{3}','{4}')",                 
                Esc(entity.EduId),Esc(entity.EduName),Esc(entity.TouchMan),Esc(entity.Address),Esc(entity.telePhone))
            };

            return RequestHandler.ExecCommand(cmdStrs);
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null comes back as null, and String.Format prints it as empty text.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
