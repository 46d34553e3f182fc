namespace Quamebex.PdfService.Jar
{
    /// <summary>
    /// Invokes the service jar synchronously.
    /// </summary>
    public class WaitStarter
        : WaitRunner
    {
        /// <summary>
        /// Same default port as StartInfo.DefaultPort; the timeout default of 10 differs from
        /// StartInfo's 30.
        /// </summary>
        private const int defaultPort = 50051;

        private const int defaultTimeout = 10;

        /// <summary>
        /// The path is quoted so a jar path with spaces stays one argument; java is run directly
        /// without a shell.
        /// </summary>
        private static string BuildArguments(string path, int port, int timeout)
            => $"-cp \"{path}\" com.so.pdfService.Main  --port {port} --timeout {timeout}";

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitStarter"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="port">The port.</param>
        /// <param name="timeout">The timeout.</param>
        public WaitStarter(
            string path,
            int port = defaultPort,
            int timeout = defaultTimeout)
            : base("java", BuildArguments(path, port, timeout))
        {
        }
    }
}
