/*
 * Defines the grower portal's application for the auth configuration: four roles, one activity per
 * page or function, and one policy per activity. A policy is named Odlaportal_Policy_<key> and asks
 * for the activity with the same key; the menu and the controllers' [Authorize] attributes use
 * these names. Which role gets which activity is mapped in VendorExtraNetAuthInMemoryTestData.
 * ProductSpecifications is mapped to no role, so only a user holding every activity reaches it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.AppConfigs;
using PelveTix.VendorExtraNet.Core.Configuration;

namespace PelveTix.VendorExtraNet.Core.Definitions
{
    /// <summary>
    /// Holds no instance state: every list is built from static fields, so any instance describes
    /// the same application.
    /// </summary>
    public class VendorExtraNetAppConfigDefinition : IAppConfigDefinition, IConfigSortable
    {
        /// <summary>
        /// CustomerId and ModuleName feed ConfigIdHelper.GetId for the application and role ids, so
        /// changing either one changes those ids.
        /// </summary>
        public const string CustomerId = "PelveTix";
        public const string ModuleName = "VendorExtraNet";
        /// <summary>
        /// Prefix starts every activity id and claim value and, through GetAllPolicies, every
        /// policy name, and it is also the application's PrefixName. Activity ids are built by
        /// plain concatenation, not through ConfigIdHelper.
        /// </summary>
        private const string Prefix = "Odlaportal";

        public string GetModuleName()
        {
            return ModuleName;
        }

        public string GetName()
        {
            // Reflection yields the declaring class's name, VendorExtraNetAppConfigDefinition, so
            // the result follows a rename of the class.
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        public double GetSortOrder()
        {
            // Shares the module's default sort order constant with its foundation data injector.
            return VendorExtraNetModuleConstants.DefaultSortOrder;
        }

        public ApplicationConfig GetApplication()
        {
            // ScopeDescription traces to " Your vendorextranet information with roles, policies
            // etc. needed for this application", since ModuleName is lowercased. No clients,
            // custom fields or activities to remove are declared, so those lists go out empty.
            return new ApplicationConfig
            {
                ApplicationId = ConfigIdHelper.GetId(CustomerId, ModuleName, ConfigEntityType.Application, "VendorExtraNetApp"),
                PrefixName = Prefix,
                Name = "VendorExtraNet Application",
                Scope = "PelveTix",
                ScopeDescription = " Your " + ModuleName.ToLower() + " information with roles, policies etc. needed for this application",
                CustomFieldEntityDefinitions = new List<CustomFieldEntityConfigDefinition>(),
                ApplicationClients = new List<ApplicationClientConfig>(),
                Activities = GetAllActivities(),
                ActivityIdsToRemove = new List<string>(),
                Roles = GetAllRoles(),
                Policies = GetAllPolicies()
            };
        }

        /// <summary>
        /// Each role's id is built from the first argument, and the second argument becomes its
        /// Name. These are static instances, so every call of GetAllRoles hands out the same
        /// objects, and a change to one is seen through every list.
        /// </summary>
        public static RoleConfig RoleAdmin = CreateRole("Admin", "Administratör");
        public static RoleConfig RoleForeman = CreateRole("Foreman", "Förman");
        public static RoleConfig RoleVendor = CreateRole("Vendor", "Odlare");
        public static RoleConfig RoleVendorEmployee = CreateRole("VendorEmployee", "Odlarens anställd");

        public static List<RoleConfig> GetAllRoles()
        {
            return new List<RoleConfig> { RoleAdmin, RoleForeman, RoleVendor, RoleVendorEmployee };
        }

        /// <summary>
        /// CreateActivity uses only the Prefix constant, so the order in which these static fields
        /// are initialised does not matter. For example, "Forecast" gives ActivityId
        /// Odlaportal_Activity_Forecast and ClaimValue Odlaportal_Forecast.
        /// </summary>
        public static ActivityConfig Activity_Profile = CreateActivity("Profile");
        public static ActivityConfig Activity_YourPricesPerDayAndCulture = CreateActivity("YourPricesPerDayAndCulture");
        public static ActivityConfig Activity_ReturnShipment = CreateActivity("ReturnShipment");
        public static ActivityConfig Activity_CurrentDeliveries = CreateActivity("CurrentDeliveries");
        public static ActivityConfig Activity_CurrentDeliveriesStatistics = CreateActivity("CurrentDeliveriesStatistics");
        public static ActivityConfig Activity_AggregatedCurrentDeliveries = CreateActivity("AggregatedCurrentDeliveries");
        public static ActivityConfig Activity_FreightDocuments = CreateActivity("FreightDocuments");
        public static ActivityConfig Activity_Quality = CreateActivity("Quality");
        public static ActivityConfig Activity_ChangeFreightDocument = CreateActivity("ChangeFreightDocument");
        public static ActivityConfig Activity_MarketInformation = CreateActivity("MarketInformation");
        public static ActivityConfig Activity_ProductSpecifications = CreateActivity("ProductSpecifications");
        public static ActivityConfig Activity_ExternalPages = CreateActivity("ExternalPages");
        public static ActivityConfig Activity_MessageInbox = CreateActivity("MessageInbox");
        public static ActivityConfig Activity_MessageAdmin = CreateActivity("MessageAdmin");
        public static ActivityConfig Activity_Settlements = CreateActivity("Settlements");
        public static ActivityConfig Activity_Forecast = CreateActivity("Forecast");

        /// <summary>
        /// The one list that the application and its policies are built from. An activity that is
        /// declared above but left out here gets no policy and is not part of the application.
        /// </summary>
        public static List<ActivityConfig> GetAllActivities()
        {
            return new List<ActivityConfig>
            {
                Activity_Profile, Activity_YourPricesPerDayAndCulture, Activity_ReturnShipment, Activity_CurrentDeliveries,
                Activity_CurrentDeliveriesStatistics, Activity_AggregatedCurrentDeliveries, Activity_FreightDocuments, Activity_Quality,
                Activity_ChangeFreightDocument, Activity_MarketInformation, Activity_ProductSpecifications, Activity_ExternalPages,
                Activity_MessageInbox, Activity_MessageAdmin, Activity_Settlements, Activity_Forecast
            };
        }

        /// <summary>
        /// One policy per activity, e.g. Odlaportal_Policy_Profile asks for Activity_Profile.
        /// </summary>
        public static List<PolicyConfig> GetAllPolicies()
        {
            // Odlaportal_Activity_MessageAdmin becomes Odlaportal_Policy_MessageAdmin. PolicyId
            // and Name are the same string, so renaming an activity key also renames its policy.
            return GetAllActivities().Select(activity => new PolicyConfig
            {
                PolicyId = activity.ActivityId.Replace("_Activity_", "_Policy_"),
                Name = activity.ActivityId.Replace("_Activity_", "_Policy_"),
                Activities = new List<ActivityConfig> { activity }
            }).ToList();
        }

        private static RoleConfig CreateRole(string key, string name)
        {
            return new RoleConfig
            {
                RoleId = ConfigIdHelper.GetId(CustomerId, ModuleName, ConfigEntityType.Role, key),
                Name = name
            };
        }

        /// <summary>
        /// Replace in GetAllPolicies swaps every _Activity_ it finds, so a key that itself
        /// contained _Activity_ would be changed in the policy name as well.
        /// </summary>
        private static ActivityConfig CreateActivity(string key)
        {
            return new ActivityConfig
            {
                ActivityId = Prefix + "_Activity_" + key,
                ClaimValue = Prefix + "_" + key
            };
        }
    }
}
