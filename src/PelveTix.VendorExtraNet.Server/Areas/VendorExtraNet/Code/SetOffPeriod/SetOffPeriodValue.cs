/*
 * Turns a selected period value into a period object and tests dates against that period's bounds.
 */
using System;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.SetOffPeriod
{
    public class SetOffPeriodValue
    {
        public int CurrentPeriodCount { get; set; }

        public int PreviousPeriodCount { get; set; }

        /// <summary>
        /// A null or empty selection accepts every date; otherwise both bounds count as inside.
        /// </summary>
        public static bool CheckDate(string selectedValue, DateTime requestedReceiptDate)
        {
            if (string.IsNullOrEmpty(selectedValue)) return true;

            var period = GetSelectedPeriod(selectedValue);

            return period.LastDay >= requestedReceiptDate && period.StartDay <= requestedReceiptDate;
        }

        /// <summary>
        /// "1" gives the current period and "2" the previous one; anything else, null included,
        /// keeps the default period.
        /// </summary>
        public static ISetOffPeriod GetSelectedPeriod(string selectedValue)
        {
            ISetOffPeriod period = new SetOffPeriod();

            if (selectedValue == "1")
            {
                period = new CurrentSetOffPeriod();
            }
            else if (selectedValue == "2")
            {
                period = new PreviousSetOffPeriod();
            }

            return period;
        }

        /// <summary>
        /// Tests a date against the period selected by value "1".
        /// </summary>
        public static bool IsCurrentPeriod(DateTime currentPeriodDate)
        {
            return CheckDate("1", currentPeriodDate);
        }
    }
}
