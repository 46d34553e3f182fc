/*
 * Result of text extraction: page texts keyed by page number, plus an Invalid flag that Failed
 * sets along with an empty map.
 */
using LanguageExt;
using System.Text;
using static LanguageExt.Prelude;

namespace Sig.PdfClient
{
    public struct Text
    {
        public readonly bool Invalid;
        /// <summary>
        /// A LanguageExt Map keeps its keys sorted, so Pages and ToString walk the pages in
        /// ascending key order.
        /// </summary>
        private readonly Map<int, string> pageTexts;

        private Text(bool invalid, Map<int, string> pageTexts)
        {
            Invalid = invalid;
            this.pageTexts = pageTexts;
        }

        /// <summary>
        /// Failed has an empty map, so its ToString is an empty string.
        /// </summary>
        internal static Text Failed => new Text(true, Map<int, string>());

        internal static Text Of(Map<int, string> pageTexts) => new Text(false, pageTexts);

        /// <summary>
        /// The text of each extracted page, in page order.
        /// </summary>
        public IEnumerable<string> Pages() => pageTexts.Values;

        // ReSharper disable once PossibleMultipleEnumeration
        public override string ToString() =>
            pageTexts.ToSeq()
                .Fold(new StringBuilder(),
                    (sb, t) => sb.Append(t.Item2)).ToString();
    }
}
