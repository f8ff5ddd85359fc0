namespace PelneZa.Core.Model.SD
{
    /// <summary>
    /// 고객주문상태: the status of a customer order, as carried by a customer-order request. The
    /// project's code names none of its values.
    /// </summary>
    public enum CustomerOrderMasterStatus
    {
    }
}
