/*
 * A date range from StartDay to LastDay, plus a ShowPeriod flag, all settable.
 */
using System;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.SetOffPeriod
{
    public interface ISetOffPeriod
    {
        DateTime StartDay { get; set; }
        DateTime LastDay { get; set; }
        bool ShowPeriod { get; set; }
    }
}
