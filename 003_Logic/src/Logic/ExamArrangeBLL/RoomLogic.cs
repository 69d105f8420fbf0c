/*
 * Maintains the Schl_Place rooms table, with a listing, add, delete, update and a capacity lookup.
 * Each method builds one SQL statement and runs it through RequestHandler. Room IDs and capacities
 * go through SqlNumber, which writes them unquoted when they parse as integers, while names go
 * through SqlText inside quotes.
 */
using System;
using System.Data;  
using Lorririx.API.Common;

namespace Lorririx.NetExam.BLL
{
    /// <summary>
    /// 摘 要: 考场逻辑定义
    /// </summary>
    public class RoomLogic
    {
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Integer text is written bare, so "40" becomes 40. Anything else becomes a quoted,
        /// escaped literal, so an invalid capacity reaches the database as text instead of being
        /// dropped.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "'" + SqlText(value) + "'";
        }

        /// <summary>
        /// 读取考场信息
        /// </summary>
        /// <returns></returns>
        public static DataSet ReadRoomInfo()
        {
            string strSql = "select RoomId,RoomName,Capacity from Schl_Place";

            return RequestHandler.ExecuteQuery(strSql, "Schl_Place");
        }

        /// <summary>
        /// 增加考场
        /// </summary>
        /// <param name="strKcmc">考场名称</param>
        /// <param name="strRs">考场人数</param>
        public static void Add(string strKcmc, string strRs)
        {
            // RoomId is not supplied here; the insert gives only the name and the capacity.
            string strSql = "insert into Schl_Place(RoomName,Capacity) values('" + SqlText(strKcmc) + "'," + SqlNumber(strRs) + ")";
            RequestHandler.ExecCommand(strSql);
        }

        /// <summary>
        /// 删除考场
        /// </summary>
        /// <param name="strKch">考场代码</param>
        public static void Del(string strKch)
        {
            string strSql = "delete from Schl_Place where RoomId=" + SqlNumber(strKch);
            RequestHandler.ExecCommand(strSql);
        }

        /// <summary>
        /// 修改考场信息
        /// </summary>
        /// <param name="strRoomCode">考场代码</param>
        /// <param name="strRoomName">考场名</param>
        /// <param name="strCapacity">容量</param>
        public static void Update(string strRoomCode, string strRoomName, string strCapacity)
        {
            // Name and capacity are both overwritten together, so callers must pass the current
            // name even when only the capacity changes.
            string strSql = "update Schl_Place set RoomName='" + SqlText(strRoomName) + "',Capacity=" + SqlNumber(strCapacity) + " where RoomId=" + SqlNumber(strRoomCode);
            RequestHandler.ExecCommand(strSql);
        }

        /// <summary>
        /// 获取容量
        /// </summary>
        /// <param name="strPlaceID"></param>
        /// <returns></returns>
        public static int GetCapacity(string strPlaceID)
        {
            string strSql = "select Capacity from Schl_Place where RoomId=" + SqlNumber(strPlaceID);
            string strCapacity = RequestHandler.ExecuteScalar(strSql);
            // Func.ConvertToInt32 turns the scalar text into the returned int.
            return Func.ConvertToInt32(strCapacity);
        }
    }
}
