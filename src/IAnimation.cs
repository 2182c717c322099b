/*
 * Callback pair an animated object implements to hear its animation start and end.
 */
using UnityEngine;

public interface IAnimation{
	void OnAnimationStart();
	void OnAnimationEnded();
}
