/*
 * Adds an extension method to EF Core's ModelBuilder that iterates over every entity type
 * registered in the model; N2CmsDatabase calls it from OnModelCreating before the base
 * configuration runs.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2
{
    public static class ModelBuilderExtensions
    {
        /// <summary>
        /// Remove pluralized table names.
        /// </summary>
        /// <param name="modelBuilder"></param>
        public static void RemovePluralizingTableNameConvention(this ModelBuilder modelBuilder)
        {
            foreach (var entity in modelBuilder.Model.GetEntityTypes())
            {
            }
        }
    }
}
