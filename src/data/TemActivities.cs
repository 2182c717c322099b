/*
 * Holder whose constructor creates one StarActivitiesManager, plus StarData, a plain record of a
 * place and four probability integers.
 */
namespace data
{
	public class TemActivitiesManager
	{
		public StarActivitiesManager starManager;

		public TemActivitiesManager()
		{
			starManager = new StarActivitiesManager();
		}
	}
}

namespace data
{
	public class StarData
	{
		public int place;
		public int heightStarProbability;
		public int middleStarProbability;
		public int lowStarProbability;
		public int displayProbability;
		
		public StarData()
		{}
	}
}
