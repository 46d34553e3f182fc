namespace Quamebex.PdfService.Jar
{
    using System;

    /// <summary>
    /// Runs the <c>java -version</c> command synchronously in <c>cmd.exe</c>.
    /// </summary>
    [Obsolete("Might be removed in a later version.")]
    public class JavaVersionCmd
        : WaitRunner
    {
        /// <summary>
        /// Runs through the Windows shell, so this only works where cmd.exe exists.
        /// </summary>
        private const string fileName = "cmd.exe";

        /// <summary>
        /// /C makes cmd.exe run the command and then exit, so the wait in WaitRunner returns.
        /// </summary>
        private const string arguments = "/C java -version";

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaVersionCmd"/> class.
        /// </summary>
        [Obsolete("Might be removed in a later version.")]
        public JavaVersionCmd()
            : base(fileName, arguments)
        {
        }
    }
}
