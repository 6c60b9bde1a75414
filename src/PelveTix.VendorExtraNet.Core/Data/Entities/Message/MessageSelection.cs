/*
 * A named set of users and groups that a message can be sent to.
 */
using System.Collections.Generic;
using PelveTix.Shared.Core.Data;

namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public class MessageSelection : BaseEntity
    {
        public MessageSelection(string tenantId) : base(tenantId)
        {
        }

        public string Name { get; set; }
        public string Description { get; set; }

        public virtual ICollection<MessageSelectionUser> Users { get; set; } = new List<MessageSelectionUser>();
        public virtual ICollection<MessageSelectionGroup> Groups { get; set; } = new List<MessageSelectionGroup>();
    }
}
