/*
 * Checks that the JSON helper turns text into plain CLR values, and that the task manager files
 * XML tasks by kind and marks them complete from progress strings. Numbers come back as int, as
 * long past the int range, or as double; record lists come back as dictionary arrays, text lists
 * as string arrays, and number and nested lists as object arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using data;
using Xunit;

public class JsonTests
{
	[Fact]
	public void ParsesToPlainShapes()
	{
		// 5000000000 exceeds int.MaxValue, so it must arrive as a long, while 1 stays an int and
		// 1.5 a double.
		Dictionary<string, object> d = JSONFXControl.getJsonDict("{\"flag\":1,\"big\":5000000000,\"f\":1.5,\"recv\":false,\"s\":\"x\",\"n\":null," +
			"\"list\":[{\"lid\":1}],\"ids\":[1,2],\"names\":[\"a\",\"b\"],\"prog\":[[1,2,3]],\"empty\":[],\"o\":{\"a\":1}}");
		Assert.Equal(1, (int)d["flag"]);
		Assert.Equal(5000000000L, (long)d["big"]);
		Assert.Equal(1.5, (double)d["f"]);
		Assert.False((bool)d["recv"]);
		Assert.Equal("x", d["s"]);
		Assert.Null(d["n"]);
		Assert.Single((object[])d["list"]);
		Assert.Equal(1, (int)((Dictionary<string, object>[])d["list"])[0]["lid"]);
		// as gives null for an int[], so the next check also pins the element type to object.
		object[] ids = d["ids"] as object[];
		Assert.Equal(new object[] { 1, 2 }, ids);
		Assert.Equal("b", ((string[])d["names"])[1]);
		Assert.Equal(3, (int)(((object[])d["prog"])[0] as object[])[2]);
		Assert.Empty((object[])d["empty"]);
		Assert.Equal(1, (int)((Dictionary<string, object>)d["o"])["a"]);
	}

	[Fact]
	public void TextDictionaryTakesEveryValueAsText()
	{
		// The number 2 becomes the text "2", and JSON null stays null.
		Dictionary<string, string> s = JSONFXControl.getJsonStr<Dictionary<string, string>>("{\"state\":\"1\",\"n\":2,\"x\":null}");
		Assert.Equal("1", s["state"]);
		Assert.Equal("2", s["n"]);
		Assert.Null(s["x"]);
	}

	[Fact]
	public void ReadsNumberLists()
	{
		// With true, 2.0 comes back as an int; with false only the element's text is checked,
		// parsed back to -2.5.
		ArrayList ints = JSONFXControl.getJsonInts("[[1,2.0],[3,4]]", true);
		Assert.IsType<int>(((ArrayList)ints[0])[1]);
		ArrayList raw = JSONFXControl.getJsonInts("[[1,-2.5,3]]", false);
		Assert.Equal(-2.5, Convert.ToDouble(((ArrayList)raw[0])[1].ToString()));
	}
}

public class TaskTests
{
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
		// Level 5 lies inside every task's dLevel to uLevel range of 1 to 99.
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
