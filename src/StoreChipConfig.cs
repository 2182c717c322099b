/*
 * Loads the store's payment entries from XML into a dictionary keyed by ChipData.Id and hands them
 * out as an array. SetConfig clears earlier entries first, so each load replaces the previous one.
 */
using System.Collections.Generic;

public class StoreChipConfig
{
    private Dictionary<int, ChipData> _lstChips;
    
    public StoreChipConfig()
    {
        _lstChips = new Dictionary<int, ChipData>();
    }

    public void SetConfig(XMLNode xml)
    {
        _lstChips.Clear();
        XMLNodeList node_list = xml.GetNodeList("payments>0>payment");  
        ChipData chipData;
        foreach (XMLNode node in node_list)
        {
            chipData = new ChipData();
            chipData.SetData(node);
            // Add throws ArgumentException on a repeated Id and leaves the entries read before it
            // in place.
            _lstChips.Add(chipData.Id, chipData);
        }
    }

    public ChipData[] GetChips()
    {
        // Builds a new array on each call, so changing the array does not change the stored
        // dictionary.
        ChipData[] retChips = new ChipData[_lstChips.Count];
        _lstChips.Values.CopyTo(retChips, 0);
        return retChips;
    }

    public int GetCount()
    {
        return _lstChips.Count;
    }
}
