/*
 * Entity Framework Core context for the N2 CMS tables. It exposes each table as a DbSet and also,
 * through explicit IBaseCmsStorage members, as a plain IQueryable. Query code such as
 * N2QueryHelper can therefore read the tables without depending on the context type.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2;

public interface IBaseCmsStorage
{
    IQueryable<n2Item> n2Item { get; }
    IQueryable<n2Version> n2Version { get; }
    IQueryable<n2Detail> n2Detail { get; }
    IQueryable<n2DetailCollection> n2DetailCollection { get; }
    IQueryable<n2AllowedRole> n2AllowedRole { get; }
}

public class N2WebsiteCmsDatabase : DbContext, IWebsiteN2CmsStorage, IBaseCmsStorage
{
    public N2WebsiteCmsDatabase(DbContextOptions<N2WebsiteCmsDatabase> options)
        : base(options)
    {
    }

    public DbSet<n2Item> n2Item { get; set; }

    /// <summary>
    /// The explicit interface member returns the same DbSet typed as IQueryable, so callers holding
    /// IBaseCmsStorage can compose queries but reach no DbSet members.
    /// </summary>
    IQueryable<n2Item> IBaseCmsStorage.n2Item => this.n2Item;

    public DbSet<n2Version> n2Version { get; set; } = null!;
    public DbSet<n2Detail> n2Detail { get; set; } = null!;

    IQueryable<n2Version> IBaseCmsStorage.n2Version => this.n2Version;
    IQueryable<n2Detail> IBaseCmsStorage.n2Detail => this.n2Detail;

    public DbSet<n2DetailCollection> n2DetailCollection { get; set; } = null!;
    public DbSet<n2AllowedRole> n2AllowedRole { get; set; } = null!;

    IQueryable<n2DetailCollection> IBaseCmsStorage.n2DetailCollection => this.n2DetailCollection;
    IQueryable<n2AllowedRole> IBaseCmsStorage.n2AllowedRole => this.n2AllowedRole;

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Applied before base.OnModelCreating, so the base model configuration runs after this
        // convention call.
        modelBuilder.RemovePluralizingTableNameConvention();

        base.OnModelCreating(modelBuilder);
    }
}
