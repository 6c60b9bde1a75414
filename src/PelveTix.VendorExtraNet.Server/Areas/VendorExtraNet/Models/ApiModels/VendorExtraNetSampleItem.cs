/*
 * Sample item described by DataAnnotations and DefaultValue attributes. DefaultValue is only
 * metadata, so a new instance still holds 0, null and false.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ApiModels;

public class VendorExtraNetSampleItem
{
    [Required]
    [DefaultValue(1)]
    public long Id { get; set; }
    [Required]
    [DefaultValue("Name")]
    public string Name { get; set; }
    [Required]
    [DefaultValue(true)]
    public bool IsComplete { get; set; }
    [DefaultValue("")]
    public string Description { get; set; }
    [DefaultValue("CustomProperty")]
    public string CustomProperty { get; set; }
}
