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
		public int X { get; set; }
		public int Y { get; set; }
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

		/// <summary>Copies the w x h pixels at (x, y) into pixels, row by row, each row stride apart.</summary>
		public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
		{
			if (x < 0 || y < 0 || x + width > Width || y + height > Height) throw new ArgumentException("x + width and y + height must be inside the bitmap");
			for (var row = 0; row < height; row++)
			{
				Array.Copy(_pixels, (y + row) * Width + x, pixels, offset + row * stride, width);
			}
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
