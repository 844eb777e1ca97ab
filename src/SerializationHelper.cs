/*
 * Writes any object to a file as XML with XmlSerializer and reads it back for the configuration
 * factories. Both methods close their FileStream in finally, whether serialization succeeds or
 * throws. The type given to Load has to match the type whose XML was saved to that file.
 */
using System;
using System.Xml.Serialization;
using System.IO;
namespace eWebEditorExt.Web
{
    /// <summary>
    /// 对象序列化以XML格式保存以及对其反序列化
    /// </summary>
    public class SerializationHelper
    {
        public static object Load(string FileName, Type Type)
        {
            FileStream stream = null;
            object result = null;
            try
            {
                // FileMode.Open throws when the file is missing, and the exception leaves Load
                // unchanged because there is no catch. FileShare.ReadWrite lets other streams keep
                // the file open while it is read.
                stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlSerializer serializer = new XmlSerializer(Type);
                result = serializer.Deserialize(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return result;

        }
        /// <summary>
        /// 序列化对象
        /// </summary>
        /// <param name="FileName">要保存的物理路径</param>
        /// <param name="obj">对象</param>
        public static void Save(string FileName, object obj)
        {
            FileStream stream = null;
            try
            {
                // FileMode.Create truncates an existing file before writing, so a failure partway
                // through leaves a partial or empty file.
                stream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(stream, obj);
            }
            catch
            {
                // Every error is replaced by one generic message, and the original exception is
                // dropped.
                throw (new Exception("序列化操作失败！"));
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }

            }
        }

    }
}
