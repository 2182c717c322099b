/*
 * Builds and parses the framed binary packets used on the socket, and opens the TCP connection
 * they travel over. A packet is a 9-byte PacketHeader followed by a body. PacketBuilder writes
 * typed values into a fixed-capacity PacketBody and advances its own cursor. Build then fills in
 * the header size and checksum, passes each body byte through AuthCore.GetDecodeChar and joins
 * header and body. Multi-byte integers go out big-endian through ReverseOrder, and
 * SocketClientTest runs an asynchronous connect and reports the result through the abstract
 * OnConnected and OnError.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace Elvevex.Net
{
	/// <summary>
	/// Wire header laid out as Size(2), B, Y, Code1, Code2, Cmd(2), VerifyCode(1), nine bytes in
	/// all, with both 16-bit fields in big-endian order.
	/// </summary>
	public struct PacketHeader
	{
		public const short HEADER_SIZE = 9;
		public UInt16 Size;		//消息体长度，协议头长度+消息体长度
		public Byte BChar;		//B : 0x42
		public Byte YChar;		//Y : 0x59
		public Byte Code1;		//0x01(非加密方式)  0x02(加密方式)
		public Byte Code2;		//0x01(校验帧头)   0x02(校验整个消息)   0x03(不校验)
		public UInt16 Cmd;		//协议号
		public Byte VerifyCode;	//根据Code2 分配， “0x03”默认为 0
		public void SetDefault ()
		{
			Size = 0;
			BChar = 0x42;
			YChar = 0x59;
			Code1 = 0x01;
			Code2 = 0x01;
			Cmd = 0x0000;
			VerifyCode = 0;
		}
		/// <summary>
		/// Reads a header from the first HEADER_SIZE bytes of buffer, which must hold at least that
		/// many; a null buffer leaves the fields unchanged.
		/// </summary>
		public void Parse (byte[] buffer)
		{
			if (buffer == null)
				return;
			int index = 0;
			// Reading in host order and then reversing on little-endian hosts gives the big-endian
			// value, e.g. bytes 00 0C give Size 12.
			byte[] sizeArr = BitConverter.GetBytes (BitConverter.ToUInt16 (buffer, index));
			PacketBuilder.ReverseOrder (sizeArr);
			Size = BitConverter.ToUInt16 (sizeArr, 0);
			index += 2;
			BChar = buffer [index];
			index += 1;
			YChar = buffer [index];
			index += 1;
			Code1 = buffer [index];
			index += 1;
			Code2 = buffer [index];
			index += 1;
			sizeArr = BitConverter.GetBytes (BitConverter.ToUInt16 (buffer, index));
			PacketBuilder.ReverseOrder (sizeArr);
			Cmd = BitConverter.ToUInt16 (sizeArr, 0);
			index += 2;
			VerifyCode = buffer [index];
		}
		/// <summary>
		/// Inverse of Parse: emits the fields in the same order and byte order and returns exactly
		/// HEADER_SIZE bytes.
		/// </summary>
		public byte[] GetBuffer ()
		{
			byte[] packet = new byte[PacketHeader.HEADER_SIZE];
			int index = 0;
			byte[] sizeArr = BitConverter.GetBytes (Size);
			PacketBuilder.ReverseOrder (sizeArr);
			Array.Copy (sizeArr, 0, packet, index, 2);
			index += 2;
			packet [index] = BChar;
			index += 1;
			packet [index] = YChar;
			index += 1;
			packet [index] = Code1;
			index += 1;
			packet [index] = Code2;
			index += 1;
			sizeArr = BitConverter.GetBytes (Cmd);
			PacketBuilder.ReverseOrder (sizeArr);
			Array.Copy (sizeArr, 0, packet, index, 2);
			index += 2;
			packet [index] = VerifyCode;
			return packet;
		}
	}

	/// <summary>
	/// Fixed-capacity byte store for a packet body; a length of zero or less leaves no buffer, so
	/// Write returns -1 and GetBuffer returns null.
	/// </summary>
	public struct PacketBody
	{
		private byte[] _buffer;
		/// <summary>
		/// Running total of bytes accepted by Write; GetBuffer copies this many bytes from the
		/// start of the buffer.
		/// </summary>
		private int _size;
		public PacketBody (int length)
		{
			if (length > 0)
				_buffer = new byte[length];
			else
				_buffer = null;
			_size = 0;
		}

		/// <summary>
		/// Returns a copy of length bytes starting at index, or null when length is not positive or
		/// the range runs outside the buffer.
		/// </summary>
		public byte[] Read (int index, int length)
		{
			if (index >= 0 && length > 0 && index + length <= _buffer.Length) {
				byte[] temp = new byte[length];
				Array.Copy (_buffer, index, temp, 0, length);
				return temp;
			}
			return null;
		}

		/// <summary>
		/// Returns length on success, or -1 without copying when there is no buffer or the target
		/// range would pass the capacity.
		/// </summary>
		public int Write (byte[] data, int sourceIndex, int targetIndex, int length)
		{
			if (_buffer != null && sourceIndex >= 0 && targetIndex >= 0 && targetIndex + length <= _buffer.Length) {
				Array.Copy (data, sourceIndex, _buffer, targetIndex, length);
				_size += length;
				return length;
			}
			return -1;
		}

		public byte[] GetBuffer ()
		{
			if (_buffer != null) {
				byte[] buffer = new byte[_size];
				Array.Copy (_buffer, buffer, _size);
				return buffer;
			}
			return null;
		}

		public int GetSize ()
		{
			return _size;
		}

		public int GetLength ()
		{
			if (_buffer != null)
				return _buffer.Length;
			else
				return 0;
		}
	}

	/// <summary>
	/// 用于生成消息包的类。它生成效率比较高，并且封装了转字节序与加密。
	/// </summary>
	public struct PacketBuilder
	{
		private PacketHeader _header;
		private PacketBody _body;
		/// <summary>
		/// Each successful Write advances this and the body's _size by the same count, so
		/// getBodySize and Build see the same length.
		/// </summary>
		private int _index;// 操作数据时的位置

		public PacketBuilder (PacketSize size = PacketSize.DEFAULT_BUFFER)
		{
			_header = new PacketHeader ();
			_header.SetDefault ();
			// Body capacity is the requested total packet size minus the 9 header bytes.
			_body = new PacketBody (((int)size - (int)PacketHeader.HEADER_SIZE));
			_index = 0;
		}

		public PacketBuilder (Byte p1, Byte p2, PacketSize size = PacketSize.DEFAULT_BUFFER)
		{
			_header = new PacketHeader ();
			_header.SetDefault ();
			_header.Code1 = p1;
			_header.Code2 = p2;
			_body = new PacketBody (((int)size - (int)PacketHeader.HEADER_SIZE));
			_index = 0;
		}
		
		/// <summary>
		/// p3 is split big-endian into the two code bytes, e.g. 0x0102 gives Code1 0x01 and Code2
		/// 0x02.
		/// </summary>
		public PacketBuilder (Int16 p3, PacketSize size = PacketSize.DEFAULT_BUFFER)
		{
			_header = new PacketHeader ();
			_header.SetDefault ();
			byte[] temp = BitConverter.GetBytes (p3);
			PacketBuilder.ReverseOrder (temp);
			_header.Code1 = temp [0];
			_header.Code2 = temp [1];
			_body = new PacketBody (((int)size - (int)PacketHeader.HEADER_SIZE));
			_index = 0;
		}
		
		public int Cmd {
			get { return _header.Cmd; }
			set { _header.Cmd = (UInt16)value; }
		}

        /// <summary>
        /// Header Size counts everything after the size field itself, so a 5-byte body gives Size 5
        /// + 9 - 2 = 12 and a 14-byte output.
        /// </summary>
        public byte[] Build()
        {
            int length = _body.GetSize();
            int sizeValue = length + PacketHeader.HEADER_SIZE - sizeof(ushort);
            _header.Size = (UInt16)(sizeValue);
            byte[] output = new byte[(PacketHeader.HEADER_SIZE + length)];
            // With an empty body only the header is emitted and VerifyCode keeps its current
            // value.
            if (sizeValue != 0 && length != 0)
            {
                byte[] body = _body.GetBuffer();
                byte sum = 0;
                for (int i = 0; i < length; i++)
                {
                    // The checksum sums each byte before AuthCore.GetDecodeChar replaces it,
                    // wrapping at 256.
                    sum += body[i];
                    body[i] = AuthCore.GetDecodeChar(body[i]);
                }
                // VerifyCode is the two's complement of the sum, so sum plus VerifyCode is 0 mod
                // 256; e.g. bytes 0x10 and 0x20 sum to 0x30 and give 0xD0.
                _header.VerifyCode = (byte)((~(sum)) + 1);
                Array.Copy(body, 0, output, PacketHeader.HEADER_SIZE, length);
            }
            Array.Copy(_header.GetBuffer(), output, PacketHeader.HEADER_SIZE);
            return output;
        }
		public int getBodySize()
		{
			return this._index;
		}

		public byte[] getBody(){
			return this._body.Read (0, _index);
		}

		/// <summary>
		/// Writes at the cursor and advances it only when the body took all length bytes; otherwise
		/// returns -1 and the cursor stays.
		/// </summary>
		private int Write (byte[] data, int length)
		{
			int ret = _body.Write (data, 0, _index, length);
			if (ret == length) {
				_index += length;
				return length;
			}
			return -1;
		}

		public int WriteByte (byte value)
		{
			// Writes the first byte of the host-order Int16, which on a little-endian host is
			// value itself.
			return Write (BitConverter.GetBytes ((Int16)value), 1);
		}

		public int WriteInt16 (Int16 value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			ReverseOrder (temp);
			return Write (temp, 2);
		}

		public int WriteInt32 (Int32 value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			ReverseOrder (temp);
			return Write (temp, 4);
		}

		public int WriteUInt32 (UInt32 value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			ReverseOrder (temp);
			return Write (temp, 4);
		}

		public int WriteInt64 (Int64 value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			ReverseOrder (temp);
			return Write (temp, 8);
		}

		public int WriteUInt64 (UInt64 value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			ReverseOrder (temp);
			return Write (temp, 8);
		}

		/// <summary>
		/// Doubles and floats skip ReverseOrder, so they go out in host byte order.
		/// </summary>
		public int WriteDouble (double value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			return Write (temp, 8);
		}

        public int WriteFloat (float value)
		{
			byte[] temp = BitConverter.GetBytes (value);
			return Write (temp, 4);
		}

		/// <summary>
		/// Writes a 4-byte big-endian length, then the UTF-8 bytes and a trailing zero that the
		/// length counts, so "ab" becomes 00 00 00 03 61 62 00 and returns 7.
		/// </summary>
		public int WriteString (string str)
		{
            if (str == null) return -1;

			// 如果长度不为 null, 先转换字符串
			byte[] temp2 = Encoding.UTF8.GetBytes (str);
			byte[] temp = new byte[temp2.Length + 1];
            Array.Copy(Encoding.UTF8.GetBytes(str), temp, temp2.Length);
			// 以 "0" 结尾
			temp [temp.Length - 1] = 0;

			// 插入长度
			int length = temp.Length;
			byte[] blen = BitConverter.GetBytes (length);
			ReverseOrder (blen);
            // Checks room for prefix and string together, so a string that does not fit writes
            // nothing and returns -1.
            if (_index + 4 + length > _body.GetLength()) return -1;
            int ret = Write(blen, 4);
			// 插入字符串
           return ret + this.Write(temp, length);
		}

		public int WriteBinary (byte[] data, int length)
		{
			return Write (data, length);
		}

		/// <summary>
		/// 打包机的字节序与Linux上的相反，windows机不变。
		/// </summary>
		/// <param name="value"></param>
		public static void ReverseOrder (byte[] value)
		{
			// Big-endian hosts already match the wire order, so the array is reversed in place
			// only on little-endian ones.
			if (BitConverter.IsLittleEndian)
				Array.Reverse (value);
		}

	}

	/// <summary>
	/// Base for a TCP client whose subclass supplies OnConnected and OnError; address and port must
	/// be set before Connect.
	/// </summary>
	public abstract class SocketClientTest
	{
		public delegate void ConnectedTestHandler (SocketError succ);

		public event ConnectedTestHandler connectedTestEventHandler;

		private SocketAsyncEventArgs connectEventArgs = null;
		private Socket socket = null;
		public string address;
		public int port;
        public SocketClientTest ()
		{
			connectEventArgs = new SocketAsyncEventArgs ();
			connectEventArgs.Completed += new EventHandler<SocketAsyncEventArgs> (connectedHandler);
		}

		protected abstract void OnConnected (Socket socket);

		protected abstract void OnError (Socket socket, ErrorCode errCode);

		public virtual void Connect ()
		{
            try
            {
                // The socket is created on first use and reused until Close clears it; NoDelay
                // turns off Nagle's algorithm.
                if (socket == null)
                {
					socket = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					socket.NoDelay = true;
                }

                IPEndPoint endPoint = new IPEndPoint (System.Net.IPAddress.Parse (address), port);                
                connectEventArgs.RemoteEndPoint = endPoint;
                // ConnectAsync returns false when it finished synchronously, and then Completed is
                // not raised, so the handler is called directly.
                if (!socket.ConnectAsync (connectEventArgs))
                    connectedHandler (socket, connectEventArgs);
            }
            catch (System.Exception)
            {
                // Any exception, such as an address that IPAddress.Parse rejects, is reported as
                // ConnectError.
                OnError (socket, ErrorCode.ConnectError);
            }
		}

		public virtual void Dispose ()
		{
			Close ();
			connectEventArgs.Dispose ();
			connectEventArgs = null;
		}

		public virtual void Close ()
		{
		    if(socket != null)
		    {
                try
                {
                    // A SocketException here is swallowed and the field is cleared anyway, so the
                    // next Connect builds a new socket.
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                catch (SocketException)
               {
                }
		    }
			socket = null;
		}

		private void connectedHandler (object sender, SocketAsyncEventArgs e)
		{
			// Success, or error code 10056, counts as connected; any other result is reported as
			// ConnectError.
			if(e.SocketError == 0 || (int)e.SocketError == 10056) {
				OnConnected (socket);
			}
			else {
				OnError (socket, ErrorCode.ConnectError);			
			}
		}
	}
}
