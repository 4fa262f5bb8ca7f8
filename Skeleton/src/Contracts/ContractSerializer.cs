/*
 * Converts data-contract objects to and from XML strings with DataContractSerializer, using the
 * given type or type parameter as the root contract. A null XML string deserializes to null or to
 * the type's default.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;

namespace Skeleton.Contracts
{
    public class ContractSerializer
    {
        public static object Deserialize(Type type, string xml)
        {
            if (xml == null) return null;

            return new DataContractSerializer(type).ReadObject(
                XmlReader.Create(new StringReader(xml)));
        }

        public static T Deserialize<T> (string xml)
        {
            if (xml == null) return default(T);

            return (T)new DataContractSerializer(typeof (T)).ReadObject(
                XmlReader.Create(new StringReader(xml)));
        }

        public static string Serialize(Type type, Object obj)
        {
            DataContractSerializer serializer = new DataContractSerializer(type);
            StringWriter stringWriter = new StringWriter();
            XmlWriter xmlWriter = XmlWriter.Create(stringWriter);
            serializer.WriteObject(xmlWriter, obj);
            // Closing the writer flushes buffered output into the StringWriter; reading it before
            // this could return incomplete XML.
            xmlWriter.Close();

            return stringWriter.ToString();
        }
    }
}
