/// <summary>
/// One version number per resource group: notices, roles, chips, cues, goods, tasks, exchange.
/// </summary>
public struct ResVersion
{
    public int VerNotice;
    public int VerRoles;
    public int VerChips;
    public int VerCue;
    public int VerGoods;
    public int VerTasks;
    public int VerExchange;
}
