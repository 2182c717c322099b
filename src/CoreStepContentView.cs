using UnityEngine;

/// <summary>
/// Container for stage entries; it starts hidden.
/// </summary>
public class CoreStepContentView : MonoBehaviour
{
SingleStepView[] stepList;

void Awake()
{
	NGUITools.SetActive(this.gameObject,false);
}
// Use this for initialization
void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

public void hide()
{
	NGUITools.SetActive(this.gameObject,false);
}

}
