using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 装扮数据: what a player has dressed up. Cue is the pnid of the cue in use and CueList the pnids
/// of the cues owned; the other parts are item ids (0 the default). The room socket carries all of
/// them for both players; for the local player they come from the "dressUp" reply, whose key "1"
/// holds the oid of the cue in use.
/// </summary>
public class DressData
{
	public int Cue;
	public int Ornament;
	public int TableBg;
	public int TableFigure;
	public int TableEdge;
	public int[] CueList;

	private int _cueOid;
	private CueGoodsOwned _currentCue;

	public DressData()
	{
	}

	/// <summary>
	/// The owned cues must already be set (PlayerData.SetPropData sets them first), since the cue
	/// in use is looked up among them.
	/// </summary>
	public void SetData(Dictionary<string, object> data)
	{
		if (data == null)
		{
			return;
		}
		if (data.ContainsKey("1"))
		{
			_cueOid = Convert.ToInt32(data["1"]);
		}
		_currentCue = null;
		Cue = getCurrentCue.pnid;
		refreshCueList();
	}

	/// <summary>
	/// 当前使用的球杆. An oid no longer owned falls back to the default cue (pnid 10000).
	/// </summary>
	public CueGoodsOwned getCurrentCue
	{
		get
		{
			if (_currentCue == null)
			{
				MyGoodsData goods = AppController.Instance.Player.myGoodsData;
				_currentCue = goods.getCueByOid(_cueOid);
				if (_currentCue == null)
				{
					_currentCue = goods.getDefaultCue;
				}
				if (_currentCue == null)
				{
					_currentCue = new CueGoodsOwned();
				}
			}
			return _currentCue;
		}
		set
		{
			_currentCue = value;
			_cueOid = value.oid;
			Cue = value.pnid;
			refreshCueList();
		}
	}

	private void refreshCueList()
	{
		CueGoodsOwned[] cues = AppController.Instance.Player.myGoodsData.getMyCueList;
		CueList = new int[cues.Length];
		for (int i = 0; i < cues.Length; i++)
		{
			CueList[i] = cues[i].pnid;
		}
	}
}
