/*
 * Fills one level row from XML attributes: id, exp, exp2, title and point.
 */
using UnityEngine;
using System;

public struct LevelData
{
    public int Level;
    public int MinExp;
    public int MaxExp;
    public string title;
    public int point;

    /// <summary>
    /// Reads all five attributes unconditionally, with no presence check.
    /// </summary>
    public void SetData(XMLNode node)
    {
        Level = Convert.ToInt32(node["@id"]);
        MinExp = Convert.ToInt32(node["@exp"]);
        MaxExp = Convert.ToInt32(node["@exp2"]);
        title = Convert.ToString(node["@title"]);
        point = Convert.ToInt32(node["@point"]);
    }
}
