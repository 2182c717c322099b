using UnityEngine;







public class UIControlOnline : MonoBehaviour
{
	public RoomUserView rivalUserView;
	public RoomUserView selfUserView;
	public RoomVSView roomVSView;

	[SerializeField]
    [HideInInspector]
	public RoomGameOverView gameOverView;
    public GameObject ballLibPublicItem;

	public Animator slideNewHandAnim;

	/// <summary>
	/// Nine slots are allocated here, though the serialized value from the scene may replace the
	/// array.
	/// </summary>
	public UISprite[] ballSprList = new UISprite[9];
    
	// Use this for initialization
	void Start ()
	{
       
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	

}
