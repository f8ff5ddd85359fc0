namespace PelneZa.Core.V2
{
    /// <summary>
    /// How a stock change picks its lots: the lot the caller names by SmID (Manual), or the item's
    /// lots oldest first until the quantity is covered (Auto).
    /// </summary>
    public enum UpdateLotTypes
    {
        Manual,
        Auto
    }
}
