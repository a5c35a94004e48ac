// This program stands in for Roku boxes (Roku's External Control Protocol over HTTP on
// port 8060, and SSDP discovery), so the app can be run here without hardware.
// This file makes the app icons: small solid-colour PNG images, encoded by hand.

using System.Buffers.Binary;
using System.IO.Compression;
using System.Text;

namespace RokuDeviceStandIn
{
	public static class Png
	{
		static readonly uint[] CrcTable = MakeCrcTable();

		/// <summary>A mid-luminance colour picked from the app id (hue varies with the id).</summary>
		public static (byte r, byte g, byte b) ColourFor(string id)
		{
			int hue = (int)(StableHash(id) % 360);
			// HSV with V = 0.75, S = 0.6: channels stay between 76 and 191.
			double max = 191, min = 76, x = (hue % 60) / 60.0;
			double up = min + (max - min) * x, down = max - (max - min) * x;
			(double r, double g, double b) = (hue / 60) switch
			{
				0 => (max, up, min), 1 => (down, max, min), 2 => (min, max, up),
				3 => (min, down, max), 4 => (up, min, max), _ => (max, min, down),
			};
			return ((byte)r, (byte)g, (byte)b);
		}

		public static byte[] Solid(int width, int height, (byte r, byte g, byte b) c)
		{
			var raw = new byte[height * (1 + width * 3)];
			for (int y = 0, o = 0; y < height; y++)
			{
				raw[o++] = 0; // filter: none
				for (int x = 0; x < width; x++)
				{
					raw[o++] = c.r;
					raw[o++] = c.g;
					raw[o++] = c.b;
				}
			}
			var packed = new MemoryStream();
			using (var z = new ZLibStream(packed, CompressionLevel.Optimal, leaveOpen: true))
				z.Write(raw);

			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8; // bits per channel
			header[9] = 2; // colour type: RGB

			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var buf = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(buf, data.Length);
			s.Write(buf);
			byte[] typeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(typeAndData);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typeAndData)
				crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			BinaryPrimitives.WriteUInt32BigEndian(buf, crc ^ 0xFFFFFFFF);
			s.Write(buf);
		}

		static uint[] MakeCrcTable()
		{
			var table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				table[n] = c;
			}
			return table;
		}

		static uint StableHash(string s)
		{
			uint h = 2166136261;
			foreach (char ch in s)
				h = (h ^ ch) * 16777619;
			return h;
		}
	}
}
