/*
 * Reads a whole file's bytes, returning None instead of throwing when the read fails.
 */
using System.IO;
using LanguageExt;
using static LanguageExt.Prelude;
using Skia = SkiaSharp;

namespace SimpledialogFrameWork.Internal
{
    internal static class IO
    {
        internal static Option<byte[]> ReadAllBytes(string path) =>
            Try(() => File.ReadAllBytes(path)).ToOption();
    }
}
