// Stand-in for Android's resource tables: maps the app's Resource ids to names by reflection
// (through the ResourceDesigner attribute) and reads the app's src/Resources XML files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn
{
	public static class AppRes
	{
		public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		private static readonly Dictionary<int, (string kind, string name)> ById = new Dictionary<int, (string, string)>();
		private static readonly Dictionary<(string kind, string name), int> ByName = new Dictionary<(string, string), int>();
		private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
		private static readonly Dictionary<string, List<string>> Arrays = new Dictionary<string, List<string>>();
		private static readonly Dictionary<string, (string parent, Dictionary<string, string> items)> Styles = new Dictionary<string, (string, Dictionary<string, string>)>();

		/// <summary>The folder that holds layout/, xml/, values/... of the app.</summary>
		public static string Dir { get; private set; }

		public static void Load(Assembly app, string resourceDir)
		{
			ById.Clear(); ByName.Clear(); Values.Clear(); Arrays.Clear(); Styles.Clear();
			Dir = resourceDir;
			AddClass(typeof(Android.Resource));
			var designer = app.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
			var resourceType = designer == null ? null : app.GetType(designer.FullName);
			if (resourceType != null)
			{
				AddClass(resourceType);
			}
			var values = Path.Combine(Dir, "values");
			if (!Directory.Exists(values))
			{
				return;
			}
			foreach (var file in Directory.GetFiles(values, "*.xml"))
			{
				foreach (var e in XDocument.Load(file).Root.Elements())
				{
					var name = (string)e.Attribute("name");
					switch (e.Name.LocalName)
					{
						case "string":
						case "color":
						case "dimen":
						case "integer":
						case "bool":
							Values[e.Name.LocalName + "/" + name] = e.Value;
							break;
						case "array":
						case "string-array":
						case "integer-array":
							Arrays[name] = e.Elements("item").Select(i => Resolve(i.Value)).ToList();
							break;
						case "style":
							var parent = (string)e.Attribute("parent");
							if (parent == null && name.Contains('.'))
							{
								parent = name.Substring(0, name.LastIndexOf('.'));
							}
							Styles[name] = (parent?.Replace("@style/", ""), e.Elements("item").ToDictionary(i => ((string)i.Attribute("name")).Replace("android:", ""), i => i.Value));
							break;
					}
				}
			}
		}

		private static void AddClass(Type resource)
		{
			foreach (var kind in resource.GetNestedTypes())
			{
				foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
				{
					var id = (int)f.GetValue(null);
					var key = (kind.Name.ToLowerInvariant(), f.Name);
					ByName[key] = id;
					if (!ById.ContainsKey(id))
					{
						ById[id] = key;
					}
				}
			}
		}

		public static string Name(int id) => ById.TryGetValue(id, out var n) ? n.name : null;
		public static string Kind(int id) => ById.TryGetValue(id, out var n) ? n.kind : null;

		/// <summary>The id of a resource, e.g. ("layout", "item_device"); 0 when there is none.</summary>
		public static int Id(string kind, string name)
		{
			var k = kind.ToLowerInvariant();
			if (k == "attr")
			{
				k = "attribute";
			}
			return ByName.TryGetValue((k, name.Replace('.', '_')), out var id) ? id : 0;
		}

		/// <summary>The id named by a reference such as "@+id/x" or "@drawable/y".</summary>
		public static int IdOfReference(string reference)
		{
			if (reference == null || !reference.StartsWith("@"))
			{
				return 0;
			}
			var parts = reference.TrimStart('@', '+').Replace("android:", "").Split('/');
			return parts.Length == 2 ? Id(parts[0], parts[1]) : 0;
		}

		/// <summary>A value with @string/@color/... references replaced by their text.</summary>
		public static string Resolve(string value)
		{
			for (var depth = 0; value != null && value.StartsWith("@") && depth < 5; depth++)
			{
				var key = value.TrimStart('@').Replace("android:", "");
				if (!Values.TryGetValue(key, out var resolved))
				{
					break;
				}
				value = resolved;
			}
			return value?.Replace("\\n", "\n").Replace("\\'", "'");
		}

		public static List<string> Array(string reference)
		{
			var name = reference?.Replace("@array/", "");
			// An unknown or null array name gives an empty list here, where Android's
			// getStringArray throws Resources.NotFoundException.
			return name != null && Arrays.TryGetValue(name, out var list) ? list : new List<string>();
		}

		/// <summary>A theme attribute, e.g. "windowBackground", looked up through the style's parents.</summary>
		public static string StyleItem(string style, string attribute)
		{
			for (var depth = 0; style != null && depth < 10; depth++)
			{
				if (!Styles.TryGetValue(style, out var s))
				{
					return null;
				}
				if (s.items.TryGetValue(attribute, out var v))
				{
					return Resolve(v);
				}
				style = s.parent;
			}
			return null;
		}

		/// <summary>Loads res/KIND/NAME.xml for a layout, xml or menu id.</summary>
		public static XDocument Xml(int id)
		{
			var path = Path.Combine(Dir, Kind(id) ?? "", (Name(id) ?? "") + ".xml");
			if (!File.Exists(path))
			{
				// A missing file throws FileNotFoundException here; Android's Resources.getXml
				// throws Resources.NotFoundException for an id it does not know.
				throw new FileNotFoundException("No resource file for id " + id + " (" + Kind(id) + "/" + Name(id) + ")", path);
			}
			return XDocument.Load(path);
		}

		/// <summary>The file of a drawable or mipmap id, any extension; null when none.</summary>
		public static string FileOf(int id)
		{
			var folder = Path.Combine(Dir, Kind(id) ?? "");
			return Directory.Exists(folder) ? Directory.GetFiles(folder, Name(id) + ".*").FirstOrDefault() : null;
		}

		/// <summary>Parses a size such as "48dp", "12px" or "10sp" into pixels.</summary>
		public static int Pixels(string size)
		{
			if (size == null) return 0;
			size = Resolve(size);
			float density = Android.Util.DisplayMetrics.DeviceDensity;
			// Both dp and sp are multiplied by the screen density alone and rounded; Android
			// scales sp by the scaled density, which also takes in the user's font size setting,
			// so sp sizes here ignore that setting.
			if (size.EndsWith("dp") || size.EndsWith("sp")) return (int)(float.Parse(size.Substring(0, size.Length - 2), System.Globalization.CultureInfo.InvariantCulture) * density + 0.5f);
			if (size.EndsWith("dip")) return (int)(float.Parse(size.Substring(0, size.Length - 3), System.Globalization.CultureInfo.InvariantCulture) * density + 0.5f);
			if (size.EndsWith("px")) size = size.Substring(0, size.Length - 2);
			return float.TryParse(size, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? (int)v : 0;
		}
	}
}
