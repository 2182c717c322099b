// Auto-adaptive camera with full screen reservation size
// Attached to camera object, start, awake
using UnityEngine;
public class AdaptiveCamera : MonoBehaviour {
	public float size = 0;
	public float spaceWidth = 0;
	public float spaceHeight = 0;
	public int initWidth = 960;
	public int initHeight = 640;
	
	void Awake () {
		
		Camera camera = this.gameObject.GetComponent<Camera>();
		int width = Screen.width;
		int height = Screen.height;
		// Scales the 960x640 design to fit. For 1024x768, size is 1.0667 and spaceHeight 85.3;
		// orthographicSize is divided by 1.0667*640/768 = 0.889, so it grows 1.125 times.
		if ( initWidth != width || initHeight != height ){ // ignore compute with standard resolution
			size = width / (float)initWidth;
			// For 1136x640, width scaling gives 757 > 640, so size drops to 1 and spaceWidth is
			// 176.
			if (initHeight * size > height) {
				// width fit , height too large
				size = height / (float)initHeight;
				spaceWidth = width - size * initWidth;
			} else {
				// height fit, width too large
				spaceHeight = height - size * initHeight;
			}
			if(!camera.orthographic){
				camera.orthographic = true;
			}
			camera.orthographicSize /= (size*initHeight/height);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
