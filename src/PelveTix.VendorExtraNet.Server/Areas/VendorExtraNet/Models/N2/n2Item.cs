/*
 * Content tree node entity: ParentID together with Parent and Children forms a self-referencing
 * hierarchy. Each node also owns allowed roles, details and detail collections. The constructor
 * creates all four collections empty, so a new item can take children and details before it is
 * saved.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

public class n2Item
{
    public n2Item()
    {
        AllowedRoles = new List<n2AllowedRole>();
        Details = new List<n2Detail>();
        DetailCollections = new List<n2DetailCollection>();
        Children = new List<n2Item>();
    }

    public int ID { get; set; }
    public string Type { get; set; }
    public int? ParentID { get; set; }
    public string Title { get; set; }
    public string Name { get; set; }
    public string ZoneName { get; set; }
    public string TemplateKey { get; set; }
    public int? TranslationKey { get; set; }
    public DateTime? Created { get; set; }
    public DateTime? Updated { get; set; }
    public DateTime? Published { get; set; }
    public DateTime? Expires { get; set; }
    public int? SortOrder { get; set; }
    public bool? Visible { get; set; }
    public int? VersionOfID { get; set; }
    public string SavedBy { get; set; }
    public string AncestralTrail { get; set; }
    public int? VersionIndex { get; set; }
    public int? State { get; set; }
    public int? ChildState { get; set; }
    public int? AlteredPermissions { get; set; }
    public string MenuLogo { get; set; }

    public virtual ICollection<n2AllowedRole> AllowedRoles { get; set; }
    /// <summary>
    /// Marks n2Detail.ItemID as the foreign key this collection joins on.
    /// </summary>
    [ForeignKey("ItemID")]
    public virtual ICollection<n2Detail> Details { get; set; }
    public virtual ICollection<n2DetailCollection> DetailCollections { get; set; }
    public virtual ICollection<n2Item> Children { get; set; }
    public virtual n2Item Parent { get; set; }
}
