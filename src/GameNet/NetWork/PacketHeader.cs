/*
 * Defines the wire format for room packets and the code that builds and reads them. Each packet is
 * a 9-byte header followed by a body: a 2-byte Size, the letters B and Y, version and subversion
 * bytes, a 2-byte command and a 1-byte check code. Size counts every byte after the Size field
 * itself. PacketBuilder appends typed fields to a fixed-capacity PacketBody; Build then fills in
 * Size, sums the plain body into the check code and maps each body byte through AuthCore.
 * PacketParser reverses this: Parse validates the header, maps the body back and verifies the sum,
 * and the Read methods walk the body using a shared position.
 */
using System;
using System.Text;

namespace GameNet.NetWork
{
	//协议头
	public class PacketHeader
	{	
		/// <summary>
		/// Size 2 + IC 2 + Ver 1 + SubVer 1 + CMD 2 + CheckCode 1.
		/// </summary>
		public const int PACKET_HEADER_SIZE = 9;
		public UInt16 CMD;
		public Byte Ver;
		public Byte SubVer;
		public UInt16 Size;
		public Byte CheckCode;
		public Byte[] IC = new Byte[2];//协议前缀BY
		
		public PacketHeader ()
		{
			IC[0] = (byte)'B';
			IC[1] = (byte)'Y';
			Ver = 1;
			SubVer = 1;
		}
		
		public PacketHeader (byte[] inBuffer)
		{
			ParseFromBuffer (inBuffer, 0);
		}
		
		public PacketHeader (byte[] inBuffer, int from)
		{
			ParseFromBuffer (inBuffer, from);
		}

		public bool ParseFromBuffer (byte[] inBuffer, int from)
		{
			// Needs all 9 header bytes starting at from. On false the fields keep their prior
			// values; for the byte[] constructors that means IC is zeroed, so Parse rejects such a
			// header as corrupt.
			if (inBuffer == null || from < 0 || from > inBuffer.Length - PACKET_HEADER_SIZE) {
				return false;
			}
			
			//--parse packet size
			Byte[] tmpBytes = BitConverter.GetBytes (BitConverter.ToUInt16 (inBuffer, from));
			// Multi-byte fields are stored with their bytes reversed from BitConverter order,
			// which is big-endian on a little-endian host; every read and write below uses the
			// same reversal.
			Array.Reverse (tmpBytes);
			Size = BitConverter.ToUInt16 (tmpBytes, 0);
			
			//--parse ic
			IC[0] = inBuffer[from + 2];
			IC[1] = inBuffer[from + 3];
			
			//--parse ver and subver
			Ver = inBuffer[from + 4];
			SubVer = inBuffer[from + 5];
			
			//--parse CMD
			tmpBytes = BitConverter.GetBytes (BitConverter.ToUInt16 (inBuffer, from + 6));
			Array.Reverse (tmpBytes);
			CMD = BitConverter.ToUInt16 (tmpBytes, 0);
			
			//--parse checkcode
			CheckCode = inBuffer[from + 8];//最后一位校验
			
			return true;
		}

		public Byte[] GetBuffer ()
		{
			int pos = 0;
			Byte[] data = new Byte[PACKET_HEADER_SIZE];

			// Writes the fields in the same order and byte order that ParseFromBuffer reads them.
			Byte[] tmpBytes = BitConverter.GetBytes (Size);
			Array.Reverse (tmpBytes);
			Array.Copy (tmpBytes, 0, data, pos, 2);
			pos += 2;
			
			Array.Copy (IC, 0, data, pos, 2);
			pos += 2;

			data[pos] = Ver;
			pos ++;

			data[pos] = SubVer;
			pos ++;

			tmpBytes = BitConverter.GetBytes (CMD);
			Array.Reverse (tmpBytes);
			Array.Copy (tmpBytes, 0, data, pos, 2);
			pos += 2;
			
			data[pos] = CheckCode;
			pos ++;
			
			return data;
		}
	}
	
	//协议体
	public class PacketBody
	{
		private byte[] buffer;
		/// <summary>
		/// Number of bytes written so far; Read and GetBuffer see only this many.
		/// </summary>
		private int size;
		
		public PacketBody (int length)
		{
			// A zero or negative length leaves buffer null, and every Write then returns -1.
			if (length > 0) {
				buffer = new byte[length];
			}
		}
		
		public byte[] Read (int from, int len)
		{
			// A read that is out of range or empty returns null instead of throwing.
			if (from < 0 || len <= 0 || from + len > size) {
				return null;
			}
			
			Byte[] data_tmp = new byte[len];
			Array.Copy (buffer, from, data_tmp, 0, len);
			return data_tmp;
		}

		public int Write (byte[] data, int len)
		{
			int wlen = -1;
			
			// Appends at the current end of the written data.
			wlen = Write (data, this.size, len);
			
			return wlen;
		}

		public int Write (byte[] data, int to, int len)
		{
			int wlen = -1;
				
			// Copies from the start of data.
			wlen = Write (data, 0, to, len);

			return wlen;
		}
		
		public int Write (byte[] data, int from, int to, int len)
		{
			if (buffer == null) {				
				return -1;
			}
			
			// A write that does not fit, or that would read past the end of data, returns 0 and
			// changes nothing; the builder methods pass this count back without acting on it.
			if (to < 0 || len <= 0 || to + len > buffer.Length || from + len > data.Length) {
				return 0;
			}
			
			Array.Copy (data, from, buffer, to, len);
			// size grows by len wherever the bytes land, so it marks the end of the data only for
			// appends.
			size += len;

			return len;
		}
		
		public byte[] GetBuffer ()
		{
			if (buffer == null || size <= 0) {
				return null;
			}
			Byte[] data_tmp = new byte[size];
			Array.Copy (buffer, data_tmp, size);
			return data_tmp;
		}
		
		public int GetSize ()
		{
			return size;
		}
	}

	//生命具体协议内容
	public class PacketBuilder
	{
		private PacketHeader Header;
		private PacketBody Body;
		
		public PacketBuilder (PACKET type)
		{
			Header = new PacketHeader ();
			// Body capacity is the packet type's size minus the 9 header bytes.
			Body = new PacketBody ((int)type - PacketHeader.PACKET_HEADER_SIZE);
		}
		
		public PacketHeader GetHeader ()
		{
			return Header;
		}

		public int PackSize ()
		{
			return PacketHeader.PACKET_HEADER_SIZE + Body.GetSize ();
		}

		public int WriteByte (Byte value)
		{
			// Takes the first of the two bytes BitConverter gives for the Int16, which on a
			// little-endian host is the value itself.
			return Body.Write (BitConverter.GetBytes ((Int16)value), 1);
		}

		public int WriteInt16 (Int16 value)
		{
			Byte[] tmp = BitConverter.GetBytes (value);
			Array.Reverse (tmp);
			return Body.Write (tmp, 2);
		}

		public int WriteInt32 (Int32 value)
		{
			Byte[] tmp = BitConverter.GetBytes (value);
			Array.Reverse (tmp);
			return Body.Write (tmp, 4);
		}

		public int WriteInt64 (Int64 value)
		{
			Byte[] tmp = BitConverter.GetBytes (value);
			Array.Reverse (tmp);
			return Body.Write (tmp, 8);
		}
		
		public int WriteUInt64 (UInt64 value)
		{
			Byte[] tmp = BitConverter.GetBytes (value);
			Array.Reverse (tmp);
			return Body.Write (tmp, 8);
		}
		
		//拼接字符串
		public int WriteString (string str)
		{
			int wlen = -1;
			
			if (str != null) {
				// Example: "ab" becomes the prefix 00 00 00 03 followed by 61 62 00; the prefix
				// counts the trailing zero byte.
				int limit = Encoding.UTF8.GetBytes (str).Length;
				byte[] bytergb2 = new byte[limit + 1];
				Array.Copy (Encoding.UTF8.GetBytes (str), bytergb2, limit);
				bytergb2[bytergb2.Length - 1] = 0;
				
				int length = bytergb2.Length;
				Byte[] tmp = BitConverter.GetBytes (length);
				Array.Reverse (tmp);
				
				// The prefix and the string go in one write, so neither is written without the other.
				Byte[] all = new byte[4 + length];
				Array.Copy (tmp, all, 4);
				Array.Copy (bytergb2, 0, all, 4, length);
				wlen = Body.Write (all, 4 + length);
			}
			return wlen;	
		}
		
		//拼接二进制数据
		public int WriteBinary (byte[] data, int len)
		{
			return Body.Write (data, len);
		}
			
		public Byte[] BuildPure () //暂时没啥用
		{
			// Same framing as Build, but the check code stays 0 and the body bytes are copied
			// without mapping.
			Header.Size = (UInt16)(Body.GetSize () + PacketHeader.PACKET_HEADER_SIZE - 2);
			Header.CheckCode = 0;
			Byte[] data = new byte[PacketHeader.PACKET_HEADER_SIZE + Body.GetSize ()];
			Array.Copy (Header.GetBuffer (), data, PacketHeader.PACKET_HEADER_SIZE);
			if (Body.GetSize () != 0)
				Array.Copy (Body.GetBuffer (), 0, data, PacketHeader.PACKET_HEADER_SIZE, Body.GetSize ());
			return data;
		}

		public Byte[] Build ()
		{
			int size = Body.GetSize ();
			// Size counts the bytes after the 2-byte Size field: a 4-byte body gives 4 + 9 - 2 =
			// 11.
			int packetSize = size + PacketHeader.PACKET_HEADER_SIZE - 2;
			Header.Size = (UInt16)packetSize;
			Byte[] data = new byte[PacketHeader.PACKET_HEADER_SIZE + size];
			
			if (packetSize != 0 && size != 0) {
				byte[] body;
				body = Body.GetBuffer ();//取出包体
				byte checkCode = 0;
				
				// The sum is taken over the plain bytes, before each byte is replaced by its
				// AuthCore mapping.
				for (int index = 0; index < size; index ++) {
					checkCode += body [index];
					body [index] = AuthCore.GetDecodeChar (body [index]);//包体的每一位被加密
				}
				// Two's-complement negation makes the sum plus the check code wrap to 0: a body
				// summing to 0x30 gets 0xD0, and 0x30 + 0xD0 = 0x100, which is 0 as a byte.
				Header.CheckCode = (byte)(~checkCode + 1);
				Array.Copy (body, 0, data, PacketHeader.PACKET_HEADER_SIZE, size);//拼成一个新数组，头部和加密后的包体
			}
			// The header is copied last because Size and CheckCode are only final here; an empty
			// body leaves CheckCode at its initial 0.
			Array.Copy (Header.GetBuffer (), data, PacketHeader.PACKET_HEADER_SIZE);
			
			return data;
		}
	}

	//解码出的协议包
	public class PacketParser
	{           
		private int Pos;
		private PacketHeader Header;
		private PacketBody Body; 
		/// <summary>
		/// When false, Parse skips only the check-code test.
		/// </summary>
		private bool IsCheckCode = true;
			
		public PacketParser (bool isCheck = true)
		{
			IsCheckCode = isCheck;
		}
			
		private static int STR_MAX_LENGTH = 1024;
		public PARSE_RESULT Parse (byte[] data, int len)
        {		
			// Pos restarts at 0 so the Read methods begin at the start of each new body.
			Pos = 0;
			Header = new PacketHeader (data);
			
			if (Header.IC [0] != 'B' || Header.IC [1] != 'Y') {
				return PARSE_RESULT.PACKET_CORRUPT;
			}
			
			// CMD must be between 1 and 31999.
			if (Header.CMD <= 0 || Header.CMD >= 32000) {
				return PARSE_RESULT.INVALID_CMD;
			}
			
			if (Header.Ver != 1 || Header.SubVer != 1) {
				return PARSE_RESULT.INVALID_VER;
			}
			
			if (Header.Size > len) {                              
				return PARSE_RESULT.INVALID_SIZE;
			}
			
			if (len > data.Length) {
				return PARSE_RESULT.INVALID_SIZE;
			}
			
			if (len > PacketHeader.PACKET_HEADER_SIZE) {//吧包体取出来的过程
				// Size minus 7 is the body length, and it must fit in the bytes received after the
				// header.
				int size = Header.Size - 7;
				if (size < 0 || size > len - PacketHeader.PACKET_HEADER_SIZE) {
					return PARSE_RESULT.INVALID_SIZE;
				}
				Body = new PacketBody (size);
				Body.Write (data, PacketHeader.PACKET_HEADER_SIZE, 0, size);//截取data
				
				byte[] buffTemp = Body.GetBuffer ();
				int bodyLength = size;
				
				Byte checkCode = Header.CheckCode;
				for (int index = 0; index < bodyLength; index ++) {
					// Build maps bytes with GetDecodeChar and this side uses GetEncodeChar. The
					// sum is taken after mapping and starts from the header's check code, so a
					// matching packet totals 0 as a byte; an empty body passes only with check
					// code 0.
					buffTemp [index] = AuthCore.GetEncodeChar (buffTemp [index]);
					checkCode += buffTemp [index];
				}
				
				if (IsCheckCode && checkCode != 0) {
					return PARSE_RESULT.DECODE_FAILED;
				}
				// The body is rebuilt from the mapped bytes, so the Read methods see those bytes
				// rather than the wire bytes.
				Body = new PacketBody (bodyLength);
				Body.Write (buffTemp, 0, bodyLength);
			}
			
			return PARSE_RESULT.SUCCESS;
		}
			
		public PacketHeader GetHeader ()
		{
			return Header;
		}
			
		public PacketBody GetBody ()
		{
			return Body;
		}
		
		public byte ReadByte ()
		{
			byte[] tmp = Body.Read (Pos, 1);
			Pos ++;
			return tmp [0];
		}

		public Int16 ReadInt16 ()
		{			
			Byte[] tmp = Body.Read (Pos, 2);
			Array.Reverse (tmp);
			Int16 data = BitConverter.ToInt16 (tmp, 0);
			Pos += 2;
			return data;
		}
			
		public Int32 ReadInt32 ()
		{	
			Byte[] tmp = Body.Read (Pos, 4);
			Array.Reverse (tmp);
			Int32 data = BitConverter.ToInt32 (tmp, 0);
			Pos += 4;
			return data;
		}

		public Int64 ReadInt64 ()
		{
			Byte[] tmp = Body.Read (Pos, 8);
			Array.Reverse (tmp);
			Int64 data = BitConverter.ToInt64 (tmp, 0);
			Pos += 8;
			return data;
		}
		
		public UInt64 ReadUInt64()
		{
			Byte[] tmp = Body.Read(Pos, 8);
			Array.Reverse(tmp);
			UInt64 data = BitConverter.ToUInt64(tmp, 0);
			Pos += 8;
			return data;
		}
		
		public string ReadString ()
		{
			int length = ReadInt32 ();
			// A bad length steps Pos back over the 4-byte prefix and returns null.
			if (length <= 0 || length > Body.GetSize () - Pos) {
				Pos -= 4;
				return null;
			}
			string str;
			// A length of 1 holds only the terminating zero, so an empty string reads back as
			// null.
			if (length == 1) {
				str = null;
			} else {
				str = Encoding.UTF8.GetString (Body.Read (Pos, length - 1), 0, length - 1);
			}

			// Skips both the string and its trailing zero: "ab" with prefix 3 advances Pos by 3.
			Pos += length;
			return str;
		}

		public byte[] ReadBinary (int len)
		{
			Byte[] data = Body.Read (Pos, len);
			// Pos advances by len even when Read returns null.
			Pos += len;
			return data;
		}
	}
}
