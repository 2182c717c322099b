/*
 * Fills the rules label from the exchange config's rule text on start.
 */
using UnityEngine;

public class ExchangeRuleView : MonoBehaviour {
	public UILabel TxtContext;
	public UIScrollBar slider;

	// Use this for initialization
	void Start () {
		TxtContext.text = AppController.Instance.XConfig.exchangeConfig.getRuleTxt();
	}

}
