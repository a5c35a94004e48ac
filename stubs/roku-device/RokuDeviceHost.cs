// This program stands in for Roku boxes (Roku's External Control Protocol over HTTP on
// port 8060, and SSDP discovery), so the app can be run here without hardware.
// This file serves the boxes over HTTP on 127.0.0.1 and answers SSDP M-SEARCH on a UDP port.

using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace RokuDeviceStandIn
{
	/// <summary>
	/// Serves boxes from a list of ports, serials and models: each box has its own loopback TCP
	/// listener and answers ECP queries for device info, the apps read from apps.xml, the active
	/// app and icons, plus keypress and launch posts, logging one line per request. An optional UDP
	/// socket answers roku:ecp M-SEARCH with every box's address.
	/// </summary>
	public sealed record InstalledApp(string Id, string Type, string Version, string Name);

	/// <summary>One stand-in box. ActiveAppId is null when the box is at home.</summary>
	public sealed class RokuDevice
	{
		public int Port { get; internal set; }
		public string Serial { get; init; }
		public string Model { get; init; }
		public string ActiveAppId { get; internal set; }
		internal TcpListener Listener;
	}

	public sealed class RokuDeviceHost : IDisposable
	{
		readonly TextWriter _log;
		readonly List<string> _lines = new();
		readonly CancellationTokenSource _stop = new();
		UdpClient _ssdp;

		public IReadOnlyList<RokuDevice> Devices { get; private set; }
		public IReadOnlyList<InstalledApp> Apps { get; private set; }
		/// <summary>The UDP port SSDP is answered on (-1 when SSDP is off).</summary>
		public int SsdpPort { get; private set; } = -1;
		/// <summary>Every line printed so far (startup and one per handled request).</summary>
		public IReadOnlyList<string> Lines { get { lock (_lines) return _lines.ToArray(); } }

		/// <summary>Starts the boxes. ssdpPort &lt; 0 turns SSDP off; port 0 (SSDP or box) picks a free port,
		/// see SsdpPort and Devices[i].Port.</summary>
		public static RokuDeviceHost Start(int ssdpPort, IEnumerable<(int port, string serial, string model)> devices, TextWriter log)
		{
			var host = new RokuDeviceHost(log);
			var apps = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "apps.xml")).Root.Elements("app");
			host.Apps = apps.Select(a => new InstalledApp((string)a.Attribute("id"), (string)a.Attribute("type"),
				(string)a.Attribute("version"), a.Value)).ToList();
			host.Devices = devices.Select(d => new RokuDevice { Port = d.port, Serial = d.serial, Model = d.model }).ToList();
			try
			{
				foreach (var device in host.Devices)
				{
					device.Listener = new TcpListener(IPAddress.Loopback, device.Port);
					device.Listener.Start();
					device.Port = ((IPEndPoint)device.Listener.LocalEndpoint).Port;
					host.Print($"Roku device stand-in: [{device.Model}] serial {device.Serial} at http://127.0.0.1:{device.Port}/");
					_ = host.ServeAsync(device);
				}
				if (ssdpPort >= 0)
				{
					host._ssdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, ssdpPort));
					host.SsdpPort = ((IPEndPoint)host._ssdp.Client.LocalEndPoint).Port;
					host.Print($"SSDP on udp 127.0.0.1:{host.SsdpPort}");
					_ = host.AnswerSsdpAsync();
				}
			}
			catch
			{
				host.Dispose();
				throw;
			}
			return host;
		}

		RokuDeviceHost(TextWriter log) => _log = log;

		void Print(string line)
		{
			lock (_lines)
			{
				_lines.Add(line);
				_log.WriteLine(line);
				_log.Flush();
			}
		}

		async Task ServeAsync(RokuDevice device)
		{
			while (!_stop.IsCancellationRequested)
			{
				TcpClient client;
				try { client = await device.Listener.AcceptTcpClientAsync(_stop.Token); }
				catch { return; } // listener stopped
				_ = Task.Run(() => Serve(device, client));
			}
		}

		// A small HTTP/1.1 server: one request per connection, answered with "Connection: close".
		void Serve(RokuDevice device, TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					var stream = client.GetStream();
					var input = new BufferedStream(stream);
					string[] request = ReadLine(input)?.Split(' ');
					if (request == null || request.Length < 2)
						return;
					int length = 0;
					for (string h = ReadLine(input); !string.IsNullOrEmpty(h); h = ReadLine(input))
						if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
							int.TryParse(h.Substring(15).Trim(), out length);
					for (int i = 0; i < length && input.ReadByte() >= 0; i++) { } // the body is not used

					var (status, type, body) = Handle(device, request[0], request[1]);
					string head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : status == 404 ? "Not Found" : "Error")}\r\n"
						+ (type != null ? $"Content-Type: {type}\r\n" : "")
						+ $"Content-Length: {body?.Length ?? 0}\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					if (body != null)
						stream.Write(body);
				}
				catch (IOException) { }
				catch (SocketException) { }
			}
		}

		static string ReadLine(Stream s)
		{
			var line = new StringBuilder();
			int b;
			while ((b = s.ReadByte()) >= 0 && b != '\n')
				if (b != '\r')
					line.Append((char)b);
			return b < 0 && line.Length == 0 ? null : line.ToString();
		}

		(int status, string type, byte[] body) Handle(RokuDevice device, string method, string rawPath)
		{
			try
			{
				string path = Regex.Replace(rawPath.Split('?')[0], "/{2,}", "/").Trim('/');
				string[] parts = path.Split('/', 2);
				string arg = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : null;
				(int status, string type, byte[] body, string line) = (method, parts[0], arg) switch
				{
					("GET", "query", "device-info") => (200, "text/xml", Xml(DeviceInfo(device)), "query device-info"),
					("GET", "query", "apps") => (200, "text/xml", Xml(AppsXml()), "query apps"),
					("GET", "query", "active-app") => (200, "text/xml", Xml(ActiveApp(device)), "query active-app"),
					("GET", "query", not null) when arg.StartsWith("icon/") => Icon(arg.Substring(5)),
					("POST", "keypress", not null) => KeyPress(device, arg),
					("POST", "launch", not null) => Launch(device, arg),
					_ => (404, null, null, $"404 {method} /{path}"),
				};
				Print($"[{device.Model}] {line}");
				return (status, type, body);
			}
			catch (Exception e)
			{
				Print($"[{device.Model}] error: {e.Message}");
				return (500, null, null);
			}
		}

		(int, string, byte[], string) Icon(string id)
		{
			if (Apps.All(a => a.Id != id))
				return (404, null, null, $"query icon {id} (unknown)");
			// A real box returns the channel's own artwork; here every known id gets a 32 by 32
			// solid square in a colour taken from its id.
			return (200, "image/png", Png.Solid(32, 32, Png.ColourFor(id)), $"query icon {id}");
		}

		(int, string, byte[], string) KeyPress(RokuDevice device, string key)
		{
			// Only Home changes state here; on a real box the other keys act too.
			if (key == "Home")
				device.ActiveAppId = null;
			return (200, null, null, $"keypress {key}");
		}

		(int, string, byte[], string) Launch(RokuDevice device, string id)
		{
			if (Apps.All(a => a.Id != id))
				return (404, null, null, $"launch {id} (unknown)");
			device.ActiveAppId = id;
			return (200, null, null, $"launch {id}");
		}

		static byte[] Xml(string body) => Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" + body + "\n");

		static string E(string s) => SecurityElement.Escape(s);

		static string AppXml(InstalledApp a) => $"<app id=\"{E(a.Id)}\" type=\"{E(a.Type)}\" version=\"{E(a.Version)}\">{E(a.Name)}</app>";

		string AppsXml() => "<apps>\n" + string.Concat(Apps.Select(a => "\t" + AppXml(a) + "\n")) + "</apps>";

		string ActiveApp(RokuDevice device)
		{
			var app = Apps.FirstOrDefault(a => a.Id == device.ActiveAppId);
			return "<active-app>\n\t" + (app == null ? "<app>Roku</app>" : AppXml(app)) + "\n</active-app>";
		}

		static string DeviceInfo(RokuDevice d)
		{
			var udn = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(d.Serial)));
			return "<device-info>\n"
				+ $"\t<udn>{udn}</udn>\n"
				+ $"\t<serial-number>{E(d.Serial)}</serial-number>\n"
				+ $"\t<device-id>{E(d.Serial)}</device-id>\n"
				+ "\t<vendor-name>Roku</vendor-name>\n"
				+ $"\t<model-name>{E(d.Model)}</model-name>\n"
				+ $"\t<friendly-device-name>{E(d.Model)}</friendly-device-name>\n"
				+ "\t<power-mode>PowerOn</power-mode>\n"
				+ "</device-info>";
		}

		async Task AnswerSsdpAsync()
		{
			var searchTarget = new Regex(@"^ST:\s*roku:ecp\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
			while (!_stop.IsCancellationRequested)
			{
				UdpReceiveResult packet;
				try { packet = await _ssdp.ReceiveAsync(_stop.Token); }
				catch (OperationCanceledException) { return; }
				catch (ObjectDisposedException) { return; }
				catch (SocketException) { continue; }
				string text = Encoding.ASCII.GetString(packet.Buffer);
				if (!text.StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase) || !searchTarget.IsMatch(text))
					continue;
				foreach (var d in Devices)
				{
					Print($"[{d.Model}] ssdp M-SEARCH from {packet.RemoteEndPoint}");
					string answer = "HTTP/1.1 200 OK\r\nCache-Control: max-age=3600\r\nST: roku:ecp\r\n"
						+ $"LOCATION: http://127.0.0.1:{d.Port}/\r\nUSN: uuid:roku:ecp:{d.Serial}\r\n\r\n";
					try { await _ssdp.SendAsync(Encoding.ASCII.GetBytes(answer), packet.RemoteEndPoint); }
					catch (SocketException) { }
				}
			}
		}

		public void Dispose()
		{
			_stop.Cancel();
			_ssdp?.Dispose();
			foreach (var d in Devices ?? Array.Empty<RokuDevice>())
			{
				try { d.Listener?.Stop(); } catch { }
			}
		}
	}
}
