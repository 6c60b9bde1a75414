using System;
using System.Data.SqlTypes;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.SetOffPeriod
{
    public class PreviousSetOffPeriod : ISetOffPeriod
    {
        public DateTime StartDay { get; set; }

        public DateTime LastDay { get; set; }

        public bool ShowPeriod { get; set; }

        public PreviousSetOffPeriod()
        {
            var year = DateTime.Today.Year;
            var month = DateTime.Today.Month;

            if (DateTime.Today.Day > 20) // Först på nuvarande periodens perod, alltså ska vi ha den föregående sista dagen på->
            {
                StartDay = SqlDateTime.MinValue.Value;
                LastDay = new DateTime(year, month, 20, 0, 0, 0);
            }
            else if (DateTime.Today.Day > 10)// Först på nuvarande periodens perod, alltså ska vi ha den föregående sista dagen på->
            {
                StartDay = SqlDateTime.MinValue.Value;
                LastDay = new DateTime(year, month, 10, 0, 0, 0);
            }
            // Först på nuvarande periodens perod, alltså ska vi ha den föregående sista dagen på
            else
            {
                StartDay = SqlDateTime.MinValue.Value;
                LastDay = new DateTime(year, month, 1, 0, 0, 0).AddDays(-1);
            }

            ShowPeriod = true;
        }
    }
}
