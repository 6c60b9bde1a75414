/*
 * Transaction handler of the module's database, registered beside the storage and the factory.
 * Nothing in the module asks it for a transaction yet, so it holds nothing.
 */
namespace PelveTix.VendorExtraNet.Core.Data
{
    public class VendorExtraNetDbTransactionHandler
    {
    }
}
