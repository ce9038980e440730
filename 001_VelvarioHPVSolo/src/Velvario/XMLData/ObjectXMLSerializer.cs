/*
 * Reads and writes an object graph as SOAP XML through SoapFormatter, for any reference type T.
 * Load returns null when the root object read is not a T. Save creates or overwrites the file at
 * path.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
namespace Velvario.XMLData
{
    public static class ObjectXMLSerializer<T> where T : class
    {
        public static T Load(string path)
        {
            T r = null;
            using (StreamReader reader = new StreamReader(path))
            {
                SoapFormatter formatter = new SoapFormatter();
                r = (formatter.Deserialize(reader.BaseStream)) as T;
            }
            return r;
        }
        public static void Save(T serializableObject, string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Serialize(writer.BaseStream, serializableObject);
            }
        }
    }
}
