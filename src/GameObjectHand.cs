using UnityEngine;

/// <summary>
/// Makes views from prefabs under Resources: the copy becomes a child of parent under the given
/// name, at the given local position and scale (zero and one when left out).
/// </summary>
public static class GameObjectHand
{
	public static GameObject creatGameObject (Transform parent, string path, string name)
	{
		return creatGameObject (parent, path, name, Vector3.zero, Vector3.one);
	}

	public static GameObject creatGameObject (Transform parent, string path, string name, Vector3 pos)
	{
		return creatGameObject (parent, path, name, pos, Vector3.one);
	}

	public static GameObject creatGameObject (Transform parent, string path, string name, Vector3 pos, Vector3 scale)
	{
		GameObject go = NGUITools.AddChild (parent.gameObject, (GameObject)Resources.Load (path));
		go.name = name;
		go.transform.localPosition = pos;
		go.transform.localScale = scale;
		return go;
	}

	/// <summary>
	/// The frames of expression id: Resources "Expression/ID/0", "Expression/ID/1", ... up to the
	/// first one missing.
	/// </summary>
	public static Texture2D[] loadAllPic (int id)
	{
		System.Collections.Generic.List<Texture2D> pics = new System.Collections.Generic.List<Texture2D> ();
		Texture2D pic;
		while ((pic = Resources.Load ("Expression/" + id + "/" + pics.Count) as Texture2D) != null) {
			pics.Add (pic);
		}
		return pics.ToArray ();
	}
}
