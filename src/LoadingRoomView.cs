/*
 * Loading screen that spins three rings every frame and shows a cancel button after the delay
 * passed to show. While it exists, it reports hall-error messages through ErrorManager. Start sets
 * GameConfig.isWaitingPrivateRoomAllocation and registers the error listener; OnDestroy removes
 * the listener and clears the flag.
 */
using UnityEngine;
using error;
using Elvevex.Net;
using Elvevex.Events;
using Elvevex;
/// <summary>
/// 加载房间
/// </summary>
public class LoadingRoomView : MonoBehaviour
{
    public GameObject buttonCancel;

    public Transform Turn_1;

    public Transform Turn_3;
	public Transform Turn_4;
	
	public UILabel LbContext;
	
	public delegate void CancelEvent();
	
	private CancelEvent onCancel;
	
	void Awake()
	{
		NGUITools.SetActive(buttonCancel, false);
	}

    // Use this for initialization
    void Start()
    {
		LbContext.text = "正在进入房间，请稍后... ...";
		SocketManager.RegistListener(CmdServer.Cmd_Back_Hall_Error, new EventMessage<CmdServer>.MessageHandler(onEventHander));
		GameConfig.isWaitingPrivateRoomAllocation = true;
    }
	
	private void onEventHander(IEventData<CmdServer> e)
	{
		var data = (EventData<CmdServer, data.HallErrorData>)e;
		// The prompt text is put back after the error is reported, so the view stays up and keeps
		// waiting.
		ErrorManager.showErrorCode(data.Data.error1, null, null, ErrorManager.ERROR_PLACE.SERVER);
		LbContext.text = "正在进入房间，请稍后... ...";
	}
    // Update is called once per frame
    void Update()
    {
        Turn_1.Rotate(0, 0, Time.deltaTime * (-100));
        Turn_3.Rotate(0, 0, Time.deltaTime * (-100));
		Turn_4.Rotate(0, 0, Time.deltaTime * (100));
    }
	
	public void show(float time, CancelEvent cancelEvent)
	{
		this.onCancel = cancelEvent;
		// The cancel callback is stored here; the button stays hidden, as Awake left it, until the
		// delay runs out.
		Invoke("delayShowCancelButton", time);
	}
	
	void delayShowCancelButton()
	{
		NGUITools.SetActive(buttonCancel, true);
	}

    void onButtonCancel()
    {
		SoundEffect.PlayCanelEffect();
        // The callback runs before the view is disposed. Without a prior show call it is null and
        // cancelling only closes the view.
        if (onCancel != null)
        {
            onCancel();
        }
        UIManager.Instance.CloseAndDispose(gameObject, "loading/LoadingRoomView");
    }
	
	void OnDestroy()
	{
		SocketManager.RemoveListener(CmdServer.Cmd_Back_Hall_Error, new EventMessage<CmdServer>.MessageHandler(onEventHander));
		GameConfig.isWaitingPrivateRoomAllocation = false;
	}
}
