/*
 * Wraps one RokuDevice and turns remote actions into RokuClient calls against its Endpoint. Most
 * methods send one named key through RokuClient.PressKey and return the bool it reports. Others
 * launch an app, read the active app, or probe the device. The wrapped device object is shared
 * with whoever passed it in, so changes made here, such as the saved app list, show up on the
 * caller's instance.
 */
using RokuRemote.Roku.Client;

namespace RokuRemote.Roku {
	internal class RokuRemote {

		private readonly RokuDevice _device;
		public RokuActiveApp ActiveApp { get; private set; }
		
		public RokuRemote(RokuDevice device) {
			_device = device;
			// The app list is fetched in the background and not awaited, so GetApps can return the
			// device's earlier Apps value, null if none was set, until the fetch completes.
			System.Threading.Tasks.Task.Run(async () => {
				_device.Apps = await RokuClient.ListDeviceApps(_device.Endpoint);
			});
		}

		public void SetSavedApps(System.Collections.Generic.List<string> savedApps) {
			// Serialises into the device's saved-app JSON field only; nothing is written to the
			// database here.
			_device.SavedApps = savedApps;
		}


		public System.Collections.Generic.List<RokuApp> GetApps() {
			return _device.Apps;
		}


		public RokuDevice GetDevice() {
			return _device;
		}
	
		/// <summary>
		/// Returns the same object as GetDevice, typed as the interface.
		/// </summary>
		public IRokuDevice DeviceInfo() {
			return _device;
		}


		public async System.Threading.Tasks.Task<RokuActiveApp> GetActiveApp() {
			// The fetched result is also kept in ActiveApp for later reads without another
			// request.
			return ActiveApp = await RokuClient.GetCurrentApp(_device.Endpoint);
		}


		public async System.Threading.Tasks.Task<bool> LaunchApp(string appId) {
			return await RokuClient.LaunchApp(_device.Endpoint, appId);
		}


		/// <summary>
		/// Each of these key methods differs only in the key name passed to PressKey.
		/// </summary>
		public async System.Threading.Tasks.Task<bool> Home() {
			return await RokuClient.PressKey(_device.Endpoint, "Home");
		}


		public async System.Threading.Tasks.Task<bool> Forward() {
			return await RokuClient.PressKey(_device.Endpoint, "Fwd");
		}


		public async System.Threading.Tasks.Task<bool> Reverse() {
			return await RokuClient.PressKey(_device.Endpoint, "Rev");
		}


		public async System.Threading.Tasks.Task<bool> Play() {
			return await RokuClient.PressKey(_device.Endpoint, "Play");
		}


		public async System.Threading.Tasks.Task<bool> Select() {
			return await RokuClient.PressKey(_device.Endpoint, "Select");
		}


		public async System.Threading.Tasks.Task<bool> Left() {
			return await RokuClient.PressKey(_device.Endpoint, "Left");
		}


		public async System.Threading.Tasks.Task<bool> Up() {
			return await RokuClient.PressKey(_device.Endpoint, "Up");
		}


		public async System.Threading.Tasks.Task<bool> Right() {
			return await RokuClient.PressKey(_device.Endpoint, "Right");
		}


		public async System.Threading.Tasks.Task<bool> Down() {
			return await RokuClient.PressKey(_device.Endpoint, "Down");
		}


		public async System.Threading.Tasks.Task<bool> Back() {
			return await RokuClient.PressKey(_device.Endpoint, "Back");
		}
		
		public async System.Threading.Tasks.Task<bool> InstantReplay() {
			return await RokuClient.PressKey(_device.Endpoint, "InstantReplay");
		}
		
		public async System.Threading.Tasks.Task<bool> Info() {
			return await RokuClient.PressKey(_device.Endpoint, "Info");
		}
		
		public async System.Threading.Tasks.Task<bool> Search() {
			return await RokuClient.PressKey(_device.Endpoint, "Search");
		}
		
		public async System.Threading.Tasks.Task<bool> SendKey(string key) {
			// Literal characters go out as Lit_ keys, so "a" is sent as "Lit_a".
			return await RokuClient.PressKey(_device.Endpoint, "Lit_" + key);
		}

		public async System.Threading.Tasks.Task<bool> SendEnter() {
			return await RokuClient.PressKey(_device.Endpoint, "Enter");
		}

		public async System.Threading.Tasks.Task<bool> SendBackspace() {
			return await RokuClient.PressKey(_device.Endpoint, "Backspace");
		}

		public async System.Threading.Tasks.Task<bool> TvPower() {
			return await RokuClient.PressKey(_device.Endpoint, "Power");
		}


		public async System.Threading.Tasks.Task<bool> TvVolUp() {
			
			return await RokuClient.PressKey(_device.Endpoint, "VolumeUp");
		}
		
		
		public async System.Threading.Tasks.Task<bool> TvVolDown() {
			
			return await RokuClient.PressKey(_device.Endpoint, "VolumeDown");
		}

		public async System.Threading.Tasks.Task<bool> TvVolMute() {
			
			return await RokuClient.PressKey(_device.Endpoint, "VolumeMute");
		}

		public async System.Threading.Tasks.Task<bool> TvChanUp() {
			return await RokuClient.PressKey(_device.Endpoint, "ChannelUp");
		}
		
		public async System.Threading.Tasks.Task<bool> TvChanDown() {
			return await RokuClient.PressKey(_device.Endpoint, "ChannelDown");
		}
		
		///// OTHER

		public async System.Threading.Tasks.Task<bool> CheckConnectionStatus() {

			// Any exception from reading the device counts as offline; what is read is discarded
			// and only success matters.
			try {
				await RokuClient.ReadDevice(_device.Endpoint);
				return true;
				
			} catch {

				return false;
			}
		}

	}
}
