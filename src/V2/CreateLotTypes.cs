namespace PelneZa.Core.V2
{
    /// <summary>
    /// How a stock-in creates its lot: always a new lot (Single), added to the item's first good
    /// lot with quantity, or a new lot when there is none (Merge), or several lots (Multi).
    /// </summary>
    public enum CreateLotTypes
    {
        Single,
        Merge,
        Multi
    }
}
