/*
 * Asks the current Android activity, fetched once from UnityPlayer and cached, to run its
 * showChoosePicDialog method.
 */
using UnityEngine;

public class UpdataUserIconInterface{
		
	private static AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	
	private static AndroidJavaObject jo =  null;
	
	public static void openMenu(){
		if(jo == null)
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("showChoosePicDialog");
	}

}
