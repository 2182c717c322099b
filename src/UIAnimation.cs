/*
 * Fades a GameObject in: alpha is set to 0, then tweens to 1 over 0.3 s, after which
 * OnAnimationEnded is sent to that object.
 */
using UnityEngine;

public class UIAnimation {

	Vector3 scaleFrom = Vector3.one * 0.3f;
	Vector3 scaleTo = Vector3.one;

	float delay = 0.1f;
	public UIAnimation() {

	}


	public void Start(GameObject go, IAnimation anim = null) {
		TweenAlpha twa = TweenAlpha.Begin(go, 0, 0);
		twa = TweenAlpha.Begin(go, 0.3f, 1);

		twa.eventReceiver = go;
		twa.method = UITweener.Method.EaseIn;
		twa.style = UITweener.Style.Once;
		twa.callWhenFinished = "OnAnimationEnded";
		if(anim != null) {
			anim.OnAnimationStart();
		}
	}
}
