/*
 * Plain container for tenant-scoped custom test data, holding two independent lists of name and
 * description items.
 */
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Core.CustomConfigImportExporter
{
    public class VendorExtraNetTestData
    {
        /// <summary>
        /// Both lists start empty, so callers can add items without null checks unless a setter
        /// later assigns null.
        /// </summary>
        public VendorExtraNetTestData()
        {
            TestCustomDataItems = new List<VendorExtraNetTestDataItem>();
            TestCustomDataItems2 = new List<VendorExtraNetTestDataItem>();
        }

        public string Id { get; set; }
        public string TenantId { get; set; }
        public List<VendorExtraNetTestDataItem> TestCustomDataItems { get; set; }
        public List<VendorExtraNetTestDataItem> TestCustomDataItems2 { get; set; }
    }

    public class VendorExtraNetTestDataItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
