/*
 * Carries raw bytes received from the server together with the count of bytes transferred.
 */
using System;

namespace GameNet.NetWork{
// Event containing the data from server.
public class SocketMessageReceivedFromServer : EventArgs
{
	public SocketMessageReceivedFromServer(byte[] data, int dataSize)
	{
		Message = data;
		BytesTransferred = dataSize;
	}

	public byte[] Message { get; private set; }
	public int BytesTransferred { get; set; }
}
}
