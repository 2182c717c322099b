/*
 * Puts a head picture on a target object's UITexture for a user. Empty seats, users with no icon
 * and the trusteeship marker use pictures from Resources. A remote icon first shows a loading
 * picture while PicLoader fetches it. Fetched pictures fill one cached slot for the local user and
 * one for everyone else. Completion only fills that slot and raises onHeadChange with the URL,
 * leaving the target unchanged, and Start must run before getHead.
 */
using UnityEngine;
using System.Collections;

public class GetAtlasUIManager : MonoBehaviour
{
	private Hashtable headPicHash;

	private Texture roomNoHeadTexture;
	private Texture boyTexture;
	private Texture girlTexture;
	private Texture loadingHeadTexture;
	private Texture trusteeshipTexture;

	private Texture myHeadTexture;
	private string myHeadStr;

	/// <summary>
	/// One slot serves every other user, so alternating between two rivals' icons downloads each of
	/// them again.
	/// </summary>
	private Texture otherHeadTexture;
	private string otherHeadStr;

	private GlobalConfig globalConfig;
	private PicLoader picloader;

	// Use this for initialization
	void Start ()
	{
		picloader = gameObject.GetComponent<PicLoader> ();
		globalConfig = gameObject.GetComponent<GlobalConfig> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// A cached texture is reused only while its stored URL equals userData.icon; otherwise the
	/// loading picture is shown and a fresh download is started.
	/// </summary>
	public void getHead (data.UserData userData, GameObject targeObj)
	{
		if (targeObj == null)
			return;

		UITexture myHeadUITT;
		if (targeObj.GetComponent<UITexture> ()) {
			myHeadUITT = targeObj.GetComponent<UITexture> ();
		}
		else {
			myHeadUITT = targeObj.AddComponent<UITexture> ();
		}

		if (userData == null) {
			if (roomNoHeadTexture == null) {
				roomNoHeadTexture = (Texture)Resources.Load ("pic/roomNoHead");
			}
			setHeadComplete (myHeadUITT, roomNoHeadTexture);
		} 
		else if (userData.icon == string.Empty) {

			// Sex 1 gets the boy picture; every other value gets the girl picture.
			if (userData.sex == 1) {
				if (boyTexture == null) {
					boyTexture = (Texture)Resources.Load ("pic/boyHead");
				}
				setHeadComplete (myHeadUITT, boyTexture);
			} 
			else {
				if (girlTexture == null) {
					girlTexture = (Texture)Resources.Load ("pic/girlHead");
				}
				setHeadComplete (myHeadUITT, girlTexture);
			}
		} 
		else if (userData.icon == "pic/trusteeshipHead") {
			// The trusteeship marker is a Resources path, so it is loaded locally rather than
			// downloaded.
			if (trusteeshipTexture == null) {
				trusteeshipTexture = (Texture)Resources.Load ("pic/trusteeshipHead");
			}
			setHeadComplete (myHeadUITT, trusteeshipTexture);
		} 
		else if (globalConfig.selfData.mid == userData.mid) {
			if (myHeadTexture == null || myHeadStr != userData.icon) {

				if (loadingHeadTexture == null) {
					loadingHeadTexture = (Texture)Resources.Load ("pic/loadingHead");
				}
				setHeadComplete (myHeadUITT, loadingHeadTexture);

				// The result arrives later in myHeadComplete or loadSelfPicError; neither sets
				// this UITexture, so it keeps the loading picture until getHead is called again.
				picloader.StartLoadPic (userData.icon, myHeadComplete, loadSelfPicError);
			}
			else {
				setHeadComplete (myHeadUITT, myHeadTexture);
			}
		}
		else {
			if (otherHeadTexture == null || otherHeadStr != userData.icon) {

				if (loadingHeadTexture == null) {
					loadingHeadTexture = (Texture)Resources.Load ("pic/loadingHead");
				}
				setHeadComplete (myHeadUITT, loadingHeadTexture);

				picloader.StartLoadPic (userData.icon, otherHeadComplete, loadRivalPicError);
			}
			else {
				setHeadComplete (myHeadUITT, otherHeadTexture);
			}
		}
	}

	public void myHeadComplete (Texture myHead, string url)
	{
		myHeadTexture = myHead;
		myHeadStr = url;

		events.ProcessEventDispatcher.Instance ().onHeadChange (url);
	}

	void otherHeadComplete (Texture myHead, string url)
	{
		otherHeadTexture = myHead;
		otherHeadStr = url;

		events.ProcessEventDispatcher.Instance ().onHeadChange (url);
	}

	/// <summary>
	/// The first call gives the UITexture an Unlit/Transparent material; later calls only swap its
	/// mainTexture when it differs.
	/// </summary>
	void setHeadComplete (UITexture myHeadUITT, Texture texture)
	{
		if (myHeadUITT.material == null) {
			Shader shader = Shader.Find ("Unlit/Transparent");
			Material mat = new Material (shader);
			mat.mainTexture = texture;
			myHeadUITT.material = mat;
		}
		else {
			if (myHeadUITT.material.mainTexture != texture) {
				myHeadUITT.material.mainTexture = texture;
			}
		}
	}

	/// <summary>
	/// Caches the empty-seat picture under the failed URL, so the next getHead for that URL shows
	/// it instead of downloading again.
	/// </summary>
	void loadSelfPicError (string url)
	{
		myHeadTexture = (Texture)Resources.Load ("pic/roomNoHead");
		myHeadStr = url;
		events.ProcessEventDispatcher.Instance ().onHeadChange (url);
	}

	void loadRivalPicError (string url)
	{
		otherHeadTexture = (Texture)Resources.Load ("pic/roomNoHead");
		otherHeadStr = url;
		events.ProcessEventDispatcher.Instance ().onHeadChange (url);
	}
}
