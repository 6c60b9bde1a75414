/*
 * Supplies the VendorExtraNet module's settings to the shared settings system.
 * GetSharedSettingsWithDefaultObjectValue gives eight module-wide defaults, all loaded straight
 * into memory. The ERP mode and domain come from VendorExtraNetAppSettings when it has ERP
 * settings, and from the definitions' example values otherwise. GetUserSharedSettings and
 * GetTenantSharedSettings return hard-coded theme and feature values for one test user and two
 * test tenants, but only outside unit-test mode; in unit-test mode both return empty lists.
 * GetName and GetSortOrder identify this setup and place it among other sortable configurations.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using PelveTix.Auth.Contract.Definitions;
using PelveTix.Base.Server.Helpers;
using PelveTix.Shared.Core.Services;
using PelveTix.Shared.Server.Configuration;
using PelveTix.Shared.Server.Services.ContextSettings;
using PelveTix.VendorExtraNet.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.Custom.Server.Code.Settings;

/// <summary>
/// Implements ISettingSetup for the settings and IConfigSortable for ordering through GetSortOrder.
/// </summary>
public class VendorExtraNetSettingSetup : ISettingSetup, IConfigSortable
{
    public string GetModuleName()
    {
        // A fixed module key, independent of the class name that GetName returns.
        return "VendorExtraNet";
    }

    public string GetName()
    {
        // Reflection yields the class that declares this method, so the result is always
        // "VendorExtraNetSettingSetup", even when called on a subclass.
        return MethodBase.GetCurrentMethod().DeclaringType.Name;
    }

    public double GetSortOrder()
    {
        // The value comes from VendorExtraNetModuleConstants; IConfigSortable users order setups
        // by it.
        return VendorExtraNetModuleConstants.DefaultSortOrder;
    }

    public
       IEnumerable<SharedSettingWithDefaultValue>
        GetSharedSettingsWithDefaultObjectValue(IServiceProvider serviceProvider)
    {
        // Precondition: VendorExtraNetAppSettings must be registered, because its ErpSettings
        // property is read without a null check on the settings object itself.
        VendorExtraNetAppSettings vendorextranetAppSettings = serviceProvider.GetService<VendorExtraNetAppSettings>();
        // The definitions' example values are the fallback; the as cast yields null if an example
        // value is not a string.
        string erpApiServiceMode = VendorExtraNetSettingsDefinition.Erp.ApiServiceMode.ExampleValue as string;
        string erpApiDomain = VendorExtraNetSettingsDefinition.Erp.ApiDomain.ExampleValue as string;
        // When ErpSettings is present, both values are replaced, even by null or empty configured
        // values. The fallbacks apply only when the whole ErpSettings section is null.
        if (vendorextranetAppSettings.ErpSettings != null)
        {
            erpApiServiceMode = vendorextranetAppSettings.ErpSettings.Mode;
            erpApiDomain = vendorextranetAppSettings.ErpSettings.ApiDomain;
        }

        // Eight defaults, each with AddDirectlyToMemory set: the two ERP values resolved above, an
        // empty TestableDataName, four feature flags set to false, and ContactInformation set to
        // the text "Empty".
        return new List<SharedSettingWithDefaultValue>
        {
            new SharedSettingWithDefaultValue
                {
                    // The resolved values become the defaults here, not the definitions' example
                    // values, whenever configuration provides ERP settings.
                    SharedSetting = VendorExtraNetSettingsDefinition.Erp.ApiServiceMode,
                    DefaultValue = erpApiServiceMode,
                    AddDirectlyToMemory = true
                },
            new SharedSettingWithDefaultValue
                {
                    SharedSetting = VendorExtraNetSettingsDefinition.Erp.ApiDomain,
                    DefaultValue = erpApiDomain,
                    AddDirectlyToMemory = true
                },

            new SharedSettingWithDefaultValue
            {
                SharedSetting = VendorExtraNetSettingsDefinition.TestData.TestableDataName,
                DefaultValue = "",
                AddDirectlyToMemory = true
            },

            new SharedSettingWithDefaultValue
            {
                SharedSetting = VendorExtraNetSettingsDefinition.Features.ContactPage,
                DefaultValue = false,
                AddDirectlyToMemory = true
            },
            new SharedSettingWithDefaultValue
            {
                SharedSetting = VendorExtraNetSettingsDefinition.Features.ForecastPage,
                DefaultValue = false,
                AddDirectlyToMemory = true
            },
            new SharedSettingWithDefaultValue
            {
                SharedSetting = VendorExtraNetSettingsDefinition.Features.ShowOrderLineText,
                DefaultValue = false,
                AddDirectlyToMemory = true
            },
            new SharedSettingWithDefaultValue
            {
                SharedSetting = VendorExtraNetSettingsDefinition.Features.DirectDeliveryGuide,
                DefaultValue = false,
                AddDirectlyToMemory = true
            },
            new SharedSettingWithDefaultValue
                {
                    SharedSetting = VendorExtraNetSettingsDefinition.Implementation.ContactInformation,
                    DefaultValue = "Empty",
                    AddDirectlyToMemory = true
                },
        };
    }

    public IEnumerable<SharedSettingWithValue> GetUserSharedSettings(IServiceProvider serviceProvider, PelveTix.Shared.Core.Configuration.IEnvironmentHandler environmentHandler)
    {
        // Starts empty; in unit-test mode nothing is added, so the method returns an empty list.
        List<SharedSettingWithValue> list = new();

        // Every returned entry carries AddIfNotExists, because the switch to AddOrUpdate happens
        // only in the unit-test branch, which adds no entries.
        SharedSettingActionType actionType = SharedSettingActionType.AddIfNotExists;
        if (environmentHandler.EnvironmentMode == PelveTix.Shared.Core.Configuration.EnvironmentMode.UnitTest)
        {
            actionType = SharedSettingActionType.AddOrUpdate;
        }
        else
        {
            // Sets the menu background colour for the one hard-coded test user entity id.
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuBackgroundColor.Key,
                EntityId = "PelveTix_Auth_User_TESTVGA0001",
                Value = "#61A325",
                ActionType = actionType
            });
            // Sets the menu logo path for the same user entity id.
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuLogoTypePath.Key,
                EntityId = "PelveTix_Auth_User_TESTVGA0001",
                Value = "/vendorextranet/logo-applegrower.png",
                ActionType = actionType
            });
        }

        return list;
    }

    public IEnumerable<SharedSettingWithValue> GetTenantSharedSettings(IServiceProvider serviceProvider, PelveTix.Shared.Core.Configuration.IEnvironmentHandler environmentHandler)
    {
        // Same shape as GetUserSharedSettings: unit-test mode yields an empty list, and every
        // other mode gets the tenant entries below.
        List<SharedSettingWithValue> list = new();

        // As for users, every added entry carries AddIfNotExists, because the AddOrUpdate branch
        // adds nothing.
        SharedSettingActionType actionType = SharedSettingActionType.AddIfNotExists;
        if (environmentHandler.EnvironmentMode == PelveTix.Shared.Core.Configuration.EnvironmentMode.UnitTest)
        {
            actionType = SharedSettingActionType.AddOrUpdate;
        }
        else
        {
            # region Vegetablegrower

            // Seven entries for the vegetable test tenant, all keyed by the same EntityId: ERP
            // mode Test, the test data and contact information names, menu colour, logo and system
            // name, and ContactPage turned on.
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Erp.ApiServiceMode.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = "Test",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.TestData.TestableDataName.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = "VegetableGrower",
                ActionType = actionType
            });
            // ContactInformation gets a per-tenant value instead of the "Empty" default set above.
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Implementation.ContactInformation.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = "VegetableGrower",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuBackgroundColor.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = "#61A325",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuLogoTypePath.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = "/vendorextranet/logo-vegetablegrower.png",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuSystemName.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = "Vegetable Grower Test Company",
                ActionType = actionType
            });
            // Value is a bool for feature flags and a string for the other settings, matching the
            // types of the defaults above.
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Features.ContactPage.Key,
                EntityId = "VGTEST_PelveTix_Tenant_VegetableGrower",
                Value = true,
                ActionType = actionType
            });

            # endregion

            # region Flowergrower

            // Ten entries for the flower test tenant, all with one EntityId: the same seven kinds
            // as the vegetable tenant plus ForecastPage, DirectDeliveryGuide and
            // ShowOrderLineText, so all four feature flags are on for this tenant.
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Erp.ApiServiceMode.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = "Test",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.TestData.TestableDataName.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = "FlowerGrower",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Implementation.ContactInformation.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = "FlowerGrower",
                ActionType = actionType
            });
            // The two tenants differ in menu colour, logo path and system name; the ERP mode is
            // Test for both.
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuBackgroundColor.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = "#FF00FF",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuLogoTypePath.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = "/vendorextranet/logo-flowergrower.png",
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = PelveTix.Shared.Core.Definitions.SharedSettingsDefinition.Theme.MenuSystemName.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = "Flower Grower Test Company",
                ActionType = actionType
            });
            // Feature flags are set to true per tenant; a flag that a tenant does not list gets no
            // tenant entry here.
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Features.ForecastPage.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = true,
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Features.ContactPage.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = true,
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Features.DirectDeliveryGuide.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = true,
                ActionType = actionType
            });
            list.Add(new SharedSettingWithValue
            {
                SettingName = VendorExtraNetSettingsDefinition.Features.ShowOrderLineText.Key,
                EntityId = "FGTEST_PelveTix_Tenant_FlowerGrower",
                Value = true,
                ActionType = actionType
            });

            # endregion
        }

        // Returns the entries in order, vegetable tenant first and then flower tenant; the list is
        // empty in unit-test mode.
        return list;
    }
}
