/*
 * Reads an apps element's repeated app children into one RokuApp list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RokuRemote.Roku.Client {

	[XmlRoot("apps")]
	public class DeviceAppWrapper {
		
		[XmlElement("app")]
		public List<RokuApp> Apps {get; set;}
	}
}
