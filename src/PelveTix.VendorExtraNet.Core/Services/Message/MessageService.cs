/*
 * Keeps a tenant's messages and their recipients: each MessageItem owns one MessageUser row per
 * recipient, which records when that user saw and answered it. Add, Update and UserAnsweredMessage
 * run their validator first and, on any error, return it in the ServerResponse without touching
 * storage. Delete only soft-deletes by stamping DeletedUtc, and AnonymizeItemsAsync later blanks
 * the text of items deleted longer ago than a given number of days. The edits a method makes are
 * stored by a single SaveChanges at its end.
 */
using Microsoft.EntityFrameworkCore;
using PelveTix.Shared.Core.Data;
using PelveTix.Shared.Core.Data.Entities;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Core.Models;
using PelveTix.Shared.Core.Models.Logging;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Core.Services.Logging;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using PelveTix.VendorExtraNet.Core.Models.Message;
using PelveTix.VendorExtraNet.Core.Models.Message.ValidationRules;
using PelveTix.VendorExtraNet.Core.Services.Message.ValidationRules;

namespace PelveTix.VendorExtraNet.Core.Services.Message
{
    public class MessageService : IAnonymizingService
    {
        private readonly IVendorExtraNetStorage _storage;
        private readonly IDateTimeProvider _dateTimeProvider;

        public MessageService(IVendorExtraNetStorage storage, IDateTimeProvider dateTimeProvider)
        {
            _storage = storage;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Looks the recipient row up by its own MessageUser Id, not by user id; an unknown id
        /// returns quietly without saving.
        /// </summary>
        public void UserSeenMessage(int messageUserId)
        {
            var item = _storage.MessageUsers.FirstOrDefault(x => x.Id == messageUserId);
            if (item != null)
            {
                item.UserSeenMessageUtc = DateTime.UtcNow;
                _storage.SaveChanges();
            }
        }
        public ServerResponse Add(AddMessageModel model, string tenantId)
        {
            var result = new ServerResponse();
            var validationErrors = new MessageServiceAddValidator(model).Run();
            if (validationErrors.Any())
            {
                result.Errors = validationErrors;
                return result;
            }

            // One recipient row per id, so a repeated id gives two rows and an empty list gives a
            // message nobody receives; MessageItemId stays unset because EF Core fills it from the
            // MessageUsers collection when the item is saved.
            var messageUsers = model.MessageUserIds.Select(x =>
                new MessageUser(tenantId)
                {
                    UserId = x,
                    CreatedUtc = _dateTimeProvider.Now(),
                    ModifiedUtc = _dateTimeProvider.Now()
                }).ToList();

            var item = new MessageItem(tenantId)
            {
                Sender = model.Sender,
                MessageLevel = model.MessageLevel,
                CreatedBySystem = model.CreatedBySystem,
                Topic = model.Topic,
                CreatedUtc = _dateTimeProvider.Now(),
                Message = model.Message,
                MessageType = model.MessageType,
                ModifiedUtc = _dateTimeProvider.Now(),
                MessageUsers = messageUsers
            };

            // Adding the item also tracks the recipient rows reachable through MessageUsers, so
            // one SaveChanges inserts both.
            _storage.Add(item);
            _storage.SaveChanges();
            return result;
        }
        /// <summary>
        /// Records one recipient's answer, found by user id and message id together, and closes the
        /// message once every recipient row for it has an answer.
        /// </summary>
        public ServerResponse UserAnsweredMessage(string userId, int messageItemId, string answer)
        {
            var result = new ServerResponse();
            var validationErrors = new MessageServiceUserAnsweredValidator(answer).Run();
            if (validationErrors.Any())
            {
                result.Errors = validationErrors;
                return result;
            }

            var messageUser = _storage.MessageUsers.FirstOrDefault(x => x.UserId == userId && x.MessageItemId == messageItemId);
            if (messageUser != null)
            {
                // One timestamp serves the recipient row and, if this answer is the last, the
                // message, so the close time equals the last answer time.
                var now = DateTime.UtcNow;
                messageUser.UserAnsweredUtc = now;
                messageUser.UserAnswerToMessage = answer;

                //check if all user has answered - then message is closed (set UserAnsweredUtc in MessageItem)
                var messagedUsers = _storage.MessageUsers.Where(x => x.MessageItemId == messageItemId).ToList();
                // The query hands back the already tracked row for this user with its new
                // UserAnsweredUtc, so the current answer counts: with three recipients of whom two
                // answered earlier, this third answer makes All true and closes the message.
                if (messagedUsers.All(x => x.UserAnsweredUtc.HasValue))
                {
                    var messageItem = _storage.MessageItems.FirstOrDefault(x => x.Id == messageItemId);

                    if (messageItem != null)
                    {
                        messageItem.UserAnsweredUtc = now;
                    }

                }

                _storage.SaveChanges();
                return result;

            }
            // Reached when this user is not a recipient of that message; nothing is saved.
            result.Errors.Add("Could not update user accepted message");
            return result;

        }
        /// <summary>
        /// Validation runs first. Then every editable field of an existing message of the tenant is
        /// overwritten, and an id missing from the tenant returns an error instead.
        /// </summary>
        public ServerResponse Update(UpdateMessageModel model, string tenantId)
        {
            var result = new ServerResponse();
            var validationErrors = new MessageServiceUpdateValidator(model).Run();
            if (validationErrors.Any())
            {
                result.Errors = validationErrors;
                return result;
            }

            var item = _storage.MessageItems.FirstOrDefault(x => x.Id == model.Id && x.TenantId == tenantId);
            if (item != null)
            {

                item.Sender = model.Sender;
                item.MessageLevel = model.MessageLevel;
                item.CreatedBySystem = model.CreatedBySystem;
                item.Topic = model.Topic;
                item.Message = model.Message;
                item.MessageType = model.MessageType;
                item.ModifiedUtc = _dateTimeProvider.Now();

                // Recipients are only appended: existing rows stay, and an id that is already a
                // recipient gets a second row.
                foreach (var userId in model.MessageUserIds)
                {
                    // MessageItemId is set by hand because these rows are added on their own, not
                    // through the item's MessageUsers collection.
                    _storage.Add(new MessageUser(tenantId)
                    {
                        UserId = userId,
                        MessageItemId = item.Id,
                        CreatedUtc = _dateTimeProvider.Now(),
                        ModifiedUtc = _dateTimeProvider.Now()
                    });
                }

                _storage.SaveChanges();
                return result;

            }
            result.Errors.Add("Could not find message with id: " + model.Id);
            return result;
        }

        /// <summary>
        /// Soft delete scoped to the tenant: the item and each of its recipient rows get DeletedUtc
        /// and ModifiedUtc, and no row is removed.
        /// </summary>
        public ServerResponse Delete(int id, string tenantId)
        {
            var dbItem = _storage.MessageItems.FirstOrDefault(x => x.Id == id && x.TenantId == tenantId);
            if (dbItem != null)
            {
                foreach (var item in dbItem.MessageUsers)
                {
                    item.ModifiedUtc = _dateTimeProvider.Now();
                    item.DeletedUtc = _dateTimeProvider.Now();
                }
                dbItem.ModifiedUtc = _dateTimeProvider.Now();
                dbItem.DeletedUtc = _dateTimeProvider.Now();

                _storage.SaveChanges();
                return new ServerResponse();
            }
            return new ServerResponse
            {
                Errors = new List<string>() { "Could not find message" }
            };
        }

        /// <summary>
        /// Blanks messages soft-deleted before the cutoff that have not been anonymized yet; the
        /// AnonymizedUtc check keeps a rerun from touching them again.
        /// </summary>
        public async Task AnonymizeItemsAsync(int itemShouldBeAnonymousAfterTheseDays,
            CancellationToken cancellationToken = default)
        {
            // Cutoff is now minus the given days: with 30, an item deleted 31 days ago qualifies
            // and one deleted 29 days ago does not.
            var anonymousOlderThanThis = _dateTimeProvider.Now().AddDays(itemShouldBeAnonymousAfterTheseDays * -1);

            //All soft deleted items must be ANON here
            var toAnonymize = await _storage.MessageItems.Where(x => x.DeletedUtc != null && x.DeletedUtc < anonymousOlderThanThis
                                                    && x.AnonymizedUtc == null)
                .ToListAsync(cancellationToken);

            foreach (var item in toAnonymize)
            {
                // Topic, Message and Sender are replaced with a dash rather than null.
                item.Topic = "-";
                item.Message = "-";
                item.Sender = "-";
                item.ModifiedUtc = _dateTimeProvider.Now();
                item.AnonymizedUtc = _dateTimeProvider.Now();

            }

            // One save for the whole batch; the token can also cancel it.
            await _storage.SaveChangesAsync(cancellationToken);
        }
    }
}
