/*
 * Downloads an asset bundle from a path with WWW inside a coroutine and passes it to the callback.
 * The bundle is then unloaded with false, so objects already loaded from it stay usable but the
 * callback must take what it needs right away.
 */
using System.Collections;
using UnityEngine;

public class AssetLoader : MonoBehaviour 
{
    public delegate void Callback(AssetBundle assetBundle);
    private string path;
	
	public void StartLoadAsset(string path, Callback callback) {
        this.path = path;
        StartCoroutine("load", callback);
    }
	
	//异步下载模式，下载单位为AB包。
    private IEnumerator load(Callback callback) {
        WWW bundle = new WWW(path);
        yield return bundle;
        if (callback != null) {
            callback(bundle.assetBundle);
        }

        path = string.Empty;
        callback = null;
        bundle.assetBundle.Unload(false);
    }
}
