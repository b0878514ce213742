/*
 * Resolves the product's log folder: the registry value, or the default path when that is blank,
 * has its program-folder placeholder replaced by the installation path and is then normalized.
 */
#region Using Directives

using System.IO;
using System.Text.RegularExpressions;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Helpers;

#endregion

namespace Enterprise.Common.Logging
{
    public static class LoggingUtils
    {
        #region Data

        #endregion


        #region Public interface

        public static string InjectInstallationPathPlaceholder(string configuredLogFolder, string productInstallationFolder)
        {
            return NormalizePath(configuredLogFolder.Replace(Constants.ProgramFolderPathPlaceholder, productInstallationFolder));
        }

        public static string GetLogFolderFromRegistry(string productRegistryPath, string installationPath)
        {
            // Read from the LocalMachine32 view under the product's registry key; a blank or
            // whitespace value falls back to the default placeholder path.
            var logFolderPath = RegistryHelper.GetValue(RegistryHelper.LocalMachine32, productRegistryPath, "LogsFolderPath");

            // inject %ProgramFolder% path
            if (logFolderPath.IsNullOrWhiteSpace())
            {
                logFolderPath = Constants.DefaultProductLogsFolderPath;
            }

            // E.g. installation path C:\App\ with the default gives C:\App\\logs\, which
            // normalizes to C:\App\logs.
            return InjectInstallationPathPlaceholder(logFolderPath, installationPath);
        }

        #endregion

        #region Utilities

        /// <summary>
        /// The regex collapses each run of backslashes that follows some character into one, e.g.
        /// C:\logs\\\tmp becomes C:\logs\tmp, while three leading backslashes shrink to two because
        /// the first is consumed as the preceding character.
        /// </summary>
        private static string NormalizePath(string path)
        {
            // Replace shared folder paths (starting with many backslashes)
            string normalized = Regex.Replace(path, @"(.)\\+(.?)", "$1\\$2");

            // Remove slash at path end
            if (!IsRootPath(normalized))
            {
                // Roots keep their trailing backslash, so C:\ stays C:\ instead of becoming C:;
                // any other path loses every trailing backslash.
                return normalized.TrimEnd('\\');
            }
            return normalized;
        }

        private static bool IsRootPath(string folder)
        {
            // A path counts as a root only when it equals its own root ignoring case, so C:\ is a
            // root but C:\logs is not.
            return !folder.IsNullOrWhiteSpace() && folder.EqualsIgnoreCase(Path.GetPathRoot(folder));
        }

        #endregion
    }
}
