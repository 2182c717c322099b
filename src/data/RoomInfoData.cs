/*
 * Immutable room record that XmlConfig builds from a table node's attributes, with each value
 * exposed through a read-only property.
 */
namespace data
{
	public class RoomInfoData
	{
		/// <summary>
		/// The I.
		/// </summary>		
		private int id = 0;
		
		/// <summary>
		/// The NA.
		/// </summary>
		private string name = string.Empty;
		
		private int open = 0;
		
		private int level =0;
		
		
		private int money =0;
		
		private int bmoney = 0;
		
		/// <summary>
		/// Values are stored exactly as given, with no range checks. XmlConfig passes all zeros and
		/// an empty name as its not-found placeholder.
		/// </summary>
		public RoomInfoData (int id,string name, int open, int level, int money, int bmoney)
		{
			this.id = id;
			this.name = name;
			this.open = open;
			this.level = level;
			this.money = money;
			this.bmoney = bmoney;
		}
		
		
		/// <summary>
		/// Gets the I.
		/// </summary>
		/// <value>The I.</value>
		public int ID
		{
			get {return id;}
		}
		
		public string NAME
		{
			get {return name;}
		}
		
		public int OPEN
		{
			get {return open;}
		}
		
		public int LEVEL
		{
			get {return level;}
		}
		
		public int MONEY
		{
			get {return money;}
		}
		
		public int BMONEY
		{
			get {return bmoney;}
		}		
		
	}
}
