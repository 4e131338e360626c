// Stand-in for Infragistics.WebUI.Util.Serialization (the maker's assembly, not in this repository): reads and writes
// an object's properties as XML in the ASP.NET persistence form, for the grid's posted state and its presets.
// Written from the callers (UltraWebGrid.SavePreset/LoadPreset, LoadPostData, RenderXmlGrid.WriteLayout).
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web.UI;
using System.Xml;

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// What a preset holds.
	/// </summary>
	public enum PresetType
	{
		/// <summary>
		/// Every property that the preset mask lets through.
		/// </summary>
		All
	}

	/// <summary>
	/// Implemented by objects that can be saved to and loaded from presets.
	/// </summary>
	public interface ISupportPresetSerialization
	{
		/// <summary>
		/// The preset mask: for each type named in it (by its name or a base type's name), the properties a preset holds.
		/// Types it does not name keep all their persistable properties; null lets everything through.
		/// </summary>
		XmlDocument FilterDocument { get; }
	}

	/// <summary>
	/// Loads and saves objects as XML. The root element stands for the target; an attribute sets a simple property from
	/// its text (its TypeConverter, invariant culture; <c>Font-Bold</c> sets a sub-property); an element without prefix is
	/// a complex property or a collection; a prefixed element inside a collection is an item of the type its local name
	/// names (the item at the same index when it has that type, else a new one added to the collection).
	/// </summary>
	public static class Serializer
	{
		private const string Prefix = "igtbl:";
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		#region Load

		/// <summary>
		/// Applies XML (whose prefixes need no namespace declaration) to the target; reset resets the target first.
		/// </summary>
		public static void LoadFromXml(ISupportPresetSerialization target, string xml, bool reset)
		{
			Load(target, new XmlTextReader(new StringReader(xml)), null, reset);
		}

		/// <summary>
		/// Loads a preset from a file.
		/// </summary>
		public static void LoadPreset(ISupportPresetSerialization target, string filePath, bool reset)
		{
			using (XmlTextReader reader = new XmlTextReader(filePath))
				Load(target, reader, target.FilterDocument, reset);
		}

		/// <summary>
		/// Loads a preset from a stream.
		/// </summary>
		public static void LoadPreset(ISupportPresetSerialization target, Stream stream, bool reset)
		{
			Load(target, new XmlTextReader(stream), target.FilterDocument, reset);
		}

		/// <summary>
		/// Loads a preset from a text reader.
		/// </summary>
		public static void LoadPreset(ISupportPresetSerialization target, TextReader reader, bool reset)
		{
			Load(target, new XmlTextReader(reader), target.FilterDocument, reset);
		}

		private static void Load(object target, XmlTextReader reader, XmlDocument mask, bool reset)
		{
			reader.Namespaces = false;
			XmlDocument doc = new XmlDocument();
			doc.Load(reader);
			if (reset)
				Reset(target, mask);
			Apply(target, doc.DocumentElement, mask, target.GetType(), reset);
		}

		private static void Apply(object target, XmlElement element, XmlDocument mask, Type root, bool reset)
		{
			foreach (XmlAttribute attribute in element.Attributes)
			{
				if (attribute.Name.IndexOf(':') >= 0 || attribute.Name == "xmlns")
					continue;
				string[] path = attribute.Name.Split('-');
				if (!Allowed(mask, target.GetType(), path[0]))
					continue;
				object owner = target;
				for (int i = 0; i < path.Length - 1 && owner != null; i++)
				{
					PropertyDescriptor step = Find(owner, path[i]);
					owner = step == null ? null : step.GetValue(owner);
				}
				PropertyDescriptor property = owner == null ? null : Find(owner, path[path.Length - 1]);
				if (property != null && Setter(property) != null)
					Setter(property).SetValue(owner, property.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, attribute.Value), null);
			}
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				PropertyDescriptor property = child == null || child.Name.IndexOf(':') >= 0 || !Allowed(mask, target.GetType(), child.Name) ? null : Find(target, child.Name);
				if (property == null)
					continue;
				object value = property.GetValue(target);
				if (value is IList && !(value is Array))
					ApplyItems((IList)value, child, mask, root, reset);
				else
				{
					if (value == null && !property.IsReadOnly)
					{
						value = Activator.CreateInstance(property.PropertyType);
						property.SetValue(target, value);
					}
					if (value != null)
						Apply(value, child, mask, root, reset);
				}
			}
		}

		private static void ApplyItems(IList list, XmlElement element, XmlDocument mask, Type root, bool reset)
		{
			int index = 0;
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				if (child == null)
					continue;
				Type type = FindType(child.Name.Substring(child.Name.IndexOf(':') + 1), root, list);
				if (index < list.Count && list[index] != null && list[index].GetType() == type)
					Apply(list[index], child, mask, root, reset);
				else
				{
					object item = Activator.CreateInstance(type);
					Apply(item, child, mask, root, reset);
					Call(list, "Add", item);
				}
				index++;
			}
			while (reset && list.Count > index)
				Call(list, "Remove", list[list.Count - 1]);
		}

		// The type of a collection item: in the root type's namespace, elsewhere in its assembly, or the collection's item type.
		private static Type FindType(string name, Type root, IList list)
		{
			Type type = root.Assembly.GetType(root.Namespace + "." + name);
			if (type != null)
				return type;
			foreach (Type candidate in root.Assembly.GetTypes())
				if (candidate.Name == name)
					return candidate;
			PropertyInfo indexer = list.GetType().GetProperty("Item", new Type[] { typeof(int) });
			if (indexer != null && indexer.PropertyType.Name == name)
				return indexer.PropertyType;
			throw new XmlException("Unknown item type '" + name + "' in a collection of " + list.GetType().Name + ".");
		}

		// The collection's own typed Add/Remove when it has one (it keeps the item's owner), else the IList one.
		private static void Call(IList list, string name, object item)
		{
			MethodInfo method = list.GetType().GetMethod(name, new Type[] { item.GetType() });
			if (method != null)
				method.Invoke(list, new object[] { item });
			else if (name == "Add")
				list.Add(item);
			else
				list.Remove(item);
		}

		private static PropertyDescriptor Find(object owner, string name)
		{
			return TypeDescriptor.GetProperties(owner).Find(name, true);
		}

		// Resets the object through its own Reset(), else property by property.
		private static void Reset(object target, XmlDocument mask)
		{
			MethodInfo reset = target.GetType().GetMethod("Reset", Type.EmptyTypes);
			if (reset != null)
			{
				reset.Invoke(target, null);
				return;
			}
			foreach (PropertyDescriptor property in Persistable(target, mask))
			{
				if (Kind(property) == PropertyKind.Simple)
				{
					if (property.CanResetValue(target))
						property.ResetValue(target);
				}
				else if (Present(target, property, false))
				{
					object value = property.GetValue(target);
					if (value is IList)
					{
						foreach (object item in (IList)value)
							Reset(item, mask);
					}
					else if (value != null)
						Reset(value, mask);
				}
			}
		}

		#endregion Load

		#region Save

		/// <summary>
		/// Saves the target's persistable properties that the preset mask lets through to a file.
		/// </summary>
		public static void SavePreset(ISupportPresetSerialization target, string filePath, string name, string desc, PresetType type)
		{
			using (XmlTextWriter writer = new XmlTextWriter(filePath, Encoding.UTF8))
				Save(target, writer, name, desc, type);
		}

		/// <summary>
		/// Saves a preset to a stream.
		/// </summary>
		public static void SavePreset(ISupportPresetSerialization target, Stream stream, string name, string desc, PresetType type)
		{
			Save(target, new XmlTextWriter(stream, Encoding.UTF8), name, desc, type);
		}

		/// <summary>
		/// Saves a preset to a text writer.
		/// </summary>
		public static void SavePreset(ISupportPresetSerialization target, TextWriter writer, string name, string desc, PresetType type)
		{
			Save(target, new XmlTextWriter(writer), name, desc, type);
		}

		// The preset: its name, description and type in a processing instruction, then the target as the root element.
		private static void Save(ISupportPresetSerialization target, XmlTextWriter writer, string name, string desc, PresetType type)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(Prefix + target.GetType().Name);
			Build(target, root, "", target.FilterDocument);
			writer.Namespaces = false;
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteProcessingInstruction("preset", "Name=\"" + Escape(name) + "\" Description=\"" + Escape(desc) + "\" Type=\"" + type + "\"");
			Write(writer, root, true);
			writer.WriteEndDocument();
			writer.Flush();
		}

		private static string Escape(string text)
		{
			return text == null ? "" : System.Security.SecurityElement.Escape(text);
		}

		// The root always gets an end tag (RenderXmlGrid.WriteLayout cuts the preset at it).
		private static void Write(XmlTextWriter writer, XmlElement element, bool root)
		{
			writer.WriteStartElement(element.Name);
			foreach (XmlAttribute attribute in element.Attributes)
				writer.WriteAttributeString(attribute.Name, attribute.Value);
			foreach (XmlElement child in element.ChildNodes)
				Write(writer, child, false);
			if (root)
				writer.WriteFullEndElement();
			else
				writer.WriteEndElement();
		}

		// Writes the object's properties into the element: simple ones that differ from their defaults as attributes
		// (prefixed with the owner path for sub-properties), inner properties and collections as child elements.
		private static void Build(object target, XmlElement element, string path, XmlDocument mask)
		{
			foreach (PropertyDescriptor property in Persistable(target, mask))
			{
				PropertyKind kind = Kind(property);
				if (kind == PropertyKind.Simple)
				{
					object value = property.GetValue(target);
					if (value != null && Differs(target, property, value))
						element.SetAttribute(path + property.Name, property.Converter.ConvertToString(null, CultureInfo.InvariantCulture, value));
					continue;
				}
				if (!Present(target, property, kind == PropertyKind.Collection))
					continue;
				object complex = property.GetValue(target);
				if (complex == null)
					continue;
				if (kind == PropertyKind.Attributes)
				{
					Build(complex, element, path + property.Name + "-", mask);
					continue;
				}
				XmlElement child = element.OwnerDocument.CreateElement(property.Name);
				if (kind == PropertyKind.Collection)
				{
					foreach (object item in (IList)complex)
					{
						XmlElement itemElement = element.OwnerDocument.CreateElement(Prefix + item.GetType().Name);
						Build(item, itemElement, "", mask);
						child.AppendChild(itemElement);
					}
				}
				else
					Build(complex, child, "", mask);
				if (child.HasAttributes || child.HasChildNodes)
					element.AppendChild(child);
			}
		}

		// A simple property is written when its ShouldSerializeX() says so, else when it differs from its DefaultValue.
		private static bool Differs(object target, PropertyDescriptor property, object value)
		{
			MethodInfo shouldSerialize = target.GetType().GetMethod("ShouldSerialize" + property.Name, Members, null, Type.EmptyTypes, null);
			if (shouldSerialize != null)
				return (bool)shouldSerialize.Invoke(target, null);
			DefaultValueAttribute defaultValue = (DefaultValueAttribute)property.Attributes[typeof(DefaultValueAttribute)];
			return defaultValue == null || !object.Equals(defaultValue.Value, value);
		}

		// Whether a complex property holds anything, asked without creating it: its HasX property, else (not for
		// collections, which are written when they have items) its ShouldSerializeX().
		private static bool Present(object target, PropertyDescriptor property, bool collection)
		{
			PropertyInfo has = target.GetType().GetProperty("Has" + property.Name, Members, null, typeof(bool), Type.EmptyTypes, null);
			if (has != null)
				return (bool)has.GetValue(target, null);
			MethodInfo shouldSerialize = collection ? null : target.GetType().GetMethod("ShouldSerialize" + property.Name, Members, null, Type.EmptyTypes, null);
			return shouldSerialize == null || (bool)shouldSerialize.Invoke(target, null);
		}

		#endregion Save

		#region Properties

		private enum PropertyKind { None, Simple, Attributes, Element, Collection }

		private static PropertyKind Kind(PropertyDescriptor property)
		{
			if (typeof(IList).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsArray)
				return PropertyKind.Collection;
			PersistenceModeAttribute mode = (PersistenceModeAttribute)property.Attributes[typeof(PersistenceModeAttribute)];
			bool inner = mode != null && mode.Mode != PersistenceMode.Attribute;
			if (inner || property.SerializationVisibility == DesignerSerializationVisibility.Content || property.Converter is ExpandableObjectConverter)
				return inner ? PropertyKind.Element : PropertyKind.Attributes;
			if (Setter(property) != null && property.Converter.CanConvertFrom(typeof(string)))
				return PropertyKind.Simple;
			return PropertyKind.None;
		}

		// The public setter: [ReadOnly(true)] only keeps the designer from editing a property (a band's BaseTableName, which
		// data binding compares with its table), it is persisted all the same.
		private static PropertyInfo Setter(PropertyDescriptor property)
		{
			for (Type type = property.ComponentType; type != null; type = type.BaseType)
			{
				PropertyInfo info = type.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (info != null)
					return info.GetSetMethod() != null ? info : null;
			}
			return null;
		}

		// The properties that are persisted (not hidden from serialization) and that the mask lets through.
		private static ArrayList Persistable(object target, XmlDocument mask)
		{
			ArrayList list = new ArrayList();
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(target))
				if (property.SerializationVisibility != DesignerSerializationVisibility.Hidden && Kind(property) != PropertyKind.None && Allowed(mask, target.GetType(), property.Name))
					list.Add(property);
			return list;
		}

		// The mask names types by their element name (a type or one of its base types) and lists their properties.
		private static bool Allowed(XmlDocument mask, Type type, string name)
		{
			if (mask == null || mask.DocumentElement == null)
				return true;
			for (; type != null; type = type.BaseType)
			{
				XmlElement entry = mask.DocumentElement[type.Name];
				if (entry != null)
					return Array.IndexOf(entry.InnerText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries), name) >= 0;
			}
			return true;
		}

		#endregion Properties
	}
}
