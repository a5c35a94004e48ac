// Stand-in for Android.Graphics' Bitmap, BitmapFactory and Point of Mono.Android: bitmaps hold ARGB
// pixels decoded from PNG/JPEG through StbImageSharp.
using System;
using System.IO;
using Android.Content.Res;
using StandIn;
using StbImageSharp;

namespace Android.Graphics
{
	public class Point : Java.Lang.Object
	{
		public Point() { }
		public Point(int x, int y) { X = x; Y = y; }
		public int X { get; set; }
		public int Y { get; set; }
		public void Set(int x, int y) { X = x; Y = y; }
		public override string ToString() => "Point(" + X + ", " + Y + ")";
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		private readonly int[] _pixels;

		private Bitmap(int width, int height, int[] pixels)
		{
			Width = width;
			Height = height;
			_pixels = pixels ?? new int[width * height];
		}

		public int Width { get; }
		public int Height { get; }
		public bool IsRecycled { get; private set; }
		public int ByteCount => Width * Height * 4;

		public int GetPixel(int x, int y)
		{
			if (x < 0 || y < 0 || x >= Width || y >= Height) throw new ArgumentException("x and y must be inside the bitmap");
			return _pixels[y * Width + x];
		}

		public void SetPixel(int x, int y, int color) => _pixels[y * Width + x] = color;

		/// <summary>Copies the w x h pixels at (x, y) into pixels, row by row, each row stride apart.</summary>
		public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
		{
			if (x < 0 || y < 0 || x + width > Width || y + height > Height) throw new ArgumentException("x + width and y + height must be inside the bitmap");
			for (var row = 0; row < height; row++)
			{
				Array.Copy(_pixels, (y + row) * Width + x, pixels, offset + row * stride, width);
			}
		}

		public void Recycle() => IsRecycled = true;

		public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, null);

		public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config) =>
			new Bitmap(width, height, (int[])colors.Clone());

		/// <summary>Scaled by nearest neighbour.</summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			var pixels = new int[dstWidth * dstHeight];
			for (var y = 0; y < dstHeight; y++)
			{
				for (var x = 0; x < dstWidth; x++)
				{
					pixels[y * dstWidth + x] = src._pixels[(y * src.Height / dstHeight) * src.Width + x * src.Width / dstWidth];
				}
			}
			return new Bitmap(dstWidth, dstHeight, pixels);
		}

		/// <summary>Decoded image bytes (RGBA) as a bitmap.</summary>
		internal static Bitmap FromRgba(int width, int height, byte[] rgba)
		{
			var pixels = new int[width * height];
			for (var i = 0; i < pixels.Length; i++)
			{
				pixels[i] = (rgba[i * 4 + 3] << 24) | (rgba[i * 4] << 16) | (rgba[i * 4 + 1] << 8) | rgba[i * 4 + 2];
			}
			return new Bitmap(width, height, pixels);
		}

		public sealed class Config : Java.Lang.Object
		{
			private readonly string _name;
			private Config(string name) { _name = name; }
			public static readonly Config Argb8888 = new Config("ARGB_8888");
			public static readonly Config Rgb565 = new Config("RGB_565");
			public static readonly Config Alpha8 = new Config("ALPHA_8");
			public override string ToString() => _name;
		}
	}

	public static class BitmapFactory
	{
		/// <summary>Decodes a PNG or JPEG stream; null when it holds no image it can read.</summary>
		public static Bitmap DecodeStream(Stream stream)
		{
			if (stream == null) return null;
			try
			{
				var image = ImageResult.FromStream(stream, ColorComponents.RedGreenBlueAlpha);
				return Bitmap.FromRgba(image.Width, image.Height, image.Data);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
			DecodeStream(new MemoryStream(data, offset, length));

		public static Bitmap DecodeFile(string pathName)
		{
			if (!File.Exists(pathName)) return null;
			using (var stream = File.OpenRead(pathName))
			{
				return DecodeStream(stream);
			}
		}

		/// <summary>Decodes the image file of a drawable or mipmap id; null when there is none.</summary>
		public static Bitmap DecodeResource(Resources res, int id)
		{
			var path = AppRes.FileOf(id);
			return path == null ? null : DecodeFile(path);
		}
	}
}
