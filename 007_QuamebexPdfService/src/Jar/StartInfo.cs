using System;

namespace Quamebex.PdfService.Jar
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using LanguageExt;
    using NLog;

    using static System.Environment;

    /// <summary>
    /// Filles a <see cref="ProcessStartInfo"/> to start for example with <see cref="Process.Start(ProcessStartInfo)"/>.
    /// </summary>
    public static class StartInfo
    {
        /// <summary>
        /// The default port.
        /// </summary>
        public static int DefaultPort => 50051;

        /// <summary>
        /// The default timeout.
        /// </summary>
        public static int DefaultTimeout => 30;

        /// <summary>
        /// Gets the start info for local or system Java.
        /// </summary>
        /// <returns>
        /// The <see cref="ProcessStartInfo"/>.
        /// </returns>
        public static Option<ProcessStartInfo> Get()
            => Get(DefaultPort, DefaultTimeout);

        /// <summary>
        /// Gets the start info for local or system Java.
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <returns>
        /// The <see cref="ProcessStartInfo"/>.
        /// </returns>
        public static Option<ProcessStartInfo> Get(int port, int timeout)
            => GetLocal(port, timeout, 0);

        /// <summary>
        /// Gets the start info for local or system Java. Service file levels: Off = 0, Info = 1, Debug = 2, Error = 7.
        /// </summary>
        /// <param name="port">
        /// The port.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <param name="fileLog">
        /// Logging int (Off = 0, Info = 1, Debug = 2, Error = 7).
        /// </param>
        /// <returns>
        /// The <see cref="ProcessStartInfo"/>.
        /// </returns>
        public static Option<ProcessStartInfo> Get(int port, int timeout, int fileLog)
            => GetLocal(port, timeout, fileLog);

        /// <summary>
        /// Gets the arguments for java.exe (or windows /C ...).
        /// </summary>
        /// <param name="serviceJar">The path to the jar.</param>
        /// <param name="port">The port.</param>
        /// <param name="timeout">The timeout.</param>
        /// <param name="fileLog">Level of logs.</param>
        private static string Arguments(string serviceJar, int port, int timeout, int fileLog)
            => $"-cp \"{serviceJar}\"" +
                $" com.so.pdfService.Main " +
                $" --port {port}" +
                $" --timeout {timeout}" +
                $" --fileLog {fileLog}";

        /// <summary>
        /// Gets the start info with local or system java.
        /// </summary>
        private static Option<ProcessStartInfo> GetLocal(int port, int timeout, int fileLog)
            => ServiceJar
                .Map(serviceJar => Arguments(serviceJar, port, timeout, fileLog))
                .Bind(WithLocalOrSystemJava);

        /// <summary>
        /// Prefers a Java found under the search directory and uses the shell with system Java only
        /// when none is found.
        /// </summary>
        private static Option<ProcessStartInfo> WithLocalOrSystemJava(string arguments)
            => WithLocalJava(arguments).Match(x => x, WithSystemJava(arguments));

        private static Option<ProcessStartInfo> WithLocalJava(string arguments)
            => WithJava(Java, arguments);

        /// <summary>
        /// The system path needs a shell to resolve java, so the arguments are wrapped for cmd or
        /// sh.
        /// </summary>
        private static Option<ProcessStartInfo> WithSystemJava(string arguments)
            => WithJava(Shell, ArgWrap(arguments));

        /// <summary>
        /// Gets the start info for java in system path with the provided shell and arguments.
        /// </summary>
        private static Option<ProcessStartInfo> WithJava(Option<string> fileName, string arguments)
            => fileName
                .Map(file => ProcessStartInfo(file, arguments));

        private static ProcessStartInfo ProcessStartInfo(string fileName, string arguments)
            => new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments
            };

        /// <summary>
        /// On other platforms the arguments are passed through unchanged, but Shell is then None,
        /// so no start info results.
        /// </summary>
        private static Func<string, string> ArgWrap
            => (arguments) => IsWin
                ? "/C java " + arguments
                : IsUnix
                    ? "sh -c \"java " + arguments.Replace("\"", "\\\"") + "\""
                    : arguments;

        private static Option<string> Shell
            => IsWin
                ? "cmd.exe"
                : IsUnix
                    ? "/usr/bin/env"
                    : (Option<string>)null;

        private static bool IsWin
            => IsPlatform(PlatformID.Win32NT);

        private static bool IsUnix
            => IsPlatform(PlatformID.Unix);

        private static bool IsPlatform(PlatformID platform)
            => platform == OSVersion.Platform;

        /// <summary>
        /// Finds the local Java executable (null special case).
        /// </summary>
        private static Option<string> Java
            => FindRecursive(JavaExe)
                .Where(path => path.ToLower().Contains("bin" + sep + JavaExe))
                .FirstOrDefault();

        private static string JavaExe
            => IsWin ? "java.exe" : "java";

        private static char sep
            => Path.DirectorySeparatorChar;

        private static Option<string> ServiceJar
            => FindRecursive(servicePattern).LastOrDefault();

        /// <summary>
        /// File-name matching in Directory.EnumerateFiles is case-insensitive on Windows and
        /// case-sensitive on Unix.
        /// </summary>
        private static string servicePattern => "pdfService-*-jar-with-dependencies.jar";

        /// <summary>
        /// Searches all subdirectories, so a large search directory makes every Get call slow.
        /// </summary>
        private static IEnumerable<string> FindRecursive(string pattern)
            => GetSearchDir()
                .Bind(dir => EnumerateFiles(dir, pattern));

        /// <summary>
        /// Throws if a subdirectory is unreadable; nothing here catches that.
        /// </summary>
        private static IEnumerable<string> EnumerateFiles(string dir, string pattern)
            => Directory.EnumerateFiles(dir, pattern, SearchOption.AllDirectories);

        private static Option<string> GetSearchDir()
        {
            try
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            catch
            {
                // Falls back to the working directory when the assembly location cannot be read.
                return CurrentDirectory;
            }
        }
    }
}
