// Stand-in for the console library XmlLib: XML (de)serialisation of the module's settings objects with XmlSerializer.
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace XmlLib
{
    public static class XMLSerializeManager
    {
        /// <summary>The object as UTF-8 XML bytes (without a byte-order mark).</summary>
        public static byte[] SerializeObject<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(ms, new UTF8Encoding(false)))
                    new XmlSerializer(typeof(T)).Serialize(writer, obj);
                return ms.ToArray();
            }
        }
        public static T DeserializeObject<T>(string strXml)
        {
            using (StringReader reader = new StringReader(strXml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
