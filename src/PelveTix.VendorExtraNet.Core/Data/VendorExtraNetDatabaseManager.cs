/*
 * Entity Framework Core context for the message tables, exposed to callers through
 * IVendorExtraNetStorage. Through the interface each table is only an IQueryable. Add, delete,
 * attach and save come through explicit implementations that forward to the DbContext, so
 * interface callers cannot reach the DbSet directly. BeginTransaction and both BeginTransactionAsync
 * overloads return an InMemoryContextTransaction for the in-memory provider instead of
 * a database transaction.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using PelveTix.Shared.Core.Data;

namespace PelveTix.VendorExtraNet.Core.Data
{
    public class VendorExtraNetDatabaseManager : DbContext, IVendorExtraNetStorage
    {
        public VendorExtraNetDatabaseManager(DbContextOptions<VendorExtraNetDatabaseManager> options)
            : base(options)
        {
        }

        public DbSet<MessageItem> MessageItems { get; set; }
        IQueryable<MessageItem> IVendorExtraNetStorage.MessageItems => MessageItems;

        public DbSet<MessageUser> MessageUsers { get; set; }
        IQueryable<MessageUser> IVendorExtraNetStorage.MessageUsers => MessageUsers;

        public DbSet<MessageSelection> MessageSelections { get; set; }
        IQueryable<MessageSelection> IVendorExtraNetStorage.MessageSelections => MessageSelections;

        public DbSet<MessageSelectionUser> MessageSelectionUsers { get; set; }
        IQueryable<MessageSelectionUser> IVendorExtraNetStorage.MessageSelectionUsers => MessageSelectionUsers;

        public DbSet<MessageSelectionGroup> MessageSelectionGroups { get; set; }
        IQueryable<MessageSelectionGroup> IVendorExtraNetStorage.MessageSelectionGroups => MessageSelectionGroups;


        public IDbContextTransaction BeginTransaction()
        {
            // The in-memory provider has no real transactions, so contexts using it get an
            // InMemoryContextTransaction instead.
            if (IsInMemory)
            {
                return new InMemoryContextTransaction();
            }
            else
            { 
                return Database.BeginTransaction();
            }
        }

        public Task<IDbContextTransaction> BeginTransactionAsync()
        {
            return BeginTransactionAsync(CancellationToken.None);
        }

        /// <summary>
        /// Matches on a substring of the provider name, so any provider whose name contains
        /// InMemory takes the in-memory path.
        /// </summary>
        public bool IsInMemory { get { return Database.ProviderName.Contains("InMemory"); } } 

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Runs on every construction and adds lazy-loading proxies on top of the passed
            // options; navigation properties on the entities must then be virtual.
            optionsBuilder.UseLazyLoadingProxies();
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Tables with no explicit schema are mapped to the Custom schema.
            modelBuilder.HasDefaultSchema("Custom");
        }

        int IVendorExtraNetStorage.SaveChanges()
        {
            return this.SaveChanges();
        }

        T IVendorExtraNetStorage.Add<T>(T entity)
        {
            return this.Set<T>().Add(entity).Entity;
        }
        T IVendorExtraNetStorage.Delete<T>(T entity)
        {
            // Marks the entity Deleted; the row is removed only at the next SaveChanges.
            var deleted = this.Set<T>().Remove(entity);
            return deleted.Entity;
        }
        T IVendorExtraNetStorage.Attach<T>(T entity)
        {
            // Marks the entity as tracked but unmodified, so SaveChanges writes nothing for it
            // until a property changes.
            this.Entry(entity).State = EntityState.Unchanged;
            return entity;
        }

        Task<int> IVendorExtraNetStorage.SaveChangesAsync(CancellationToken cancellationToken)
        {
            return this.SaveChangesAsync(cancellationToken);
        }

        async Task<T> IVendorExtraNetStorage.AddAsync<T>(T entity, CancellationToken cancellationToken)
        {
            // Fails fast on null before touching the set; the synchronous Add has no such check.
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            var add = await this.Set<T>().AddAsync(entity, cancellationToken);
            return add.Entity;
        }

        public async Task<IDbContextTransaction> BeginTransactionAsync(CancellationToken cancellationToken = new CancellationToken())
        {
            return IsInMemory ? 
                await Task.FromResult(new InMemoryContextTransaction()) :
                await Database.BeginTransactionAsync(cancellationToken);
        }
    }
}
