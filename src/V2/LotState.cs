namespace PelneZa.Core.V2
{
    /// <summary>
    /// Whether a lot is good stock (양품) or bad stock (불량).
    /// </summary>
    public enum LotState
    {
        Good,
        Bad
    }
}
