/*
 * One recipient of a message, with when the user saw it and the user's answer.
 */
using System;
using PelveTix.Shared.Core.Data;

namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public class MessageUser : BaseEntity
    {
        public MessageUser(string tenantId) : base(tenantId)
        {
        }

        public int MessageItemId { get; set; }
        public string UserId { get; set; }
        public DateTime? UserSeenMessageUtc { get; set; }
        public DateTime? UserAnsweredUtc { get; set; }
        public string UserAnswerToMessage { get; set; }

        public virtual MessageItem MessageItem { get; set; }
    }
}
