/*
 * Shared constants for the logging code, including the placeholder-based default log folder that
 * LoggingUtils expands.
 */
#region Using Directives

using System.Text;

#endregion

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Provides logging constants
    /// </summary>
    public static class Constants
    {
        public const int DefaultEventId = 0;
        public const string LoggingComponentPrefix = "Logging_Component_";

        public const string ProgramFolderPathPlaceholder = "%Program Folder%";
        /// <summary>
        /// Once LoggingUtils replaces the placeholder this is the product folder followed by
        /// \logs\, and the trailing backslash is then trimmed.
        /// </summary>
        public const string DefaultProductLogsFolderPath = ProgramFolderPathPlaceholder + "\\logs\\";

        public const string ApplicationEventLogCategory = "Application";

        public const string KernelCategoryName = "Kernel";

        public static readonly Encoding CsvFileEncoding = Encoding.UTF8;
    }
}
