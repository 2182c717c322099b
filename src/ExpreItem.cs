/*
 * Shows or hides one expression tile. showExprePic stores the id, activates the object and its
 * children, and puts the given texture on its material under the Unlit/Transparent shader;
 * hideExprePic deactivates the object again.
 */
using UnityEngine;

/*
 * Title： 表情项（显示单个表情初始状态并添加表情预览窗口事件）
 * 
 * Description： 实现表情预览、点击表情触发动画事件等
 */
public class ExpreItem : MonoBehaviour {
	public GameObject expreContainer;
	public SoundManager soundManager;
	public ExpressionView expressionView;
	public GlobalConfig globalConfig;
	public GameNet.NetWork.GameRoomSocket gameRoomSocket;
	
	private ExprePreview exprePreview;
	private int id;
	
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	/**
	 * 显示表情
	 */
	public void showExprePic(Texture texture,int id) {
		
		this.id = id;
		gameObject.SetActiveRecursively(true);
		Shader sd = Shader.Find("Unlit/Transparent");
		// The shader is reassigned only when it differs, so repeated calls just swap the texture.
		if(renderer.material.shader != sd){
			renderer.material.shader = sd;
		}
		renderer.material.mainTexture = texture;
		
	}
	
	/**
	 * 表情隐藏
	 */
	public void hideExprePic() {
		
		gameObject.SetActiveRecursively(false);
		
	}
	
	/**
	 * 表情点击事件
	 */
	public void onClickExpreItem() {
	}
}
