/*
 * Shows a picture from a URL on a target object's UITexture, caching each downloaded texture by
 * URL. Each target remembers its latest URL and each URL its latest target, so a finished download
 * goes only to the newest object that asked for it and still wants that URL. Start must run before
 * showPic.
 */
using UnityEngine;
using System.Collections;

public class PicCallShow : MonoBehaviour
{
	private Hashtable picHash=new Hashtable();
	private Hashtable targetHash=new Hashtable();
	private Hashtable targetUrlHash=new Hashtable();
	private GlobalConfig globalConfig;
	private PicLoader picloader;

	// Use this for initialization
	void Start ()
	{
		picloader = gameObject.GetComponent<PicLoader> ();
		globalConfig = gameObject.GetComponent<GlobalConfig> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void showPic (string iconUrl, GameObject targeObj)
	{
		if (targeObj == null || string.IsNullOrEmpty(iconUrl))
			return;

		targetUrlHash [targeObj] = iconUrl;
		// Only one target is kept per URL: if two objects request the same uncached URL, only the
		// later one is filled when it arrives.
		if (!targetHash.ContainsKey (iconUrl)) {
			targetHash.Add (iconUrl, targeObj);
		} 
		else {
			targetHash [iconUrl] = targeObj;
		}
		
		UITexture myPicUITT=createUITT(targeObj);
		if (picHash.ContainsKey (iconUrl)) {
			Texture texture = (Texture)picHash [iconUrl];
			setPicComplete (myPicUITT, texture);
		} 
		else {
			// Dropping the material blanks any previous picture while loading; setPicComplete then
			// builds a fresh one.
			if(myPicUITT.material!= null)
			{
				myPicUITT.material = null;
			}
			// No error callback is passed, so a failed load leaves the target blank and caches
			// nothing.
			picloader.StartLoadPic (iconUrl, callPicComplete);
		}
	}

	private UITexture createUITT(GameObject targeObj)
	{
		UITexture myPicUITT;
		if (targeObj.GetComponent<UITexture> ()) {
			myPicUITT = targeObj.GetComponent<UITexture> ();
		} 
		else {
			myPicUITT = targeObj.AddComponent<UITexture> ();
		}
		
		targeObj = null;
		return myPicUITT;
	}

	void setPicComplete (UITexture myPicUITT, Texture texture)
	{
		if (myPicUITT.material == null) {
			Shader shader = Shader.Find ("Unlit/Transparent");
			Material mat = new Material (shader);
			mat.mainTexture = texture;
			myPicUITT.material = mat;
		} 
		else {
			if (myPicUITT.material.mainTexture != texture) {
				myPicUITT.material.mainTexture = texture;
			}
		}
	}

	/// <summary>
	/// The first texture stored for a URL wins. showPic is then re-entered and now hits the cache
	/// for the latest target, if that target still wants this URL.
	/// </summary>
	void callPicComplete (Texture pic, string url)
	{
		if (!picHash.ContainsKey (url)) {
			picHash.Add (url, pic);
		}
		
		if (targetHash.ContainsKey (url) && targetHash [url] != null && url.Equals (targetUrlHash [targetHash [url]])) {
			showPic (url, (GameObject)targetHash [url]);
		}
	}


}
