using UnityEngine;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip.Compression;
using System.IO;

public class XMLLoader : MonoBehaviour
{
    private string url;

    public void StartLoadXML(string url, LoadXMLComplete fun)
    {
        this.url = url;
        if (Debug.isDebugBuild)
            Debug.Log(this.url);
        StartCoroutine("LoadXML",fun);
    }

    IEnumerator LoadXML(LoadXMLComplete callBack)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            // On a download error the callback is never called.
            yield break;
        }

        //解压
        byte[] data = www.bytes;
        // With false the Inflater expects zlib-wrapped data with its header, not raw deflate.
        ICSharpCode.SharpZipLib.Zip.Compression.Inflater decompressor = new ICSharpCode.SharpZipLib.Zip.Compression.Inflater(false);
        decompressor.SetInput(data);
        
        MemoryStream bos = new MemoryStream();
        byte[] buf = new byte[1024];
        // Inflates in 1 KB chunks until the compressed stream reports its end, or until it
        // stops for want of input or a preset dictionary, so a short body cannot loop forever.
        while (!decompressor.IsFinished)
        {
            int count = decompressor.Inflate(buf);
            if (count == 0 && (decompressor.IsNeedingInput || decompressor.IsNeedingDictionary))
                break;
            bos.Write(buf, 0, count);
        }
        data = bos.ToArray();

        //字节转字符串
        string xmlString = System.Text.Encoding.UTF8.GetString(data);

        //解析xml
        XMLParser xmlparser = new XMLParser();
        XMLNode xmlnode = xmlparser.Parse(xmlString);

        // The callback is optional; the data is still downloaded and parsed without one.
        if (callBack != null)
        {
            callBack(xmlnode);
        }
    }
}
