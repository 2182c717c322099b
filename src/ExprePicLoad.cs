/*
 * Plays a multi-frame expression animation on this object's material. PlayExpression loads the
 * frames for an id, shows the object and, for locally chosen expressions, reports the id to the
 * room socket. Update then steps the frames until stopExpression hides the object and clears the
 * state after about three seconds.
 */
using UnityEngine;
/*
 * Title：多图形表情动画请求加载类
 * 
 * Description：实现多图表情动画加载播放
 */
public class ExprePicLoad : MonoBehaviour {
	
	private Texture2D[] textures;
	public bool isPlay =false;
	private int index = 0;
	
	private int playTime = 1;
	private int timeEnd = 2;
	private int timeControl = 0;
	private int timeTmp = 0;
	private float timeNum = 0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlay){
			timeStart();
		}
	}
	
	/**
	 * 计数器
	 */
	private void timeStart(){		
		timeNum += Time.deltaTime;
		timeControl++;
		//(1帧/1秒)(30帧/一秒)约1帧/0.03秒 
		if(timeControl%3==0){
			index += 1;
			if(index > textures.Length-1){
				index = 0;
			}
			Texture texture = textures[index];
			renderer.material.mainTexture = texture;
		}		
		if(timeNum >= (float)1){
			timeNum = 0;
			timeTmp ++;
			// timeTmp counts whole seconds; with timeEnd at 2, playback stops when the third
			// second completes.
			if(timeTmp > timeEnd){
				stopExpression();
			}
		}
	}
	
	/**
	 * 根据表情id播放相应的动画表情
	 * @param isServer 服务器是否给自己发表情
	 */
	public void PlayExpression(GlobalConfig globalConfig,GameNet.NetWork.GameRoomSocket gameRoomSocket,int id, bool isServer=false){
		isPlay = true;
		timeNum = 0;
		timeTmp = 0;
		timeControl =0;
		index = 0;
		textures = GameObjectHand.loadAllPic(id);
		Shader sd = Shader.Find("Unlit/Transparent");
		if(renderer.material.shader != sd){
			renderer.material.shader = sd;
		}
		// Playback starts at frame 1, so the loaded set must hold at least two textures.
		renderer.material.mainTexture = textures[1];
		index = 1;
		gameObject.SetActiveRecursively(true);
		if(!isServer){
			if(GameConfig.rivalData!=null && gameRoomSocket!=null){
				// For id 5 the message is "1_5".
				string roomMsg = "1"+"_"+id;
				gameRoomSocket.sendExpreAndTalk(roomMsg);
			}
		}
	}
	/**
	 * 停止表情动画
	 */
	public void stopExpression(){
		gameObject.SetActiveRecursively(false);
		index = 0;
		isPlay = false;
		textures = null;
		timeControl =0;
		timeNum =0;
		timeTmp = 0;
	}
}
