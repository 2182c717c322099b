using UnityEngine;
/**
 * 由图像组成的数字
 * */
public class GraphNumGroup : MonoBehaviour {
	
	//graphNum的数组
	public GameObject[] graphNums;
	//最大长度
	public int maxLen;
	//数字是不是在左边显示
	public bool left=true;
	//显示图像数字的graphNum的数组
	private GraphNum[] gns;
	// Use this for initialization
	void Awake() {
		// maxLen must not exceed graphNums.Length, or Awake throws.
		gns=new GraphNum[maxLen];
		for (int i = 0; i < maxLen; i++) {
			GameObject gObj=graphNums[i];
			GraphNum gn=(GraphNum)gObj.GetComponent("GraphNum");
			gns[i]=gn;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//设置数字
	public void setNum(int num){
		// A negative number's '-' cannot be parsed as a digit, so only non-negative values work.
		string numStr=num.ToString();
		if(left){
			setNumAtLeft(numStr);
		}
		else{
			setNumAtRight(numStr);
		}
	}
	//左边显示
	private void setNumAtLeft(string numStr){
		int len=numStr.Length;
		// Digits beyond maxLen are not shown, and unused slots are cleared.
		for (int i = 0; i < maxLen; i++) {
			GraphNum gn=gns[i];
			if(i<len){
				int n=System.Convert.ToInt32(numStr.Substring(i,1));
				gn.setNum(n);
			}
			else{
				gn.setNull();
			}
		}
	}
	//右边显示
	private void setNumAtRight(string numStr){
		int len=numStr.Length;
		for (int i = maxLen-1; i >=0; i--) {
			GraphNum gn=gns[i];
			// Right-aligned: the last digit goes into slot maxLen-1. With maxLen 4 and "25", slots
			// 2 and 3 show 2 and 5. If len exceeds maxLen, only the last maxLen digits are shown.
			if(i>=(maxLen-len)){
				int n=System.Convert.ToInt32(numStr.Substring(i-(maxLen-len),1));
				gn.setNum(n);
			}
			else{
				gn.setNull();
			}
		}
	}
}
