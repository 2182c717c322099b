/*
 * Holds shop goods and purchase records parsed from JSON dictionaries. GoodsData.setData reads a
 * flat goods record, keeps the whole record as JSON text, and parses the nested desc JSON for two
 * URLs and a description. BuyRecordData adds record fields and fills the inherited goods fields
 * from the record's embedded productDec JSON, not from the record itself. Properties are read-only
 * except STATUS and PAMOUT.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyRecordData : GoodsData {
	private int itemid;
	
	private int status;
	
	private int mid;
	
	private string time = string.Empty;
	private string timeDateStr = string.Empty;
	
	private string orderID = string.Empty;
	
	private string productID = string.Empty;
	
	private string transactionReceiptID = string.Empty;
	private string transactionReceiptStr = string.Empty;
	
	public BuyRecordData()
	{}
	
	public override void setData(Dictionary<string,object> data)
	{
		
		// Every key read here must exist, since the Dictionary indexer throws KeyNotFoundException
		// for a missing key. Values pass through ToString, so both numeric and string values
		// convert.
		itemid = System.Convert.ToInt32(data["id"].ToString());
		
		status = System.Convert.ToInt32(data["status"].ToString());
		mid = System.Convert.ToInt32(data["mid"].ToString());
		time = data["time"].ToString();
		// An empty time leaves TIMEDATASTR empty; otherwise the time is formatted as
		// year-month-day hour:minute for display.
		if(time != null && time != string.Empty )
		{
			timeDateStr = NumberHand.getDataTime(time, "{0:yyyy-MM-dd HH:mm}");
		}
		
		orderID = data["orderID"].ToString();
		
		productID = data["productID"].ToString();
		
		transactionReceiptID = data["transactionReceiptID"].ToString();
		transactionReceiptStr = data["transactionReceiptStr"].ToString();
		
		// The inherited goods fields, including ID, GETNAME, DESC and PCHIPS, come from this
		// nested product JSON. As a result, ID is the product's id while ITEMID is the record's
		// own id.
		string productDec = data["productDec"].ToString();
		if(productDec != null)
		{
			Dictionary<string, object> product = JSONFXControl.getJsonDict(productDec);
			base.setData(product);
		}
	}
	
	public int ITEMID
	{
		get { return itemid; }
	}
	
	/// <summary>
	/// STATUS is writable so a row can mark the record paid (2) after crediting; BuyRecordItemView
	/// shows the remedy button for 1.
	/// </summary>
	public int STATUS
	{
		get { return status; }
		set { this.status = value; }
	}

	public int MID
	{
		get { return mid; }
	}
	
	public string TIME
	{
		get { return time; }
	}

	public string TIMEDATASTR
	{
		get { return timeDateStr; }
	}
	
	public string ORDERID
	{
		get { return orderID; }
	}
	
	public string PRODUCTID
	{
		get { return productID; }
	}
	
	public string TRANSACTIONRECEIPTID
	{
		get { return transactionReceiptID; }
	}
	
	public string TRANSACTIONRECEIPTSTR
	{
		get { return transactionReceiptStr; }
	}
	
}


public class GoodsData 
{
	private int id;
	
	/// <summary>
	/// sid and appid keep these defaults only until setData overwrites them from the record.
	/// </summary>
	private int sid = 7;
	
	private int appid = 195;
	
	private int pmode;
	private float pamount;
	private float discount;
	private float pcoins;
	private int pchips;
	private int pcard;
	private int ptype;
	private int pnum;
	private string getname = string.Empty;
	private string url1 = string.Empty;
	private string url2 = string.Empty;
	private string desc = string.Empty;
	
	private int stag;
	
	private string dataString = string.Empty;
	
	public GoodsData()
	{}
	
	public virtual void setData(Dictionary<string,object> data)
	{
		// The full incoming record is kept as JSON text, and ChipShopItemView passes it to the
		// native payment call.
		dataString = JSONFXControl.getJsonString(data);
		id = System.Convert.ToInt32(data["id"].ToString());
		sid = System.Convert.ToInt32(data["sid"].ToString());
		appid = System.Convert.ToInt32(data["appid"].ToString());
		pmode = System.Convert.ToInt32(data["pmode"].ToString());
		pamount = System.Convert.ToSingle(data["pamount"].ToString());
		discount = System.Convert.ToSingle(data["discount"].ToString());
		pcoins = System.Convert.ToSingle(data["pcoins"].ToString());
		pchips = System.Convert.ToInt32(data["pchips"].ToString());
		pcard = System.Convert.ToInt32(data["pcard"].ToString());
		ptype = System.Convert.ToInt32(data["ptype"].ToString());
		pnum = System.Convert.ToInt32(data["pnum"].ToString());
		// getname is cast directly, so it must be a string or null; any other type throws
		// InvalidCastException.
		getname = (string)data["getname"];
		string goodsDesc = data["desc"].ToString();
		if(goodsDesc != null)
		{
			// desc holds a JSON object of its own, whose url1, url2 and desc entries must be
			// present and are cast to string.
			Dictionary<string,object> decData = JSONFXControl.getJsonDict(goodsDesc);
			url1 = (string)decData["url1"];
			url2 = (string)decData["url2"];
			desc = (string)decData["desc"];
		}
		stag = System.Convert.ToInt32(data["stag"].ToString());
	}
	
	public string DATASTRING
	{
		get { return dataString; }
	}

	public int ID
	{
		get { return id; }
		
	}

	public int SID
	{
		get { return sid; }
	}

	public int APPID
	{
		get { return appid; }
	}
	
	public int PMODE
	{
		get { return pmode; }
	}
	
	public float PAMOUT
	{
		get { return pamount; }
		set { pamount = value; }
	}
	
	public float DISCOUNT
	{
		get { return discount; }
	}
	
	public float PCOINS
	{
		get { return pcoins; }
	}
	
	public int PCHIPS
	{
		get { return pchips; }
	}
	
	public int PCARD
	{
		get { return pcard; }
	}
	
	public int PTYPE
	{
		get { return ptype; }
	}
	
	public int PNUM
	{
		get { return pnum; }
	}
	
	public string URL1
	{
		get { return url1; }
	}
	
	public string URL2
	{
		get { return url2; }
	}
	
	public string GETNAME
	{
		get { return getname; }
	}
	
	public string DESC
	{
		get { return desc; }
	}
	
	public int STAG
	{
		get { return stag; }
	}
}
