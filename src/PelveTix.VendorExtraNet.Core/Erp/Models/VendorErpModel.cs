/*
 * Plain holder of one vendor's ERP record; VendorInfo keeps it as Vendor and takes its VendorId
 * from Id. Clone copies it member by member. Every member is a string, int or bool, so the copy
 * shares nothing that can be changed in place, and editing the copy leaves the original as it was.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

/// <summary>
/// A vendor as the ERP holds it. EditFreightDocument is 1 when the vendor may change its freight
/// documents.
/// </summary>
public class VendorErpModel : IEntityCloneable
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public string Address2 { get; set; }
    public string PostCode { get; set; }
    public string City { get; set; }
    public string CountryRegionCode { get; set; }
    public string Contact { get; set; }
    public string PhoneNumber { get; set; }
    public string Email { get; set; }
    public string FaxNumber { get; set; }
    public string IpNumber { get; set; }
    public string VatRegistrationNumber { get; set; }
    public string OrganisationNumber { get; set; }
    public string GlobalGAPNumber { get; set; }
    public string CertifiedByOrganisationCode { get; set; }
    public string CertifiedByOrganisationCodeText { get; set; }
    public int EditFreightDocument { get; set; }
    public bool SendLabelInformation { get; set; }
    public bool ShowCustomerName { get; set; }

    public virtual object Clone()
    {
        return MemberwiseClone();
    }
}
