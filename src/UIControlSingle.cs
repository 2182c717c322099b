using UnityEngine;

/// <summary>
/// Reuses all of UIControl's behaviour; the empty Start and Update hide the base Update, so the
/// room view's onUpDate is not called each frame.
/// </summary>
public class UIControlSingle : UIControl
{
	
	// Use this for initialization
	void Start ()
	{   
        
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    
}
