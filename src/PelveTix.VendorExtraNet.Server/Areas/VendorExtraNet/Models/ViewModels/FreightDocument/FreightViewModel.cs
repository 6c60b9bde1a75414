/*
 * Holds shipment-date choices and the picked date for a freight page.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument
{
    public class FreightViewModel
    {
        public FreightViewModel()
        {
            // Seeds one placeholder prompt entry so the list is never empty before real dates are
            // assigned.
            this.ShipmentDates = new SelectList(new List<string> { "-- Välj datum --" });
        }

        /// <summary>
        /// ShipmentDates
        /// </summary>
        public SelectList ShipmentDates { get; set; }

        /// <summary>
        /// SelectedShipmentDate
        /// </summary>
        public DateTime? SelectedShipmentDate { get; set; }
    }
}
