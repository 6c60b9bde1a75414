/*
 * Implements the website CMS storage with get-only queryable properties that are never assigned,
 * so every set stays null; it can be passed wherever IWebsiteN2CmsStorage is expected, as in
 * N2ContactService.
 */
using System.Linq;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code
{
    /// <summary>
    /// Dummy "CMS" storage used as the test database.
    /// </summary>
    public class TestWebsiteCmsDatabase : IWebsiteN2CmsStorage
    {
        public IQueryable<n2Item> n2Item { get; }

        public IQueryable<n2Version> n2Version { get; }

        public IQueryable<n2Detail> n2Detail { get; }

        public IQueryable<n2DetailCollection> n2DetailCollection { get; }

        public IQueryable<n2AllowedRole> n2AllowedRole { get; }
    }
}
