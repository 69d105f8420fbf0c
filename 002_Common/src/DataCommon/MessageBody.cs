/*
 * Serializable payloads sent to the server: MessageBody carries SQL text and table names,
 * SerialParameter carries a named value, and RequestInfo carries a business request. Every
 * MessageBody constructor ends in the (sqls, tableNames) one, which leaves TableNames empty when
 * no name is given and Params as an empty array. Only the overloads that take parameters then
 * replace Params.
 */
using System;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 数据库请求的消息体：单条或批量SQL、结果表名、参数；StoreId 非空时在该试题库的数据库上执行
    /// </summary>
    [Serializable]
    public class MessageBody
    {
        public string[] Sqls;
        public string[] TableNames;
        public SerialParameter[] Params;
        public string StoreId = "";

        public MessageBody(string sql) : this(new string[] { sql }, new string[0]) { }
        public MessageBody(string[] sqls) : this(sqls, new string[0]) { }
        public MessageBody(string sql, SerialParameter[] prams) : this(sql) { Params = prams; }
        public MessageBody(string sql, string tableName) : this(new string[] { sql }, new string[] { tableName }) { }
        public MessageBody(string sql, string tableName, SerialParameter[] prams) : this(sql, tableName) { Params = prams; }

        public MessageBody(string[] sqls, string[] tableNames)
        {
            Sqls = sqls;
            TableNames = tableNames;
            Params = new SerialParameter[0];
        }
    }

    /// <summary>可序列化的命名参数（值为字符串或 byte[]）</summary>
    [Serializable]
    public class SerialParameter
    {
        public string Name;
        public object Value;

        public SerialParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>业务请求：网关、操作、试题库、参数、数据</summary>
    [Serializable]
    public class RequestInfo
    {
        public string Gate = "";
        public string Operate = "";
        public string StoreId = "";
        /// <summary>
        /// Empty arrays, not null, so a request built from just gate and operate still holds usable
        /// arrays.
        /// </summary>
        public string[] Params = new string[0];
        public byte[] Buff = new byte[0];

        public RequestInfo() { }

        public RequestInfo(string gate, string operate)
        {
            Gate = gate;
            Operate = operate;
        }
    }
}
