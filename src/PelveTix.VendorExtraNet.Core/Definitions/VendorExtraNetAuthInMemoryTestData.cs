/*
 * Builds in-memory authentication test data for the vendor extranet module. It holds a table of
 * which roles may use each activity, and a fixed roster of test users with accounts, roles, claims
 * and custom fields. Init must be called first with the shared base-data service, because every
 * user builder calls into it. Users are built on two paths: private Create methods that stamp ids
 * from a static counter and then add vendor and tenant claims to the first account, and lazily
 * built properties that gather roles, claims and custom fields first and pass them to
 * SharedAuthTestDataHelper with fixed user ids. UsersGet collects all eight users once and caches
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelveTix.Auth.Contract.ConfigEntities;
using PelveTix.Auth.Contract.Models;
using PelveTix.Auth.Contract.Types;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Auth.Contract.Helpers;
using PelveTix.Shared.Core.Models.Auth.InMemory;
using PelveTix.Shared.Core.Helpers;
using PelveTix.VendorExtraNet.Core.Configuration;
using static PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.VegetableGrowerAuthDefinitions;

namespace PelveTix.VendorExtraNet.Core.Definitions
{
    /// <summary>
    /// Provides the activity-role table, users and custom fields through IAuthInMemoryTestData, and
    /// a name, module name and sort order through IConfigSortable.
    /// </summary>
    public class VendorExtraNetAuthInMemoryTestData : IAuthInMemoryTestData, IConfigSortable
    {
        //Ska inte ändras TestData för Vegetable Grower User (data används i enhetstester)  
        public static string TestVendorVegetableGrowerId = "65000"; //Ska inte ändras TestData för Vegetable Grower User (data används i enhetstester)
        public static string TestVendorVegetableGrowerName = "Grönsaks Test Odlaren"; //Ska inte ändras TestData för Vegetable Grower User (data används i enhetstester)
        //Ska inte ändras TestData för Vegetable Apple Grower User (data används i enhetstester)  
        public static string TestVendorVegetableGrowerAppleId = "70000"; //Ska inte ändras TestData för Vegetable Apple Grower User (data används i enhetstester)
        public static string TestVendorVegetableGrowerAppleName = "Äppel Test Odlaren"; //Ska inte ändras TestData för Vegetable Apple Grower User (data används i enhetstester)
        //Ska inte ändras TestData för Flower Grower User (data används i enhetstester)
        public static string TestVendorFlowerGrowerId = "75000"; //Ska inte ändras TestData för Flower Grower User (data används i enhetstester)
        public static string TestVendorFlowerGrowerName = "Blomster Test Odlaren"; //Ska inte ändras TestData för Flower Grower User (data används i enhetstester)

        /// <summary>
        /// Fixed user ids given to SharedAuthTestDataHelper by the lazy user properties, so those
        /// users keep the same id on every run, unlike the counter-numbered users from
        /// CreateTemplateUser.
        /// </summary>
        public const string UserId_VegetableGrowerUser = "PelveTix_Auth_User_TESTVG0001";
        public const string UserId_VegetableAppleGrowerUser = "PelveTix_Auth_User_TESTVGA0001";
        public const string UserId_FlowerGrowerUser = "PelveTix_Auth_User_TESTFG0001";
        public const string UserId_VendorExtraNetSuperAdminUser = "PelveTix_Auth_User_TESTVEADMIN0001";

        /// <summary>
        /// Static, so it is shared by every instance and never reset. Each CreateTemplateUser call
        /// takes the current value and then increments it: the first call in a process gets 50000,
        /// the next 50001. A second instance therefore continues from where the first left off.
        /// </summary>
        private static int _userCounter = 50000;

        /// <summary>
        /// Backing fields for the lazy user properties. Each stays null until its getter first
        /// runs, and afterwards the same object is returned on every read.
        /// </summary>
        private AddUpdateAuthInMemoryUserModel _userVegetableGrowerUser;
        private AddUpdateAuthInMemoryUserModel _userVegetableAppleGrowerUser;
        private AddUpdateAuthInMemoryUserModel _userFlowerGrowerUser;
        private AddUpdateAuthInMemoryUserModel _userVendorExtraNetSuperAdminUser;

        /// <summary>
        /// Set only by Init. Until then it is null, and any user builder that calls into it throws
        /// a NullReferenceException.
        /// </summary>
        private IAuthInMemoryAppBaseData _authInMemoryAppBaseData;
        /// <summary>
        /// Cache for UsersGet. It is null until the first call and then holds the same list object
        /// for the life of the instance.
        /// </summary>
        private List<AddUpdateAuthInMemoryUserModel> _users;

        /// <summary>
        /// Reflection gives the class that declares this method, so the result is this class's
        /// simple name.
        /// </summary>
        public string GetName() /*IConfigSortable*/
        {
            return MethodBase.GetCurrentMethod().DeclaringType.Name;
        }
        public string GetModuleName() /*IConfigSortable*/
        {
            return "VendorExtraNet";
        }

        /// <summary>
        /// The sort value comes from the module-wide default, so this data sorts alongside other
        /// entries that use that default.
        /// </summary>
        public double GetSortOrder() /*IConfigSortable*/
        {
            return VendorExtraNetModuleConstants.DefaultSortOrder;
        }
        /// <summary>
        /// Must run before UsersGet or any user property. The builders call AddBaseBehaviourToUser
        /// and other members on the stored instance.
        /// </summary>
        public void Init(IAuthInMemoryAppBaseData authInMemoryAppBaseData)
        {
            _authInMemoryAppBaseData = authInMemoryAppBaseData;
        }

        /// <summary>
        /// Builds a new list on every call, with 16 entries, each pairing one activity id with the
        /// role ids allowed to use it. AddRoleAndActivityClaims reads this table to turn roles into
        /// activity claims. Worked example: the Vendor role appears in 14 entries, every one except
        /// MessageAdmin and Impersonate.
        /// </summary>
        public List<AddUpdateAuthInMemoryActivityRolesModel> ActivityRolesGet()
        {
            var activityRolesList = new List<AddUpdateAuthInMemoryActivityRolesModel>();
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_Profile.ActivityId,
                new[] { VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));           
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_YourPricesPerDayAndCulture.ActivityId,
                new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId }));
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_ReturnShipment.ActivityId,
                new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId })); 


            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_CurrentDeliveries.ActivityId,
           new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));

            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_CurrentDeliveriesStatistics.ActivityId,
        new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));

            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_AggregatedCurrentDeliveries.ActivityId,
                           new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));

            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_FreightDocuments.ActivityId,
                           new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));

    
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_Quality.ActivityId,
                           new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));

            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_ChangeFreightDocument.ActivityId,
                           new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));




            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_MarketInformation.ActivityId,
                              new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleAdmin.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_ExternalPages.ActivityId,
                              new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleAdmin.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_MessageInbox.ActivityId,
                              new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, VendorExtraNetAppConfigDefinition.RoleAdmin.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));


            // Message administration is granted only to the Admin role.
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_MessageAdmin.ActivityId,
                              new[] { VendorExtraNetAppConfigDefinition.RoleAdmin.RoleId }));

            // Settlements goes to Vendor and Foreman but not to VendorEmployee.
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_Settlements.ActivityId,
                    new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleForeman.RoleId }));


            // This activity id comes from the shared definitions, not the module's own.
            // AddRoleAndActivityClaims only looks ids up in
            // VendorExtraNetAppConfigDefinition.GetAllActivities, so it emits a claim for this
            // entry only if that list contains the id.
            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(PelveTix.Shared.Core.Definitions.SharedAppConfigDefinition.Activity_Impersonate.ActivityId,
                    new[] { VendorExtraNetAppConfigDefinition.RoleAdmin.RoleId }));

            activityRolesList.Add(new AddUpdateAuthInMemoryActivityRolesModel(VendorExtraNetAppConfigDefinition.Activity_Forecast.ActivityId,
                              new[] { VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId }));


            return activityRolesList;
        }

        /// <summary>
        /// The collection initializer runs in written order, and that order fixes the counter ids.
        /// On the first build in a process the admin user gets 50000, the two user 50001, the
        /// employee 50002 and the foreman 50003. The property-built users take no counter value.
        /// Later calls return the cached list itself, so changes a caller makes to it persist.
        /// </summary>
        public List<AddUpdateAuthInMemoryUserModel> UsersGet()
        {
            if (_users == null)
            {
                _users = new List<AddUpdateAuthInMemoryUserModel> { CreateVegtableGrowerAdminUser(),
                VegtableGrowerUser, CreateVegtableGrowerTwoUser(), CreateVegtableGrowerEmployeeUser(),
                CreateVegtableGrowerForemanUser(), VegtableAppleGrowerUser, FlowerGrowerUser, VendorExtraNetSuperAdminUser
            };
            }
            return _users;
        }

        /// <summary>
        /// Ignores tenantId and returns a new empty list every time.
        /// </summary>
        public List<AuthCustomFieldModel> UserCustomFieldsGet(string tenantId)
        {
            return new List<AuthCustomFieldModel>();
        }
        /// <summary>
        /// Gives the Admin role through the template, plus tenant-type claims for the vegetable
        /// grower test tenant. It adds no vendor id or name claims and no custom fields.
        /// </summary>
        private AddUpdateAuthInMemoryUserModel CreateVegtableGrowerAdminUser()
        {
            var user = CreateTemplateUser("Vegetable Grower Admin User", "vgadmin", new UserRoleParams { UseAdmin = true });
            user.Accounts.First().UserClaims.AddRange(_authInMemoryAppBaseData.GetUserClaimsTenantType("VGTEST_PelveTix_Tenant_VegetableGrower", "Vegetable Grower Test Company"));
            _authInMemoryAppBaseData.AddBaseBehaviourToUser(user);
            return user;
        }

        /// <summary>
        /// On first read, builds a Vendor-role user tied to the fixed vegetable test vendor. The
        /// vendor id and name go in twice: once as claims of the _vgtest types and once as tenant
        /// custom fields. Role and activity claims are appended from the activity table.
        /// </summary>
        public AddUpdateAuthInMemoryUserModel VegtableGrowerUser
        {
            get
            {
                if (_userVegetableGrowerUser == null)
                {
                    var vendorId = TestVendorVegetableGrowerId;
                    var vendorName = TestVendorVegetableGrowerName;

                    var roles = new List<AddUpdateAuthInMemoryRoleModel>() { GetRole_Vendor() };

                    var claims = new List<AddUpdateAuthInMemoryClaimModel> { CreateClaim("user_vendor_id_vgtest", vendorId),
                                                                              CreateClaim("user_vendor_name_vgtest", vendorName) }; //For Vendors

                    // Adds one role claim for Vendor, followed by one activity claim for each
                    // matching activity that the module lists.
                    AddRoleAndActivityClaims(claims, roles);

                    var customFields = new List<AuthSharedUserCustomFieldWithStringValueModel>{ CreateCustomFieldValue_VegetableGrower_VendorId(vendorId),
                                                                                                 CreateCustomFieldValue_VegetableGrower_VendorName(vendorName) };

                    // The unqualified TenantDefinitions resolves through the using static
                    // directive to the vegetable grower definitions, so this user is placed in the
                    // vegetable grower test tenant.
                    var userTemplateAttributes = new UserTemplateAttributes
                    {
                        Roles = roles,
                        TenantIds = new List<AuthTenantModel> { TenantDefinitions.GetTestAuthTenant() },
                        CustomFields = customFields,
                        Claims = claims
                    };
                    // Uses the fixed UserId_VegetableGrowerUser and a single user name, rather
                    // than a counter-based id.
                    _userVegetableGrowerUser = SharedAuthTestDataHelper.CreateTemplateUser(new List<string>() { "vgvendor" }, "VendorExtraNet Vegtable Grower User", UserId_VegetableGrowerUser, userTemplateAttributes);
                    _authInMemoryAppBaseData.AddBaseBehaviourToUser(_userVegetableGrowerUser);
                }
                return _userVegetableGrowerUser;
            }
        }

        /// <summary>
        /// Gives the VendorEmployee role and the same vendor id, name and tenant-type claims as
        /// VegtableGrowerUser, through AddVegtableGrowerProperties.
        /// </summary>
        private AddUpdateAuthInMemoryUserModel CreateVegtableGrowerEmployeeUser()
        {
            var user = CreateTemplateUser("Vegetable Grower Employee", "vgemployee", new UserRoleParams { UseVendorEmployee = true });
            AddVegtableGrowerProperties(user);
            _authInMemoryAppBaseData.AddBaseBehaviourToUser(user);
            return user;
        }
        /// <summary>
        /// Gives a Vendor-role user whose vendor id and name differ from
        /// TestVendorVegetableGrowerId and its name. It shares the same vegetable grower
        /// tenant-type claims.
        /// </summary>
        private AddUpdateAuthInMemoryUserModel CreateVegtableGrowerTwoUser()
        {
            var user = CreateTemplateUser("Vegetable Grower Two User", "vgvendortwo", new UserRoleParams { UseVendor = true });

            // CreateTemplateUser always creates exactly one account, so First returns that account
            // and never throws here.
            var account = user.Accounts.First();

            var vendorId = "4321";
            var vendorName = "Test Vendor Name";

            account.UserClaims.Add(CreateClaim("user_vendor_id_vgtest", vendorId)); //For Vendors
            account.UserClaims.Add(CreateClaim("user_vendor_name_vgtest", vendorName)); //For Vendors

            user.CustomFieldWithStringValueModels.Add(CreateCustomFieldValue_VegetableGrower_VendorId(vendorId));
            user.CustomFieldWithStringValueModels.Add(CreateCustomFieldValue_VegetableGrower_VendorName(vendorName));

            account.UserClaims.AddRange(_authInMemoryAppBaseData.GetUserClaimsTenantType("VGTEST_PelveTix_Tenant_VegetableGrower", "Vegetable Grower Test Company"));
            _authInMemoryAppBaseData.AddBaseBehaviourToUser(user);
            return user;
        }
        /// <summary>
        /// Same as the employee user, but with the Foreman role.
        /// </summary>
        private AddUpdateAuthInMemoryUserModel CreateVegtableGrowerForemanUser()
        {
            var user = CreateTemplateUser("Vegetable Grower Foreman User", "vgforeman", new UserRoleParams { UseForeman = true });
            AddVegtableGrowerProperties(user);
            _authInMemoryAppBaseData.AddBaseBehaviourToUser(user);
            return user;
        }

        /// <summary>
        /// Built the same way as VegtableGrowerUser, using the apple vendor's id and name. It keeps
        /// the _vgtest claim types, the vegetable grower custom fields and the vegetable grower
        /// tenant, so both vendors sit in the same tenant.
        /// </summary>
        public AddUpdateAuthInMemoryUserModel VegtableAppleGrowerUser
        {
            get
            {
                if (_userVegetableAppleGrowerUser == null)
                {
                    var vendorId = TestVendorVegetableGrowerAppleId;
                    var vendorName = TestVendorVegetableGrowerAppleName;
                    var roles = new List<AddUpdateAuthInMemoryRoleModel>() { GetRole_Vendor() };

                    var claims = new List<AddUpdateAuthInMemoryClaimModel> { CreateClaim("user_vendor_id_vgtest", vendorId),
                                                                             CreateClaim("user_vendor_name_vgtest", vendorName)}; //For Vendors

                    AddRoleAndActivityClaims(claims, roles);

                    var customFields = new List<AuthSharedUserCustomFieldWithStringValueModel>{ CreateCustomFieldValue_VegetableGrower_VendorId(vendorId),
                                                                                                CreateCustomFieldValue_VegetableGrower_VendorName(vendorName) };

                    var userTemplateAttributes = new UserTemplateAttributes
                    {
                        Roles = roles,
                        TenantIds = new List<AuthTenantModel> { TenantDefinitions.GetTestAuthTenant() },
                        CustomFields = customFields,
                        Claims = claims
                    };
                    _userVegetableAppleGrowerUser = SharedAuthTestDataHelper.CreateTemplateUser(new List<string>() { "vgapplevendor" }, "VendorExtraNet Vegtable Apple Grower User", UserId_VegetableAppleGrowerUser, userTemplateAttributes);
                    _authInMemoryAppBaseData.AddBaseBehaviourToUser(_userVegetableAppleGrowerUser);
                }
                return _userVegetableAppleGrowerUser;
            }
        }

        /// <summary>
        /// Mirrors VegtableGrowerUser for the flower grower, with _fgtest claim types, the flower
        /// grower custom fields and the flower grower test tenant.
        /// </summary>
        public AddUpdateAuthInMemoryUserModel FlowerGrowerUser
        {
            get
            {
                if (_userFlowerGrowerUser == null)
                {
                    var vendorId = TestVendorFlowerGrowerId;
                    var vendorName = TestVendorFlowerGrowerName;
                    var roles = new List<AddUpdateAuthInMemoryRoleModel>() { GetRole_Vendor() };

                    var claims = new List<AddUpdateAuthInMemoryClaimModel> { CreateClaim("user_vendor_id_fgtest", vendorId),
                                                                             CreateClaim("user_vendor_name_fgtest", vendorName)}; //For Vendors

                    AddRoleAndActivityClaims(claims, roles);                                                  

                    var customFields = new List<AuthSharedUserCustomFieldWithStringValueModel>{ CreateCustomFieldValue_FlowerGrower_VendorId(vendorId),
                                                                                                CreateCustomFieldValue_FlowerGrower_VendorName(vendorName) };

                    // The tenant is written with its full name, because the unqualified
                    // TenantDefinitions would resolve to the vegetable grower definitions through
                    // the using static directive.
                    var userTemplateAttributes = new UserTemplateAttributes
                    {
                        Roles = roles,
                        TenantIds = new List<AuthTenantModel> { PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.FlowerGrowerAuthDefinitions.TenantDefinitions.GetTestAuthTenant()},
                        CustomFields = customFields,                                            
                        Claims = claims
                    };
                    _userFlowerGrowerUser = SharedAuthTestDataHelper.CreateTemplateUser(new List<string>() { "fgvendor" }, "VendorExtraNet Flower Grower User", UserId_FlowerGrowerUser, userTemplateAttributes);
                    _authInMemoryAppBaseData.AddBaseBehaviourToUser(_userFlowerGrowerUser);
                }
                return _userFlowerGrowerUser;
            }
        }

        /// <summary>
        /// On first read, gives every role the base data returns and every activity role claim it
        /// supplies. The user belongs to both the vegetable and flower test tenants and has no
        /// custom fields.
        /// </summary>
        public AddUpdateAuthInMemoryUserModel VendorExtraNetSuperAdminUser
        {
            get
            {
                if (_userVendorExtraNetSuperAdminUser == null)
                {
                    var roles = new List<AddUpdateAuthInMemoryRoleModel>();
                    roles.AddRange(_authInMemoryAppBaseData.RolesGetAll());


                    var claims = new List<AddUpdateAuthInMemoryClaimModel>();
                    claims.AddRange(_authInMemoryAppBaseData.GetAllActivitiesRoleClaims());

                    // Role and activity claims are appended after the base-data claims, and
                    // nothing here removes entries that repeat a type and value.
                    AddRoleAndActivityClaims(claims, roles);                    
                    
                    var customFields = new List<AuthSharedUserCustomFieldWithStringValueModel>();

                    var userTemplateAttributes = new UserTemplateAttributes
                    {
                        Roles = roles,
                        TenantIds = new List<AuthTenantModel> { TenantDefinitions.GetTestAuthTenant(), PelveTix.VendorExtraNet.Core.Definitions.TenantVendor.FlowerGrowerAuthDefinitions.TenantDefinitions.GetTestAuthTenant()},
                        CustomFields = customFields,                        
                        Claims = claims
                    };
                    _userVendorExtraNetSuperAdminUser = SharedAuthTestDataHelper.CreateTemplateUser(new List<string>() { "vesuperadmin" }, "VendorExtraNet Super Admin User", UserId_VendorExtraNetSuperAdminUser, userTemplateAttributes);
                    _authInMemoryAppBaseData.AddBaseBehaviourToUser(_userVendorExtraNetSuperAdminUser);
                }
                return _userVendorExtraNetSuperAdminUser;
            }
        }

        /// <summary>
        /// For each role, adds a "role" claim holding the role name. It then scans the activity
        /// table and adds an "activity" claim with the ClaimValue of each activity that lists the
        /// role id. An activity granted to several of the user's roles gets one claim per role.
        /// Example: a user with Vendor and VendorEmployee gets the Profile activity claim twice.
        /// </summary>
        private void AddRoleAndActivityClaims(List<AddUpdateAuthInMemoryClaimModel> claims, IEnumerable<AddUpdateAuthInMemoryRoleModel> userRoles )
        {
            var activityRoles = ActivityRolesGet();
            foreach (var role in userRoles)
            {
                claims.Add(CreateClaim("role", role.Name));

                foreach (var activityRole in activityRoles)
                {
                    // The match is on role.Id. The role name is used only for the role claim
                    // above.
                    if (activityRole.RoleIds.Contains(role.Id))
                    {
                        // Activities missing from the module's activity list are skipped, and no
                        // claim is added for them.
                        var activity = VendorExtraNetAppConfigDefinition.GetAllActivities().FirstOrDefault(x => x.ActivityId == activityRole.ActivityId);
                        if (activity != null)
                            claims.Add(CreateClaim("activity", activity.ClaimValue));
                    }

                }
            }

        }

        /// <summary>
        /// Adds, to the first account, the fixed vegetable test vendor's id and name claims and the
        /// vegetable grower tenant-type claims. It also adds the matching vendor custom fields to
        /// the user. The user must already have an account, as CreateTemplateUser provides.
        /// </summary>
        private void AddVegtableGrowerProperties(AddUpdateAuthInMemoryUserModel user)
        {
            var account = user.Accounts.First();

            var vendorId = TestVendorVegetableGrowerId;
            var vendorName = TestVendorVegetableGrowerName;

            account.UserClaims.Add(CreateClaim("user_vendor_id_vgtest", vendorId)); //For Vendors
            account.UserClaims.Add(CreateClaim("user_vendor_name_vgtest", vendorName)); //For Vendors
            account.UserClaims.AddRange(_authInMemoryAppBaseData.GetUserClaimsTenantType("VGTEST_PelveTix_Tenant_VegetableGrower", "Vegetable Grower Test Company"));

            user.CustomFieldWithStringValueModels.Add(CreateCustomFieldValue_VegetableGrower_VendorId(vendorId));
            user.CustomFieldWithStringValueModels.Add(CreateCustomFieldValue_VegetableGrower_VendorName(vendorName));
        }

        /// <summary>
        /// The flower grower counterpart of AddVegtableGrowerProperties, using _fgtest claim types,
        /// the flower vendor values, the flower tenant-type claims and the flower custom fields.
        /// </summary>
        private void AddFlowerGrowerProperties(AddUpdateAuthInMemoryUserModel user)
        {
            var account = user.Accounts.First();

            var vendorId = TestVendorFlowerGrowerId;
            var vendorName = TestVendorFlowerGrowerName;

            account.UserClaims.Add(CreateClaim("user_vendor_id_fgtest", vendorId)); //For Vendors
            account.UserClaims.Add(CreateClaim("user_vendor_name_fgtest", vendorName)); //For Vendors
            account.UserClaims.AddRange(_authInMemoryAppBaseData.GetUserClaimsTenantType("FGTEST_PelveTix_Tenant_FlowerGrower", "Flower Grower Test Company"));

            user.CustomFieldWithStringValueModels.Add(CreateCustomFieldValue_FlowerGrower_VendorId(vendorId));
            user.CustomFieldWithStringValueModels.Add(CreateCustomFieldValue_FlowerGrower_VendorName(vendorName));
        }

        
        /// <summary>
        /// Creates a bare claim with only Type and Value set.
        /// </summary>
        private AddUpdateAuthInMemoryClaimModel CreateClaim(string type, string value)
        {
            return new AddUpdateAuthInMemoryClaimModel()
            {
                Value = value,
                Type = type
            };
        }

        #region UserRelated       
        /// <summary>
        /// Returns a new role model on each call, so callers may change it without affecting other
        /// users.
        /// </summary>
        public static AddUpdateAuthInMemoryRoleModel GetRole_Vendor()
        {
            return new AddUpdateAuthInMemoryRoleModel() { Id = VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, Name = VendorExtraNetAppConfigDefinition.RoleVendor.Name };
        }

        /// <summary>
        /// Builds the shared TenantMigrationAdmin role model from the shared definitions, with the
        /// same id and name pairing as GetRole_Vendor.
        /// </summary>
        public static AddUpdateAuthInMemoryRoleModel GetRole_TenantMigrationAdmin()
        {
            return new AddUpdateAuthInMemoryRoleModel() { Id = PelveTix.Shared.Core.Definitions.SharedAppConfigDefinition.RoleTenantMigrationAdmin.RoleId, Name = PelveTix.Shared.Core.Definitions.SharedAppConfigDefinition.RoleTenantMigrationAdmin.Name };
        }

        /// <summary>
        /// Throws ArgumentNullException if either string is null or empty. The user name also
        /// serves as the test password. The Accounts line has no new, so it calls Add on the
        /// collection the model already holds, which must not be null. The user gets one account
        /// and empty role, custom-field and role-claim lists.
        /// </summary>
        private AddUpdateAuthInMemoryUserModel CreateTemplateUser(string displayName, string userNameAndPassword, UserRoleParams userRoleParams = null)
        {
            if (string.IsNullOrEmpty(displayName)) throw new ArgumentNullException(nameof(displayName));
            if (string.IsNullOrEmpty(userNameAndPassword)) throw new ArgumentNullException(nameof(userNameAndPassword));

            // UserId and AccountId both use this one counter value, with different entity types,
            // so a user and its login share a number.
            var counter = _userCounter++;
            var userModel = new AddUpdateAuthInMemoryUserModel
            {
                UserId = ConfigIdHelper.GetId("PelveTix", ConfigModuleType.Admin, ConfigEntityType.User, counter.ToString()),
                DisplayName = displayName,
                FirstName = displayName,
                LastName = "User",
                Accounts =
                {
                    new AddUpdateAuthInMemoryUserAccountModel
                    {
                        AccountId = ConfigIdHelper.GetId("PelveTix", ConfigModuleType.Admin, ConfigEntityType.UserLogin, counter.ToString()),
                        UserName = userNameAndPassword,
                        TestPassword = userNameAndPassword,
                        UserClaims = new List<AddUpdateAuthInMemoryClaimModel>()
                    }
                },
                Roles = new List<AddUpdateAuthInMemoryRoleModel>(),
                CustomFieldWithStringValueModels = new List<AuthSharedUserCustomFieldWithStringValueModel>(),
                RoleClaims = new List<AddUpdateAuthInMemoryClaimModel>(),

            };

            // A null userRoleParams leaves the user with no roles. Otherwise each set flag appends
            // its role in the fixed order Admin, Foreman, Vendor, VendorEmployee, and flags can be
            // combined. No role or activity claims are added here.
            if (userRoleParams != null)
            {
                if (userRoleParams.UseAdmin)
                    userModel.Roles.Add(new AddUpdateAuthInMemoryRoleModel { Id = VendorExtraNetAppConfigDefinition.RoleAdmin.RoleId, Name = VendorExtraNetAppConfigDefinition.RoleAdmin.Name });

                if (userRoleParams.UseForeman)
                    userModel.Roles.Add(new AddUpdateAuthInMemoryRoleModel { Id = VendorExtraNetAppConfigDefinition.RoleForeman.RoleId, Name = VendorExtraNetAppConfigDefinition.RoleForeman.Name });

                if (userRoleParams.UseVendor)
                    userModel.Roles.Add(new AddUpdateAuthInMemoryRoleModel { Id = VendorExtraNetAppConfigDefinition.RoleVendor.RoleId, Name = VendorExtraNetAppConfigDefinition.RoleVendor.Name });

                if (userRoleParams.UseVendorEmployee)
                    userModel.Roles.Add(new AddUpdateAuthInMemoryRoleModel { Id = VendorExtraNetAppConfigDefinition.RoleVendorEmployee.RoleId, Name = VendorExtraNetAppConfigDefinition.RoleVendorEmployee.Name });
            }

            return userModel;
        }

        

        /// <summary>
        /// Each of these four helpers pairs a fixed custom field id with its tenant id: field 0001
        /// holds the vendor id and 0002 the vendor name, under the vegetable grower or flower
        /// grower tenant.
        /// </summary>
        private AuthSharedUserCustomFieldWithStringValueModel CreateCustomFieldValue_VegetableGrower_VendorId(string value)
        {
            var customFieldId = "VGTEST_Auth_CustomField_0001";
            var tenantId = "VGTEST_PelveTix_Tenant_VegetableGrower";
            return CreateCustomFieldValue_StringField(customFieldId, tenantId, value);
        }
        private AuthSharedUserCustomFieldWithStringValueModel CreateCustomFieldValue_VegetableGrower_VendorName(string value)
        {
            var customFieldId = "VGTEST_Auth_CustomField_0002";
            var tenantId = "VGTEST_PelveTix_Tenant_VegetableGrower";
            return CreateCustomFieldValue_StringField(customFieldId, tenantId, value);
        }

        private AuthSharedUserCustomFieldWithStringValueModel CreateCustomFieldValue_FlowerGrower_VendorId(string value)
        {
            var customFieldId = "FGTEST_Auth_CustomField_0001";
            var tenantId = "FGTEST_PelveTix_Tenant_FlowerGrower";
            return CreateCustomFieldValue_StringField(customFieldId, tenantId, value);
        }

        private AuthSharedUserCustomFieldWithStringValueModel CreateCustomFieldValue_FlowerGrower_VendorName(string value)
        {
            var customFieldId = "FGTEST_Auth_CustomField_0002";
            var tenantId = "FGTEST_PelveTix_Tenant_FlowerGrower";
            return CreateCustomFieldValue_StringField(customFieldId, tenantId, value);
        }

        /// <summary>
        /// Makes a free-text string field for a user. CustomFieldValueId is a new GUID on every
        /// call, so two users with the same vendor value still get distinct value ids.
        /// </summary>
        private AuthSharedUserCustomFieldWithStringValueModel CreateCustomFieldValue_StringField(string customFieldId, string tenantId, string value)
        {
            return new AuthSharedUserCustomFieldWithStringValueModel
            {
                CustomFieldId = customFieldId,
                CustomFieldEntityId = AuthDefinitions.GetCustomFieldUserDefinitionId(),
                CustomFieldValueId = Guid.NewGuid().ToString(),
                DataType = CustomFieldDataType.String,
                FieldType = CustomFieldType.FreeText,
                TenantId = tenantId,
                Value = value
            };
        }        
        #endregion



    }
}
