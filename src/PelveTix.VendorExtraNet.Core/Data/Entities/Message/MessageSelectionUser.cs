/*
 * A user of a message selection.
 */
using PelveTix.Shared.Core.Data;

namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public class MessageSelectionUser : BaseEntity
    {
        public MessageSelectionUser(string tenantId) : base(tenantId)
        {
        }

        /// <summary>
        /// Foreign key to MessageSelections; deleting the selection row cascades to this row.
        /// </summary>
        public int MessageSelectionId { get; set; }
        /// <summary>
        /// Stored as text with no foreign key, so the database does not check that the user exists.
        /// </summary>
        public string AuthUserId { get; set; }

        public virtual MessageSelection MessageSelection { get; set; }
    }
}
