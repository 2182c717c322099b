/*
 * Read-only product description: name, type, float cost, string price, default and listed pay
 * modes, pay URL.
 */
using System.Collections.Generic;

public interface IProductData
{
    string ProductName { get; }
    int ProductType { get; }
    float ProductCost { get; }
    string ProductPrice { get; }
    int DefPayMode { get; }
	
	string PayURL { get; }
    Dictionary<int, int> ListPayMode { get; }
}
