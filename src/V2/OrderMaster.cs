/*
 * Request and result shapes for customer orders and customer deliveries, holding plain properties
 * and no logic. Create options carry a customer code, an optional document date, a total and item
 * lines; modify options pair an existing head entity with item lines; remove options carry only an
 * ID. Results derive from ApiResult and return the head with its detail entities.
 */
using PelneZa.Core.Model.SD;
using System;
using System.Collections.Generic;
using PelneZa.Data;
using PelneZa.Core.Model;

namespace PelneZa.Core.V2
{
    public class CustomerOrderMasterOpts : BaseOpts
    {
        public CustomerOrderMaster Head { get; set; }

        public CustomerOrderMasterStatus Status { get; set; }
    }

    public class CreateCustomerOrderOpts : BaseOpts
    {
        public DateTime? DocDate { get; set; }
        public string CustCode { get; set; }
        public decimal TotalPrice { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new instance can take items with Add at once, though a
        /// caller can still set it to null.
        /// </summary>
        public List<CreateCustomerOrderOptsItems> Items { get; set; } = new List<CreateCustomerOrderOptsItems>();
    }

    public class ModifyCustomerOrderOpts : BaseOpts
    {
        public CustomerOrderMaster Head { get; set; }
        /// <summary>
        /// Modify uses the same line shape as create, so order lines look alike whether created or
        /// changed.
        /// </summary>
        public List<CreateCustomerOrderOptsItems> Items { get; set; } = new List<CreateCustomerOrderOptsItems>();
    }

    /// <summary>
    /// Each line holds its own quantity, weight and price amounts; nothing here checks them against
    /// TotalPrice.
    /// </summary>
    public class CreateCustomerOrderOptsItems : BaseOpts
    {
        public long ItemID { get; set; }
        public decimal Qty { get; set; }

        public decimal Weight { get; set; }

        public decimal Price { get; set; }
        public decimal SupplyPrice { get; set; }

        public decimal VatPrice { get; set; }

        public decimal TotalPrice { get; set; }
    }

    public class RemoveCustomerOrderOpts : BaseOpts
    {
        public long ID { get; set; }
    }

    public class CreateCustomerDeliverOpts : BaseOpts
    {
        public string CustCode { get; set; }
        public DateTime? DocDate { get; set; }
        public decimal TotalPrice { get; set; }

        public List<CreateCustomerDeliverOptsItems> Items { get; set; } = new List<CreateCustomerDeliverOptsItems>();
    }

    public class ModifyCustomerDeliverOpts : BaseOpts
    {
        public CustomerDeliverMaster Head { get; set; }
        public List<CreateCustomerDeliverOptsItems> Items { get; set; } = new List<CreateCustomerDeliverOptsItems>();
    }

    public class CreateCustomerDeliverOptsItems : BaseOpts
    {
        public long ItemID { get; set; }

        /// <summary>
        /// Delivery lines have this field and order lines lack it; it may be null.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }
        public decimal Qty { get; set; }

        public decimal Weight { get; set; }

        public decimal Price { get; set; }
        public decimal SupplyPrice { get; set; }

        public decimal VatPrice { get; set; }

        public decimal TotalPrice { get; set; }
    }

    public class RemoveCustomerDeliverOpts : BaseOpts
    {
        public long ID { get; set; }
    }

    public class CreateCustomerOrderResult : ApiResult
    {
        public CustomerOrderMaster Head { get; set; }
        /// <summary>
        /// Empty by default, so a result holding only a head still has a usable list.
        /// </summary>
        public List<CustomerOrderDetail> Items { get; set; } = new List<CustomerOrderDetail>();
    }

    public class CreateCustomerDeliverResult : ApiResult
    {
        public CustomerDeliverMaster Head { get; set; }
        public List<CustomerDeliverDetail> Items { get; set; } = new List<CustomerDeliverDetail>();
    }
}
