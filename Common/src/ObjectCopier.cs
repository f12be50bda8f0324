/*
 * Converts objects to and from XML with XmlSerializer. Clone chains the two, so only what
 * XmlSerializer writes, such as public read/write fields and properties, carries over to the copy.
 */
namespace Common
{
	using System.IO;
	using System.Xml.Serialization;
    using System.Xml;
    using System.Text;

	public static class ObjectCopier
	{
        static public T DeserializeXML<T>(string xmlData)
    where T : new()
        {
            // Null or empty input returns default(T), which is null for classes.
            if (string.IsNullOrEmpty(xmlData))
                return default(T);

            TextReader tr = new StringReader(xmlData);
            // For reference types default(T) is null, so a fresh T is built just to supply the
            // runtime type to the serializer.
            T det = default(T) == null ? new T() : default(T);

            XmlSerializer xmlSerializer = new XmlSerializer(det.GetType());
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // DTDs are refused and no resolver is set, so parsing fetches no external entities.
            xmlReaderSettings.ProhibitDtd = true;
            xmlReaderSettings.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(tr, xmlReaderSettings);
            det = (T)xmlSerializer.Deserialize(xmlReader);
            return det == null ? default(T) : det;
        }

        static public string SeralizeObjectToXML<T>(T xmlObject)
        {
            StringBuilder sb = new StringBuilder();
            // Uses the argument's runtime type; a null argument throws NullReferenceException
            // here.
            XmlSerializer xmlSer = new XmlSerializer(xmlObject.GetType());

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();

            XmlWriter xmlWriter = XmlWriter.Create(sb, xmlWriterSettings);

            xmlSer.Serialize(xmlWriter, xmlObject);
            return sb.ToString();
        }

        public static T Clone<T>(T objClone) where T : new() {
            string xml = SeralizeObjectToXML(objClone);
            return DeserializeXML<T>(xml);
		}
	}
}
