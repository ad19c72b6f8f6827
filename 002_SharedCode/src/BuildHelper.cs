/*
 * Maps build-pipeline strings and platform names to configuration values, build-number labels and
 * output file extensions.
 */
namespace SharedCode
{
    public static class BuildHelper
    {
        /// <summary>
        /// Matching ignores case, and "master" is an alias for Shipping. Any unknown name falls
        /// back to Debug instead of failing.
        /// </summary>
        public static BuildConfiguration ParseBuildConfiguration(string buildConfiguration)
        {
            switch (buildConfiguration.ToLower())
            {
                case "debug":
                    return BuildConfiguration.Debug;
                case "release":
                    return BuildConfiguration.Release;
                
                case "shipping":
                case "master":
                    return BuildConfiguration.Shipping;

                default:
                    return BuildConfiguration.Debug;
            }
        }
        
        /// <summary>
        /// Prefixes the number with the first character of the configuration as given, so ("123",
        /// "Release") gives "R123". Case is kept, and an empty configuration throws on the index.
        /// </summary>
        public static string GenerateBuildNumber(string buildNumber, string configuration)
        {
            char kind = configuration[0];
            return $"{kind}{buildNumber}";
        }

        /// <summary>
        /// Returns null for any platform not listed, such as Android, so callers must handle a
        /// missing extension.
        /// </summary>
        public static string GetBuildFileExtension(PlatformName platformName)
        {
            switch (platformName)
            {
                // Xbox
                case PlatformName.XboxOneGDK:
                case PlatformName.XSX:
                    return ".xvc";

                // Nintendo
                case PlatformName.Switch:
                    return ".nsp";
                
                // PS
                case PlatformName.PS4:
                case PlatformName.PS5:
                    return ".pkg";
                
                // Non console
                case PlatformName.Win64:
                    return ".exe";
                
                case PlatformName.Linux64:
                    return ".x86_64";

                default:
                    return null;
            }
        }
        
        /// <summary>
        /// True only for the four platforms listed; every other platform, including PS4 and PS5,
        /// gives false.
        /// </summary>
        public static bool IsPackagedBuild(PlatformName platformName)
        {
            switch (platformName)
            {
                case PlatformName.XboxOneGDK:
                case PlatformName.XSX:
                case PlatformName.Switch:
                case PlatformName.Android:
                    return true;
                
                default:
                    return false;
            }
        }
    }
}
