/*
 * Holds the application name, which ShellViewModel uses as its DisplayName.
 */
namespace VideoConverter
{
    public static class AppConstants
    {
        public const string ApplicationName = "Free MKV to AVI Converter";
    }
}
