/*
 * Default period with display turned off, running from the earliest SQL Server datetime value up
 * to midnight at the start of today.
 */
using System;
using System.Data.SqlTypes;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.SetOffPeriod
{
    public class SetOffPeriod : ISetOffPeriod
    {
        public DateTime StartDay { get; set; }

        public DateTime LastDay { get; set; }

        public bool ShowPeriod { get; set; }

        public SetOffPeriod()
        {
            StartDay = SqlDateTime.MinValue.Value;
            LastDay = DateTime.Today;
            ShowPeriod = false;
        }
    }
}
