/*
 * Manages tenant-scoped message selections, each a named set of auth users and groups, and
 * anonymizes old deleted message items. Add and Update run a required-fields validator first and
 * return its messages without touching storage. Otherwise they write through
 * IVendorExtraNetStorage and commit with SaveChanges. Update rebuilds the user and group links
 * from the model, while Delete only stamps DeletedUtc on the selection and its links. Every
 * timestamp comes from the injected IDateTimeProvider rather than the system clock.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelveTix.Shared.Core.Data;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Core.Models;
using PelveTix.Shared.Core.Services;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using PelveTix.VendorExtraNet.Core.Models.Message;
using PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    /// <summary>
    /// Implements IAnonymizingService through AnonymizeItemsAsync, which works on message items
    /// rather than on selections.
    /// </summary>
    public class MessageSelectionService : IAnonymizingService
    {
        private readonly IVendorExtraNetStorage _storage;
        private readonly IDateTimeProvider _dateTimeProvider;

        public MessageSelectionService(IVendorExtraNetStorage storage, IDateTimeProvider dateTimeProvider)
        {
            _storage = storage;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// On any validation error the ServerResponse carries the messages and nothing is added. On
        /// success the selection and its link rows are added together, and the returned response
        /// has no errors set.
        /// </summary>
        public ServerResponse Add(AddMessageSelectionModel model, string tenantId)
        {
            var result = new ServerResponse();
            var validationResult = new MessageSelectionServiceAddValidator(model).Run();

            if (validationResult.Any())
            {
                result.Errors = validationResult;
                return result;
            }

            // Link rows are attached through the Groups and Users collections, so no
            // MessageSelectionId is set on them here; they are added along with the parent.
            var messageSelection = new MessageSelection(tenantId)
            {
                Name = model.Name,
                Description = model.Description,
                Groups = model.MessageGroupIds.Select(x => new MessageSelectionGroup(tenantId)
                {
                    AuthGroupId = x,
                    CreatedUtc = _dateTimeProvider.Now(),
                    ModifiedUtc = _dateTimeProvider.Now()
                }).ToList(),
                Users = model.MessageUserIds.Select(x => new MessageSelectionUser(tenantId)
                {
                    AuthUserId = x,
                    CreatedUtc = _dateTimeProvider.Now(),
                    ModifiedUtc = _dateTimeProvider.Now()
                }).ToList(),
                CreatedUtc = _dateTimeProvider.Now(),
                ModifiedUtc = _dateTimeProvider.Now()
            };
            _storage.Add(messageSelection);
            _storage.SaveChanges();


            return result;
        }

        /// <summary>
        /// Looks the selection up by id within the tenant, so a matching id under another tenant is
        /// reported as not found. The links are replaced wholesale, and all changes are committed
        /// by a single SaveChanges.
        /// </summary>
        public ServerResponse Update(UpdateMessageSelectionModel model, string tenantId)
        {
            var result = new ServerResponse();

            var validationResult = new MessageSelectionServiceUpdateValidator(model).Run();
            if (validationResult.Any())
            {
                result.Errors = validationResult;
                return result;
            }

            var storedEntity = _storage.MessageSelections
                .FirstOrDefault(x => x.Id == model.Id && x.TenantId == tenantId);

            if(storedEntity != null)
            {
                storedEntity.Name = model.Name;
                storedEntity.Description = model.Description;
                storedEntity.ModifiedUtc = _dateTimeProvider.Now();

                // ToList snapshots the collections so the Delete loops below do not enumerate the
                // navigation collections they may be changing.
                var users = storedEntity.Users.ToList();
                var groups = storedEntity.Groups.ToList();

                users.ForEach(x => _storage.Delete(x));
                groups.ForEach(x => _storage.Delete(x));

                // New links reference the selection through MessageSelectionId = model.Id, which
                // equals the stored entity's id after the lookup above. Example: stored users
                // {1,2} and model users {2,3} give two deletions and two inserts, not one of each.
                foreach (var item in model.MessageUserIds)
                {
                    _storage.Add(new MessageSelectionUser(tenantId)
                    {
                        AuthUserId = item,
                        MessageSelectionId = model.Id,
                        CreatedUtc = _dateTimeProvider.Now(),
                        ModifiedUtc = _dateTimeProvider.Now()
                    });
                }

                foreach (var item in model.MessageGroupIds)
                {
                    _storage.Add(new MessageSelectionGroup(tenantId)
                    {
                        AuthGroupId = item,
                        MessageSelectionId = model.Id,
                        CreatedUtc = _dateTimeProvider.Now(),
                        ModifiedUtc = _dateTimeProvider.Now()
                    });
                }

                _storage.SaveChanges();
                return result;
            }

            // Reached only when no selection matched both id and tenant.
            result.Errors.Add($"Could not find selection with id: {model.Id}");
            return result;
        }

        /// <summary>
        /// Soft delete: nothing is removed from storage. The selection and each of its user and
        /// group links get DeletedUtc and ModifiedUtc set to now, then one SaveChanges commits
        /// them.
        /// </summary>
        public ServerResponse Delete(int id, string tenantId)
        {
            var selection = _storage.MessageSelections.FirstOrDefault(x => x.Id == id && x.TenantId == tenantId);
            if(selection != null)
            {
                foreach (var item in selection.Users)
                {
                    item.ModifiedUtc = _dateTimeProvider.Now();
                    item.DeletedUtc = _dateTimeProvider.Now();
                }

                foreach (var item in selection.Groups)
                {
                    item.ModifiedUtc = _dateTimeProvider.Now();
                    item.DeletedUtc = _dateTimeProvider.Now();
                }

                selection.ModifiedUtc = _dateTimeProvider.Now();
                selection.DeletedUtc = _dateTimeProvider.Now();
                _storage.SaveChanges();
                return new ServerResponse();
            }

            return new ServerResponse()
            {
                Errors = new List<string>() { "Could not find selection" }
            };
        }

        /// <summary>
        /// Blanks Topic, Message and Sender of message items that were soft-deleted before the
        /// cutoff and not yet anonymized. Example: with 30 days, an item deleted 31 days ago is
        /// blanked, while one deleted 29 days ago is left alone.
        /// </summary>
        public async Task AnonymizeItemsAsync(int itemShouldBeAnonymousAfterTheseDays, CancellationToken cancellationToken = default)
        {
            var anonymousOlderThanThis = _dateTimeProvider.Now().AddDays(-itemShouldBeAnonymousAfterTheseDays);
            // DeletedUtc != null keeps live items out, and AnonymizedUtc == null makes repeated
            // runs skip items already blanked.
            var items = await _storage.MessageItems
                .Where(x => x.DeletedUtc != null && x.DeletedUtc < anonymousOlderThanThis && x.AnonymizedUtc == null)
                .ToListAsync(cancellationToken);

            foreach (var item in items)
            {
                item.Topic = "-";
                item.Message = "-";
                item.Sender = "-";
                item.ModifiedUtc = _dateTimeProvider.Now();
                // Stamping AnonymizedUtc is what excludes the item from the next run's query.
                item.AnonymizedUtc = _dateTimeProvider.Now();
            }

            await _storage.SaveChangesAsync(cancellationToken);
        }
    }
}
