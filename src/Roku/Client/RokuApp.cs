/*
 * XML shapes for app data: the active-app element holds an app and a screensaver, and both take
 * type, version and id from attributes and the name from the element text.
 */
using System.Xml.Serialization;

namespace RokuRemote.Roku.Client {
	
	[XmlRoot("active-app")]
	public class RokuActiveApp {
		[XmlElement("app")]
		public RokuApp App {get; set;}
		
		[XmlElement("screensaver")]
		public RokuScreenSaver ScreenSaver {get; set;}
	}
	
	public class RokuApp : RokuAppBase {
		/// <summary>
		/// Built from the id, so Id "12" gives "/query/icon/12".
		/// </summary>
		public string ImgUrl => "/query/icon/" + Id;
		
		public bool IsSaved { get; set; }
		
	}

	public abstract class RokuAppBase {
		public object __dummy;

		[XmlAttribute("type")]
		public string Type { get; set; }
		
		[XmlAttribute("version")]
		public string Version { get; set; }
		
		[XmlText]
		public string Name { get; set; }

		[XmlAttribute("id")]
		public string Id { get; set; }
	}
}
