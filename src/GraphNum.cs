using UnityEngine;
/**
 * 图形图片数字
 * */
public class GraphNum : MonoBehaviour {
	
	//图片的数组
	public Texture2D[] nums=new Texture2D[10];
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//设置图形文字
	public void setNum(int num){
		renderer.enabled=true;
		Shader sr=Shader.Find("Unlit/Transparent");
		renderer.material.shader=sr;
		// num must be 0 to 9. A negative digit or an empty texture slot fails here.
		Texture t=nums[num];
		renderer.material.mainTexture=t;
	}
	//显示为null
	public void setNull(){
		// Hides the digit and drops the material texture so the slot shows nothing.
		renderer.enabled=false;
		renderer.material.shader=null;
		renderer.material.mainTexture=null;
	}
}
