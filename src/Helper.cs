using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public static class Helper 
{
	/// <summary>
	/// XmlSerializer writes T's public fields and properties; T needs a public parameterless
	/// constructor.
	/// </summary>
	static public string Serialize<T>(this T toSerialize){
		
		XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
		StringWriter sww = new StringWriter();
		
		xsSubmit.Serialize(sww, toSerialize);
		return sww.ToString();
	}
	
	static public T Deserialize<T>(this string toDeserialize){
		
		XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
		StringReader sww = new StringReader(toDeserialize);
		XmlReaderSettings settings = new XmlReaderSettings();
		// A document containing a DTD is rejected, and no external resources are fetched.
		settings.DtdProcessing = DtdProcessing.Prohibit;
		settings.XmlResolver = null;
		
		using (XmlReader reader = XmlReader.Create(sww, settings))
		{
			return (T) xsSubmit.Deserialize(reader);
		}
	}
	
}
