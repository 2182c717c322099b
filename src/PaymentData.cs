/*
 * Holds one purchasable item's level, chip amount and price, read from a parsed key-value
 * dictionary.
 */
using System.Collections.Generic;

public struct PaymentData {

    public int Index;
    public int Money;
    public int Price;

    /// <summary>
    /// 设置商品数据.
    /// </summary>
    /// <param name="data">Data.</param>
    public void SetData(Dictionary<string, object> data) {

        // A missing key leaves its field as it was, so on a new struct it stays 0.
        if (data.ContainsKey("level")) 
            Index = System.Convert.ToInt32(data["level"]);
    
        if (data.ContainsKey("chips")) 
            Money = System.Convert.ToInt32(data["chips"]);
    
        if (data.ContainsKey("prize")) 
            Price = System.Convert.ToInt32(data["prize"]);
    
    }
}
