/*
 * Holds one pen input: the position and the kind of pen event, all fixed when the object is built.
 */
namespace SimpledialogFrameWork
{
    public class DialogPenEventArgs
    {
        public readonly int Y;
        public readonly int X;
        public readonly PenEventType PenEventType;


        public DialogPenEventArgs(int x, int y, PenEventType penEventType)
        {
            X = x;
            Y = y;
            PenEventType = penEventType;
        }
    }
}
