/*
 * The demo setup matches loaders by exact Name and calls Init before reading TenantData.
 */
using PelveTix.VendorExtraNet.Core.Data.InMemory;

namespace PelveTix.VendorExtraNet.Core.Data.TestableData
{
    public interface ITestableData
    {
        void Init();
        string Name { get; }
        TenantData TenantData { get; }
    }
}
