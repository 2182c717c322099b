/// <summary>
/// Callback signatures for picture load success or failure and for XML load, plus a raw-data
/// handler interface.
/// </summary>
public delegate void LoadPicComplete(UnityEngine.Texture texture,string urlpic);
public delegate void LoadPicError(string urlPic);
public delegate void LoadXMLComplete(XMLNode xml);

/* 实现IProcessCMD接口，使得数据包可以被线程处理 */
public interface IProcessCMD
{
	void IncomingData(byte[] data, int actualSize);
}
