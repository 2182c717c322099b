/*
 * Catalogue of cue goods and their payment records, built from one XML config and looked up by
 * pnid. SetConfig rebuilds both tables, then links each payment to the cue with the same pnid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class GoodsConfig 
{
	private Dictionary<int , CueGoods> _cueGoods;

	//key为pnid
	private Dictionary<int ,GoodsPaymentData> _payments;

	public GoodsConfig()
	{
		_cueGoods = new Dictionary<int, CueGoods>();
		_payments = new Dictionary<int, GoodsPaymentData>();
	}

	public void SetConfig(XMLNode xml)
	{
		// Clearing first lets a new config replace the old one without stale entries.
		_cueGoods.Clear();
		_payments.Clear();
		 string url = string.Empty;
		url = Convert.ToString (xml.GetNode ("content>0>cdn>0") ["@url"]);

		//球杆数据获取
		XMLNodeList cueList = xml.GetNodeList("content>0>cues>0>cue");
		CueGoods cg =null;
		foreach(XMLNode n in cueList)
		{
			cg = new CueGoods();
			cg.SetGoodsData(n);
			// A repeated pnid makes Add throw.
			_cueGoods.Add(cg.pnid,cg);
		}

		//下面的数据是支付的逻辑
		XMLNodeList paymentsList = xml.GetNodeList("content>0>payments>0>payment");
		GoodsPaymentData gpd ;
		// Runs after the cue loop so the lookup below finds the cues; a payment with no matching
		// cue is kept only in _payments.
		foreach (XMLNode n in paymentsList)
		{
			gpd = new GoodsPaymentData();
			gpd.SetData(n);
			_payments.Add(gpd.Pnid,gpd);
			//根据pnid添加到下面的商品中
			if (_cueGoods.ContainsKey(gpd.Pnid))
			{
				_cueGoods[gpd.Pnid].PaymentData = gpd;
			}
			
		}
	}
	
	public CueGoods getCueGoodsByPnid(int id)
	{
		
		// Empty config gives a blank CueGoods; an unknown id falls back to entry 10000; otherwise
		// the stored instance itself is returned.
		if (_cueGoods == null || _cueGoods.Count<=0)
		{
			return new CueGoods();
		}
		if (_cueGoods.ContainsKey(id))
		{
			return _cueGoods[id];
		}	
		return _cueGoods[10000];
	}

	public CueGoods[] getShopCueList()
	{
		List<CueGoods> arr = new List<CueGoods>();
		foreach (CueGoods cg in _cueGoods.Values)
		{
			if(cg.status == 1)
			{
				arr.Add(cg);
			}
		}
		return arr.ToArray();
	}

	public Dictionary< int, CueGoods> CUE_GOODS
	{
		get
		{
			return _cueGoods;
		}
	}
}
