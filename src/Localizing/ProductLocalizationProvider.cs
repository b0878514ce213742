/*
 * Determines the product culture from the trimmed text of Configuration/Culture.txt under the
 * installation path, reading the file on every call.
 */
using System.Globalization;
using System.IO;

namespace Enterprise.Common.Localizing
{
    public sealed class ProductLocalizationProvider
    {
        private readonly string _installationPath;
        private const string ProductCultureFileName = "Culture.txt";

        public ProductLocalizationProvider(string installationPath)
        {
            _installationPath = installationPath;
        }

        public CultureInfo CreateCultureInfo()
        {
            var cultureFilePath = Path.Combine(Path.Combine(_installationPath, "Configuration"), ProductCultureFileName);
            if (!File.Exists(cultureFilePath))
            {
                return CultureInfo.InvariantCulture;
            }

            // An empty file gives an empty name, which CultureInfo treats as the invariant
            // culture; an unknown name throws CultureNotFoundException.
            return new CultureInfo(GetCultureName(cultureFilePath));
        }

        private static string GetCultureName(string cultureFilePath)
        {
            return File.ReadAllText(cultureFilePath).Trim();
        }
    }
}
