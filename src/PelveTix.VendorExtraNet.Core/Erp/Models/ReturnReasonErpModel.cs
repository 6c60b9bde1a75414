/*
 * Code and text of a return reason; GetReturnReasons keeps each Code once.
 */
namespace PelveTix.VendorExtraNet.Core.Erp.Models;

public class ReturnReasonErpModel
{
    public string Code { get; set; }
    public string Description { get; set; }
}
