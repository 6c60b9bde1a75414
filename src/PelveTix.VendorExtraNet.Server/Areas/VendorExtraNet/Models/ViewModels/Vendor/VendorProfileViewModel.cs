/*
 * The vendor profile as plain properties with no logic: address and contact fields beside ERP
 * connection details such as ErpServiceName, TenantId and ApiDomain.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Vendor
{
    /// <summary>
    /// The vendor's profile as the ERP holds it.
    /// </summary>
    public class VendorProfileViewModel
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Contact { get; set; }
        public string CountryCode { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        /// <summary>
        /// IpNo and BisonNumber are plain strings; nothing here checks their format.
        /// </summary>
        public string IpNo { get; set; }
        public string Phone { get; set; }
        public string PostCode { get; set; }
        public string VatNo { get; set; }
        public string BisonNumber { get; set; }
        public string Country { get; set; }
        public string ErpServiceName { get; set; }
        public string TenantId { get; set; }
        public string ApiDomain { get; set; }
    }
}
