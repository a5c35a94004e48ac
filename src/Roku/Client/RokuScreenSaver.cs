/*
 * Screensaver element mapping; adds nothing to RokuAppBase's attribute and text fields.
 */
using System.Xml.Serialization;

namespace RokuRemote.Roku.Client {
	
	public class RokuScreenSaver : RokuAppBase {
		
	}

}
