// Stand-in for NGUI 2.x NGUITools: holds only what the game and these stand-ins call.
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// Plays nothing: there is no sound output.
	/// </summary>
	static public AudioSource PlaySound (AudioClip clip, float volume)
	{
		return null;
	}

	/// <summary>
	/// Random integer from min to max, both included.
	/// </summary>
	static public int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}

	/// <summary>
	/// The first active camera that draws the given layer.
	/// </summary>
	static public Camera FindCameraForLayer (int layer)
	{
		int layerMask = 1 << layer;
		Object[] cameras = Object.FindObjectsOfType(typeof(Camera));

		for (int i = 0; i < cameras.Length; ++i)
		{
			Camera cam = cameras[i] as Camera;
			if (cam != null && cam.enabled && (cam.cullingMask & layerMask) != 0) return cam;
		}
		return null;
	}

	/// <summary>
	/// Instantiates prefab as a child of parent at the parent's origin, with the parent's layer.
	/// </summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;

		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Adds a child object named "Sprite" (a sliced sprite when the atlas sprite has a border)
	/// showing spriteName from atlas.
	/// </summary>
	static public UISprite AddSprite (GameObject go, UIAtlas atlas, string spriteName)
	{
		UIAtlas.Sprite sp = (atlas != null) ? atlas.GetSprite(spriteName) : null;

		GameObject child = new GameObject("Sprite");
		Transform t = child.transform;
		t.parent = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = new Vector3(100f, 100f, 1f);
		child.layer = go.layer;

		UISprite sprite = (sp == null || sp.inner == sp.outer) ? child.AddComponent<UISprite>() : child.AddComponent<UISlicedSprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The first T on go or its parents.
	/// </summary>
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		T comp = go.GetComponent<T>();

		if (comp == null)
		{
			Transform t = go.transform.parent;

			while (t != null && comp == null)
			{
				comp = t.gameObject.GetComponent<T>();
				t = t.parent;
			}
		}
		return comp;
	}

	/// <summary>
	/// Detaches a GameObject from its parent before destroying it, so it is gone from the
	/// hierarchy at once.
	/// </summary>
	static public void Destroy (UnityEngine.Object obj)
	{
		if (obj != null)
		{
			if (obj is GameObject)
			{
				GameObject go = obj as GameObject;
				go.transform.parent = null;
			}
			UnityEngine.Object.Destroy(obj);
		}
	}

	/// <summary>
	/// Destroys obj; as on a device, this is the ordinary Destroy.
	/// </summary>
	static public void DestroyImmediate (UnityEngine.Object obj)
	{
		if (obj != null) UnityEngine.Object.Destroy(obj);
	}

	static public bool GetActive (GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Activates or deactivates go. Activating an object whose children are all inactive activates
	/// them too, recursively, as NGUI 2.x does.
	/// </summary>
	static public void SetActive (GameObject go, bool state)
	{
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate (Transform t)
	{
		t.gameObject.SetActive(true);

		for (int i = 0, imax = t.childCount; i < imax; ++i)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) return;
		}

		for (int i = 0, imax = t.childCount; i < imax; ++i)
		{
			Transform child = t.GetChild(i);
			Activate(child);
		}
	}

	/// <summary>
	/// Keeps the touch being handled from sending its click on release (a drag is under way).
	/// </summary>
	static public void DontSendClickEvent ()
	{
		if (UICamera.currentTouch != null) UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
	}
}
