/*
 * Supplies one fixed contact category, holding a single contact, under the service name
 * VegetableGrower.
 */
using System;
using System.Collections.Generic;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    public class TestVegetableGrowerContactService : IContactService
    {
        /// <summary>
        /// Being const, this value is copied into referring code when that code compiles; Name
        /// returns the same value for every instance.
        /// </summary>
        public const string ServiceName = "VegetableGrower";
        public string Name => ServiceName;

        /// <summary>
        /// Retrieve the contact categories
        /// </summary>
        /// <returns></returns>
        public List<ContactCategoryItemModel> GetContactCategories()
        {
            // A new list is built on each call, so changes a caller makes to it do not carry into
            // the next call.
            return new List<ContactCategoryItemModel>
            {
                new ContactCategoryItemModel
                {
                    NodeId = 1,
                    AncestralTrail = "/",
                    NodeTrail = "/",
                    OriginalSortOrder = 1,
                    Title = "VD",
                    Type = "",
                    Children = new List<ContactItemModel>
                    {
                        new ContactItemModel
                        {
                            // The category's only child; its Photo is a full external image
                            // address rather than a path on this site.
                            Role = "VD Vegetable",
                            PersonName = "Nils Nilsson",
                            Email = "nils.nilsson@test.example",
                            Phone = "042 00 11 22",
                            MobilePhone = "070 000 11 22",
                            Photo = "https://cdn.pixabay.com/photo/2015/10/05/22/37/blank-profile-picture-973460_1280.png"
                        }
                    }
                }
            };
        }
    }
}
