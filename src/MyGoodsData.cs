/*
 * Inventory of cues the player owns, keyed by the per-copy oid from each item's "id". Each entry
 * is a CueGoodsOwned built from its catalogue template, so the goods config must be loaded before
 * SetData or insertCue runs. Lookups by pnid scan every entry in turn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MyGoodsData {

	private Dictionary<int,CueGoodsOwned> _cueGoods;

	public MyGoodsData()
	{
		_cueGoods = new Dictionary<int, CueGoodsOwned>();
	}

	public void SetData(Dictionary<string,object> arr)
	{
		if (arr == null)
		{
			return;
		}

		_cueGoods.Clear();

		// Each value is cast to a dictionary and must hold an "id" key, or the indexer below
		// throws.
		foreach (Dictionary<string,object> itemDict in arr.Values)
		{
			CueGoodsOwned cueData = new CueGoodsOwned();
			cueData.SetData(itemDict);
			int oid = Convert.ToInt32( itemDict ["id"]);
			_cueGoods[oid] = cueData;
		}
	}

	public CueGoodsOwned getCueByOid(int oid)
	{
		if (_cueGoods.ContainsKey(oid))
		{
			return _cueGoods[oid];
		}
		return null;
	}

	public CueGoodsOwned[] insertCue(Dictionary<string,object> arr)
	{
		if (arr == null)
		{
			return null;
		}

		List<CueGoodsOwned> lst = new List<CueGoodsOwned>();

		foreach (Dictionary<string,object> itemDict in arr.Values)
		{
			CueGoodsOwned cueData = new CueGoodsOwned();
			cueData.SetData(itemDict);
			int oid = Convert.ToInt32( itemDict ["id"]);
			// An existing oid is overwritten, so the returned array lists every parsed item, new
			// or replaced.
			_cueGoods[oid] = cueData;
			lst.Add(cueData);
		}

		return lst.ToArray();
	}

	public void deleteCueByOid(int oid)
	{
		if (_cueGoods.ContainsKey(oid))
		{
			_cueGoods.Remove(oid);
		}
	}

	/// <summary>
	/// 维修我的道具
	/// </summary>
	/// <param name="oid">Oid.</param>
	public void repairCueByOid(int oid)
	{
		// Unknown oids and non-repairable cues are left unchanged.
		if (_cueGoods.ContainsKey(oid))
		{
			CueGoodsOwned cueData = _cueGoods[oid];
			//可进行修复
			if (cueData.repairable == 1)
			{
				//将当前的耐久值修改回原来的耐久值
				cueData.curDurable = cueData.durable;
			}
		}

	}

	public bool hasCueByPnid(int pnid)
	{
		foreach (CueGoodsOwned cueData in _cueGoods.Values)
		{
			if (cueData.pnid == pnid)
			{
				return true;
			}
		}
		return false;
	}

	public CueGoodsOwned getCueByPnid(int pnid)
	{
		foreach (CueGoodsOwned cueData in _cueGoods.Values)
		{
			if (cueData.pnid == pnid)
			{
				return cueData;
			}
		}
		return null;
	}


	public CueGoodsOwned getRecycleCueByOid(int oid)
	{
		CueGoodsOwned cueGoodsOwned = getCueByOid( oid);
		return cueGoodsOwned;
	}


	public CueGoodsOwned[] getMyCueList
	{
		get
		{
			// Builds a fresh array on each read, in the dictionary's enumeration order.
			CueGoodsOwned[] cgoArr = new CueGoodsOwned[_cueGoods.Count];
			_cueGoods.Values.CopyTo( cgoArr ,0 );
			return cgoArr;
		}

	}

	public CueGoodsOwned getDefaultCue
	{
		get
		{
			CueGoodsOwned[] arr = this.getMyCueList;
			foreach(CueGoodsOwned cgo in arr)
			{
				// Gives the first owned copy with pnid 10000 in enumeration order, or null if
				// there is none.
				if (cgo.pnid == 10000)
				{
					return cgo;

				}
			}
			return null;

		}
	}
}
