/*
 * Holds string constants naming two file transformations inside Transformations; the class has no
 * other members or behaviour.
 */
namespace PelveTix.VendorExtraNet.Core.Definitions
{
    public
    class VendorExtraNetSampleFileStorageDefinition
    {
        public class Transformations
        {
            public const string Name_UserSampleProfileImage = "UserSampleProfileImage";
            public const string Name_VP_Template_Mvc_File = "Name_VP_Template_Mvc_Files";
        }
    }
}
