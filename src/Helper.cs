/*
 * Extension methods that turn an object into an XML string and back with XmlSerializer. The type
 * argument has to match on both sides.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public static class Helper 
{
	static public string Serialize<T>(this T toSerialize){
		
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();
		
		serializer.Serialize(writer, toSerialize);
		return writer.ToString();
	}
	
	static public T Deserialize<T>(this string toDeserialize){
		
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		StringReader text = new StringReader(toDeserialize);
		XmlReaderSettings settings = new XmlReaderSettings();
		// The reader refuses DTDs and resolves no external resources, so a document that declares
		// a DTD throws an error instead of expanding entities.
		settings.DtdProcessing = DtdProcessing.Prohibit;
		settings.XmlResolver = null;
		
		using (XmlReader reader = XmlReader.Create(text, settings))
		{
			return (T) serializer.Deserialize(reader);
		}
	}
	
}
