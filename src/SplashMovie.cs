/*
 * On awake, plays the logo movie full screen with hidden controls.
 */
using UnityEngine;

public class SplashMovie : MonoBehaviour {
	private void Awake () {
		Handheld.PlayFullScreenMovie ("movie_logo.mp4", Color.clear, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
	}
}
