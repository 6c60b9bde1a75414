using Microsoft.AspNetCore.Mvc.Rendering;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Message;

/// <summary>
/// Select lists of the message types and levels, one item per enum value.
/// </summary>
public static class StaticListService
{
    public static IList<SelectListItem> GetMessageTypes()
    {
        return Enum.GetValues<MessageType>().Select(x => new SelectListItem(x.ToString(), ((int)x).ToString())).ToList();
    }

    public static IList<SelectListItem> GetMessageLevels()
    {
        return Enum.GetValues<MessageLevel>().Select(x => new SelectListItem(x.ToString(), ((int)x).ToString())).ToList();
    }
}
