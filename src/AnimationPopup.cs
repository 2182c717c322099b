/*
 * Pops an object in by scaling it from zero back to its current scale, with configurable easing,
 * length and delay. When item is unset, show animates this object.
 */
using UnityEngine;

public class AnimationPopup : MonoBehaviour {

	public GameObject item;
	public float delay;

	public UITweener.Method method = UITweener.Method.EaseInOut;
	public float during = 0.2f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show() {
		if(item==null)
			item  = this.gameObject;

		Vector3 v = item.transform.localScale;
		item.transform.localScale = Vector3.zero;

		TweenScale tws = TweenScale.Begin(item, during, v);
		tws.method = method;
		tws.delay = delay;
	}
}
