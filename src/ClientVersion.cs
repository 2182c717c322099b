/*
 * Parses client version details from a server dictionary: the forced-update flag, version number,
 * notice text, link and a money amount.
 */
using System;
using System.Collections.Generic;

public struct ClientVersion
{
    public bool IsForce;
    public int VersionCode;
    public string Content;
    public string LinkUrl;
    public int money;

    public void SetData(Dictionary<string, object> data)
    {
		if (data.ContainsKey("forceFlag"))
        {
			// Only a forceFlag of exactly 1 makes IsForce true; 0, 2 or any other number sets it
			// false.
			IsForce = Convert.ToInt32(data["forceFlag"])==1;
        }
        if (data.ContainsKey("version"))
        {
            VersionCode = Convert.ToInt32(data["version"]);
        }
        if (data.ContainsKey("notice"))
        {
            Content = Convert.ToString(data["notice"]);
        }
        if (data.ContainsKey("link"))
        {
            LinkUrl = Convert.ToString(data["link"]);
        }
        if (data.ContainsKey("money"))
        {
            money = Convert.ToInt32(data["money"]);
        }
    }
}
