/*
 * Carries a vendor's id and name for the current and source vendor cookies. The parameterless
 * constructors leave IsValid false. The copy constructors copy id and name from any BaseVendorInfo
 * and set IsValid to true without checking the source's own flag.
 */
namespace PelveTix.VendorExtraNet.Server.Helpers;

public class CurrentVendorInfo : BaseVendorInfo
{
    public CurrentVendorInfo()
    {
    }

    public CurrentVendorInfo(BaseVendorInfo baseVendorInfo)
    {
        VendorId = baseVendorInfo.VendorId;
        VendorName = baseVendorInfo.VendorName;
        IsValid = true;
    }
}


public class SourceVendorInfo : BaseVendorInfo
{
    public SourceVendorInfo()
    {
    }

    public SourceVendorInfo(BaseVendorInfo baseVendorInfo)
    {
        VendorId = baseVendorInfo.VendorId;
        VendorName = baseVendorInfo.VendorName;
        IsValid = true;
    }
}

public class BaseVendorInfo
{
    // Properties
    public string? VendorId { get; set; }
    public string? VendorName { get; set; }

    public bool IsValid { get; set; }
}
