/*
 * Holds purchase invoice headers and lines as two separate flat lists; nothing here links a line
 * to its header. Both lists start empty, so VendorInfo's Invoices and Credits read without null
 * checks.
 */
using System.Collections.Generic;
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData
{
    public class PurchaseInvoiceHeaderAndLines
    {
        public PurchaseInvoiceHeaderAndLines()
        {
            Headers = new List<PurchaseInvoiceOrderHeaderErpModel>();
            Lines = new List<PurchaseInvoiceOrderLineErpModel>();
        }

        public List<PurchaseInvoiceOrderHeaderErpModel> Headers { get; set; }
        public List<PurchaseInvoiceOrderLineErpModel> Lines { get; set; }
    }
}
