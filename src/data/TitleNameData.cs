using UnityEngine;


namespace data
{
	/// <summary>
	/// This is one level row: id, exp, exp2 and title. EXP2 is the threshold that getTitleByExp
	/// compares against.
	/// </summary>
	public class TitleNameData
	{
		
		/// <summary>
		/// The I.
		/// </summary>		
		private int id =0; // title对应的id
		
		/// <summary>
		/// The EX.
		/// </summary>
		private int exp =0;
		

		
		/// <summary>
		/// The EX2.
		/// </summary>
		private int exp2 =0;
		
		
		/// <summary>
		/// The TIT.
		/// </summary>
		private string title = "loading...";
		
		/// <summary>
		/// Initializes a new instance of the<see cref="data.TitleNameData"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="exp">Exp.</param>
		/// <param name="exp2">Exp2.</param>
		/// <param name="title">Title.</param>
		public TitleNameData( int id, int exp, int exp2, string title)
		{
			this.id = id;
			this.exp = exp;
			this.exp2 = exp2;
			this.title = title;
		}
		
		/// <summary>
		/// Gets the I.
		/// </summary>
		/// <value>The I.</value>
		public int ID
		{
			get {return id;}
		}
		
		/// <summary>
		/// Gets the EX.
		/// </summary>
		/// <value>The EX.</value>
		public int EXP
		{
			get {return exp;}
		}
		
		/// <summary>
		/// Gets the EX2.
		/// </summary>
		/// <value>The EX2.</value>
		public int EXP2
		{
			get {return exp2;}
		}
		
		/// <summary>
		/// Gets the TIT.
		/// </summary>
		/// <value>The TIT.</value>
		public string TITLE
		{
			get {return title;}
		}
	}
}
