/*
 * Entity that groups n2Detail rows under a name for an optional parent n2Item; the constructor
 * starts with an empty detail list, so new instances can be added to without a null check.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

public class n2DetailCollection
{
    public n2DetailCollection()
    {
        n2Detail = new List<n2Detail>();
    }

    public int ID { get; set; }
    public string Name { get; set; }
    public int? ItemID { get; set; }

    public virtual ICollection<n2Detail> n2Detail { get; set; }
    public virtual n2Item n2Item { get; set; }
}
