/*
 * Finds the PDF service jar next to the running assembly and records its path in
 * PdfServiceJarPath. Locate must run before the path is read; until then, or when nothing matches,
 * the path is null. Only the top level of one directory is searched, and failures are logged
 * rather than thrown.
 */
namespace Quamebex.PdfService.Jar
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using NLog;

    using static System.Environment;

    /// <summary>
    /// Gets the pdfservice jar.
    /// </summary>
    public class Locator
    {
        /// <summary>
        /// Gets the path to the service jar.
        /// </summary>
        /// <value>
        /// <c>null</c> if the jar was not found.
        /// </value>
        public string PdfServiceJarPath { get; private set; }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private static string GetSearchDir()
        {
            // Reading the assembly location can throw, and the process working directory is then
            // searched instead.
            try
            {
                // find service in same directory as the assembly
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            catch
            {
                return CurrentDirectory;
            }
        }

        private static void LogError(string searchDir)
            => logger.Error($"Could not locate the service jar in {searchDir}.");

        /// <summary>
        /// Locates the pdfservice jar.
        /// </summary>
        public void Locate()
        {
            // The name is lowercased in nameMatch before this check, so
            // "PdfService-1.2-jar-with-dependencies.jar" matches.
            Func<string, bool> predicate = name => name is string s
                && s.StartsWith("pdfservice")
                && s.EndsWith("-jar-with-dependencies.jar");

            bool nameMatch(string path) => Path.GetFileName(path) is string name && predicate(name.ToLower());

            // Stays null if listing the directory throws, so the ?. below sets the path to null.
            System.Collections.Generic.IEnumerable<string> paths = null;
            var searchDir = GetSearchDir();
            try
            {
                logger.Info($"Searching in {searchDir}");
                paths = Directory.EnumerateFiles(searchDir, "*.jar");
            }
            catch
            {
                LogError(searchDir);
                logger.Warn("Consider adding a direct package reference to CaltaNex.");
            }

            // When several jars match, the first in enumeration order wins.
            PdfServiceJarPath = paths?
                .Where(nameMatch)
                .FirstOrDefault();

            // A failed listing reaches here with a null path, so that error is logged twice.
            if (PdfServiceJarPath == null)
            {
                LogError(searchDir);
            }
        }
    }
}
