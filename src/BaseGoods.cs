/*
 * Holds one shop item's catalogue data read from XML attributes, with its payment record attached
 * separately through PaymentData. SetGoodsData fills the fields from a node, CopyTo pushes them
 * onto another instance, and isAvailableLevelToBuy checks a player level against the buy range.
 * Subclasses extend the first two methods and call the base versions first.
 */
using UnityEngine;
using System;


public class BaseGoods 
{
	public int pnid ;  // 道具编号
	public string name;// 道具名称
	public string description;// 道具描述 显示在道具购物的简单介绍
	public int buyLimit_minLevel;//购买需要的最低等级
	public int buyLimit_maxLevel;//购买限制最大等级
	public int unit;// 1 - 银子，2 - 金子
	public float price;// 价格
	public int recyclable;//是否可回收 0 - 不可回收，1 - 可回收
	public int recyclePrice;//回收价格
	public int repeat; // 0 - 不可拥有多个，1 - 可以拥有多个
	public string label;//标签，显示在角落
	public int quality; // 1白色，2-蓝色，3 - 绿色，4 - 橙色 ，5 - 紫色
	public string shopImageName; // 商城图片名称
	public string cueImageName; // 战斗场景中的道具图片名称
	public int sort; // 排序
	public int status; // 上下架标示

	/// <summary>
	/// GoodsConfig sets this after loading when a payment entry shares this item's pnid; otherwise
	/// it stays null.
	/// </summary>
	private IProductData payment = null;





	public BaseGoods(){}

	/// <summary>
	/// Every attribute is read unconditionally, and a non-numeric value makes the matching Convert
	/// call throw.
	/// </summary>
	public virtual void SetGoodsData(XMLNode node)
	{
		pnid = Convert.ToInt32 (node["@pnid"]);
		name = Convert.ToString (node ["@name"]);
		description = Convert.ToString (node["@des"]);
		buyLimit_minLevel = Convert.ToInt32 (node["@min_level"]);
		buyLimit_maxLevel = Convert.ToInt32 (node["@max_level"]);
		unit = Convert.ToInt32 (node["@unit"]);
		price = Convert.ToSingle (node["@price"]);
		recyclable = Convert.ToInt32 (node["@recyclable"]);
		recyclePrice = Convert.ToInt32 (node["@recyclable_price"]);
		repeat = Convert.ToInt32 (node["@repeat"]);
		label = Convert.ToString (node["@label"]);
		quality = Convert.ToInt32 (node["@quality"]);
		shopImageName = Convert.ToString (node["@icon_img"]);
		cueImageName = Convert.ToString (node["@room_img"]);
		sort = Convert.ToInt32(node["@sort"]);
		status = Convert.ToInt32(node["@status"]);
	}

	/// <summary>
	/// Copies into obj only when it is a BaseGoods or a subclass; any other object is left
	/// untouched.
	/// </summary>
	public virtual void CopyTo(object obj)
	{
		BaseGoods baseCue = obj as BaseGoods;
		if (baseCue != null) 
		{
			baseCue.pnid = this.pnid;
			baseCue.name = this.name;
			baseCue.description = this.description;
			baseCue.buyLimit_minLevel = this.buyLimit_minLevel;
			baseCue.buyLimit_maxLevel = this.buyLimit_maxLevel;
			baseCue.unit = this.unit;
			baseCue.price = this.price;
			baseCue.recyclable = this.recyclable;
			baseCue.recyclePrice = this.recyclePrice;
			baseCue.repeat = this.repeat;
			baseCue.label = this.label;
			baseCue.quality = this.quality;
			baseCue.shopImageName = this.shopImageName;
			baseCue.cueImageName = this.cueImageName;
			baseCue.sort = this.sort;
			baseCue.status = this.status;
			baseCue.PaymentData = this.PaymentData;
		}
	}

	/// <summary>
	/// Returns 0 when the level may buy, 1 when it is below the minimum, and 2 when it is above a
	/// nonzero maximum, since a maximum of 0 means no upper bound. For example, with min 5 and max
	/// 0, level 3 gives 1 and level 50 gives 0.
	/// </summary>
	public int isAvailableLevelToBuy(int level)
	{
		if (level < this.buyLimit_minLevel)
		{
			return 1;
		}
		if ((this.buyLimit_maxLevel != 0) && (level > this.buyLimit_maxLevel))
		{
			return 2;
		}
		return 0;
	}

	public IProductData PaymentData 
	{
		get
		{
			return payment;
		}
		set
		{
			payment = value;
		}
	}
}
