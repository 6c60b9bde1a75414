/*
 * The test ERP data of every tenant, kept in memory for the process (a singleton). Get creates an
 * empty TenantData for a tenant not stored yet (null for no tenant); Remove reports whether the tenant is gone
 * afterwards, so a tenant that was never stored counts as removed.
 */
using System.Collections.Concurrent;

namespace PelveTix.VendorExtraNet.Core.Data.InMemory
{
    public class TenantTestableInMemoryStorage
    {
        private readonly ConcurrentDictionary<string, TenantData> _tenants = new ConcurrentDictionary<string, TenantData>();

        public TenantData Get(string tenantId)
        {
            return tenantId == null ? null : _tenants.GetOrAdd(tenantId, _ => new TenantData());
        }

        public bool TryAdd(string tenantId, TenantData tenantData)
        {
            return _tenants.TryAdd(tenantId, tenantData);
        }

        public bool Remove(string tenantId)
        {
            _tenants.TryRemove(tenantId, out _);
            return !_tenants.ContainsKey(tenantId);
        }
    }
}
