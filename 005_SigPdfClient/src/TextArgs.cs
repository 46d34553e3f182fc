using LanguageExt;
using System;

namespace Sig.PdfClient
{
    public struct TextArgs
    {
        internal Option<int> start;
        internal Option<int> end;
        internal bool sortByPosition;

        private TextArgs(Option<int> start, Option<int> end, bool sortByPosition)
        {
            this.start = start;
            this.end = end;
            this.sortByPosition = sortByPosition;
        }

        /// All pages, no sorting.
        public static TextArgs Default => default(TextArgs);

        private static TextArgs Of(Option<int> start, Option<int> end, bool sortByPosition)
            => new TextArgs(start, end, sortByPosition);

        /// <summary>
        /// Limit extraction to pages from page to <code>End(<n>)</code>. Note that the setting
        /// <code<End(x)</code> where x < <code>page</code> reverses the direction
        /// the pages are visited.
        /// In case <code>x</code> is negative, the page-index is from the last page,
        /// </summary>
        /// <param name="page">Page number if positive, otherwise  from the last page.</param>
        /// <returns>An updated copy of this instance.</returns>
        public TextArgs Start(int page) =>
            Of(page, end, sortByPosition);

        /// <summary>
        /// Limit extraction from page <code>Start(&lt;n&gt;)</code> are page are visited. Note that the setting
        /// <code&lt;<n>&gt;</code> where x &lt; <code>page</code> reverses the direction.
        /// In case <n> is negative, the page-index is from the last page,
        /// </summary>
        /// <param name="page">Page number from page specified in last <code>Start(&lt;n&gt;)</code> invocation.</param>
        /// <returns>An updated copy of this instance.</returns>
        public TextArgs End(int page) =>
            Of(start, page, sortByPosition);

        public TextArgs SortByPosition(bool sortByPosition) =>
            Of(start, end, sortByPosition);

        /// <summary>
        /// Clamps to the range 0 to numberOfPages minus 1. A negative page counts back from the
        /// end, so with 10 pages, -3 gives 7 and -20 gives 0.
        /// </summary>
        internal static int ToZeroBasedPage(int numberOfPages, int page)
        {
            const int firstPage = 0;
            var lastPage = numberOfPages - 1;

            int FromStart() => Math.Min(lastPage, Math.Max(firstPage, page));
            int FromEnd() => Math.Min(lastPage, Math.Max(firstPage, numberOfPages - Math.Abs(page)));
            // Zero and positive pages are used as zero-based indices, so 12 with 10 pages gives 9.
            return page.CompareTo(firstPage) < 0 ? FromEnd() : FromStart();
        }

        internal int StartOrFirst(int numberOfPages) => ToZeroBasedPage(numberOfPages, start.IfNone(0));

        /// <summary>
        /// With no end set, the last page is used.
        /// </summary>
        internal int EndOrLast(int numberOfPages) => ToZeroBasedPage(numberOfPages, end.IfNone(numberOfPages - 1));
    }
}
