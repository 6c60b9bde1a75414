/*
 * One returned line as plain properties; Date has a DateStr text twin that is set separately.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Report
{
    /// <summary>
    /// One returned line with its return reason's description.
    /// </summary>
    public class ReturnShipmentListItem
    {
        public DateTime Date { get; set; }
        public string DateStr { get; set; }
        public string DocumentNo { get; set; }
        public string Description { get; set; }
        public int LineNo { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasure { get; set; }
        public string No { get; set; }
        public decimal LineAmount { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal OrderQtyShipped { get; set; }
        /// <summary>
        /// Spelled OrderUnitofMeasure with a lowercase "of", unlike OrderUnitOfMeasure in the other
        /// list items. Views and mapping code must use this exact name.
        /// </summary>
        public string OrderUnitofMeasure { get; set; }
        /// <summary>
        /// A plain string, with IconDescription as its accompanying text.
        /// </summary>
        public string FontAwesomeIcon { get; set; }
        public string IconDescription { get; set; }
        public string ReturnReasonDescription { get; set; }
    }
}
