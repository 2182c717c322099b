/*
 * Collects a real name and ID-card number, checks them locally and sends them to the web server.
 * onSubmitCard calls callRegisterIdCard only when getInputCheckCode returns 0. The server's reply
 * arrives through registerComplte, subscribed in Start, which shows a tip and then calls onExit to
 * unsubscribe and destroy the view.
 */
using UnityEngine;
using elvevex;
using events;

public class AddictView : MonoBehaviour
{
	public GameObject errorPanel;
	public UIInput inputName;
	public UIInput inputIdCard;
	public GameObject btnCancel;

	private GlobalConfig globalConfig;
	private CallWebServer callWebServer;
	private SoundManager soundManager;

	void Awake()
	{
		globalConfig = GameObject.Find("GlobalHall").GetComponent<GlobalConfig>();
		callWebServer = GameObject.Find("WebServer").GetComponent<CallWebServer>();
		soundManager = globalConfig.soundManager;
	}

	// Use this for initialization
	void Start ()
	{
		errorPanel.SetActiveRecursively(false);
		ProcessEventDispatcher.Instance().registerIdCardCompleteMsg += registerComplte;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checked every frame: once selfData.onlineTime reaches 18000, the cancel button is hidden
		// and stays hidden.
		if (globalConfig != null && globalConfig.selfData != null && globalConfig.selfData.onlineTime >= 18000
		&& btnCancel.active == true) {
			btnCancel.SetActiveRecursively(false);
		}
	}

	void onExit()
	{
		soundManager.PlaySound ( soundManager.menu.clip, 0.6f );
		// Unsubscribed before Destroy so the dispatcher keeps no handler for a destroyed object.
		ProcessEventDispatcher.Instance().registerIdCardCompleteMsg -= registerComplte;
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}

	void onSubmitCard()
	{
		soundManager.PlaySound ( soundManager.menu.clip, 0.6f );
		if (onCheckInput())
		{
			callWebServer.callRegisterIdCard(inputName.text, inputIdCard.text);
		}
	}

	bool onCheckInput()
	{
		short index = getInputCheckCode();
		// Codes 1 and 2 move the panel beside the name field or the ID field respectively.
		errorPanel.SetActiveRecursively(index != 0);
		switch (index)
		{
          case 1:
			errorPanel.gameObject.transform.localPosition = new Vector3(100, -16, -10);
			break;
          case 2:
			errorPanel.gameObject.transform.localPosition = new Vector3(100, -75, -10);
			break;
		}
		return index == 0;
	}

	short getInputCheckCode()
	{
		string name = inputName.text;
		// The name must be at least two characters, all in the range U+4E00 to U+9FA5.
		if (!System.Text.RegularExpressions.Regex.IsMatch(name, "^[\u4e00-\u9fa5]+$")
		|| name.Length < 2)
		{
			return 1;
		}
		string idCard = inputIdCard.text;
		// Eighteen characters: a nonzero digit, five digits, 19 or 20, nine digits, then one
		// letter or digit.
		string regExpress = @"^[1-9][\d]{5}(19|20)[\d]{9}[A-Za-z0-9]$";
		if (!System.Text.RegularExpressions.Regex.IsMatch(idCard, regExpress))
		{
			return 2;
		}
		// The regex already fixed these positions to digits, so Parse cannot fail; for example,
		// 20120315 at index 6 gives year 2012, which is rejected below.
		int year = int.Parse(idCard.Substring(6, 4));
		int month = int.Parse(idCard.Substring(10, 2));
		int day = int.Parse(idCard.Substring(12, 2));
		if (year < 1900 || year > 2010)
		{
			return 2;
		}
		if (month < 1 || month > 12)
		{
			return 2;
		}
		if (day < 1 || day > 31)
		{
			return 2;
		}
		return 0;
	}

	void registerComplte(int flag)
	{
		if (flag == 1)
		{
			globalConfig.publishUISetting.gameTipsShow((int)GameTipsView.MsgType.SHENFEN, LangConfig.getString(266), string.Empty);
		}
		else
		{
			globalConfig.publishUISetting.gameTipsShow((int)GameTipsView.MsgType.CHENGJI, LangConfig.getString(267), string.Empty);
		}
		onExit();
	}
}
