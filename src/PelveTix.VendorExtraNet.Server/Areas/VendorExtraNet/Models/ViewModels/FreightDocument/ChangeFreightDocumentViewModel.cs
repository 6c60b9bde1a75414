namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.FreightDocument
{
    public class ChangeFreightDocumentViewModel
    {
        public ChangeFreightDocumentViewModel()
        {
            Errors = new List<string>();
        }

        /// <summary>
        /// CanChangeFreightDocument
        /// </summary>
        public bool CanChangeFreightDocument { get; set; }

        /// <summary>
        /// Errors
        /// </summary>
        public ICollection<string> Errors { get; set; }

        /// <summary>
        /// InitialLoadFreight
        /// </summary>
        public string InitialLoadFreight { get; set; }
    }

    public class FetchedChangeFreightDocumentViewModel
    {
        public FetchedChangeFreightDocumentViewModel()
        {
            Errors = new List<string>();
        }

        /// <summary>
        /// No
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// Sender
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// SenderNo
        /// </summary>
        public string SenderNo { get; set; }

        /// <summary>
        /// SenderAddress
        /// </summary>
        public string SenderAddress { get; set; }

        /// <summary>
        /// SenderPostCode
        /// </summary>
        public string SenderPostCode { get; set; }

        /// <summary>
        /// SenderCity
        /// </summary>
        public string SenderCity { get; set; }

        /// <summary>
        /// ShipToName
        /// </summary>
        public string ShipToName { get; set; }

        /// <summary>
        /// ShipToAddress
        /// </summary>
        public string ShipToAddress { get; set; }

        /// <summary>
        /// ShipToPostCode
        /// </summary>
        public string ShipToPostCode { get; set; }

        /// <summary>
        /// ShipToCity
        /// </summary>
        public string ShipToCity { get; set; }

        /// <summary>
        /// ShippingAgentCode
        /// </summary>
        public string ShippingAgentCode { get; set; }

        /// <summary>
        /// QtyEURPallets
        /// </summary>
        public decimal QtyEURPallets { get; set; }

        /// <summary>
        /// QtyGreyPlasticPallets
        /// </summary>
        public decimal QtyGreyPlasticPallets { get; set; }

        /// <summary>
        /// QtyPalletsOnTruck
        /// </summary>
        public decimal QtyPalletsOnTruck { get; set; }

        /// <summary>
        /// ShipmentDate
        /// </summary>
        public DateTime ShipmentDate { get; set; }

        /// <summary>
        /// Errors
        /// </summary>
        public ICollection<string> Errors { get; set; }
    }
}
