using UnityEngine;

/// <summary>
/// A lit star and a dark star that are always shown in opposite states.
/// </summary>
public class SingleStarView : MonoBehaviour
{

public UISprite starLight;

public UISprite starDark;

// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

public void show(bool isShow)
{
	NGUITools.SetActive(starLight.gameObject,isShow);
	NGUITools.SetActive(starDark.gameObject,!isShow);
}
}
