// Stand-in for Android.Support.V4.Media's MediaMetadataCompat, Android.Support.V4.Media.Session's
// MediaSessionCompat and Android.Support.V4.Media.App.NotificationCompat.MediaStyle of the
// Android support library: they only hold what the app gives them.
using System.Collections.Generic;
using Android.Content;

namespace Android.Support.V4.Media
{
	public class MediaMetadataCompat : Java.Lang.Object
	{
		public const string MetadataKeyTitle = "android.media.metadata.TITLE";
		public const string MetadataKeyArtist = "android.media.metadata.ARTIST";

		private readonly Dictionary<string, string> _strings;

		private MediaMetadataCompat(Dictionary<string, string> strings) { _strings = strings; }

		public class Builder : Java.Lang.Object
		{
			private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

			public Builder PutString(string key, string value)
			{
				_strings[key] = value;
				return this;
			}

			public MediaMetadataCompat Build() => new MediaMetadataCompat(new Dictionary<string, string>(_strings));
		}
	}
}

namespace Android.Support.V4.Media.Session
{
	public class MediaSessionCompat : Java.Lang.Object
	{
		public MediaSessionCompat(Context context, string tag)
		{
			Tag = tag;
			SessionToken = new Token(this);
		}

		internal string Tag { get; }
		public Token SessionToken { get; }
		internal MediaMetadataCompat Metadata { get; private set; }

		/// <summary>
		/// Only stores the metadata here; Android's session also passes it on to its media
		/// controllers.
		/// </summary>
		public void SetMetadata(MediaMetadataCompat metadata) => Metadata = metadata;

		public sealed class Token : Java.Lang.Object
		{
			internal Token(MediaSessionCompat session) { Session = session; }
			internal MediaSessionCompat Session { get; }
		}
	}
}

namespace Android.Support.V4.Media.App
{
	using Android.Support.V4.Media.Session;

	public class NotificationCompat : Java.Lang.Object
	{
		public class MediaStyle : Android.Support.V4.App.NotificationCompat.Style
		{
			internal int[] CompactActions { get; private set; } = new int[0];
			internal MediaSessionCompat.Token Session { get; private set; }

			public MediaStyle SetShowActionsInCompactView(params int[] actions)
			{
				CompactActions = actions;
				return this;
			}

			public MediaStyle SetMediaSession(MediaSessionCompat.Token token)
			{
				Session = token;
				return this;
			}
		}
	}
}
