/*
 * Serialization for network messages. Both byte helpers hand the object to
 * DataFormatter.GetBinaryFormatDataCompress, and Desrialize reads an object back from XML text.
 */
using System.IO;
using System.Xml.Serialization;

namespace Lorririx.API.Common
{
    /// <summary>网络传输的序列化（二进制格式化后压缩，见 DataFormatter）</summary>
    public static class Serializer
    {
        public static byte[] MessageToBytes(MessageBody msg)
        {
            return DataFormatter.GetBinaryFormatDataCompress(msg);
        }

        /// <summary>由 XML 文本还原对象</summary>
        public static T Desrialize<T>(T obj, string text)
        {
            // The type comes from obj's runtime type, not from T, so obj must not be null; it
            // serves only to name the type.
            return (T)new XmlSerializer(obj.GetType()).Deserialize(new StringReader(text));
        }
    }
}

namespace Lorririx.Networks
{
    public static class Serializer
    {
        public static byte[] ObjectToBytes(object obj)
        {
            return Lorririx.API.Common.DataFormatter.GetBinaryFormatDataCompress(obj);
        }
    }
}
