using UnityEngine;

/*
 * Title:表情预览类（实现表情选项的预览窗口展示，以及隐藏）
 */
public class ExprePreview : MonoBehaviour {
	private Texture2D[] textures;
	// Use this for initialization
	void Start () {
		// The preview starts hidden and appears only through showExprePic.
		gameObject.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	/**
	 * 展示表情选项对应的预览
	 */
	public void showExprePic(Texture texture) {
		gameObject.SetActiveRecursively(true);
		Shader sd = Shader.Find("Unlit/Transparent");
		renderer.material.shader = sd;
		renderer.material.mainTexture = texture;
		
	}
	
	/**
	 * 隐藏表情选项预览窗口
	 */
	public void hideExprePic() {
		gameObject.SetActiveRecursively(false);
		// Hiding clears the shader and texture, so showExprePic must set both again every time.
		renderer.material.shader = null;
		renderer.material.mainTexture = null;
	}
}
