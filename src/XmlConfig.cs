/*
 * Parses a configuration XML tree into level-title records and room records, which it stores in
 * one Hashtable keyed by a tag prefix plus the id, and then answers lookups from that table.
 * setXmlConfig must run before the getters. Until then getTitleByID, getTitleByExp and
 * getRoomInfoDataById return placeholder objects, and getAllTitle returns an empty array.
 * getTitleByExp and getAllTitle rebuild keys as level1, level2 and so on from a counter, so they
 * only find levels whose ids run from 1 to the parsed count.
 */
using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// Xml config.
/// </summary>
public class XmlConfig
{
	private int titlelength;
	private int roominfolength;
	/// <summary>
	/// Both record kinds share this table. The level and roomInfo prefixes keep a level and a room
	/// with the same id from colliding.
	/// </summary>
	private Hashtable titleHash = new Hashtable();
	private String LEVEL_TAG = "level";
	private String ROOMINFO_TAG = "roomInfo";
	public XmlConfig () {}
	
	public void setXmlConfig( XMLNode xml )
	{	
	
		XMLNodeList titlelist = xml.GetNodeList( "content>0>levels>0>level" );
		if( null != titlelist)
		{
			titlelength = titlelist.Count;			
			for (int n = 0; n < titlelength; n++)
			{
				XMLNode item = titlelist[ n ] as XMLNode;
				data.TitleNameData obj = new data.TitleNameData( Convert.ToInt32(item[ "@id" ])
																, Convert.ToInt32(item[ "@exp" ])
																, Convert.ToInt32(item[ "@exp2" ])
																, Convert.ToString(item[ "@title" ]));
				// Hashtable.Add throws ArgumentException on a duplicate key, so a repeated level
				// id fails here. So does a second setXmlConfig call on the same instance.
				titleHash.Add( LEVEL_TAG+obj.ID, obj );
			}
		}
		titlelist = null;
		titlelist = xml.GetNodeList( "content>0>tables>0>table" );
		if( null != titlelist)
		{
			roominfolength = titlelist.Count;			
			for (int n = 0; n < roominfolength; n++)
			{
				XMLNode item = titlelist[ n ] as XMLNode;
				data.RoomInfoData info = new data.RoomInfoData( Convert.ToInt32(item[ "@id" ])
																, Convert.ToString(item[ "@name" ])
																, Convert.ToInt32(item[ "@open" ])
																, Convert.ToInt32(item[ "@level" ]), Convert.ToInt32(item[ "@money" ])
																, Convert.ToInt32(item[ "@bmoney" ]));
				// A repeated room id, or a second setXmlConfig call, throws ArgumentException here
				// too.
				titleHash.Add( ROOMINFO_TAG+info.ID, info );
			}
		}
	}
	/// <summary>
	/// Gets the title by ID.
	/// </summary>
	/// <returns>The title by I.</returns>
	/// <param name="id">Identifier.</param>
	public data.TitleNameData getTitleByID( int id )
	{
		String tag = LEVEL_TAG+id;
		if( titleHash.ContainsKey( tag ) )
		{
			return (data.TitleNameData)titleHash[ tag ];
		}
		else
		{
			return new data.TitleNameData(0,0,0,"loading...");
		}
	}
	
	/// <summary>
	/// Gets the title by exp.
	/// </summary>
	/// <returns>The title by exp.</returns>
	/// <param name="exp">Exp.</param>
	public data.TitleNameData getTitleByExp( int exp )
	{
		String tag = string.Empty;
		// Returns the level just before the first one whose EXP2 exceeds exp. Example: with level1
		// EXP2 0 and level2 EXP2 100, exp 50 stops at i = 2 and returns level1. If no level
		// exceeds exp, the loop ends and the placeholder is returned.
		for( int i = 1; i < titlelength +1; i++ )
		{
			tag = LEVEL_TAG+i;
			if( titleHash.ContainsKey( tag ) )
			{
				data.TitleNameData obj = (data.TitleNameData)titleHash[ tag ];
				if( obj.EXP2 > exp  )
				{
					return (data.TitleNameData)titleHash[ LEVEL_TAG+(i-1) ];
				}
			}			
		}
		return new data.TitleNameData(0,0,0, "loading...");
	}
	
	

	/// <summary>
	/// Gets all title.
	/// </summary>
	/// <returns>The all title.</returns>
	public data.TitleNameData[] getAllTitle()
	{
		data.TitleNameData[] arr = new data.TitleNameData[ titlelength ];
		string tag = string.Empty;
		for( int i = 0; i < titlelength; i++ )
		{
			tag= LEVEL_TAG+(i+1);
			// A key missing from the table leaves a null slot in the array instead of throwing.
			arr[i] = (data.TitleNameData)titleHash[ tag ];
		}
		return arr;
	}
	
	
	public data.RoomInfoData getRoomInfoDataById( int  roomid )
	{
		String tag = ROOMINFO_TAG+roomid;
		if( titleHash.ContainsKey( tag ) )
		{
			return (data.RoomInfoData)titleHash[ tag ];
		}
		else
		{
			return new data.RoomInfoData(0,string.Empty,0,0,0,0);
		}
	}
	
}
