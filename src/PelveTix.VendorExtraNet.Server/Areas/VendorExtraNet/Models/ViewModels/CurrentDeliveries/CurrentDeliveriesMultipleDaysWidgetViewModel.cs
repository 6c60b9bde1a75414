/*
 * Widget model that groups DeliveryStatisticErpModel rows under int keys in Days, plus a title and
 * link. Days is not initialized and stays null until assigned.
 */
using PelveTix.VendorExtraNet.Core.Erp.Models;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.CurrentDeliveries
{
    public class CurrentDeliveriesMultipleDaysWidgetViewModel
    {
        public Dictionary<int, List<DeliveryStatisticErpModel>> Days { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
    }
}
