/*
 * Binds the VendorExtraNetAppSettings configuration section into typed settings and caches the
 * result in a static field. The first successful read is kept until Clear or
 * ApplyVendorExtraNetAppSettings replaces it. Configuration changes made after that read are not
 * seen until then.
 */
using Microsoft.Extensions.Configuration;
using PelveTix.Shared.Core.Configuration;
using PelveTix.VendorExtraNet.Core.Definitions;

namespace PelveTix.VendorExtraNet.Core.Configuration
{
    public class VendorExtraNetAppSettings
    {
        /// <summary>
        /// Nested settings objects are created up front, so they stay non-null when configuration
        /// has no matching subsection.
        /// </summary>
        public VendorExtraNetAppSettings()
        {
            ErpSettings = new ErpSettings();
            WebsiteSettings = new WebsiteSettings();
        }

        public string Name { get; set; }

        public int OdlarwebbenN2RootId { get; set; }

        public string N2DocumentDownloadDomain { get; set; }

        public string N2CmsDatabase { get; set; }


        public ErpSettings ErpSettings { get; set; }
        public WebsiteSettings WebsiteSettings { get; set; }
    }

    public class WebsiteSettings
    {
        public WebsiteSettings()
        {
        }

        public string N2CmsDatabase { get; set; }

        public int StartPageId { get; set; }
        public int ContactPageId { get; set; }

        public string Url { get; set; }
    }

    public class ErpSettings
    {
        public ErpSettings()
        {
        }

        public string Mode { get; set; }

        public string ApiDomain { get; set; }
    }

    public class VendorExtraNetModuleAppSettings : IModuleAppSettings
    {
        public string Name { get; set; }

        public object Settings { get; set; }
    }

    public class VendorExtraNetAppSettingsHelper
    {
        private static VendorExtraNetAppSettings _vendorextranetAppSettings;

        public static VendorExtraNetAppSettings GetVendorExtraNetAppSettings()
        {
            // A missing section, or a binding result of null, leaves the field null, so the next
            // call reads configuration again.
            if (_vendorextranetAppSettings == null)
            {
                IConfigurationSection section = null;

                // Any exception from the lookup or the binding is replaced by one carrying a fixed
                // message about the missing section, with the original as its inner exception.
                try
                {
                    section = SettingsHelper.GetConfigurationSection("VendorExtraNetAppSettings");

                    if (section != null)
                    {
                        _vendorextranetAppSettings = section.Get<VendorExtraNetAppSettings>();
                    }
                }
                catch (System.Exception e)
                {
                    // Catch failed Get and implement our own custom exception, that's clearer on what's going on
                    throw new System.Exception("VendorExtraNetAppSettings is missing!", e);
                }
            }

            return _vendorextranetAppSettings;
        }

        public static VendorExtraNetAppSettings GetVendorExtraNetAppSettings(IConfiguration configuration)
        {
            // Same cache as the parameterless read, filled from the given configuration.
            if (_vendorextranetAppSettings == null)
            {
                _vendorextranetAppSettings = configuration.GetSection("VendorExtraNetAppSettings").Get<VendorExtraNetAppSettings>();
            }

            return _vendorextranetAppSettings;
        }

        public static void Clear()
        {
            // Setting null makes the next GetVendorExtraNetAppSettings call read configuration
            // again.
            ApplyVendorExtraNetAppSettings(null);
        }

        public static void ApplyVendorExtraNetAppSettings(VendorExtraNetAppSettings vendorextranetAppSettings)
        {
            // A non-null value is returned as is by later Get calls, without reading
            // configuration.
            _vendorextranetAppSettings = vendorextranetAppSettings;
        }
    }
}
