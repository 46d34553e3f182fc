namespace Quamebex.PdfService.Jar
{
    using System;
    using System.Diagnostics;
    using System.Text;

    using NLog;

    using static System.Environment;

    /// <summary>
    /// Runs processes and returns output and error as <see cref="string"/>.
    /// </summary>
    public class WaitRunner
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private string fileName;

        private string arguments;

        private StringBuilder stdOutput = new StringBuilder();

        private StringBuilder stdError = new StringBuilder();

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitRunner"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="arguments">The arguments.</param>
        public WaitRunner(string fileName, string arguments)
        {
            this.fileName = fileName;
            this.arguments = arguments;
            // The constructor blocks until the child process exits; once it returns, OutputText
            // and ErrorText are complete.
            this.Run();
        }

        /// <summary>
        /// Gets the output text.
        /// </summary>
        /// <value>
        /// The output text.
        /// </value>
        public string OutputText => this.stdOutput?.ToString();

        /// <summary>
        /// Gets the error text.
        /// </summary>
        /// <value>
        /// The error text.
        /// </value>
        public string ErrorText => this.stdError?.ToString();

        private void Run()
        {
            using (Process process = new Process())
            {
                try
                {
                    process.StartInfo.FileName = this.fileName;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.Arguments = this.arguments;

                    // If Start throws, the catch logs the start info and both texts stay empty.
                    process.Start();

                    // Handlers are attached after Start but before BeginOutputReadLine, so no
                    // lines are lost: reading only begins after that call.
                    process.OutputDataReceived += this.StdOutHandler;
                    process.ErrorDataReceived += this.StdErrHandler;

                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    // This overload also waits for the redirected streams to reach end-of-file, so
                    // both handlers have finished.
                    process.WaitForExit();
                }
                catch (Exception x)
                {
                    logger.Error(x, "{hello}", new { hello = process.StartInfo});
                }
            }
        }

        private void StdOutHandler(object sender, DataReceivedEventArgs e)
        {
            // A null Data marks the end of the stream; empty lines are dropped as well.
            if (!string.IsNullOrEmpty(e.Data))
            {
                this.stdOutput.AppendLine(e.Data);
            }
        }

        private void StdErrHandler(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                this.stdError.AppendLine(e.Data);
            }
        }
    }
}
