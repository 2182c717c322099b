/*
 * Describes one energy purchase option, read from a server dictionary with name, cost, amount and
 * type keys.
 */
using System;
using System.Collections.Generic;

public struct EnergyPaymentData
{
    public string Name;
    public int Cost;
    public int Amount;
    public int Type;

    /// <summary>
    /// Missing keys leave fields unchanged; on a default struct that means a null Name and zero
    /// numbers.
    /// </summary>
    public void SetData(Dictionary<string, object> data)
    {
        if (data.ContainsKey("name"))
        {
            Name = Convert.ToString(data["name"]);
        }
        if (data.ContainsKey("cost"))
        {
            Cost = Convert.ToInt32(data["cost"]);
        }
        if (data.ContainsKey("amount"))
        {
            Amount = Convert.ToInt32(data["amount"]);
        }
        if (data.ContainsKey("type"))
        {
            Type = Convert.ToInt32(data["type"]);
        }
    }
}
