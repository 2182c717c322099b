using UnityEngine;

/// <summary>
/// Stage banner before a match: stage name and champion prize.
/// </summary>
public class RoomMatchVSView : MonoBehaviour {
	
	/// <summary>
	/// 标题
	/// </summary>
	public UILabel titleLabel;
	/// <summary>
	/// 冠军标题
	/// </summary>
	public UILabel awardTitleLabel;
	/// <summary>
	/// 冠军奖励
	/// </summary>
	public UILabel awardLabel;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// 显示界面
	/// </summary>
	/// <param name='data'>
	/// Data.
	/// </param>
	public void show(MatchAroundBaseData data) {
		titleLabel.text = getTitle(data);
		awardTitleLabel.text = getAwardTitle(data);
		awardLabel.text = data.championAward.ToString();
	}
	
	/// <summary>
	/// 销毁
	/// </summary>
	public void gameDestroy() {
		titleLabel = null;
		awardTitleLabel = null;
		awardLabel = null;
	}

	/// <summary>
	/// 获取标题描述
	/// </summary>
	/// <returns>
	/// The title.
	/// </returns>
	/// <param name='data'>
	/// Data.
	/// </param>
	string getTitle(MatchAroundBaseData data) {
		int stage = data.stage;
		string str = string.Empty;
		if (stage == 0) {
			str = "预选赛";
		} else if (stage == 1) {
			str = "半决赛";
		} else if (stage == 2) {
			str = "决赛";
		}
		// Stages other than 0, 1 or 2 leave the title empty.
		return str;
	}
	 string getAwardTitle(MatchAroundBaseData data) {
		// The award title is always the same text whatever the data.
		return "冠军";
	}
	
}
