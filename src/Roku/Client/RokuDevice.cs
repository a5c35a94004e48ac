/*
 * Device record read from device-info XML for its model name and serial number, and also stored as
 * a SQLite row keyed by serial number; properties marked Ignore live only in memory.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RokuRemote.Sql;
using RokuRemote.Utilities;
using SQLite;

namespace RokuRemote.Roku.Client {
	[XmlRoot("device-info")]
	public class RokuDevice : IRokuDevice{
		
		[XmlElement("model-name")]
		public string ModelName { get; set; }

		private string _nickName;
		public string NickName {
			get {
				// Only an empty nickname falls back to the model name; a null one is returned as
				// null.
				if(_nickName != "") return _nickName;
				return ModelName;
			}
			set {
				_nickName = value;
			}
		}
		
		
		[PrimaryKey]
		[XmlElement("serial-number")]
		public string SerialNumber { get; set; }
		public string Endpoint { get; set; }

		[Ignore]
		public List<RokuApp> Apps { get; set; }

		[Ignore]
		public List<string> SavedApps {
			get {
				// Each read deserialises a new list from the JSON blob, so changes to the returned
				// list are kept only if the list is assigned back.
				return JsonConvert.DeserializeObject<List<string>>(__savedAppsBlob ?? "") ?? new List<string>();
			}
			set {
				__savedAppsBlob = JsonConvert.SerializeObject(value) ?? "";
			}
		}
		public string __savedAppsBlob { get; set; }
		
			
		
		[Ignore]
		public bool IsOnline { get; set; } = true;
		

		[Obsolete("Useless bool")]
		public bool IsMain { get; set; }

		public RemoteButton Action1 { get; set; }

		public RemoteButton Action2 { get; set; }

		public RemoteButton Action3 { get; set; }

		public RemoteButton Action4 { get; set; }
		
		public RemoteButton Action5 { get; set; }
	}
}
