/*
 * Stored version record: its content is held as VersionDataXml, with a nullable MasterID and
 * nullable publish, future-publish, expiry and save timestamps.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

public class n2Version
{
    public int ID { get; set; }
    public int? VersionIndex { get; set; }
    public string Title { get; set; }
    public int? MasterID { get; set; }
    public int? State { get; set; }
    public DateTime? Published { get; set; }
    public DateTime? FuturePublish { get; set; }
    public DateTime? Expired { get; set; }
    public DateTime? Saved { get; set; }
    public string SavedBy { get; set; }
    public string VersionDataXml { get; set; }
    public int? ItemCount { get; set; }
}
