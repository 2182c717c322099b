/*
 * Settings dialog with four toggles: music, voice, sound effects and TargetBall. SetContext copies
 * the current values from SoundEffect and PlayerCache into the tabs and must run once the dialog
 * is created. Each click handler plays the button sound, stores the new value, then calls
 * SetContext again so the tabs show what was saved. The TargetBall toggle also broadcasts
 * set_target_ball, and onClose drops the tab references and closes the dialog by its URL.
 */
using UnityEngine;
using data;

public class RoomSettingItemView : MonoBehaviour
{

	public Tabbox BoxMusic;
	public Tabbox BoxVoice;
	public Tabbox BoxEffect;
    public Tabbox BoxTarget;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void SetContext()
	{
		SoundEffect Eff = SoundEffect.Instance;
		BoxMusic.IsTab = Eff.EnabledMusic;
		BoxVoice.IsTab = Eff.EnabledVoice;
		BoxEffect.IsTab = Eff.EnabledEffect;
        BoxTarget.IsTab = PlayerCache.TargetBall;
	}

	void onClickMusic( bool selected )
	{
		SoundEffect.PlayBtnEffect();
		SoundEffect.SetMusic( selected );
		SetContext();
	}

	void onClickVoice( bool selected )
	{
		SoundEffect.PlayBtnEffect();
		SoundEffect.SetVoice( selected );
		SetContext();
	}
	
	void onClickEffect( bool selected )
	{
		SoundEffect.PlayBtnEffect();
        SoundEffect.SetEffect(selected);
		SetContext();
	}
    void onClickTargetBall(bool selected)
    {
        SoundEffect.PlayBtnEffect();
        PlayerCache.TargetBall = selected;
        SetContext();      

        UIManager.Instance.Message.Boardcast("set_target_ball");
    }

	void onClose()
	{
		SoundEffect.PlayBtnEffect();
		BoxMusic = null;
		BoxVoice = null;
		BoxEffect = null;
        BoxTarget = null;

		UIManager.Instance.CloseAndDispose(GameConfig.ROOM_SETTING_UI_URL);
	}
}
