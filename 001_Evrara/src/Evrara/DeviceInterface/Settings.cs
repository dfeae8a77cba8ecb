/*
 * Base for settings objects: subclass setters call OnSettingChanged to raise SettingChanged with
 * the property's name, and Serialize and Deserialize convert a settings object to XML text and
 * back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace JalviRel.DeviceInterface
{
	/// <summary>
	/// A device's settings, kept by the host as XML.
	/// </summary>
	public abstract class Settings
	{
		public event PropertyChangedEventHandler SettingChanged;

		protected void OnSettingChanged(string propertyName)
		{
			if (SettingChanged != null)
				SettingChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public static string Serialize(Settings settings)
		{
			StringWriter writer = new StringWriter();
			// The serializer is built for the runtime type, so a subclass's own public properties
			// are written.
			new XmlSerializer(settings.GetType()).Serialize(writer, settings);
			return writer.ToString();
		}

		public static object Deserialize(Type type, string xml)
		{
			return new XmlSerializer(type).Deserialize(new StringReader(xml));
		}
	}
}
