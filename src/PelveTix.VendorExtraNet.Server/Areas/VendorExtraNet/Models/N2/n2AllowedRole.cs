/*
 * Entity row that grants a named role on one n2Item, joined through ItemID and the n2Item
 * navigation.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

public class n2AllowedRole
{
    public int ID { get; set; }
    public int ItemID { get; set; }
    public string Role { get; set; }

    public virtual n2Item n2Item { get; set; }
}
