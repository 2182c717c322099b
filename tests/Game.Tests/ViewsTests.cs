using System.Collections;
using System.Text;
using data;
using Xunit;

public class TaskKindTests
{
	[Fact]
	public void ObjectiveIdsMatchTheClassesTaskConfigMakes()
	{
		int[] ids = {
			TaskQDataDefine.FIGHT, TaskQDataDefine.WIN_TIMES, TaskQDataDefine.REACH_LEVEL,
			TaskQDataDefine.TODAY_FIGHT, TaskQDataDefine.TODAY_WIN_TIMES, TaskQDataDefine.TODAY_PLACE_F,
			TaskQDataDefine.TODAY_PWTS, TaskQDataDefine.PLACE_FIGHT, TaskQDataDefine.PLACE_WIN_TIMES,
			TaskQDataDefine.ACTIVITY_PAY, TaskQDataDefine.ACT_PAY_MOUNT };
		foreach (int id in ids)
		{
			ArrayList arr = TaskConfig.analysisArr("[" + id + ",3,0,0]");
			TaskQDataBase q = TaskConfig.analysisTaskType(arr);
			Assert.Equal(id, q.defineTaskId);
		}
	}

	[Fact]
	public void TasksGoToTheTableOfTheirKindAndTakeProgress()
	{
		string xml = "<contents><tasks>" +
			"<task id=\"1\" kind=\"" + data.TaskData.SYSTEM + "\" isAccept=\"0\" dLevel=\"1\" uLevel=\"99\" tcontents=\"[[1,5]]\" award=\"[[1,100]]\"/>" +
			"<task id=\"2\" kind=\"" + data.TaskData.DAILY + "\" isAccept=\"0\" dLevel=\"1\" uLevel=\"99\" tcontents=\"[[2,3]]\" award=\"[[1,100]]\"/>" +
			"<task id=\"3\" kind=\"" + data.TaskData.ACCEPT + "\" isAccept=\"1\" dLevel=\"1\" uLevel=\"99\" tcontents=\"[[1,2]]\" award=\"[[1,100]]\"/>" +
			"<task id=\"4\" kind=\"" + data.TaskData.ACTIVITY + "\" isAccept=\"0\" dLevel=\"1\" uLevel=\"99\" tcontents=\"[[11,6]]\" award=\"[[1,100]]\"/>" +
			"</tasks></contents>";
		TaskManager m = new TaskManager();
		m.resert();
		m.level = 5;
		m.setTaskXml(XmlHelper.Parse(Encoding.UTF8.GetBytes(xml)));
		Assert.True(m.isXmlComplete);
		Assert.Same(m.getFromHash(data.TaskData.SYSTEM, 1), m.systemHash[1]);
		Assert.Same(m.getFromHash(data.TaskData.DAILY, 2), m.dailyHash[2]);
		Assert.Same(m.getFromHash(data.TaskData.ACCEPT, 3), m.acceptHash[3]);
		Assert.Same(m.getFromHash(data.TaskData.ACTIVITY, 4), m.activityHash[4]);

		// task 1 needs 5 games: 5 played completes it; task 2 needs 3 wins: 1 does not
		m.setCompleteTask("", "", "", "[[1," + TaskQDataDefine.FIGHT + ",5]]", "[[2," + TaskQDataDefine.WIN_TIMES + ",1]]", "");
		Assert.True(m.completeTask.ContainsKey(m.getFromHash(data.TaskData.SYSTEM, 1).sign));
		Assert.False(m.completeTask.ContainsKey(m.getFromHash(data.TaskData.DAILY, 2).sign));
	}
}

public class PlaceAndChipTests
{
	[Fact]
	public void PlacesAreEqualByIdAndType()
	{
		GamePlace a = new GamePlace() { PlaceId = 31, PlaceType = GameType.Challenge, Ante = 100 };
		GamePlace b = new GamePlace() { PlaceId = 31, PlaceType = GameType.Challenge, Ante = 200 };
		GamePlace c = new GamePlace() { PlaceId = 31, PlaceType = GameType.Money };
		Assert.True(a == b);
		Assert.True(a != c);
		Assert.False(new GamePlace() == GamePlace.eGP_PrivateRoom);
	}

	[Fact]
	public void OldPriceAndHotAreTheOldAmountAndLabel()
	{
		ChipData chip = new ChipData();
		chip.SetData(new System.Collections.Generic.Dictionary<string, object> { { "oldAmount", "12元" }, { "labelStr", "热卖" } });
		Assert.Equal("12元", chip.OldPrice);
		Assert.True(chip.IsHot);
		Assert.False(new ChipData().IsHot);
	}
}
