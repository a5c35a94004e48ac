// Stand-in for the FFImageLoading library (FFImageLoading, FFImageLoading.Work, FFImageLoading.Views):
// LoadUrl(url).Into(view) downloads the image on a background task, decodes it with BitmapFactory
// and sets the bitmap on the main looper; failures are ignored.
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using FFImageLoading.Work;
using StandIn;

namespace FFImageLoading
{
	public class ImageService
	{
		public static ImageService Instance { get; } = new ImageService();

		public TaskParameter LoadUrl(string url) => new TaskParameter(url);
	}
}

namespace FFImageLoading.Work
{
	public class TaskParameter
	{
		private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		/// <summary>The load each view waits for; a newer load into the same view replaces it.</summary>
		private static readonly ConditionalWeakTable<ImageView, TaskParameter> Pending = new ConditionalWeakTable<ImageView, TaskParameter>();

		internal TaskParameter(string url) { Path = url; }

		public string Path { get; }

		public void Into(ImageView imageView)
		{
			if (imageView == null) return;
			lock (Pending)
			{
				Pending.AddOrUpdate(imageView, this);
			}
			Task.Run(async () =>
			{
				try
				{
					var bytes = await Client.GetByteArrayAsync(Path);
					var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
					if (bitmap == null) return;
					MainLoop.Post(() =>
					{
						lock (Pending)
						{
							if (!Pending.TryGetValue(imageView, out var latest) || latest != this) return;
							Pending.Remove(imageView);
						}
						imageView.SetImageBitmap(bitmap);
					});
				}
				catch (Exception)
				{
					// As the library does on a failed load: the view keeps what it shows.
				}
			});
		}
	}
}

namespace FFImageLoading.Views
{
	public class ImageViewAsync : ImageView
	{
		public ImageViewAsync(Context context) : base(context) { }
	}
}
