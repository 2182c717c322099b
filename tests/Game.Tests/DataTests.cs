using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Xunit;

public class JsonTests
{
	[Fact]
	public void ParsesToPlainShapes()
	{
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
		object[] ids = d["ids"] as object[];
		Assert.Equal(new object[] { 1, 2 }, ids);
		Assert.Equal("b", ((string[])d["names"])[1]);
		Assert.Equal(3, (int)(((object[])d["prog"])[0] as object[])[2]);
		Assert.Empty((object[])d["empty"]);
		Assert.Equal(1, (int)((Dictionary<string, object>)d["o"])["a"]);
	}

	[Fact]
	public void ConvertsToTheAskedType()
	{
		Dictionary<string, string> s = JSONFXControl.getJsonStr<Dictionary<string, string>>("{\"state\":\"1\",\"n\":2}");
		Assert.Equal("1", s["state"]);
		Assert.Equal("2", s["n"]);
		Dictionary<string, object>[] arr = JSONFXControl.getJsonStr<Dictionary<string, object>[]>("[{\"a\":1},{\"a\":2}]");
		Assert.Equal(2, (int)arr[1]["a"]);
		object[] nested = JSONFXControl.getJsonStr<object[]>("[[1,10],[2,20]]");
		Assert.Equal(20, (int)((object[])nested[1])[1]);
		Assert.Equal(7, (int)JSONFXControl.getJsonStr<Dictionary<string, object>>("{\"a\":7}")["a"]);
	}

	[Fact]
	public void ReadsNumberLists()
	{
		ArrayList ints = JSONFXControl.getJsonInts("[[1,2.0],[3,4]]", true);
		Assert.IsType<int>(((ArrayList)ints[0])[1]);
		ArrayList raw = JSONFXControl.getJsonInts("[[1,-2.5,3]]", false);
		Assert.Equal(-2.5, Convert.ToDouble(((ArrayList)raw[0])[1].ToString()));
	}

	[Fact]
	public void WritesAndRoundTrips()
	{
		Dictionary<string, string> info = new Dictionary<string, string>();
		info.Add("name", "球友\"1\"");
		info.Add("level", "3");
		string json = JSONFXControl.getJsonString(info);
		Assert.Equal("球友\"1\"", JSONFXControl.getJsonStr<Dictionary<string, string>>(json)["name"]);
		Assert.Equal("{\"a\":[1,2]}", JSONFXControl.getJsonObToStr(" { \"a\" : [ 1 , 2 ] } "));
		Dictionary<int, int> modes = new Dictionary<int, int>();
		modes.Add(3, 4);
		Assert.Equal("{\"3\":4}", JSONFXControl.getJsonString(modes));
	}
}

public class XmlTests
{
	const string Goods = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<content>\n <cdn url=\"http://127.0.0.1/\"/>\n <cues>\n" +
		"  <cue pnid=\"10000\" name=\"A&amp;B\"/>\n  <cue pnid=\"10001\">text<![CDATA[ more]]></cue>\n </cues>\n</content>";

	[Fact]
	public void BuildsThePathLayout()
	{
		XMLNode xml = XmlHelper.Parse(Concat(Encoding.UTF8.GetPreamble(), Encoding.UTF8.GetBytes(Goods)));
		Assert.Equal("http://127.0.0.1/", xml.GetNode("content>0>cdn>0")["@url"]);
		XMLNodeList cues = xml.GetNodeList("content>0>cues>0>cue");
		Assert.Equal(2, cues.Count);
		Assert.Equal("10000", ((XMLNode)cues[0])["@pnid"]);
		Assert.Equal("A&B", ((XMLNode)cues[0])["@name"]);
		Assert.Equal("text more", ((XMLNode)cues[1])["_text"]);
		Assert.Null(xml.GetNodeList("content>0>levels>0>level"));
	}

	static byte[] Concat(byte[] a, byte[] b)
	{
		byte[] r = new byte[a.Length + b.Length];
		a.CopyTo(r, 0);
		b.CopyTo(r, a.Length);
		return r;
	}
}

public class HelperTests
{
	[Fact]
	public void Hashes()
	{
		Assert.Equal(PlayerCache.UDID1, Helper.MD5("0"));
	}

	[Fact]
	public void SignsSortedParams()
	{
		Dictionary<string, string> p = new Dictionary<string, string>();
		p.Add("game", "g");
		p.Add("appid", "1");
		Assert.Equal("appid=1&game=gk", Helper.MakeKey(p, "k"));
	}

	[Fact]
	public void ConvertsUnixTime()
	{
		DateTime t = Helper.UnixToDateTime(1700000000);
		Assert.Equal(1700000000L, Helper.DateTimeToUnix(t));
	}

	[Fact]
	public void ShortensLongNumbers()
	{
		Assert.Equal("123456", Helper.getNumberStr(123456, 6));
		Assert.Equal("123万", Helper.getNumberStr(1234567, 6));
		Assert.Equal("23.46亿", Helper.getNumberStr(2345678901));
		Assert.True(Helper.isNumberic("10086"));
		Assert.False(Helper.isNumberic("10a"));
		Assert.False(Helper.isNumberic(""));
	}
}
