/*
 * Exposes the CMS tables as an EF Core DbContext and also hands them out through the storage
 * interface as plain IQueryable sources, so services such as MarketInformationService can query
 * items, versions and details without depending on DbContext.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2
{
    public class N2CmsDatabase : DbContext, IN2CmsStorage
    {

        /// <summary>
        /// The options are typed to this context, which lets it be registered beside other contexts
        /// with its own provider and connection settings.
        /// </summary>
        public N2CmsDatabase(DbContextOptions<N2CmsDatabase> options)
            : base(options)
        { }

        public DbSet<n2Item> n2Item { get; set; }

        public DbSet<n2Version> n2Version { get; set; }

        public DbSet<n2Detail> n2Detail { get; set; }

        public DbSet<n2DetailCollection> n2DetailCollection { get; set; }

        public DbSet<n2AllowedRole> n2AllowedRole { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            //tell Entity the tables are named exact like we define
            modelBuilder.RemovePluralizingTableNameConvention();

            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Explicit interface members return the DbSets as IQueryable, so code holding only the
        /// storage interface can query but not add or remove entities.
        /// </summary>
        IQueryable<n2Item> IBaseCmsStorage.n2Item { get { return n2Item; } }
        IQueryable<n2Version> IBaseCmsStorage.n2Version { get { return n2Version; } }
        IQueryable<n2Detail> IBaseCmsStorage.n2Detail { get { return n2Detail; } }
        IQueryable<n2DetailCollection> IBaseCmsStorage.n2DetailCollection { get { return n2DetailCollection; } }
        IQueryable<n2AllowedRole> IBaseCmsStorage.n2AllowedRole { get { return n2AllowedRole; } }
    }
}
