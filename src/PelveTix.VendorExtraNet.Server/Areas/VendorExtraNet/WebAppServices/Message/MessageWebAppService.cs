/*
 * Backs the vendor extranet's messaging screens. It reads messages, recipient rows, groups and
 * saved recipient selections from the storage context and shapes them into list and view models
 * with Swedish yes/no and time texts. Writes are handed to the message, user-group and selection
 * services. Most reads run a LINQ query, materialise it with ToList and then fill display-only
 * text fields in memory. Per-recipient state, such as seen and answered times, lives on
 * MessageUsers rows, which are joined to MessageItems by MessageItemId.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using PelveTix.Shared.Core.Data;
using PelveTix.Shared.Core.Helpers.DateTimeProvider;
using PelveTix.Shared.Core.Models;
using PelveTix.VendorExtraNet.Core.Data;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;
using PelveTix.VendorExtraNet.Core.Models.Message;
using PelveTix.VendorExtraNet.Core.Services.Message;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Message;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.WebAppServices.Message
{
    public class MessageWebAppService
    {
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly MessageService _messageService;
        /// <summary>
        /// Data context that this class only reads, directly, for messages, recipient rows and
        /// selections. All writes in this class go through the injected services.
        /// </summary>
        private readonly IVendorExtraNetStorage _customStorage;
        private readonly IMessageUserGroupService _messageUserGroupService;
        private readonly MessageSelectionService _messageSelectionService;

        public MessageWebAppService(IDateTimeProvider dateTimeProvider, MessageService messageService,
            IVendorExtraNetStorage customStorage, IMessageUserGroupService messageUserGroupService, MessageSelectionService messageSelectionService)
        {
            _dateTimeProvider = dateTimeProvider;
            _messageService = messageService;
            _customStorage = customStorage;
            _messageUserGroupService = messageUserGroupService;
            _messageSelectionService = messageSelectionService;
        }
        
        /// <summary>
        /// Lists the tenant's non-deleted messages, newest first. The yes/no and date texts are
        /// filled after ToList, on the materialised objects. UserAccepted carries the message's own
        /// UserAnsweredUtc, so its text is Ja whenever that time is set.
        /// </summary>
        public ServerResponse<IList<MessageListItem>> GetMessages(string tenantId)
        {
            var query =
                from message in _customStorage.MessageItems.Where(message => message.DeletedUtc == null && message.TenantId == tenantId)
                select new MessageListItem
                {
                    MessageItemId = message.Id, 
                    Topic = message.Topic,
                    Message = message.Message,
                    CreatedBySystem = message.CreatedBySystem, 
                    UserAccepted = message.UserAnsweredUtc,
                    DateAdded = message.CreatedUtc
                };

            var items = query.ToList();

            Parallel.ForEach(items, mess =>
            {
                mess.CreatedBySystemText = mess.CreatedBySystem ? "Ja" : "Nej";
                mess.UserAcceptedText = mess.UserAccepted.HasValue ? "Ja" : "Nej";
                // The format gives year-month-day and 24-hour time; for example, a message created
                // at half past two in the afternoon shows 14:30.
                mess.FormattedCreatedDate = mess.DateAdded.ToString("yyyy-MM-dd HH:mm");
            });
            
            // Sorting uses the raw DateAdded value rather than the formatted text, so the order is
            // chronological.
            return new ServerResponse<IList<MessageListItem>>
            {
                Data = items.OrderByDescending(x => x.DateAdded).ToList()
            };
        }
        
        /// <summary>
        /// Gets the tenant's users from the group service and joins each user's Roles into one
        /// string, so roles Admin and Editor become "Admin, Editor". The result is then ordered by
        /// DisplayName.
        /// </summary>
        public ServerResponse<IList<MessageUserListItem>> GetUserList(string tenantId)
        {
            var items = _messageUserGroupService.GetUserList(tenantId);

            Parallel.ForEach(items, user =>
            {
                user.UserRoleText = string.Join(", ", user.Roles);
            });
            
            return new ServerResponse<IList<MessageUserListItem>>
            {
                Data = items.OrderBy(x => x.DisplayName).ToList()
            };
        }

        /// <summary>
        /// Builds one user's inbox by joining each of the user's MessageUsers rows to its
        /// MessageItems row; both rows must be non-deleted. Seen and answered times come from the
        /// user's row, so one recipient can have seen a message that another has not.
        /// preSelectedMessageId is passed through unchanged for the view, and GetWidgetInformation
        /// passes 0.
        /// </summary>
        public ServerResponse<InboxMessagesViewModel> GetInboxMessages(string userId, int preSelectedMessageId)
        {
            var query = 
                from message in _customStorage.MessageItems
                join mUser in _customStorage.MessageUsers 
                    on message.Id equals mUser.MessageItemId
                where mUser.UserId == userId && message.DeletedUtc == null && mUser.DeletedUtc == null
                select new MessageInboxListItem
                {
                    MessageItemId = message.Id, 
                    Topic = message.Topic,
                    MessageLevel = message.MessageLevel,
                    Created = message.CreatedUtc,
                    UserSeenMessage = mUser.UserSeenMessageUtc,
                    UserAccepted = mUser.UserAnsweredUtc,
                    Sender = message.Sender,
                    UserAnsweredMessage = mUser.UserAnsweredUtc != null,
                };
            
            var result = query.ToList();
            
            Parallel.ForEach(result, item =>
            {
                var created = item.Created;
                
                // Now is converted to UTC because Created comes from CreatedUtc. The cut-off is
                // two days before that instant.
                var now = _dateTimeProvider.Now().ToUniversalTime();
                
                // A message created three days ago shows the day number and abbreviated month
                // name, while one from yesterday shows the weekday name with 24-hour time. Names
                // follow the current culture, since ToString gets no culture.
                if (created < now.AddDays(-2))
                {
                    item.CreatedText = item.Created.ToString("d MMM");
                }
                else
                {
                    item.CreatedText = item.Created.ToString("dddd HH:mm");
                }
            });

            // Newest first. GetWidgetInformation keeps this order, because Where preserves it.
            result = result.OrderByDescending(x => x.Created).ToList();
            
            return new ServerResponse<InboxMessagesViewModel>
            {
                Data = new InboxMessagesViewModel
                {
                    Messages = result,
                    PreSelectedMessageId = preSelectedMessageId,
                }
            };
        }

        /// <summary>
        /// The arguments are reordered for the service call, which takes the user id first, then
        /// the message id, then the answer.
        /// </summary>
        public ServerResponse AnswerToMessage(int messageItemId, string answer, string userId)
        {
            return _messageService.UserAnsweredMessage(userId, messageItemId, answer);
        }
        
        /// <summary>
        /// Opens one message for a user. It returns null when the message is missing or deleted, or
        /// when that user has no non-deleted recipient row for it, so a message not addressed to
        /// the user yields nothing.
        /// </summary>
        public InboxMessageItemViewModel GetInboxMessageItem(string userId, int messageItemId)
        {
            var message = _customStorage.MessageItems.FirstOrDefault(x => x.Id == messageItemId && x.DeletedUtc == null);

            if (message != null)
            {
                var userMessage = 
                    _customStorage.MessageUsers.FirstOrDefault(x => x.UserId == userId 
                                                                     && x.MessageItemId == messageItemId && x.DeletedUtc == null);

                if (userMessage != null)
                {
                    //Markera som sedd
                    if (userMessage.UserSeenMessageUtc == null)
                    {
                        // Only the first open records a seen time; later opens keep it. The view
                        // model built below does not carry the seen time.
                        _messageService.UserSeenMessage(userMessage.Id);
                    }
                    
                    var item = new InboxMessageItemViewModel()
                    {
                        Topic = message.Topic,
                        Message = message.Message,
                        Sender = message.Sender,
                        MessageLevel = message.MessageLevel,
                        Created = message.CreatedUtc,
                        MessageItemId = message.Id,
                        UserAnsweredMessage = userMessage.UserAnsweredUtc != null,
                        MessageType = message.MessageType,
                        Answer = userMessage.UserAnswerToMessage
                    };

                    // Uses the same two-day rule and formats as the inbox list, so the detail
                    // header matches the list entry.
                    var created = item.Created;
                
                    var now = _dateTimeProvider.Now().ToUniversalTime();
                
                    if (created < now.AddDays(-2))
                    {
                        item.CreatedText = item.Created.ToString("d MMM");
                    }
                    else
                    {
                        item.CreatedText = item.Created.ToString("dddd HH:mm");
                    }

                    return item;
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Expands any chosen groups into their member user ids and sends one message to the merged
        /// set. An error is returned without calling the service only when both UserIds and
        /// GroupIds are null or empty.
        /// </summary>
        public ServerResponse Add(AddMessageViewModel model, string tenantId)
        {
            var response = new ServerResponse();

            if (model.UserIds == null || !model.UserIds.Any())
            {
                //Om grupper inte finns med -> felmeddelande
                if (model.GroupIds == null || !model.GroupIds.Any())
                {
                    response.Errors.Add("Måste välja användare att skicka meddelande till");
                    return response;
                }
            }

            // Direct recipients are added first, then group members. The list may hold duplicates
            // until the Distinct step.
            var userIds = new List<string>();
            
            if (model.UserIds != null)
                userIds.AddRange(model.UserIds.Select(x => x).ToList());

            // The pairs are fetched once for the tenant: Item1 is matched against each selected
            // group id, and Item2 is taken as the user id.
            var userGroupIdItems = _messageUserGroupService.GetUserGroups(tenantId);
            
            //Hämta alla användare i valda grupper
            foreach (var groupId in model.GroupIds ?? new List<string>())
            {
                var userIdsInGroup = userGroupIdItems.Where(x => x.Item1 == groupId).Select(x => x.Item2).ToList(); 
                userIds.AddRange(userIdsInGroup.Select(x => x).ToList());
            }
        
            // Users a and b chosen directly, plus group g holding b and c, give a, b, b, c, which
            // Distinct turns into a, b, c, so b is added once. A group id with no matching pairs
            // adds nobody.
            userIds = userIds.Distinct().ToList();
            
            // Messages sent from this form have CreatedBySystem false, which GetMessages shows as
            // Nej.
            response = _messageService.Add(new AddMessageModel
            {
                Message = model.Message,
                Topic = model.Subject,
                Sender = model.Sender,
                CreatedBySystem = false,
                MessageUserIds = userIds,
                MessageType = model.MessageType, 
                MessageLevel = model.MessageLevel
            }, tenantId);

            return response;
        }
        
        /// <summary>
        /// Returns the groups from the service, ordered by Name.
        /// </summary>
        public ServerResponse<IList<MessageGroupsListItem>> GetGroupsList(string tenantId)
        {
            var items = _messageUserGroupService.GetGroupsWithUsersIn(tenantId);
            
            return new ServerResponse<IList<MessageGroupsListItem>>
            {
                Data = items.OrderBy(x => x.Name).ToList()
            };
        }

        /// <summary>
        /// Pairs the group's users with the group id so the view can refer back to the group.
        /// </summary>
        public ViewUsersInGroupViewModel GetUsersListForGroup(string groupId, string tenantId)
        {
            var result = _messageUserGroupService.GetUsersListForGroup(groupId, tenantId);
            
            return new ViewUsersInGroupViewModel
            {
                GroupId = groupId,
                Users = result
            };
        }
        
        /// <summary>
        /// Feeds the widget with the user's unseen inbox messages. It reuses GetInboxMessages, so
        /// the same join and deletion filters apply, and adds a short Swedish "time ago" text.
        /// </summary>
        public MessageWidgetViewModel GetWidgetInformation(string userId)
        {
            //Skicka med inboxMessages - nya meddelande
            var response = GetInboxMessages(userId, 0);
            var newMessages = response.Data.Messages.Where(x => x.UserSeenMessage == null).ToList();
            var now = _dateTimeProvider.Now();

            Parallel.ForEach(newMessages, message =>
            {
                // Minutes, Hours and Days are components of the TimeSpan, not totals: for 1 day, 3
                // hours and 20 minutes they are 20, 3 and 1.
                var timeDiff = now - message.Created;
                var minutes = timeDiff.Minutes;
                var hours = timeDiff.Hours;
                var days = timeDiff.Days;

                //Under 1 timme ago
                if (hours == 0 && days == 0)
                {
                    // A message 45 minutes old gets "45m sedan".
                    message.CreatedTimeAgo = minutes + "m sedan";
                }
                else if (hours < 24  &&  days == 0) //Under 24 timmar men inte mer än 1 dygn ago
                {
                    // 3 hours and 20 minutes gives "3h 20m sedan". With zero minutes, the minutes
                    // part is empty, giving "3h  sedan".
                    message.CreatedTimeAgo = hours + "h " + (minutes > 0 ? minutes + "m" : "") + " sedan";
                }
                else //mer än 24h visa dygn och timmar
                {
                    // 1 day and 3 hours gives "1d och 3h sedan". When days is not positive,
                    // CreatedTimeAgo is left unset.
                    if (days > 0)
                        message.CreatedTimeAgo = days + "d och " + (hours > 0 ? hours + "h" : "") + " sedan";
                }
            });
            
            return new MessageWidgetViewModel
            {
                Messages = newMessages
            };
        }
        
        /// <summary>
        /// Delegates entirely to the message service, passing the tenant id along with the id.
        /// </summary>
        public ServerResponse Delete(int id, string tenantId)
        {
            return _messageService.Delete(id, tenantId);
        }
        
        /// <summary>
        /// Deletar Meddelandeurval
        /// </summary>
        public ServerResponse DeleteSelection(int id, string tenantId)
        {
            // Delegates entirely to the selection service in the same way as Delete.
            return _messageSelectionService.Delete(id, tenantId);
        }

        /// <summary>
        /// Lists the tenant's non-deleted saved selections. The ordering by name runs as part of
        /// the query, before ToList.
        /// </summary>
        public ServerResponse<IList<MessageSelectionListItem>> GetMessageSelections(string tenantId)
        {
            var result = _customStorage.MessageSelections.Where(x => x.DeletedUtc == null && x.TenantId == tenantId)
                .Select(x => new MessageSelectionListItem
                {
                    Id = x.Id,
                    Name = x.Name,
                    Description = x.Description
                })
                .OrderBy(x => x.Name).ToList();

            return new ServerResponse<IList<MessageSelectionListItem>>
            {
                Data = result
            };
        }

        /// <summary>
        /// Maps the form onto the selection service model. GroupIds and UserIds go across as given
        /// and are not expanded into members here, as they are in Add.
        /// </summary>
        public ServerResponse AddSelection(AddMessageSelectionViewModel model, string tenantId)
        {
            return _messageSelectionService.Add(new AddMessageSelectionModel
            {
                Name = model.Name,
                Description = model.Description,
                MessageGroupIds = model.GroupIds,
                MessageUserIds = model.UserIds,
            }, tenantId);
        }
        
        /// <summary>
        /// Same mapping as AddSelection, plus Id, which names the selection to update. Both methods
        /// take AddMessageSelectionViewModel.
        /// </summary>
        public ServerResponse EditSelection(AddMessageSelectionViewModel model, string tenantId)
        {
            return _messageSelectionService.Update(new UpdateMessageSelectionModel
            {
                Id = model.Id,
                Name = model.Name,
                Description = model.Description,
                MessageGroupIds = model.GroupIds,
                MessageUserIds = model.UserIds,
            }, tenantId);
        }
        
        /// <summary>
        /// Reads the stored user ids and group ids for one selection in two separate queries. Each
        /// list is empty when the selection has no entries of that kind.
        /// </summary>
        public ServerResponse<MessageSelectionValuesModel> GetSelectionValues(int selectionId)
        {
            var selectedUsers = _customStorage.MessageSelectionUsers.Where(x => x.MessageSelectionId == selectionId)
                .Select(x => x.AuthUserId).ToList();
            
            var selectedGroups = _customStorage.MessageSelectionGroups.Where(x => x.MessageSelectionId == selectionId)
                .Select(x => x.AuthGroupId).ToList();

            return new ServerResponse<MessageSelectionValuesModel>
            {
                Data = new MessageSelectionValuesModel
                {
                    UserIds = selectedUsers,
                    GroupIds = selectedGroups
                }
            };
        }

        /// <summary>
        /// Returns null when no selection has that id. Otherwise it fills the edit form from the
        /// selection's Users and Groups collections.
        /// </summary>
        public AddMessageSelectionViewModel GetEditSelectionViewModel(int selectionId)
        {
            var selection = _customStorage.MessageSelections.FirstOrDefault(x => x.Id == selectionId);

            if (selection == null)
            {
                return null;
            }

            return new AddMessageSelectionViewModel
            {
                Id = selection.Id,
                Name = selection.Name,
                Description = selection.Description,
                UserIds = selection.Users.Select(x => x.AuthUserId).ToList(),
                GroupIds = selection.Groups.Select(x => x.AuthGroupId).ToList()
            };
        }

        /// <summary>
        /// Builds the sender's view of one message: the message fields, then one entry per
        /// recipient row with seen time, answered time and answer. Each recipient is named from the
        /// tenant's user list. Returns null when no message has that id.
        /// </summary>
        public MessageInfoViewModel GetMessageInfoViewModel(int messageId, string tenantId)
        {
            var message = _customStorage.MessageItems.Where(message => message.Id == messageId)
                .Select(message => new MessageInfoViewModel
                {
                    Topic = message.Topic,
                    Message = message.Message,
                    Sender = message.Sender,
                    MessageItemId = messageId,
                    MessageType = message.MessageType
                }).FirstOrDefault();

            if (message != null)
            {
                message.Users = _customStorage.MessageUsers.Where(user => user.MessageItemId == messageId)
                    .Select(user => new MessageUserViewModel
                    {
                        Seen = user.UserSeenMessageUtc,
                        Answered = user.UserAnsweredUtc,
                        Answer = user.UserAnswerToMessage,
                        UserId = user.UserId
                    }).ToList();

                // Each user arrives as a pair: the id in Item1 and the display name in Item2.
                var authUsers = _messageUserGroupService.GetUsers(tenantId).Select(x => new
                {
                    UserId = x.Item1, DisplayName = x.Item2
                }).ToList();
                
                Parallel.ForEach(message.Users, user =>
                {
                    // A recipient whose id is not among the tenant's users is named Undefined, so
                    // every entry has a name for the sort that follows.
                    var userItem = authUsers.FirstOrDefault(x => x.UserId == user.UserId);
                    
                    if (userItem != null)
                    {
                        user.Name = userItem.DisplayName;
                    }
                    else
                    {
                        user.Name = "Undefined";
                    }
                });

                message.Users = message.Users.OrderBy(x => x.Name).ToList();
            }
            
            return message; 
        }
    }
}
