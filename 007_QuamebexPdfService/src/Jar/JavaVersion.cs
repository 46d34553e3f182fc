namespace Quamebex.PdfService.Jar
{
    using System;

    /// <summary>
    /// Runs the <c>java -version</c> command synchronously.
    /// </summary>
    [Obsolete("Might be removed in a later version.")]
    public class JavaVersion
        : WaitRunner
    {
        /// <summary>
        /// Resolved through the PATH of the current process, not a shell.
        /// </summary>
        private const string fileName = "java";

        /// <summary>
        /// Java writes its version text to standard error, so read ErrorText rather than
        /// OutputText.
        /// </summary>
        private const string arguments = "-version";

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaVersion"/> class.
        /// </summary>
        [Obsolete("Might be removed in a later version.")]
        public JavaVersion()
            : base(fileName, arguments)
        {
        }
    }
}
