/*
 * Downloads a picture with WWW in a coroutine and hands the texture and URL to a success callback,
 * or the URL to an optional error callback.
 */
using UnityEngine;
using System.Collections;

public class PicLoader : MonoBehaviour
{
    private string url;

	public void StartLoadPic(string url,LoadPicComplete fun,LoadPicError funError = null)
	{
        this.url = url;
        StartCoroutine("LoadPic", new object[] { fun, funError });
	}

    IEnumerator LoadPic(object[] obj)
    {
        LoadPicComplete callBack = (LoadPicComplete)obj[0];
        LoadPicError funError = (LoadPicError)obj[1];
        // Copied before the first yield, so a later StartLoadPic changing url does not affect this
        // download.
        string picUrl = url;

        WWW www = new WWW(picUrl);
        yield return www;

        if (www.error != null)
        {
            if (funError != null)
            {
                funError(picUrl);
            }
        }
        else
        {
            callBack(www.texture,www.url);
        }
    }
}
