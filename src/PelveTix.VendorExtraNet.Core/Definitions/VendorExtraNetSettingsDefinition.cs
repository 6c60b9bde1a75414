/*
 * Declares the module's shared settings as static SharedSetting objects, grouped by nested class:
 * feature switches, implementation choice, ERP connection and test data. Each setting carries a
 * key, a description, an example value, and the category and subcategory names from the constants
 * of its own nested class. Moving a setting to another class therefore also moves it to that
 * category. Keys carry a category prefix such as Feature_, Erp_ or TestData_.
 */
using System;
using PelveTix.Shared.Core.Definitions;

namespace PelveTix.VendorExtraNet.Core.Definitions
{
    public class VendorExtraNetSettingsDefinition
    {
        public class Features
        {
            /// <summary>
            /// Features are split into two subcategories: ContactPage and ForecastPage sit under
            /// Menu, while ShowOrderLineText and DirectDeliveryGuide sit under UserInformation.
            /// </summary>
            public const string CategoryName = "Features";
            public const string SubCategoryName_Menu = "Menu";
            public const string SubCategoryName_UserInformation = "UserInformation";


            /// <summary>
            /// The example value is a bool false, matching the Boolean in the description, unlike
            /// the string examples elsewhere. Each setting is a static, shared instance, so
            /// changing a property on it affects every reader.
            /// </summary>
            public static SharedSetting ContactPage = new SharedSetting
            {
                Key = "Feature_ContactPage",
                Description = "Access feature Contact page. Boolean (true, false)",
                ExampleValue = false,
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_Menu
            };


            public static SharedSetting ForecastPage = new SharedSetting
            {
                Key = "Feature_ForecastPage",
                Description = "Access feature Forecast page. Boolean (true, false)",
                ExampleValue = false,
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_Menu
            };

            public static SharedSetting ShowOrderLineText = new SharedSetting
            {
                Key = "Feature_ShowOrderLineText",
                Description = "Access feature Show Order Line Text. Boolean (true, false)",
                ExampleValue = false,
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_UserInformation
            };

            public static SharedSetting DirectDeliveryGuide = new SharedSetting
            {
                Key = "Feature_DirectDeliveryGuide",
                Description = "Access feature Direct Delivery Guide. Boolean (true, false)",
                ExampleValue = false,
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_UserInformation
            };
        }

        public class Implementation
        {
            public const string CategoryName = "Implementation";
            public const string SubCategoryName_Api = "";

            /// <summary>
            /// Example value VegetableGrower is one of the two modes the description lists.
            /// </summary>
            public static SharedSetting ContactInformation = new SharedSetting
            {
                Key = "Implementation_ContactInformation",
                Description = "Contact information implementation. Available modes are: 'VegetableGrower', 'FlowerGrower' (N2Cms)",
                ExampleValue = "VegetableGrower",
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_Api
            };
        }
        
        public class Erp
        {
            /// <summary>
            /// Implementation declares its own SubCategoryName_Api; each setting reads the constant
            /// of its enclosing class, so the two are not interchangeable.
            /// </summary>
            public const string CategoryName = "Erp";
            public const string SubCategoryName_Api = "Api";

            /// <summary>
            /// Holds a mode name as a string; the example Test is one of the modes the description
            /// lists.
            /// </summary>
            public static SharedSetting ApiServiceMode = new SharedSetting
            {
                Key = "Erp_ApiServiceMode",
                Description = "Erp Api Service Mode. Available modes are: 'Test', 'Emtpty' ('Bison')",
                ExampleValue = "Test",
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_Api
            };

            /// <summary>
            /// Holds the base address string for the ERP API, filed in the same Api subcategory as
            /// the mode setting.
            /// </summary>
            public static SharedSetting ApiDomain = new SharedSetting
            {
                Key = "Erp_ApiDomain",
                Description = "Erp Api Domain",
                ExampleValue = "https://erpapi.test.se",
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_Api
            };
        }
        
        public class TestData
        {
            public const string CategoryName = "TestData";
            public const string SubCategoryName_TestableData = "TestableData";
            
            /// <summary>
            /// The example value is one string naming both choices, not a single usable value.
            /// </summary>
            public static SharedSetting TestableDataName = new SharedSetting
            {
                Key = "TestData_TestableDataName",
                Description = "Test Data Testable Data Name connected to the Tenant",
                ExampleValue = "'FlowerGrower' or 'VegetableGrower'",
                CategoryName = CategoryName,
                ModuleName = "VendorExtraNet",
                SubCategoryName = SubCategoryName_TestableData
            };
        }
    }
}
