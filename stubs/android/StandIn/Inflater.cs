// Stand-in for Android's layout inflater: builds views from the app's res/layout XML. An element
// name is a framework view (short name) or a full Java-style class name matched against the
// stand-in's types; <include> inlines another layout and <merge> adds its children to the parent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Views;

namespace StandIn
{
	public static class Inflater
	{
		private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Inflates layout res/layout/NAME.xml of layoutId with the given context.</summary>
		public static View Inflate(Context context, int layoutId, ViewGroup root, bool attachToRoot)
		{
			var doc = AppRes.Xml(layoutId);
			var element = doc.Root;
			if (element.Name.LocalName == "merge")
			{
				if (root == null || !attachToRoot)
				{
					throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				}
				InflateChildren(context, element, root);
				return root;
			}
			var view = InflateElement(context, element);
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		private static View InflateElement(Context context, XElement element)
		{
			var view = Create(context, element);
			foreach (var a in element.Attributes())
			{
				if (a.IsNamespaceDeclaration || a.Name.NamespaceName.EndsWith("/tools")) continue;
				view.ApplyXmlAttribute(a.Name.LocalName, a.Value);
			}
			if (view is ViewGroup group)
			{
				InflateChildren(context, element, group);
			}
			return view;
		}

		private static void InflateChildren(Context context, XElement parent, ViewGroup into)
		{
			foreach (var e in parent.Elements())
			{
				switch (e.Name.LocalName)
				{
					case "include":
						Include(context, e, into);
						break;
					case "requestFocus":
					case "tag":
						break;
					default:
						into.AddView(InflateElement(context, e));
						break;
				}
			}
		}

		/// <summary>Inlines another layout; the include's id, visibility and layout size override its root's.</summary>
		private static void Include(Context context, XElement include, ViewGroup into)
		{
			var layoutId = AppRes.IdOfReference((string)include.Attribute("layout"));
			if (layoutId == 0)
			{
				throw new InflateException("You must specify a valid layout reference in <include>: " + (string)include.Attribute("layout"));
			}
			var root = AppRes.Xml(layoutId).Root;
			if (root.Name.LocalName == "merge")
			{
				InflateChildren(context, root, into);
				return;
			}
			var view = InflateElement(context, root);
			foreach (var a in include.Attributes().Where(a => a.Name.Namespace == AppRes.AndroidNs))
			{
				view.ApplyXmlAttribute(a.Name.LocalName, a.Value);
			}
			into.AddView(view);
		}

		private static View Create(Context context, XElement element)
		{
			var name = element.Name.LocalName;
			if (name == "view")
			{
				name = (string)element.Attribute("class") ?? name;
			}
			var type = TypeOf(name);
			if (type == null || !typeof(View).IsAssignableFrom(type))
			{
				var line = ((IXmlLineInfo)element).HasLineInfo() ? ((IXmlLineInfo)element).LineNumber : 0;
				throw new InflateException("Binary XML file line #" + line + ": Error inflating class " + name);
			}
			var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
			if (ctor == null)
			{
				throw new InflateException("Error inflating class " + name + ": no constructor (Context)");
			}
			try
			{
				return (View)ctor.Invoke(new object[] { context });
			}
			catch (TargetInvocationException e)
			{
				throw new InflateException("Error inflating class " + name, e.InnerException);
			}
		}

		/// <summary>A short name is looked up in Android.Widget, Android.Views and Android.Webkit; a
		/// dotted name is matched case-insensitively against the full names of the stand-in's and
		/// the app's types.</summary>
		private static Type TypeOf(string name)
		{
			lock (Types)
			{
				if (Types.TryGetValue(name, out var known)) return known;
				Type found = null;
				var assemblies = new[] { typeof(View).Assembly, Device.App }.Where(a => a != null).ToArray();
				if (!name.Contains('.'))
				{
					foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
					{
						found = typeof(View).Assembly.GetType(ns + name);
						if (found != null) break;
					}
				}
				else
				{
					found = assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
				}
				Types[name] = found;
				return found;
			}
		}
	}
}
