/*
 * Holds one answer option of a survey question, its id and text, filled by
 * SurveysItemData.setData.
 */
namespace data{
	public class SurveysItemCeilData
	{
		//内容的id
		public int id;
		public string des;
		
		public SurveysItemCeilData ()
		{
			
		}
	
	}
}
