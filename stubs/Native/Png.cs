// Stand-in for the phone side: writes the plain PNG the photo picker stand-in hands over.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace com.unity3d.player
{
	public static class Png
	{
		/// <summary>
		/// A width x height opaque grey image (8-bit RGBA).
		/// </summary>
		public static byte[] Blank(int width, int height, byte grey)
		{
			byte[] raw = new byte[height * (1 + width * 4)];
			int i = 0;
			for (int y = 0; y < height; y++)
			{
				raw[i++] = 0;
				for (int x = 0; x < width; x++)
				{
					raw[i++] = grey;
					raw[i++] = grey;
					raw[i++] = grey;
					raw[i++] = 255;
				}
			}
			MemoryStream deflated = new MemoryStream();
			using (ZLibStream z = new ZLibStream(deflated, CompressionLevel.Optimal, true))
			{
				z.Write(raw, 0, raw.Length);
			}

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			writeInt(header, 0, width);
			writeInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			writeChunk(png, "IHDR", header);
			writeChunk(png, "IDAT", deflated.ToArray());
			writeChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void writeChunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			writeInt(head, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFFu;
			crc = update(crc, head, 4, 4);
			crc = update(crc, data, 0, data.Length);
			byte[] tail = new byte[4];
			writeInt(tail, 0, (int)(crc ^ 0xFFFFFFFFu));
			s.Write(tail, 0, 4);
		}

		private static uint update(uint crc, byte[] data, int offset, int count)
		{
			for (int n = offset; n < offset + count; n++)
			{
				crc ^= data[n];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
				}
			}
			return crc;
		}

		private static void writeInt(byte[] b, int offset, int v)
		{
			b[offset] = (byte)(v >> 24);
			b[offset + 1] = (byte)(v >> 16);
			b[offset + 2] = (byte)(v >> 8);
			b[offset + 3] = (byte)v;
		}
	}
}
