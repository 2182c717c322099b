using System;
using System.Text;

namespace Elvevex.Net
{
	/// <summary>
	/// Reads one received packet the way PacketBuilder writes it: integers big-endian, floats and
	/// doubles in host order, strings as an Int32 length (counting the closing 0) followed by
	/// UTF-8 bytes and the 0. Reads move a cursor through the plain body.
	/// </summary>
	public class PacketParser
	{
		private PacketHeader _header;
		private byte[] _body;
		private int _pos;

		/// <summary>
		/// Command of the packet; SocketManager also sets it for the local connection events,
		/// which carry no body.
		/// </summary>
		public int Cmd { get; set; }

		/// <summary>
		/// Takes one whole frame (header and body, Size + 2 bytes), turns the body back to plain
		/// bytes and checks the sum against VerifyCode unless Code2 is 0x03.
		/// </summary>
		public PARSE_RESULT Parse (byte[] packet)
		{
			if (packet.Length < PacketHeader.HEADER_SIZE)
				return PARSE_RESULT.INVALID_PACKET;
			_header.Parse (packet);
			if (_header.BChar != 0x42 || _header.YChar != 0x59)
				return PARSE_RESULT.INVALID_HEAD;
			if (_header.Size + 2 != packet.Length)
				return PARSE_RESULT.INVALID_PACKET;

			int length = packet.Length - PacketHeader.HEADER_SIZE;
			byte[] body = new byte[length];
			byte sum = _header.VerifyCode;
			for (int i = 0; i < length; i++) {
				body [i] = AuthCore.GetEncodeChar (packet [PacketHeader.HEADER_SIZE + i]);
				sum += body [i];
			}
			if (length > 0 && _header.Code2 != 0x03 && sum != 0)
				return PARSE_RESULT.DECODE_FAILED;

			Cmd = _header.Cmd;
			ParseOnlyBody (body);
			return PARSE_RESULT.SUCCESS;
		}

		/// <summary>
		/// Reads a nested block that is already plain, as ReadBinary returns it.
		/// </summary>
		public void ParseOnlyBody (byte[] body)
		{
			_body = body;
			_pos = 0;
		}

		/// <summary>
		/// True when fewer than len bytes are left to read.
		/// </summary>
		public bool isReadLenEnd (int len)
		{
			return _pos + len > _body.Length;
		}

		public sbyte ReadSByte ()
		{
			return (sbyte)_body [_pos++];
		}

		public Int16 ReadInt16 ()
		{
			return BitConverter.ToInt16 (ReadReversed (2), 0);
		}

		public Int32 ReadInt32 ()
		{
			return BitConverter.ToInt32 (ReadReversed (4), 0);
		}

		public Int64 ReadInt64 ()
		{
			return BitConverter.ToInt64 (ReadReversed (8), 0);
		}

		public float ReadFloat ()
		{
			float value = BitConverter.ToSingle (_body, _pos);
			_pos += 4;
			return value;
		}

		public double ReadDouble ()
		{
			double value = BitConverter.ToDouble (_body, _pos);
			_pos += 8;
			return value;
		}

		/// <summary>
		/// A length of 1 holds only the closing 0 and gives an empty string.
		/// </summary>
		public string ReadString ()
		{
			int length = ReadInt32 ();
			string str = Encoding.UTF8.GetString (_body, _pos, length - 1);
			_pos += length;
			return str;
		}

		public byte[] ReadBinary (int len)
		{
			byte[] data = new byte[len];
			Array.Copy (_body, _pos, data, 0, len);
			_pos += len;
			return data;
		}

		private byte[] ReadReversed (int len)
		{
			byte[] data = ReadBinary (len);
			PacketBuilder.ReverseOrder (data);
			return data;
		}
	}
}
