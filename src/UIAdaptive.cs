/*
 * On start, stretches the left and right objects' x scale to the camera's spaceWidth and the up
 * and down objects' y scale to spaceHeight, then keeps this object across scene loads.
 */
using UnityEngine;

public class UIAdaptive : MonoBehaviour {

	public AdaptiveCamera adaptiveCam;
	public GameObject leftObj;
	public GameObject rightObj;
	public GameObject upObj;
	public GameObject downObj;
	// Use this for initialization
	void Start () {
	
		Vector3 scaleVec = leftObj.transform.localScale;
		scaleVec.x = adaptiveCam.spaceWidth;

		leftObj.transform.localScale = scaleVec;
		// rightObj and downObj take the whole vector, so their other axes copy leftObj's and
		// upObj's.
		rightObj.transform.localScale = scaleVec;

		scaleVec = upObj.transform.localScale;
		scaleVec.y = adaptiveCam.spaceHeight;
		
		upObj.transform.localScale = scaleVec;
		downObj.transform.localScale = scaleVec;

		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
