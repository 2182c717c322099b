/*
 * Reads a sign-in reward from a server dictionary: Money from money and Ticket from coupon; absent
 * keys leave fields unchanged.
 */
using System;
using System.Collections.Generic;

public struct SignData
{
    public int Money;
    public int Ticket;

    public void SetData(Dictionary<string, object> data)
    {
        if (data.ContainsKey("money"))
        {
            Money = Convert.ToInt32(data["money"]);
        }
        if (data.ContainsKey("coupon"))
        {
            Ticket = Convert.ToInt32(data["coupon"]);
        }
    }
}
