/*
 * Carries a single answer, the CanChangeFreightDocument flag, which is false unless set.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class ChangeFreightDocumentErpModel
{
    public bool CanChangeFreightDocument { get; set; }
}
