// Stand-in for Java.Lang, Java.Net and Android.Runtime of Xamarin's Mono.Android: plain .NET types
// with the members the app calls, so its code runs here without Android.
using System;
using System.Net.Http;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		/// <summary>
		/// Dispose does nothing here, while Xamarin's Java.Lang.Object releases its Java peer.
		/// </summary>
		public void Dispose() { }
	}

	public interface IRunnable
	{
		void Run();
	}

	public class Runnable : Object, IRunnable
	{
		private readonly Action _action;
		public Runnable(Action action) { _action = action; }
		public void Run() => _action();
	}

	public static class Thread
	{
		public static void Sleep(long ms) => System.Threading.Thread.Sleep((int)ms);
	}

	public static class Math
	{
		/// <summary>
		/// For int.MinValue, System.Math.Abs throws OverflowException, while Java's Math.abs
		/// returns int.MinValue.
		/// </summary>
		public static int Abs(int v) => System.Math.Abs(v);
		public static double Ceil(double v) => System.Math.Ceiling(v);
	}

	public interface ICharSequence
	{
		int Length();
		ICharSequence SubSequence(int start, int end);
		string ToString();
	}

	public sealed class String : Object, ICharSequence
	{
		private readonly string _value;
		public String(string value) { _value = value ?? ""; }
		public int Length() => _value.Length;
		public ICharSequence SubSequence(int start, int end) => new String(_value.Substring(start, end - start));
		public override string ToString() => _value;
	}
}

namespace Java.Net
{
	/// <summary>A real HTTP GET through HttpClient.</summary>
	public class URL : Java.Lang.Object
	{
		private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly string _url;
		public URL(string url) { _url = url; }
		public URLConnection OpenConnection() => new URLConnection(_url);

		public class URLConnection : Java.Lang.Object
		{
			private readonly string _url;
			internal URLConnection(string url) { _url = url; }
			public System.IO.Stream InputStream
			{
				get
				{
					// Each read of InputStream sends a new GET and buffers the whole body in
					// memory, and a failing status throws HttpRequestException.
					var response = Client.GetAsync(_url).GetAwaiter().GetResult();
					response.EnsureSuccessStatusCode();
					var ms = new System.IO.MemoryStream(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
					return ms;
				}
			}
		}
	}
}

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
		public string FullName { get; }
		public bool IsApplication { get; set; }
	}

	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}

	public static class Extensions
	{
		public static T JavaCast<T>(this object instance) where T : class => (T)instance;
	}
}
