using LanguageExt;
using static LanguageExt.Prelude;

namespace Sig.PdfClient
{
    /// <summary>
    /// An immutable builder; every method returns a new copy.
    /// </summary>
    public struct PrintArgs
    {
        internal readonly Option<string> path;
        internal readonly Option<string> printService;
        internal readonly bool dialog;

        private PrintArgs(Option<string> path, Option<string> printService, bool dialog)
        {
            this.path = path;
            this.printService = printService;
            this.dialog = dialog;
        }

        /// <summary>
        /// Document is printed at current path unless otherwise specified.
        /// Default printer service and display dialog is used.
        /// </summary>
        public static PrintArgs Default => new PrintArgs(None, None, true);

        /// <summary>
        /// Document is printed at path unless otherwise specified.
        /// Default printer service and display dialog is used.
        /// </summary>
        public PrintArgs DocPath(string path) =>
            new PrintArgs(path, printService, dialog);

        /// <summary>
        /// Supress the load dialog.
        /// </summary>
        public PrintArgs WithoutDialog() =>
            new PrintArgs(path, printService, false);

        /// <summary>
        /// When printService is specified the printing job is given to this service.
        /// </summary>
        public PrintArgs PrintService(string printService) =>
            new PrintArgs(path, printService, dialog);
    }
}
