/*
 * Runs a reusable confirm dialog. SetContext fills the text and callbacks, lays out the buttons by
 * model, scales the window by size and may delay showing each button. Submit, cancel and close
 * each run their callback, if one is set, and then dispose the dialog. Awake must run before
 * SetContext because the layout reuses the button positions it records.
 */
using UnityEngine;
using System.Collections;

public class ConfirmDlg : MonoBehaviour {

	public const string ARGS_CONTENT = "args_content";
	public const string ARGS_SUB_DELAY = "args_sub_delay";
	public const string ARGS_CANCEL_DELAY = "args_cancel_delay";
	
	public delegate void SubmitEvent();
	public delegate void CancelEvent();
	public delegate void CloseEvent();
	
	private SubmitEvent onSubmit;
	private CancelEvent onCancel;
	private CloseEvent onClose;

	public UILabel TxtContent;
	public UILabel LbSubmit;
	public UILabel LbCancel;
	public GameObject subGO;
	public GameObject CancelGO;
	
	/// <summary>
	/// Original positions of both buttons; every layout is computed from these, not from where a
	/// button currently sits.
	/// </summary>
	private Vector3 subLocalPos;
	private Vector3 cancelLocalPos;
	
	/// <summary>
	/// Kept so the delayed coroutine can read ARGS_CONTENT and dis can clear it.
	/// </summary>
	private Hashtable args;
	
	public enum BUTTON_MODEL {
		BOTH, 
		ONLY_LEFT, 
		ONLY_RIGHT,
		CENTER 
	}
	
	public enum SIZE {
		BIG, 
		MIDDLE,
		SMALL 
	}
	
	public enum KIND {
		HAS_PIC,
		NO_PIC
	}
	
	void Awake(){
		subLocalPos = subGO.transform.localPosition;
		cancelLocalPos = CancelGO.transform.localPosition;
	}
	public void SetContext(string message, string submitLabel, string cancelLabel, 
		string spriteName, SubmitEvent submitEvent, CancelEvent cancelEvent, CloseEvent closeEvent, 
			BUTTON_MODEL model, SIZE size, KIND kind, Hashtable args) {
		
		this.args = args;
		
		TxtContent.text = message;
		LbSubmit.text = submitLabel;
		LbCancel.text = cancelLabel;
		
		onSubmit = submitEvent;
		onCancel = cancelEvent;
		onClose = closeEvent;
		
		float subDelayShow = 0;
		float cancelDelayShow = 0;
		if (args != null) {
			if (args.ContainsKey(ARGS_SUB_DELAY)) {
				// The stored values must be boxed ints, since unboxing with (int) throws
				// InvalidCastException for any other type such as a float.
				subDelayShow = (int)args[ARGS_SUB_DELAY];
			}
			if (args.ContainsKey(ARGS_CANCEL_DELAY)) {
				cancelDelayShow = (int)args[ARGS_CANCEL_DELAY];
			}
		}
		dealWithButtonModel(model, subDelayShow, cancelDelayShow);
		dealWithSize(size);
		dealWithKind(kind);
	}
	
	private void dealWithButtonModel(BUTTON_MODEL model, float subDelayShow, float cancelDelayShow) {
		if (model == BUTTON_MODEL.BOTH) {
			subGO.transform.localPosition = subLocalPos;
			CancelGO.transform.localPosition = cancelLocalPos;
			
			delayShowButton(subGO, subDelayShow);
			delayShowButton(CancelGO, cancelDelayShow);
		}
		else if (model == BUTTON_MODEL.ONLY_LEFT) {
			// ONLY_LEFT moves submit into cancel's slot, while ONLY_RIGHT below keeps it in its
			// own.
			subGO.transform.localPosition = cancelLocalPos;
			
			delayShowButton(subGO, subDelayShow);
			NGUITools.SetActive(CancelGO, false);
		}
		else if (model == BUTTON_MODEL.ONLY_RIGHT) {
			subGO.transform.localPosition = subLocalPos;
			
			delayShowButton(subGO, subDelayShow);
			NGUITools.SetActive(CancelGO, false);
		}
		else {
			Vector3 centerLocalpos = subLocalPos;
			// Centers submit between both slots on x only: if they sat at x=-100 and x=100, submit
			// goes to x=0, keeping its own y and z.
			centerLocalpos.x = (subLocalPos.x + cancelLocalPos.x) / 2;
			subGO.transform.localPosition = centerLocalpos;
			
			delayShowButton(subGO, subDelayShow);
			NGUITools.SetActive(CancelGO, false);
		}
	}
	
	private void dealWithSize(SIZE size) {
		Vector3 scale = Vector3.one;
		
		if (size == SIZE.BIG) {
			scale *= 1;
		}
		else if (size == SIZE.MIDDLE) {
			scale *= 0.7f;
		}
		else {
			// SMALL falls here, giving half scale.
			scale *= 0.5f;
		}
		transform.localScale = scale;
	}
	
	private void dealWithKind(KIND k) {
		TxtContent.lineWidth = 350;
	}
	
	private void dealWithArgs(Hashtable args) {
		if (args == null) {
			return;
		}
		if (args.ContainsKey(ARGS_CONTENT)) {
			string content = args[ARGS_CONTENT].ToString();
			if (TxtContent != null) {
				TxtContent.text = content;
			}
		}
	}
	
	private void delayShowButton(GameObject goBtn, float delayTime) {
		// A zero or negative delay shows the button at once.
		if (delayTime > 0) {
			StartCoroutine(delaySetBtnVisible(goBtn, delayTime));
		} else {
			NGUITools.SetActive(goBtn, true);
		}
	}
	
	System.Collections.IEnumerator delaySetBtnVisible(GameObject goBtn, float delayTime) {
		if (goBtn != null) {
			NGUITools.SetActive(goBtn, false);
		}
		yield return new WaitForSeconds(delayTime);
		if (goBtn != null) {
			NGUITools.SetActive(goBtn, true);
		}
		// Replaces the message with ARGS_CONTENT only here, so that override applies only when at
		// least one button had a delay.
		dealWithArgs(args);
	}
	
	private void onClickSubmit() {
		if (onSubmit != null) {
			onSubmit();
		}
		dis();
	}
	
	private void onClickCancel() {
		if (onCancel != null) {
			onCancel();
		}
		dis();
	}
	
	private void onClickClose() {
		if (onClose != null) {
			onClose();
		}
		dis();
	}

	void dis(){
		UIManager.Instance.RemovePop();
		UIManager.Instance.CloseAndDispose(gameObject, "systemDlg/ConfirmDlg");
		// Clears the caller's own Hashtable, since only its reference was stored.
		if(args!=null){
			args.Clear();
		}
	}
}
