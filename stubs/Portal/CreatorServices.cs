// STAND-IN for the web portal's data contracts (see EEPortalServices.cs): only the types and
// members the parts use.
namespace Eon.Services.ExperienceServices.CreatorServices
{
    public enum FileFormat
    {
        EOS,
        /// <summary>An application package (a zip).</summary>
        APPLICATION
    }

    public enum ColiseumType
    {
        EONCOLISEUM
    }

    public enum UserValidationExceptionEnum
    {
        IncorrectLoginIDPassword,
        MarkedForActivation,
        ObsoleteSoftwareVersion
    }

    /// <summary>The fault detail of a refused sign-in.</summary>
    public class UserValidationException
    {
        public UserValidationExceptionEnum ErrorCode { get; set; }
    }

    public class UserData
    {
        public UserData()
        {
            LicenseInformation = new LicenseInformation();
        }

        public int UserID { get; set; }

        public string LoginEmail { get; set; }

        public LicenseInformation LicenseInformation { get; private set; }
    }

    /// <summary>The stand-in grants no licence features: no bit is ever set.</summary>
    public class LicenseInformation
    {
        public ulong LicenseFeatureBit { get; private set; }
    }

    public class EonContent
    {
        public int ContentID { get; set; }

        public string Name { get; set; }

        /// <summary>Where the content file is downloaded from (a file: URL into the content folder).</summary>
        public string ContentURL { get; set; }

        public ColiseumType ColiseumType { get; set; }
    }
}
