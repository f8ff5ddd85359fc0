namespace PelneZa.Core.V2
{
    /// <summary>
    /// Holds the one stock service that the V2 services call for stock items and their history.
    /// </summary>
    public static class RxCoreService
    {
        public static RxCoreStockService StockService { get; } = new RxCoreStockService();
    }
}
