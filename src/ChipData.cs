/*
 * Value type describing one purchasable package, exposed through IProductData for payment code. It
 * fills itself either from an XML node, where most attributes are read directly, or from a
 * dictionary, where each field is set only if its key is present. Both routes parse the same
 * pipe-and-colon pay-mode string. Because it is a struct, SetData must be called on a variable or
 * an array element, not on a copy, for the values to stick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public struct ChipData : IProductData
{
    public int Id;
    public int Type;
    public string Name;
    public float Cost;
    public string Price;
    public int Amount;
    public string OldAmount;
    public int PayMode;
    public string PayForURL;
    public Dictionary<int, int> PayModeList;
    public int PayWay;
    public string Icon;
    public string labelStr;
    public string ProductName { get { return Name; } }

    public int ProductType { get { return Type; } }

    public float ProductCost { get { return Cost; } }

    public string ProductPrice { get { return Price; } }

    public int DefPayMode { get { return PayMode; } }

    public Dictionary<int, int> ListPayMode { get { return PayModeList; } }

    public string PayURL { get { return PayForURL; } }

    // The struck-out former price and the "hot" mark go by these names in the older shop tile.
    public string OldPrice { get { return OldAmount; } }

    /// <summary>
    /// Any non-empty label counts as hot; null and "" do not.
    /// </summary>
    public bool IsHot { get { return !string.IsNullOrEmpty(labelStr); } }

    /// <summary>
    /// Reads everything except payurl and priodsToPmodes unconditionally. When either optional
    /// attribute is absent, that field keeps its current value, which is null on a fresh struct.
    /// </summary>
    public void SetData(XMLNode node)
    {
        Id = Convert.ToInt32(node["@proid"]);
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
            // Pairs are separated by '|' and key from value by ':', so "1:3|2:5" yields {1→3,
            // 2→5}. A piece without ':' is skipped, anything after a second ':' is ignored, and a
            // key already added makes Dictionary.Add throw.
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

    /// <summary>
    /// 文字型 ：Name Price PayForURL labelStr Icon
    /// 数值型 ：Id Type Cost Amount PayMode PayWay
    /// 字典型 ：PayModeList
    /// </summary>
    /// <param name="dict"></param>
    public void SetData(Dictionary<string, object> dict)
    {
        // Keys absent from dict leave their fields as they were, so this call can lay a partial
        // update over earlier data.
        if (dict.ContainsKey("proid"))
        {
            Id = Convert.ToInt32(dict["proid"]);
        }
        if (dict.ContainsKey("type"))
        {
            Type = Convert.ToInt32(dict["type"]);
        }
        if (dict.ContainsKey("name"))
        {
            Name = Convert.ToString(dict["name"]);
        }
        if (dict.ContainsKey("cost"))
        {
            Cost = Convert.ToSingle(dict["cost"]);
        }
        if (dict.ContainsKey("price"))
        {
            Price = Convert.ToString(dict["price"]);
        }
        if (dict.ContainsKey("amount"))
        {
            Amount = Convert.ToInt32(dict["amount"]);
        }
        if (dict.ContainsKey("oldAmount"))
        {
            OldAmount = Convert.ToString(dict["oldAmount"]);
        }
        if (dict.ContainsKey("paymode"))
        {
            PayMode = Convert.ToInt32(dict["paymode"]);
        }
        if (dict.ContainsKey("payurl"))
        {
            PayForURL = Convert.ToString(dict["payurl"]);
        }
        if (dict.ContainsKey("priodsToPmodes"))
        {
            // A present key replaces the whole pay-mode table rather than merging into it; parsing
            // follows the XML overload.
            PayModeList = new Dictionary<int, int>();
            string[] arr = dict["priodsToPmodes"].ToString().Split(new char[] { '|' });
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
        if (dict.ContainsKey("payway"))
        {
            PayWay = Convert.ToInt32(dict["payway"]);
        }
        if (dict.ContainsKey("icon"))
        {
            Icon = Convert.ToString(dict["icon"]);
        }
        if (dict.ContainsKey("labelStr"))
        {
            labelStr = Convert.ToString(dict["labelStr"]);
        }
    }

}
