/*
 * Model for choosing among a vendor's connected vendors. It carries the current and source vendor
 * ids and the list of connections, plus the cookie names and claim types under which the chosen
 * vendor's id and name are stored as strings. VendorConnections starts empty.
 */
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CustomMenuPlugin
{
    public class VendorPersonalizeViewModel
    {
        public VendorPersonalizeViewModel()
        {
            VendorConnections = new List<VendorConnectionItem>();
        }

        public string VendorId { get; set; }

        public List<VendorConnectionItem> VendorConnections { get; set; }
        public string SourceVendorId { get; set; }
        public string SelectedVendorIdCookieName { get; set; }
        public string SelectedVendorNameCookieName { get; set; }
        public string SelectedVendorNameClaimType { get; set; }
        public string SelectedVendorIdClaimType { get; set; }
    }

    /// <summary>
    /// Id and display name of one connectable vendor; VendorPersonalizeViewModel2 uses it too.
    /// </summary>
    public class VendorConnectionItem
    { 
        public string Id { get; set; }   
        public string Name { get; set; } 
    }
}
