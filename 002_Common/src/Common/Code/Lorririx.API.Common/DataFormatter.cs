/*
 * Converts DataSets, strings and serializable objects to and from byte arrays compressed with raw
 * Deflate. DataSetToByte writes the DataSet as XML and passes it to Compress, and DataSetFromByte
 * undoes this with Decompress and ReadXml. GetBinaryFormatDataCompress and
 * RetrieveObjectDecompress pair BinaryFormatter with Compress and Decompress in the same way.
 * CompressString and DecompressString do their own Deflate work around UTF-16 text. Output from
 * each method is meant to be read back by its counterpart in the same pair, and all methods are
 * static and share no state.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Data;

namespace Lorririx.API.Common
{
    /// <summary>
    /// 数据格式化转换类，将实体对象与数据集格式进行相互转换
    /// </summary>
    public class DataFormatter
    {
        /// <summary>
        /// DataSet对象转换为字节
        /// </summary>
        public static byte[] DataSetToByte(DataSet dsOriginal)
        {
            MemoryStream ms = new MemoryStream();

            // WriteSchema puts the table schema in the XML, so ReadXml on the other side can
            // rebuild column types instead of treating every value as text.
            dsOriginal.WriteXml(ms, System.Data.XmlWriteMode.WriteSchema);
            byte[] oldBytes = ms.ToArray();
            ms.Close();
            ms.Dispose();
            // The result is bare Deflate data with no GZip or zlib header, so it must be read back
            // with Decompress.
            return Compress(oldBytes);

        }

        /// <summary>
        /// 字节数组转换为DataSet对象
        /// </summary>
        public static DataSet DataSetFromByte(byte[] binaryData)
        {
            MemoryStream ms = new MemoryStream(Decompress(binaryData));
            DataSet ds = new DataSet();
            // ReadXml picks up the inline schema that DataSetToByte wrote.
            ds.ReadXml(ms);
            return ds;
        }

        /// <summary>
        /// Deflate解压缩
        /// </summary>
        /// <param name="data">压缩后的字节数组</param>
        /// <returns>压缩前的字节数组</returns>
        public static byte[] Decompress(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            // With leaveOpen set to true, closing the Deflate stream does not close ms, so ms is
            // closed separately below.
            System.IO.Compression.DeflateStream stream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress, true);
            byte[] buffer = new byte[1024];
            System.IO.MemoryStream temp = new System.IO.MemoryStream();
            // Reads in 1024-byte chunks until Read returns 0 at the end of the data. For example,
            // 2500 decompressed bytes arrive as 1024, 1024 and 452.
            int offset = stream.Read(buffer, 0, buffer.Length);
            while (offset > 0)
            {
                temp.Write(buffer, 0, offset);
                offset = stream.Read(buffer, 0, buffer.Length);
            }
            stream.Close();
            stream.Dispose();

            ms.Close();
            ms.Dispose();

            byte[] dataret = temp.ToArray();
            temp.Close();
            temp.Dispose();

            return dataret;
        }

        /// <summary>
        /// 压缩字节数组
        /// </summary>
        /// <param name="data">压缩前的字节数组</param>
        /// <returns>压缩后的字节数组</returns>
        public static byte[] Compress(byte[] data)
        {
            MemoryStream ms = new MemoryStream();

            //构建Deflate压缩流
            System.IO.Compression.DeflateStream stream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress, true);
            stream.Write(data, 0, data.Length);
            // Closing the Deflate stream flushes its final block into ms. Calling ToArray before
            // this could leave out trailing compressed bytes.
            stream.Close();
            stream.Dispose();

            byte[] dataCompressed = ms.ToArray();
            ms.Close();
            ms.Dispose();
            return dataCompressed;
        }

        /// <summary>
        /// 压缩字符串
        /// </summary>
        /// <param name="strSource">压缩前的字符串</param>
        /// <returns>压缩后的字节数组</returns>
        public static byte[] CompressString(string strSource)
        {
            //检查字符串
            if (strSource == null)
                throw new System.ArgumentException("字符串为空！");

            //声明编码类
            Encoding encoding = Encoding.Unicode;

            //将字符串转换为字节地址
            byte[] data = encoding.GetBytes(strSource);

            //构建内存流
            MemoryStream ms = new MemoryStream();

            //构建Deflate压缩流
            System.IO.Compression.DeflateStream stream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress, true);
            stream.Write(data, 0, data.Length);
            // This close flushes the last compressed block before ms.ToArray is called, for the
            // same reason as in Compress.
            stream.Close();

            data = ms.ToArray();
            ms.Close();
            return data;

        }

        /// <summary>
        /// Deflate解压缩
        /// </summary>
        /// <param name="buffer">压缩后的字节数组</param>
        /// <returns>压缩前的字符串</returns>
        public static string DecompressString(byte[] buffer)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(buffer, 0, buffer.Length);
            ms.Position = 0;
            System.IO.Compression.DeflateStream stream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress, true);
            stream.Flush();

            byte[] resultbyte = new byte[1024];
            MemoryStream temp = new MemoryStream();
            // Uses the same chunked read loop as Decompress.
            int decoded = stream.Read(resultbyte, 0, resultbyte.Length);
            while (decoded > 0)
            {
                temp.Write(resultbyte, 0, decoded);
                decoded = stream.Read(resultbyte, 0, resultbyte.Length);
            }

            stream.Close();

            // Decodes as UTF-16 to match the bytes CompressString produced.
            return Encoding.Unicode.GetString(temp.ToArray());

        }

        /// <summary>
        /// 通过二进制格式化对对象进行压缩
        /// </summary>
        /// <param name="obj">源对象</param>
        /// <returns>二进制格式化数组</returns>
        public static byte[] GetBinaryFormatDataCompress(object obj)
        {
            byte[] data = null;

            MemoryStream ms = new MemoryStream();
            IFormatter formatter = new BinaryFormatter();

            // BinaryFormatter needs the type of obj, and every object it references, to be marked
            // serializable. Otherwise Serialize throws a SerializationException.
            formatter.Serialize(ms, obj);

            data = ms.ToArray();

            ms.Close();
            ms.Dispose();

            return Compress(data);
        }

        /// <summary>
        /// 反序列化压缩后的二进制格式化文件
        /// </summary>
        /// <param name="binaryData">二进制格式化文件数组</param>
        /// <returns>二进制对象</returns>
        public static object RetrieveObjectDecompress(byte[] binaryData)
        {
            MemoryStream ms = new MemoryStream(Decompress(binaryData));
            IFormatter iFormatter = new BinaryFormatter();
            // Returns the rebuilt object graph as object, so the caller casts it to the expected
            // type. The original types must be loadable in the reading process.
            return iFormatter.Deserialize(ms);
        }

    }

}
