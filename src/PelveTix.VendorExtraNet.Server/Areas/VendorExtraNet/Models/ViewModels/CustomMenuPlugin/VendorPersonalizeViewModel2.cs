/*
 * Reduced form of VendorPersonalizeViewModel that keeps the vendor ids and connection list but has
 * no cookie names or claim types; VendorConnections starts empty.
 */
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CustomMenuPlugin
{
    public class VendorPersonalizeViewModel2
    {
        public VendorPersonalizeViewModel2()
        {
            VendorConnections = new List<VendorConnectionItem>();
        }

        public string VendorId { get; set; }

        public List<VendorConnectionItem> VendorConnections { get; set; }
        public string SourceVendorId { get; set; }
    }
}
