/*
 * Pairs a purchase invoice order header with its order lines, and the constructor creates both so
 * neither starts out null.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData
{
    public class TestablePurchaseInvoiceOrder
    {
        public TestablePurchaseInvoiceOrder()
        {
            Order = new PurchaseInvoiceOrderHeaderErpModel();
            OrderLines = new List<PurchaseInvoiceOrderLineErpModel>();
        }

        public PurchaseInvoiceOrderHeaderErpModel Order { get; set; }
        public List<PurchaseInvoiceOrderLineErpModel> OrderLines { get; set; }
    }
}
