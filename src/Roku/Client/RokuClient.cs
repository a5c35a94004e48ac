using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using RokuRemote.Sql;

namespace RokuRemote.Roku.Client {

	/// <summary>
	/// Talks to devices over ECP, HTTP on each device's endpoint such as "http://192.168.1.5:8060/",
	/// and finds them with SSDP. Commands return false and queries null when a device does not
	/// answer; ReadDevice throws instead.
	/// </summary>
	public static class RokuClient {

		/// <summary>
		/// When set (host:port), discovery is sent there instead of to the address its caller names.
		/// </summary>
		private const string DiscoveryAddressVariable = "ROKU_DISCOVERY_ADDRESS";

		private static readonly TimeSpan ConnectionCheckTimeout = TimeSpan.FromSeconds(3);

		private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		/// <summary>
		/// The saved devices that answered the last CheckAllConnectedDevices; null until one
		/// finished.
		/// </summary>
		public static List<RokuDevice> CurrentlyConnectedDevices { get; private set; }

		public static Task<bool> PressKey(string endpoint, string key) {
			// '+' stays as it is: the floating keyboard sends it for a space.
			return Post(endpoint, "keypress/" + Uri.EscapeDataString(key ?? "").Replace("%2B", "+"));
		}

		public static Task<bool> LaunchApp(string endpoint, string id) {
			return Post(endpoint, "launch/" + Uri.EscapeDataString(id ?? ""));
		}

		/// <summary>
		/// The installed channels, or null when the device cannot be read.
		/// </summary>
		public static async Task<List<RokuApp>> ListDeviceApps(string endpoint) {
			try {
				var wrapper = await Get<DeviceAppWrapper>(endpoint, "query/apps", CancellationToken.None);
				return wrapper?.Apps ?? new List<RokuApp>();
			} catch(Exception) {
				return null;
			}
		}

		/// <summary>
		/// The running channel (its App has no Id on the home screen), or null when the device
		/// cannot be read.
		/// </summary>
		public static async Task<RokuActiveApp> GetCurrentApp(string endpoint) {
			try {
				return await Get<RokuActiveApp>(endpoint, "query/active-app", CancellationToken.None);
			} catch(Exception) {
				return null;
			}
		}

		/// <summary>
		/// Reads device-info and sets Endpoint to the one given. Throws when the device does not
		/// answer.
		/// </summary>
		public static Task<RokuDevice> ReadDevice(string endpoint) {
			return ReadDevice(endpoint, CancellationToken.None);
		}

		private static async Task<RokuDevice> ReadDevice(string endpoint, CancellationToken token) {
			var device = await Get<RokuDevice>(endpoint, "query/device-info", token);
			device.Endpoint = endpoint;
			return device;
		}

		/// <summary>
		/// Sends one SSDP M-SEARCH for "roku:ecp" from localAddress (null for any) to address:port
		/// and reads each device that answers within timeoutSeconds. The callback gets a copy of
		/// the list each time a device is added; the whole list is returned at the end.
		/// </summary>
		public static async Task<List<RokuDevice>> DiscoverAsync(Action<List<RokuDevice>> callback, string localAddress, string address, int port, int timeoutSeconds) {
			var found = new List<RokuDevice>();
			var target = DiscoveryTarget(address, port);
			var local = new IPEndPoint(localAddress == null ? IPAddress.Any : IPAddress.Parse(localAddress), 0);

			using(var udp = new UdpClient(local))
			using(var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds))) {
				var request = Encoding.ASCII.GetBytes(
					"M-SEARCH * HTTP/1.1\r\n" +
					$"HOST: {target.Address}:{target.Port}\r\n" +
					"MAN: \"ssdp:discover\"\r\n" +
					"ST: roku:ecp\r\n" +
					"MX: 3\r\n" +
					"\r\n");
				try {
					await udp.SendAsync(request, request.Length, target);
				} catch(SocketException) {
					// No route to the address: nothing can answer.
					return found;
				}

				var locations = new HashSet<string>();
				while(!timeout.IsCancellationRequested) {
					UdpReceiveResult answer;
					try {
						answer = await udp.ReceiveAsync(timeout.Token);
					} catch(OperationCanceledException) {
						break;
					} catch(SocketException) {
						continue;
					}

					var location = ReadHeader(Encoding.ASCII.GetString(answer.Buffer), "LOCATION");
					if(string.IsNullOrEmpty(location) || !locations.Add(location))
						continue;

					try {
						var device = await ReadDevice(location, timeout.Token);
						if(found.Any(d => d.SerialNumber == device.SerialNumber))
							continue;
						found.Add(device);
						callback?.Invoke(new List<RokuDevice>(found));
					} catch(Exception) {
						// A device that answers SSDP but not device-info is left out.
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Reads every saved device in the background with a short timeout, puts those that
		/// answered into CurrentlyConnectedDevices and then calls back, on that background
		/// thread.
		/// </summary>
		public static void CheckAllConnectedDevices(Action callback) {
			Task.Run(async () => {
				var connected = new List<RokuDevice>();
				try {
					var saved = SqlManager.Instance.Connection().Table<RokuDevice>().ToList();
					var checks = saved.Select(async device => {
						try {
							using(var timeout = new CancellationTokenSource(ConnectionCheckTimeout)) {
								await ReadDevice(device.Endpoint, timeout.Token);
							}
							return device;
						} catch(Exception) {
							return null;
						}
					});
					connected.AddRange((await Task.WhenAll(checks)).Where(d => d != null));
				} catch(Exception) {
					// An unreadable database counts as no device reachable.
				}
				CurrentlyConnectedDevices = connected;
				callback?.Invoke();
			});
		}

		private static async Task<bool> Post(string endpoint, string path) {
			try {
				using(var content = new StringContent(""))
				using(var response = await _http.PostAsync(BuildUrl(endpoint, path), content)) {
					return response.IsSuccessStatusCode;
				}
			} catch(Exception) {
				return false;
			}
		}

		private static async Task<T> Get<T>(string endpoint, string path, CancellationToken token) where T : class {
			using(var response = await _http.GetAsync(BuildUrl(endpoint, path), token)) {
				response.EnsureSuccessStatusCode();
				var body = await response.Content.ReadAsByteArrayAsync();
				using(var stream = new MemoryStream(body)) {
					return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
				}
			}
		}

		/// <summary>
		/// Joins with exactly one slash, so an endpoint with or without its trailing slash works.
		/// </summary>
		private static string BuildUrl(string endpoint, string path) {
			if(string.IsNullOrEmpty(endpoint))
				throw new ArgumentException("The device has no endpoint.", nameof(endpoint));
			return endpoint.TrimEnd('/') + "/" + path.TrimStart('/');
		}

		private static IPEndPoint DiscoveryTarget(string address, int port) {
			var overrideAddress = Environment.GetEnvironmentVariable(DiscoveryAddressVariable);
			if(!string.IsNullOrWhiteSpace(overrideAddress)) {
				var split = overrideAddress.Trim().LastIndexOf(':');
				if(split > 0 && int.TryParse(overrideAddress.Trim().Substring(split + 1), out var overridePort)) {
					address = overrideAddress.Trim().Substring(0, split);
					port = overridePort;
				}
			}
			return new IPEndPoint(ResolveIPv4(address), port);
		}

		private static IPAddress ResolveIPv4(string host) {
			if(IPAddress.TryParse(host, out var ip))
				return ip;
			return Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
		}

		/// <summary>
		/// The value of one header of an SSDP answer, or null.
		/// </summary>
		private static string ReadHeader(string message, string name) {
			foreach(var line in message.Split('\n')) {
				var colon = line.IndexOf(':');
				if(colon > 0 && line.Substring(0, colon).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
					return line.Substring(colon + 1).Trim();
			}
			return null;
		}
	}
}
