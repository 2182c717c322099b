/*
 * Payment record for one goods item. It carries the chip package's payment fields plus the pnid
 * that GoodsConfig uses to attach it to a cue. It fills itself only from an XML node and is
 * exposed through IProductData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 道具的支付需求
/// </summary>
public struct GoodsPaymentData:IProductData
{
	public int Id;
	public int Type;
	public string Name;
	public float Cost;
	public string Price;
	public int Amount;
	public string OldAmount;
	public int PayMode;
	public Dictionary<int, int> PayModeList;
	public int PayWay;
	public string Icon;
	public string labelStr;
	/// <summary>
	/// Links this payment to the goods entry with the same pnid; Id holds the separate proid
	/// attribute.
	/// </summary>
	public int Pnid;

    public string PayForURL;
    public string ProductName { get { return Name; } }

	public int ProductType { get { return Type; } }

	public float ProductCost { get { return Cost; } }

	public string ProductPrice { get { return Price; } }

	public int DefPayMode { get { return PayMode; } }

    public string PayURL { get { return PayForURL; } }
    
	public Dictionary<int, int> ListPayMode { get { return PayModeList; } }

    /// <summary>
    /// As in the chip package, payurl and priodsToPmodes are optional, and each keeps its prior
    /// value when absent.
    /// </summary>
    public void SetData(XMLNode node)
    {
        Id = Convert.ToInt32(node["@proid"]);
		Pnid = Convert.ToInt32(node["@pnid"]);
        Type = Convert.ToInt32(node["@type"]);
        Name = Convert.ToString(node["@name"]);
        Cost = Convert.ToSingle(node["@cost"]);
        Price = Convert.ToString(node["@price"]);
        Amount = Convert.ToInt32(node["@amount"]);
        OldAmount = Convert.ToString(node["@oldAmount"]);
        labelStr = Convert.ToString(node["@labelStr"]);
        PayMode = Convert.ToInt32(node["@paymode"]);

        if (node.ContainsKey("@payurl"))
        {
            PayForURL = Convert.ToString(node["@payurl"]);
        }
        if (node.ContainsKey("@priodsToPmodes"))
        {
            PayModeList = new Dictionary<int, int>();
            // Parsed as '|'-separated key:value pairs, so "1:3|2:5" gives {1→3, 2→5}. Pieces
            // without ':' are skipped, and a repeated key makes Add throw.
            string[] arr = node["@priodsToPmodes"].ToString().Split(new char[] { '|' });
            string[] itemArr;
            foreach (string str in arr)
            {
                itemArr = str.Split(new char[] { ':' });
                if (itemArr.Length > 1)
                {
                    PayModeList.Add(Convert.ToInt32(itemArr[0]), Convert.ToInt32(itemArr[1]));
                }
            }
        }
        PayWay = Convert.ToInt32(node["@payway"]);
        Icon = Convert.ToString(node["@icon"]);
    }
}
