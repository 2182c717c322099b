/*
 * Panel of money-room buttons that slides in and out from the left. Awake copies the money places.
 * Start fills each button's labels and lock mask from the place at the same index, then parks the
 * panel hidden. A click broadcasts enter_room_model with that button's place.
 */
using UnityEngine;

public class HallOnlineView : MonoBehaviour {
	public GameObject[] BtnGames;
	public GameObject[] LockMasks;
	public UILabel[] lbLevels;
	public UILabel[] lbNames;
	public UILabel[] lbAnte;
	public UILabel[] lbMinChips;
	public GameObject CLight;
	public GameObject OLitht;
	
	private bool isShow=false;
	public bool IsShow
	{
		get{return isShow;}
	}
	private UIManager ui;
	private AppController app;
	private GamePlace[] places;
	
	void Awake ()
	{
		ui = UIManager.Instance;
		app = AppController.Instance;
		places = app.XData.PlaceData.MoneyPlaces.ToArray ();
	}
	
	void Start ()
	{
		int level=app.Player.Level;
		int length=BtnGames.Length;
		// Every array parallel to BtnGames must be at least as long, and there must be at least as
		// many places as buttons.
		for(int i=0;i<length;i++){
			UIEventListener lis = UIEventListener.Get(BtnGames[i]);
			lis.onClick += onSelectGame;
			lbNames[i].text = places[i].PlaceName;
			lbAnte[i].text = places[i].Ante.ToString();
			lbMinChips[i].text = string.Format("准入 {0}", places[i].MinChips.ToString());
			lbLevels[i].text = string.Format("Level {0}", places[i].MinLevel);
			// The lock mask shows when IsRangeLevel rejects the player's level for that place.
			LockMasks[i].SetActive(!places[i].IsRangeLevel(level));
		}
		hideObject();
	}

	public void Show ()
	{
		isShow=true;
		gameObject.SetActive(true);
		TweenPosition.Begin(gameObject,0.3f,new Vector3(0,0,-5));
	}

	public void Hide ()
	{
		isShow=false;
		TweenPosition.Begin(gameObject,0.1f,new Vector3(-1000,0,-5));
		// Deactivation waits for the 0.1-second slide to finish.
		Invoke("hideObject",0.1f);
	}
	
	private void hideObject()
	{
		gameObject.SetActive(false);
		transform.localPosition = new Vector3(-1000,0,-5);
		CLight.SetActive(false);
	}
	
	private void onSelectGame (GameObject go)
	{
		SoundEffect.PlayBtnEffect();
		int index = System.Array.IndexOf(BtnGames,go);
		ui.Message.Boardcast<GamePlace>("enter_room_model", places[index]);
	}
}
