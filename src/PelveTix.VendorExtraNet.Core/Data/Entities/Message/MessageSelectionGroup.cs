/*
 * A group of a message selection.
 */
using PelveTix.Shared.Core.Data;

namespace PelveTix.VendorExtraNet.Core.Data.Entities.Message
{
    public class MessageSelectionGroup : BaseEntity
    {
        public MessageSelectionGroup(string tenantId) : base(tenantId)
        {
        }

        /// <summary>
        /// Foreign key to MessageSelections; the table's cascade delete removes this row together
        /// with its selection.
        /// </summary>
        public int MessageSelectionId { get; set; }
        /// <summary>
        /// Plain text with no foreign key, so the database does not check it.
        /// </summary>
        public string AuthGroupId { get; set; }

        public virtual MessageSelection MessageSelection { get; set; }
    }
}
