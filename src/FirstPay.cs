/*
 * Reads first-payment reward state from a server dictionary.
 */
using System.Collections.Generic;

public struct FirstPay
{
    public bool HasPayAwards;
    public int rewardChips;
    public ChipData pay;

    /// <summary>
    /// A null dictionary clears the flag and rewardChips; otherwise only present keys change, and
    /// firstFlag is true only when it equals 1.
    /// </summary>
    public void SetData( Dictionary<string, object> dict)
    {
        if (dict != null)
        {
            if (dict.ContainsKey("firstFlag"))
            {
                HasPayAwards = System.Convert.ToInt32(dict["firstFlag"]) ==1;
            }
            if (dict.ContainsKey("rewardChips"))
            {
                this.rewardChips = System.Convert.ToInt32(dict["rewardChips"]);
            }
        }
        else
        {
            HasPayAwards = false;
            rewardChips = 0;
        }
    }
}
