/*
 * Level-up popup that fades its panel in, slides the arrow, then sends six star sprites spinning
 * outward before fading them and hiding the group. Start hooks a tap-to-close handler and a
 * five-second auto-close. Start and SetContext(int) each reset the panel to transparent and start
 * the flash coroutine, so calling SetContext(int) after Start plays the animation again.
 */
using System.Collections;
using UnityEngine;

public class LevelUpView : MonoBehaviour
{
	public UILabel LbLevel;
	public UILabel LbAward;
	
	public GameObject ObjArrow;
	/// <summary>
	/// 星星
	/// </summary>
	public GameObject StarGroup;
	public GameObject[] StarSprites;
	
	void Start()
	{
		UIEventListener.Get(gameObject).onClick += onTouchView;
		// Closes after 5 seconds even without a tap; a tap closes it earlier through onTouchView.
		Invoke("onClose", 5.0f);

		StarGroup.SetActive(false);
		gameObject.GetComponent<UIPanel>().alpha = 0;
		StartCoroutine(onFlashObject());
	}
	
	public void SetContext(int award)
	{
		SoundEffect.Instance.PlayEffect(SoundEffect.Instance.SndLevelUpEffect);

		LbLevel.text = string.Format("当前等级:{0}", AppController.Instance.Player.Level);
		LbAward.text = award.ToString();
		
		StarGroup.SetActive(false);
		gameObject.GetComponent<UIPanel>().alpha = 0;
		StartCoroutine(onFlashObject());
	}
	
	/// <summary>
	/// text replaces the level line; with showAward the level-up award (XData.LevelUpAward) is
	/// shown, else none. replace is 1 for a rise in a private room; the popup looks the same there.
	/// Start plays the appearance.
	/// </summary>
	public void SetContext(string text, bool showAward, int replace)
	{
		LbLevel.text = text;
		LbAward.text = showAward ? AppController.Instance.XData.LevelUpAward.ToString() : string.Empty;
	}
	
	/// <summary>
	/// Timeline: a 0.5 s fade-in and arrow move, then 0.8 s of stars flying out to fixed offsets,
	/// then a 0.2 s fade-out, with the group hidden at about 1.5 s.
	/// </summary>
	IEnumerator onFlashObject()
	{
		TweenAlpha.Begin(gameObject, 0.5f, 1.0f);
		TweenPosition.Begin(ObjArrow, 0.5f, new Vector3(0, 90.0f, 0));
		yield return new WaitForSeconds(0.5f);
		
		StarGroup.SetActive(true);
		movingStar(0, new Vector3(-230.0f, 270.0f, 0), 1);
		movingStar(1, new Vector3(230.0f, 270.0f, 0), 1);
		movingStar(2, new Vector3(-350.0f, 130.0f, 0), 1);
		movingStar(3, new Vector3(350.0f, 130.0f, 0), 1);
		movingStar(4, new Vector3(-300.0f, -10.0f, 0), 1);
		movingStar(5, new Vector3(300.0f, -10.0f, 0), 1);
		yield return new WaitForSeconds(0.8f);
		movingStar(0, Vector3.zero, 2);
		movingStar(1, Vector3.zero, 2);
		movingStar(2, Vector3.zero, 2);
		movingStar(3, Vector3.zero, 2);
		movingStar(4, Vector3.zero, 2);
		movingStar(5, Vector3.zero, 2);
		yield return new WaitForSeconds(0.2f);
		
		StarGroup.SetActive(false);
	}
	
	/// <summary>
	/// Step 1 adds a spinning UIRotation and tweens the star to pos, and step 2 fades it to
	/// transparent. Other step values do nothing. index must lie within StarSprites.
	/// </summary>
	private void movingStar(int index, Vector3 pos, int step)
	{
		GameObject obj = StarSprites[index];
		switch(step)
		{
		case 1:
			obj.AddComponent<UIRotation>().Speed = 600;
			TweenPosition.Begin(obj, 0.8f, pos);
			break;
		case 2:
			TweenAlpha.Begin(obj, 0.2f, 0.0f);
			break;
		}
	}
	
	void onClose()
	{
		UIManager.Instance.CloseAndDispose(gameObject, "levelUp/LevelUpView");
	}
	
	void onTouchView(GameObject go)
	{
		onClose();
	}
}
