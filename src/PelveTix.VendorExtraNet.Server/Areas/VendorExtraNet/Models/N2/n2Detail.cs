/*
 * Holds string constants that name content types, and the n2Detail entity. A detail is one named
 * value of an n2Item, with a Type string and one nullable column for each value kind.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

/// <summary>
/// Each value is the stored type name; two constants have values that differ from their own names,
/// so match stored data by value, not by constant name.
/// </summary>
public class ContentTypeAlias
{
    public const string ExtranetOdlarwebbenDeliveryRecordPage = "ExtranetOdlarwebbenDeliveryRecordPage";
    public const string ExtranetNewsItem = "ExtranetNewsItem";
    public const string ExtranetOdlarwebbenMarketInformationFlow = "ExtranetOdlarwebbenMarketInformationFlow";
    
    public const string ExtranetMarketInformation = "ExtranetMarketInformation";
    public const string ExtranetMenuItem = "ExtranetMenuLink";
    public const string QualatecProducerItem = "ProducerItem";
}

public class n2Detail
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Meta { get; set; }
    public string Type { get; set; }
    public string StringValue { get; set; }
    public int? LinkValue { get; set; }
    public double? DoubleValue { get; set; }
    public DateTime? DateTimeValue { get; set; }
    public bool? BoolValue { get; set; }
    public int? IntValue { get; set; }
    public byte[] Value { get; set; }
    public int ItemID { get; set; }
    /// <summary>
    /// Null when the detail belongs to no detail collection.
    /// </summary>
    public int? DetailCollectionID { get; set; }

    public virtual n2DetailCollection n2DetailCollection { get; set; }
    public virtual n2Item n2Item { get; set; }
}
