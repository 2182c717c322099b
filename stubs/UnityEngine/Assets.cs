// Stand-in for the Unity engine: the asset types the game handles (TextAsset, Texture, Texture2D,
// Material, Shader, AudioClip). Nothing is drawn or played; they hold their data.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            m_Name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes { get { return m_Bytes; } }

        public string text { get { return DecodeText(m_Bytes); } }

        // UTF-8 text without its byte order mark.
        internal static string DecodeText(byte[] data)
        {
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }

        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public int width { get { return m_Width; } }

        public int height { get { return m_Height; } }
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] m_Data;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        // A texture made from downloaded image bytes; the size is read from a PNG or JPEG header.
        internal Texture2D(byte[] data)
        {
            m_Data = data;
            ReadSize(data, out m_Width, out m_Height);
        }

        static void ReadSize(byte[] d, out int w, out int h)
        {
            w = 8;
            h = 8;
            if (d == null) return;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return;
                    }
                    i += 2 + len;
                }
            }
        }

        // A valid PNG of the texture's size; the pixels are blank (nothing is decoded).
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, m_Width), h = Math.Max(1, m_Height);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] ihdr = new byte[13];
            PutInt(ihdr, 0, w);
            PutInt(ihdr, 4, h);
            ihdr[8] = 8;   // bit depth
            ihdr[9] = 6;   // RGBA
            WriteChunk(png, "IHDR", ihdr);
            MemoryStream raw = new MemoryStream();
            byte[] row = new byte[1 + w * 4];
            for (int y = 0; y < h; y++) raw.Write(row, 0, row.Length);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true))
            {
                raw.Position = 0;
                raw.CopyTo(zs);
            }
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            PutInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Buffer.BlockCopy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            byte[] crc = new byte[4];
            PutInt(crc, 0, (int)Crc32(body));
            s.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
    }

    public sealed class Shader : Object
    {
        Shader(string name)
        {
            m_Name = name;
        }

        public static Shader Find(string name)
        {
            // Any name gives a new shader in this stub, unlike Unity, where Shader.Find returns
            // null when no shader has that name.
            return new Shader(name);
        }
    }

    public class Material : Object
    {
        Shader m_Shader;
        Texture m_MainTexture;

        public Material(Shader shader)
        {
            m_Shader = shader;
            if (shader != null) m_Name = shader.name;
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Texture mainTexture
        {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            // Only the main texture property is kept in this stub; Unity's SetTexture stores a
            // texture under any property name the material's shader declares.
            if (propertyName == "_MainTex") m_MainTexture = texture;
        }
    }

    public sealed class AudioClip : Object
    {
        internal float m_Length;

        public float length { get { return m_Length; } }
    }
}
