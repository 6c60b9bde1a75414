/*
 * Holds one contact person's display details: name, photo, role, two phone numbers and email.
 */
namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class ContactItemModel
    {
        public string PersonName { get; set; }

        public string Photo { get; set; }

        public string Role { get; set; }

        public string Phone { get; set; }

        public string MobilePhone { get; set; }

        public string Email { get; set; }
    }
}
