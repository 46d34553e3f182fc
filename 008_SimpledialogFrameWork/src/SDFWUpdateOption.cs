/*
 * Bundles the settings for one buffer-related call: which kind of call it is, what to clear or
 * copy between a current and a shadow buffer, which buffer to draw to, whether to update, and a
 * bitmap with its location and size. The constructor copies each argument into a public field of
 * the same meaning.
 */
using System;
using System.Drawing;

namespace SimpledialogFrameWork
{
    [Obsolete("No Longer Necessary and will be removed later.")]
    public class SDFWUpdateOption
    {
        public TypeOfAPI APIType;
        public BufferOperation Bufferoperation;
        public BufferDraw DrawToBuffer;
        public BufferUpdate Bufferupdate;
        public Bitmap Bmp;
        public Point Location;
        public Size size;

        /// <summary>
        /// The size argument is optional; when omitted it is default(Size), 0 by 0, and is stored
        /// unchanged.
        /// </summary>
        public SDFWUpdateOption(TypeOfAPI TypApi, BufferOperation BuffOp, BufferDraw DrwToBuff, BufferUpdate Buffupdt, Bitmap Bp, Point Loc, Size sz = default)
        {
            APIType = TypApi;
            Bufferoperation = BuffOp;
            DrawToBuffer = DrwToBuff;
            Bufferupdate = Buffupdt;
            Bmp = Bp;
            Location = Loc;
            size = sz;
        }
    }

    [Obsolete("No Longer Necessary and will be removed later.")]
    public enum TypeOfAPI
    {
        Initialize,
        Buffer,
        StartSignature
    }

    [Obsolete("No Longer Necessary and will be removed later.")]
    public enum BufferOperation
    {
        None,
        ClearCurrent,
        ClearShadow,
        ClearBoth,
        CopyCurrentToShadow
    }

    [Obsolete("No Longer Necessary and will be removed later.")]
    public enum BufferDraw
    {
        ToNone,
        ToCurrent,
        ToShadow
    }

    [Obsolete("No Longer Necessary and will be removed later.")]
    public enum BufferUpdate
    {
        None,
        Update
    }
}
