/*
 * Database access contract for the message entities. Reads go through read-only queryables, while
 * writes go through Add, Attach and Delete followed by a SaveChanges call. Implementations are
 * disposable, so whoever creates one, for example through the factory, owns disposing it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;

namespace PelveTix.VendorExtraNet.Core.Data
{
    /// <summary>
    /// This interface contains methods to access the database
    /// </summary>
    public interface IVendorExtraNetStorage : IDisposable
    {
        IQueryable<MessageItem> MessageItems { get; }
        IQueryable<MessageUser> MessageUsers { get; }
        IQueryable<MessageSelection> MessageSelections { get; }
        IQueryable<MessageSelectionUser> MessageSelectionUsers { get; }
        IQueryable<MessageSelectionGroup> MessageSelectionGroups { get; }

        IDbContextTransaction BeginTransaction();
        Task<IDbContextTransaction> BeginTransactionAsync();
        bool IsInMemory { get; }

        int SaveChanges();
        T Attach<T>(T entity) where T : class;
        T Add<T>(T entity) where T : class;
        T Delete<T>(T entity) where T : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<T> AddAsync<T>(T entity, CancellationToken cancellationToken = default(CancellationToken)) where T : class;
        /// <summary>
        /// A call with no argument binds to the parameterless BeginTransactionAsync overload, since
        /// C# prefers it over one that needs a default argument.
        /// </summary>
        Task<IDbContextTransaction> BeginTransactionAsync(CancellationToken cancellationToken = default(CancellationToken));
    }
}
