/*
 * Forecast table with three week columns. The top-level Week1 to Week3 label the columns, and List
 * starts empty. Each row repeats the week numbers beside its forecast, booked, ordered and left
 * counts for that week.
 */
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Forecast
{
    public class ForecastListViewModel
    {
        public ForecastListViewModel()
        {
            List = new List<ForecastListItem>();
        }

        public List<ForecastListItem> List { get; set; }
        public int Week1 { get; set; }
        public int Week2 { get; set; }
        public int Week3 { get; set; }

        /// <summary>
        /// Nested type, so outside code names it ForecastListViewModel.ForecastListItem; the suffix
        /// 1, 2 or 3 on each field picks the week column.
        /// </summary>
        public class ForecastListItem
        {
            public string ForecastId { get; set; }
            public string ArticleDescription { get; set; }
            public int Week1 { get; set; }
            public int Forecast1 { get; set; }
            public int Booked1 { get; set; }
            public int Ordered1 { get; set; }
            public int Left1 { get; set; }
            public int Week2 { get; set; }
            public int Forecast2 { get; set; }
            public int Booked2 { get; set; }
            public int Ordered2 { get; set; }
            public int Left2 { get; set; }
            public int Week3 { get; set; }
            public int Forecast3 { get; set; }
            public int Booked3 { get; set; }
            public int Ordered3 { get; set; }
            public int Left3 { get; set; }
        }
    }
}
