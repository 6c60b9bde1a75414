// Part of the stand-in for the PelveTix platform, which is not here: the stored-entity base and
// the no-op transaction used with the EF in-memory provider (which has no transactions).
using Microsoft.EntityFrameworkCore.Storage;

namespace PelveTix.Shared.Core.Data;

/// <summary>A stored, tenant-owned entity with its change times.</summary>
public class BaseEntity
{
    public BaseEntity()
    {
    }

    public BaseEntity(string tenantId)
    {
        TenantId = tenantId;
    }

    public int Id { get; set; }
    public string TenantId { get; set; }
    public DateTime CreatedUtc { get; set; }
    public DateTime ModifiedUtc { get; set; }
    public DateTime? DeletedUtc { get; set; }
}

/// <summary>A transaction that does nothing: with the in-memory provider every change is applied at SaveChanges.</summary>
public class InMemoryContextTransaction : IDbContextTransaction
{
    public Guid TransactionId { get; } = Guid.NewGuid();

    public void Commit()
    {
    }

    public Task CommitAsync(CancellationToken cancellationToken = default)
    {
        return Task.CompletedTask;
    }

    public void Rollback()
    {
    }

    public Task RollbackAsync(CancellationToken cancellationToken = default)
    {
        return Task.CompletedTask;
    }

    public void Dispose()
    {
    }

    public ValueTask DisposeAsync()
    {
        return ValueTask.CompletedTask;
    }
}
