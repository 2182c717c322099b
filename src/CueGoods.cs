/*
 * Extends the base goods record with cue stats, and adds an owned variant. The owned variant takes
 * its catalogue fields from the template for its pnid, then keeps its own current durability and
 * instance id on top.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CueGoods :BaseGoods
{
	// 可修复 0 - 不可修复，1 - 可修复
	public int repairable ;
	// 修复花销起始价格
	public int repairPrice;
	// 单局耐久消耗
	public int abrasion;
	// 最大耐久值
	public int durable;
	// 攻击力
	public int power;
	// 增加收益率%
	public int round;
	// 瞄准辅助线
	public int targetLine;
	// 母球预瞄辅助线
	public int whiteLine;
	// 每次持续时间
	public int time;
	// 每次惩罚消耗的经验
	public float exp;
	// tap值, 1 -系统道具，2 - 商城道具
	public int tabTag = 1;


	public CueGoods(){}

	override public void SetGoodsData(XMLNode node)
	{
		base.SetGoodsData(node);

		tabTag = Convert.ToInt32 (node["@tag"]);
		repairable = Convert.ToInt32 (node["@repairable"]);
		repairPrice = Convert.ToInt32 (node["@repairable_cost"]);
		abrasion = Convert.ToInt32 (node["@abrasion"]);
		durable = Convert.ToInt32 (node["@durable"]);
		power = Convert.ToInt32 (node["@power"]);
		round = Convert.ToInt32 (node["@round"]);
		targetLine = Convert.ToInt32 (node["@line"]);
		whiteLine = Convert.ToInt32 (node["@mline"]);
		time = Convert.ToInt32 (node["@time"]);
		exp = Convert.ToSingle (node["@exp"]);

		DebugUtils.Log("SetGoodsData name=" + name + " 是否上架=" + (status==1) + " repairPrice=" + repairPrice);
	}

	/// <summary>
	/// The base part is copied first; the cue fields follow only when obj is a CueGoods, so a plain
	/// BaseGoods target gets just the shared fields.
	/// </summary>
	public override void CopyTo (object obj)
	{
		base.CopyTo (obj);
		CueGoods baseCue = obj as CueGoods;
		if (baseCue != null) 
		{
			baseCue.tabTag = this.tabTag;
			baseCue.repairable = this.repairable;
			baseCue.repairPrice = this.repairPrice;
			baseCue.abrasion = this.abrasion;
			baseCue.durable = this.durable;
			baseCue.power=this.power;
			baseCue.round = this.round;
			baseCue.targetLine = this.targetLine;
			baseCue.whiteLine = this.whiteLine;
			baseCue.time = this.time;
			baseCue.exp = this.exp;
		}
	}

}

//包含自己的道具独有
public class CueGoodsOwned : CueGoods
{
	//部分拥有的道具需要更新

	//当前耐久值
	public int curDurable;
	// 每个道具都有一个数动态产生的oid
	public int oid;

	/// <summary>
	/// Starts from the pnid 10000 template so the instance has catalogue data even before SetData
	/// supplies a pnid.
	/// </summary>
	public CueGoodsOwned()
	{
		createCueGoods(10000);
	}

	public void SetData(Dictionary<string,object> obj)
	{
		if (obj == null)
		{
			return;
		}
		// The template copy overwrites pnid as well. A pnid absent from the config falls back to
		// entry 10000, so pnid ends up as 10000. CopyTo never touches curDurable or oid.
		if (obj.ContainsKey("pnid"))
		{
			pnid =Convert.ToInt32(obj["pnid"]);

			//根据pnid创建基本属性
			createCueGoods(pnid);
		}

		if (obj.ContainsKey("durable"))
		{
			curDurable = Convert.ToInt32(obj["durable"]);
		}

		if (obj.ContainsKey("id"))
		{
			oid = Convert.ToInt32(obj["id"]);
		}
	}

	public void createCueGoods(int pnid)
	{
		DebugUtils.Log("createCueGoods pnid=" +pnid);
		// This returns the shared catalogue object; CopyTo writes its fields into this instance,
		// so later field changes here leave the template as it was.
		CueGoods cueGoods = AppController.Instance.XConfig.goodsConfig.getCueGoodsByPnid(pnid);
		cueGoods.CopyTo(this);
	}
}
