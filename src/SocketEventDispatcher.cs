/*
 * Buffers byte arrays together with their valid lengths, then during Unity's Update drains the
 * whole queue each frame, handing each entry in arrival order to the IProcessCMD given to
 * SetProcess.
 */
using GameNet.NetWork;
using System.Collections;
using UnityEngine;

public class SocketData
{
	public byte[] data;
	public int actualSize;
}

public class SocketEventDispatcher : MonoBehaviour
{
    private IProcessCMD CMDprocess;

    private Queue dataQueue = new Queue();

    /// <summary>
    /// Calls CMDprocess without a null check, so SetProcess must run before any data is queued.
    /// </summary>
    private void Update()
    {
        while (dataQueue.Count > 0)
        {
            SocketData socketData = (SocketData)dataQueue.Dequeue();
            CMDprocess.IncomingData(socketData.data, socketData.actualSize);
        }
    }

    public void SetProcess(IProcessCMD process)
    {
        CMDprocess = process;
    }

    public void AddData(byte[] data, int actualSize)
    {
        SocketData socketData = new SocketData();
        socketData.data = data;
        socketData.actualSize = actualSize;
        dataQueue.Enqueue(socketData);
    }
}
