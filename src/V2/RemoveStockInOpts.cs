/*
 * Options object extending BaseOpts with a lot update type and one stock-in item.
 */
using PelneZa.Core.Model.MM;

namespace PelneZa.Core.V2
{
    public class RemoveStockInOpts : BaseOpts
    {
        public UpdateLotTypes UpdateType { get; set; }

        public ItemStockInDetail Item { get; set; }

        /// <summary>
        /// Sets nothing, so UpdateType keeps its enum default and Item stays null until assigned.
        /// </summary>
        public RemoveStockInOpts()
        {
        }
    }
}
