/*
 * A message sent to users; MessageUsers holds one recipient row per user. DeletedUtc marks a soft
 * delete, AnonymizedUtc when its texts were blanked.
 */
using System;
using System.Collections.Generic;
using PelveTix.Shared.Core.Data;

namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public class MessageItem : BaseEntity
    {
        public MessageItem(string tenantId) : base(tenantId)
        {
        }

        public string Topic { get; set; }
        public string Message { get; set; }
        public string Sender { get; set; }
        public MessageLevel MessageLevel { get; set; }
        public MessageType MessageType { get; set; }
        public bool CreatedBySystem { get; set; }
        public DateTime? UserAnsweredUtc { get; set; }
        public DateTime? AnonymizedUtc { get; set; }

        public virtual ICollection<MessageUser> MessageUsers { get; set; } = new List<MessageUser>();
    }
}
