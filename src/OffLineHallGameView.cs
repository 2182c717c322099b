/*
 * Runs the offline game hall. It slides three entries into place and sends the single-player
 * choice either to the stand-alone view or straight into a practice table scene. Start first
 * checks the back-to-hall auto-enter data, so a stand-alone group or level return enters single
 * mode without a click. It then starts the tween and subscribes to the stand-alone load-complete
 * message, which opens the view whenever it arrives. enterSingleMode parses the stand-alone config
 * once, then either opens StandAloneView directly or calls setCacheRecord.
 */
using UnityEngine;
using System.Collections;
using Elvevex.Events;
using data;
/// <summary>
/// 断网状态下游戏大厅界面
/// </summary>
public class OffLineHallGameView : MonoBehaviour 
{
	/// <summary>
	/// Needs at least three entries. They are tweened to x=-421, -14 and 396 in that order.
	/// </summary>
	public GameObject[] ObjItems;
	
	private StandAloneView standAloneView;

	private void Start () 
	{
		dealWithAutoEnterModel ();
		StartCoroutine (onTweenItems ());
		LoaderManager.Instance.Message.AddListener("ek_load_stand_alone_complete", onLoadStandAloneComplete );
	}
	
    private void Update () {}

	private void OnDestroy()
	{
		LoaderManager.Instance.Message.RemoveListener("ek_load_stand_alone_complete", onLoadStandAloneComplete );
	}

	IEnumerator onTweenItems () {

		// Entries start 0.1 s apart and each moves for 0.3 s, so their motions overlap.
		TweenPosition.Begin (ObjItems [0], 0.3f, new Vector3 (-421f, 12f, 0f));

		yield return new WaitForSeconds (0.1f);

		TweenPosition.Begin (ObjItems [1], 0.3f, new Vector3 (-14f, 12f, 0f));

		yield return new WaitForSeconds (0.1f);

		TweenPosition.Begin (ObjItems [2], 0.3f, new Vector3 (396f, 12f, 0f));
	}

	private void onClickSingle() {
		SoundEffect.PlayBtnEffect ();
		enterSingleMode ();
	}

	private void enterSingleMode() {
		if (OutResourse.Instance.ResStandAloneConfig != null) {
			// The XML is parsed only while LoadXmlData is false, so later entries reuse the parsed
			// config.
			if (AppController.Instance.XConfig.standAloneConfig.LoadXmlData == false) {
				AppController.Instance.XConfig.standAloneConfig.SetConfig(XmlHelper.Parse(OutResourse.Instance.ResStandAloneConfig));
			}

			BackHallAutoEnterData data = AppController.Instance.XData.backHallAutoEnterData;

			// The view opens at once for a level return, or for a group return once the server
			// data is loaded. Passing null here makes the last CreateUI argument false.
			if ((data.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_GROUP && AppController.Instance.XConfig.standAloneConfig.LoadPhpData) ||
				data.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL) 
			{
				onLoadStandAloneComplete(null);

			} else {
				AppController.Instance.XConfig.standAloneConfig.setCacheRecord();
			}
		} else {
			// Without stand-alone resources, this falls back to a practice game at table 1 with
			// background 3. Scene 2 is loaded only when scene 1 is the current scene.
			GameConfig.gamePlace = default(GamePlace);
			GameConfig.gamePlace.PlaceType = GameType.Practice;
			GameConfig.gamePlace.TableID = 1;
			GameConfig.gamePlace.TableBkID = 3;
			if (Application.loadedLevel == 1) {
				Application.LoadLevel (2);
			}
		}
	}

	private void onLoadStandAloneComplete(IEventData<string> data) {
		DebugUtils.Log("onLoadStandAloneComplete");
		standAloneView = UIManager.Instance.CreateUI<StandAloneView>(
			"standAlone/StandAloneView", transform.parent, true, UIManager.UILayer.LayerWindow, (data != null));
		standAloneView.show();
	}

	private void dealWithAutoEnterModel() {

		BackHallAutoEnterData data = AppController.Instance.XData.backHallAutoEnterData;
		
		if (data.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_GROUP || data.autoEnter == BACK_TO_HALL_ENTER.STAND_ALONE_LEVEL) {
			enterSingleMode ();
		}
	}
}
