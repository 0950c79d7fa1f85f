// Stand-in for the AMS.Profile library (program settings kept in a file), which no package
// registry serves. It holds only the members that the program calls, written from its callers:
// each value is written to the XML file at once and read back from it, so it survives a restart;
// a missing file or entry gives the caller's default.
using System;
using System.Globalization;
using System.IO;

namespace AMS.Profile
{
	/// <summary>
	/// Settings grouped by section and entry name.
	/// </summary>
	public abstract class Profile
	{
		public abstract void SetValue(string section, string entry, object value);

		/// <summary>
		/// The stored text of the entry, or null when there is none.
		/// </summary>
		public abstract string GetValue(string section, string entry);

		public int GetValue(string section, string entry, int defaultValue)
		{
			int value;
			if (int.TryParse(GetValue(section, entry), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				return value;
			return defaultValue;
		}

		public string GetValue(string section, string entry, string defaultValue)
		{
			string value = GetValue(section, entry);
			return value ?? defaultValue;
		}
	}

	/// <summary>
	/// Settings in an XML file: &lt;profile&gt;&lt;section name=".."&gt;&lt;entry name=".."&gt;value.
	/// </summary>
	public class Xml : Profile
	{
		private string fileName;

		public Xml(string fileName)
		{
			this.fileName = fileName;
		}

		public override void SetValue(string section, string entry, object value)
		{
			System.Xml.XmlDocument doc = Load();
			System.Xml.XmlElement root = doc.DocumentElement;
			if (root == null)
				root = (System.Xml.XmlElement)doc.AppendChild(doc.CreateElement("profile"));
			System.Xml.XmlElement node = Child(root, "section", section);
			node = Child(node, "entry", entry);
			node.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
			doc.Save(fileName);
		}

		public override string GetValue(string section, string entry)
		{
			System.Xml.XmlNode node = Load().SelectSingleNode("/profile/section[@name=" + Quote(section) + "]/entry[@name=" + Quote(entry) + "]");
			return node == null ? null : node.InnerText;
		}

		private System.Xml.XmlDocument Load()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			if (File.Exists(fileName))
				doc.Load(fileName);
			return doc;
		}

		private static System.Xml.XmlElement Child(System.Xml.XmlElement parent, string tag, string name)
		{
			foreach (System.Xml.XmlNode node in parent.ChildNodes)
			{
				System.Xml.XmlElement element = node as System.Xml.XmlElement;
				if (element != null && element.Name == tag && element.GetAttribute("name") == name)
					return element;
			}
			System.Xml.XmlElement child = parent.OwnerDocument.CreateElement(tag);
			child.SetAttribute("name", name);
			parent.AppendChild(child);
			return child;
		}

		private static string Quote(string text)
		{
			return text.IndexOf('\'') < 0 ? "'" + text + "'" : "\"" + text + "\"";
		}
	}
}
