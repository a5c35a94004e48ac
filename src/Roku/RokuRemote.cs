using RokuRemote.Roku.Client;

namespace RokuRemote.Roku {
	/// <summary>
	/// Thin wrapper that sends commands to one device's Endpoint through RokuClient. Each key
	/// method returns the bool from RokuClient.PressKey unchanged.
	/// </summary>
	internal class RokuRemote {

		private readonly RokuDevice _device;
		public RokuActiveApp ActiveApp { get; private set; }
		
		public RokuRemote(RokuDevice device) {
			_device = device;
			// The app list loads in the background and is not awaited, so GetApps returns whatever
			// _device.Apps held before, possibly null, until this finishes.
			System.Threading.Tasks.Task.Run(async () => {
				_device.Apps = await RokuClient.ListDeviceApps(_device.Endpoint);
			});
		}

		/// <summary>
		/// The list is stored on the device as a JSON blob through the SavedApps setter and
		/// replaces any earlier list.
		/// </summary>
		public void AddSavedApps(System.Collections.Generic.List<string> l) {
			_device.SavedApps = l;
		}


		public System.Collections.Generic.List<RokuApp> GetApps() {
			return _device.Apps;
		}


		public RokuDevice GetDevice() {
			return _device;
		}
	
		public IRokuDevice DeviceInfo() {
			return _device;
		}


		/// <summary>
		/// The result is also kept in ActiveApp, so callers can read the last known app without
		/// another request.
		/// </summary>
		public async System.Threading.Tasks.Task<RokuActiveApp> GetActiveApp() {
			var app = await RokuClient.GetCurrentApp(_device.Endpoint);

			return ActiveApp = app;
		}


		public async System.Threading.Tasks.Task<bool> LaunchApp(string appId) {
			var b = await RokuClient.LaunchApp(_device.Endpoint, appId);
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Home() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Home");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Forward() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Fwd");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Reverse() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Rev");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Play() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Play");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Select() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Select");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Left() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Left");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Up() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Up");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Right() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Right");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Down() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Down");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> Back() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Back");
			return b;
		}
		
		public async System.Threading.Tasks.Task<bool> InstantReplay() {
			var b = await RokuClient.PressKey(_device.Endpoint, "InstantReplay");
			return b;
		}
		
		public async System.Threading.Tasks.Task<bool> Info() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Info");
			return b;
		}
		
		public async System.Threading.Tasks.Task<bool> Search() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Search");
			return b;
		}
		
		/// <summary>
		/// This sends a literal character, so key "a" goes out as "Lit_a".
		/// </summary>
		public async System.Threading.Tasks.Task<bool> SendKey(string key) {
			var b = await RokuClient.PressKey(_device.Endpoint, "Lit_" + key);
			return b;
		}

		public async System.Threading.Tasks.Task<bool> SendEnter() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Enter");
			return b;
		}

		public async System.Threading.Tasks.Task<bool> SendBackspace() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Backspace");
			return b;
		}

		public async System.Threading.Tasks.Task<bool> TvPower() {
			var b = await RokuClient.PressKey(_device.Endpoint, "Power");
			return b;
		}


		public async System.Threading.Tasks.Task<bool> TvVolUp() {
			
			var b = await RokuClient.PressKey(_device.Endpoint, "VolumeUp");
			return b;
		}
		
		
		public async System.Threading.Tasks.Task<bool> TvVolDown() {
			
			var b = await RokuClient.PressKey(_device.Endpoint, "VolumeDown");
			return b;
		}

		public async System.Threading.Tasks.Task<bool> TvVolMute() {
			
			var b = await RokuClient.PressKey(_device.Endpoint, "VolumeMute");
			return b;
		}

		public async System.Threading.Tasks.Task<bool> TvChanUp() {
			var b = await RokuClient.PressKey(_device.Endpoint, "ChannelUp");
			return b;
		}
		
		public async System.Threading.Tasks.Task<bool> TvChanDown() {
			var b = await RokuClient.PressKey(_device.Endpoint, "ChannelDown");
			return b;
		}
		
		///// OTHER

		public async System.Threading.Tasks.Task<bool> CheckConnectionStatus() {

			// Online means the device-info read finished without throwing. Any exception, whatever
			// its cause, reports offline.
			try {
				await RokuClient.ReadDevice(_device.Endpoint);
				return true;
				
			} catch {

				return false;
			}
		}

	}
}
