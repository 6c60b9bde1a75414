/*
 * Builds demo message entities for seeding: a nested factory creates MessageItem and MessageUser
 * objects with defaults for tenant, sender, level and type. Created and modified timestamps come
 * from the shared static ReferenceDate unless explicit values are passed. Callers set
 * ReferenceDate before using the factories, otherwise those timestamps stay at DateTime.MinValue.
 */
using System;
using PelveTix.VendorExtraNet.Core.Data.Entities.Message;

namespace PelveTix.VendorExtraNet.Core.Data.DataImporters.DemoTest
{
    public static class MessageDemoDataPalette
    {
        public const string TenantId = "TEST_PelveTix_Tenant_TestCompany";

        /// <summary>
        /// Mutable and shared by every caller of the factories, so the last assignment wins for all
        /// entities built afterwards.
        /// </summary>
        public static DateTime ReferenceDate = DateTime.MinValue;

        public static class Entities
        {
            public static MessageItem MessageItem(string topic, string message,
                string sender = "Marknadsavdelningen",
                string tenantId = TenantId, bool createdBySystem = false,
                MessageLevel messageLevel = MessageLevel.Information, MessageType messageType = MessageType.SeeMessage,
                DateTime? createdUtc = default, DateTime? modifiedUtc = default, DateTime? deletedUtc = default)
            {
                MessageItem messageItem = new MessageItem(tenantId)
                {
                    Topic = topic,
                    Message = message,
                    CreatedBySystem = createdBySystem,
                    MessageLevel = messageLevel,
                    MessageType = messageType,
                    Sender = sender,
                };

                // A null createdUtc or modifiedUtc falls back to ReferenceDate, so both share one
                // timestamp unless the caller passes distinct values.
                messageItem.CreatedUtc = createdUtc ?? ReferenceDate;
                messageItem.ModifiedUtc = modifiedUtc ?? ReferenceDate;
                // DeletedUtc has no fallback and stays null unless a value is passed.
                messageItem.DeletedUtc = deletedUtc;

                return messageItem;
            }

            public static MessageUser MessageUser(int messageItemId, string userId,
                string tenantId = TenantId,
                DateTime? createdUtc = default, DateTime? modifiedUtc = default, DateTime? deletedUtc = default)
            {
                MessageUser messageUser = new MessageUser(tenantId)
                {
                    MessageItemId = messageItemId,
                    UserId = userId,
                };
                // Same timestamp rule as MessageItem: null created or modified values take
                // ReferenceDate, and deletedUtc is copied as given.
                messageUser.CreatedUtc = createdUtc ?? ReferenceDate;
                messageUser.ModifiedUtc = modifiedUtc ?? ReferenceDate;
                messageUser.DeletedUtc = deletedUtc;
                return messageUser;
            }
        }
    }
}
