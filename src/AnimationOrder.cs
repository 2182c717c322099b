/*
 * Slides the Items in and out along x. Show and Hide each schedule one staggered invoke per item,
 * and every invoke tweens the item at the shared index cursor, then steps the cursor forward or
 * back. Awake hides the object until Show runs.
 */
using UnityEngine;

public class AnimationOrder : MonoBehaviour {
	
	public Transform[] Items;
	public float FromX;
	public float ToX;

	int index;

	void Awake() {
		this.gameObject.SetActive(false);
		DebugUtils.Log("Awake", null);
	}

	// Use this for initialization
	void Start () {
	
	}

	public void Show() {
		this.gameObject.SetActive(true);
		index = 0;

		int count = Items.Length;
		DebugUtils.Log("onClickRule Show count=" + count, null);
		for (int i = 0; i < count; i++) {
			Invoke("showItem", i * 0.05f);
		}
	}

	public void Hide() {
		DebugUtils.Log("Hide", null);
		index = Items.Length-1;

		int count = Items.Length;
		for (int i = 0; i < count; i++) {
			Invoke("hideItem", i * 0.1f);
		}
		// Runs one step after the last hideItem: with four items, hideItem fires at 0 to 0.3 s and
		// hideOrder at 0.4 s.
		Invoke("hideOrder", count * 0.1f);
	}


	void showItem() {
		// Clamping keeps the shared cursor a valid index even if it has stepped past either end.
		index = Mathf.Clamp(index, 0, Items.Length-1);
		Transform t = Items[index];
		Vector3 from = t.localPosition;
		from.x = FromX;
		Vector3 to = t.localPosition;
		to.x =ToX;

		t.localPosition = from;
		UITweener tw = TweenPosition.Begin(t.gameObject, 0.1f, to);
		tw.method = UITweener.Method.EaseOut;

		index++;
	}

	void hideItem() {
		index = Mathf.Clamp(index, 0, Items.Length-1);
		Transform t = Items[index];
		Vector3 from = t.localPosition;
		from.x = ToX;
		Vector3 to = t.localPosition;
		to.x =FromX;

		t.localPosition = from;
		UITweener tw = TweenPosition.Begin(t.gameObject, 0.1f, to);
		tw.method = UITweener.Method.EaseOut;

		index--;
	}

	void hideOrder() {
		DebugUtils.Log("hideOrder", null);
		this.gameObject.SetActive(false);
	}
	
}
