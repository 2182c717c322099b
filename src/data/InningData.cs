/*
 * Holds the field, level and result of one inning.
 */
namespace data{
	public class InningData {
		public int field;
		public int level;
		public bool isWin;

		public InningData () {
		
		}

		public void setData(int field,int level,bool isWin){
			this.field = field;
			this.level = level;
			this.isWin = isWin;
		}
	}
}
