/*
 * Rains chip sprites down the screen: on every other frame Update clones the ChipSprite template
 * with a random sprite name (1 to 6) and x position, then tweens it from StartY to EndY. After
 * Count clones, close disposes this object a second later.
 */
using System;
using UnityEngine;

public class AnimationChip : MonoBehaviour {
	const int Count = 60;

	const float StartY = 800f;
	const float EndY = -200f;

	public UISprite ChipSprite;

	int index;

	void Update() {
		if (Time.frameCount % 2 == 0) {
			if (index < Count) {
				CreateSprite();
				index++;
			} else if (index == Count) {
				Invoke("close", 1f);
				// Moving index past Count stops both branches, so close is scheduled only once.
				index = 101;
			}
		}
	}

	void CreateSprite()
	{
		GameObject newsprite = (GameObject)GameObject.Instantiate(ChipSprite.gameObject);
		newsprite.transform.parent = ChipSprite.transform.parent;
		newsprite.SetActive(true);

		UISprite usp = newsprite.GetComponent<UISprite>();

		usp.spriteName = Mathf.Round(UnityEngine.Random.value * 5 + 1).ToString();
		usp.MakePixelPerfect();

		TweenPosition twp = newsprite.GetComponent<TweenPosition>();
		twp.duration = 1.3f;
		float xpos = UnityEngine.Random.value * 1280f;
		twp.from = new Vector3(xpos, StartY, 0f);
		twp.to = new Vector3(xpos, EndY, 0f);
		twp.enabled = true;
	}

	void close() {
		UIManager.Instance.CloseAndDispose(this.gameObject, "animation/AnimationChips");
	}
}
