/*
 * Defines one application for the auth configuration: two login clients, three roles, and empty
 * lists of custom field definitions, activities, activity removals and policies. GetApplication
 * puts all of these into a new ApplicationConfig on every call. It takes clients and roles from
 * static fields, so every returned config shares the same client and role objects. Ids come from
 * ConfigIdHelper.GetId, fed with the CustomerId and ModuleName constants, an entity type and a
 * local key, so changing either constant changes every id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.ConfigEntities.Applications;
using PelveTix.Auth.Contract.ConfigEntities.CustomFields;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Definitions.AppConfigs;

namespace PelveTix.VendorExtraNet.Core.Definitions
{
    public class VendorExtraNetSampleAppConfigDefinition : IAppConfigDefinition, IConfigSortable
    {
        /// <summary>
        /// Input to every ConfigIdHelper.GetId call below, together with ModuleName; changing
        /// either gives new ids for the application, the clients and the roles.
        /// </summary>
        public const string CustomerId = "CustomCustomerId";
        public const string ModuleName = "CustomSample";

        public const string RoleCustomSampleUserName = "Custom Sample User";
        public const string RoleCustomSampleApplicationAdminName = "Custom Sample Application Admin";
        public const string RoleCustomSampleSuperAdminName = "Custom Sample Super Admin";

        public string GetModuleName()
        {
            return ModuleName;
        }
        /// <summary>
        /// Reflection returns the declaring class name, VendorExtraNetSampleAppConfigDefinition, so
        /// renaming the class changes this value.
        /// </summary>
        public string GetName()
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }

        /// <summary>
        /// Fixed position among IConfigSortable definitions; the tenant definition in this project
        /// returns 60.2.
        /// </summary>
        public double GetSortOrder()
        {
            return 4;
        }

        public ApplicationConfig GetApplication()
        {
            // ScopeDescription lowercases ModuleName, so with CustomSample it reads " Your
            // customsample information with roles, policies etc. needed for this application",
            // leading space included.
            return new ApplicationConfig
            {
                ApplicationId = ConfigIdHelper.GetId(CustomerId, ModuleName, ConfigEntityType.Application, "CustomSampleApp"),
                PrefixName = ModuleName,
                Name = "CustomSample Application",
                Scope = "PelveTix",
                ScopeDescription = " Your " + ModuleName.ToLower() + " information with roles, policies etc. needed for this application",
                CustomFieldEntityDefinitions = GetAllCustomFieldEntityDefinitions(),
                ApplicationClients = GetAllClients(),
                Activities = GetAllActivities(),
                ActivityIdsToRemove = GetActivityIdsToRemove(),
                Roles = GetAllRoles(),
                Policies = GetAllPolicies()
            };

        }

        /// <summary>
        /// Returns a new list that is empty but never null on every call; the activities, activity
        /// ids to remove and policies methods do the same.
        /// </summary>
        public static List<CustomFieldEntityConfigDefinition> GetAllCustomFieldEntityDefinitions()
        {
            return new List<CustomFieldEntityConfigDefinition>
            {
            };
        }

        /// <summary>
        /// Interactive web client: implicit grant, only the openid and profile scopes, and no
        /// consent screen because RequireConsent is false.
        /// </summary>
        public static ApplicationClientConfig ClientWebMvcClient = new ApplicationClientConfig
        {
            ClientId = ConfigIdHelper.GetId(VendorExtraNetSampleAppConfigDefinition.CustomerId, VendorExtraNetSampleAppConfigDefinition.ModuleName, ConfigEntityType.Client, "WebMvc"),
            ClientName = "CustomSample Web Mvc Client",
            AllowedGrantTypes = GlobalAppDefinitions.GrantTypesImplicit,
            AllowedScopes = new List<string> { "openid", "profile" },
            ProtocolType = "oidc",
            Secret = "<web-mvc-client-secret>",
            RequireConsent = false
        };

        /// <summary>
        /// Machine client: client credentials grant limited to the SyncApi scope, so it gets tokens
        /// without a signed-in user.
        /// </summary>
        public static ApplicationClientConfig ClientSyncApiClient = new ApplicationClientConfig
        {
            ClientId = ConfigIdHelper.GetId(VendorExtraNetSampleAppConfigDefinition.CustomerId, VendorExtraNetSampleAppConfigDefinition.ModuleName, ConfigEntityType.Client, "SyncApi"),
            ClientName = "CustomSample Web Sync Api Client",
            AllowedGrantTypes = GlobalAppDefinitions.GrantTypesClientCredentials,
            AllowedScopes = new List<string> { "SyncApi" },
            ProtocolType = "oidc",
            Secret = "<sync-api-client-secret>",
            RequireConsent = false
        };

        /// <summary>
        /// Builds a new list on each call, but its items are the static instances, so changing one
        /// client object changes it for every caller.
        /// </summary>
        public static List<ApplicationClientConfig> GetAllClients()
        {
            return new List<ApplicationClientConfig>
            {
                ClientWebMvcClient,
                ClientSyncApiClient
            };
        }

        public static List<ActivityConfig> GetAllActivities()
        {
            return new List<ActivityConfig>
            {
            };
        }

        public static List<string> GetActivityIdsToRemove()
        {
            return new List<string>();
        }

        /// <summary>
        /// Role names come from the public Role...Name constants above, so code that checks a role
        /// by name stays in step with these configs.
        /// </summary>
        public static RoleConfig RoleCustomSampleUser = new RoleConfig
        {
            RoleId = ConfigIdHelper.GetId(CustomerId, ModuleName, ConfigEntityType.Role, "CustomSampleUser"),
            Name = RoleCustomSampleUserName
        };
        public static RoleConfig RoleCustomSampleApplicationAdmin = new RoleConfig
        {
            RoleId = ConfigIdHelper.GetId(CustomerId, ModuleName, ConfigEntityType.Role, "CustomSampleApplicationAdmin"),
            Name = RoleCustomSampleApplicationAdminName
        };
        public static RoleConfig RoleCustomSampleSuperAdmin = new RoleConfig
        {
            RoleId = ConfigIdHelper.GetId(CustomerId, ModuleName, ConfigEntityType.Role, "CustomSampleSuperAdmin"),
            Name = RoleCustomSampleSuperAdminName
        };
        public static List<RoleConfig> GetAllRoles()
        {
            return new List<RoleConfig>
            {
                RoleCustomSampleUser,
                RoleCustomSampleApplicationAdmin,
                RoleCustomSampleSuperAdmin
            };
        }

        public static List<PolicyConfig> GetAllPolicies()
        {
            return new List<PolicyConfig>
            {
            };
        }
    }
}
