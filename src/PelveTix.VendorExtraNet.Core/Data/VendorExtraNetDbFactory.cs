/*
 * Creates a new database context from one stored options object on every Create call; the caller
 * owns each context and is responsible for disposing it.
 */
using Microsoft.EntityFrameworkCore;

namespace PelveTix.VendorExtraNet.Core.Data
{
    public class VendorExtraNetDbFactory : IVendorExtraNetDbFactory
    {
        private readonly DbContextOptions<VendorExtraNetDatabaseManager> _dbContextOptions;

        public VendorExtraNetDbFactory(DbContextOptions<VendorExtraNetDatabaseManager> dbContextOptions)
        {
            _dbContextOptions = dbContextOptions;
        }

        public IVendorExtraNetStorage Create()
        {
            return new VendorExtraNetDatabaseManager(_dbContextOptions);
        }
    }
}
