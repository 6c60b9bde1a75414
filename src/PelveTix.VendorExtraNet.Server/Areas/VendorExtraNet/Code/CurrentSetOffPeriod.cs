/*
 * Works out which third of the current month today falls in: days 1–10, days 11–20, or day 21 to
 * the month's last day. The constructor sets ShowPeriod to true.
 */
using System;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.SetOffPeriod;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class CurrentSetOffPeriod : ISetOffPeriod
    {
        public DateTime StartDay { get; set; }
        public DateTime LastDay { get; set; }
        public bool ShowPeriod { get; set; }
        public CurrentSetOffPeriod()
        {
            int year = DateTime.Today.Year;
            int month = DateTime.Today.Month;
            ShowPeriod = true;

            if (DateTime.Today.Day > 20)
            {
                StartDay = new DateTime(year, month, 21, 0, 0, 0);
                // The first of this month plus one month minus one day is this month's last day,
                // for example day 30 in a 30-day month; like the other LastDay values, it is at
                // midnight.
                var temp = new DateTime(year, month, 1);
                temp = temp.AddMonths(1);
                LastDay = temp.AddDays(-1);
            }
            else if (DateTime.Today.Day > 10)
            {
                StartDay = new DateTime(year, month, 11, 0, 0, 0);
                LastDay = new DateTime(year, month, 20);
            }
            else
            {
                StartDay = new DateTime(year, month, 1, 0, 0, 0);
                LastDay = new DateTime(year, month, 10, 0, 0, 0);
            }
        }
    }
}
