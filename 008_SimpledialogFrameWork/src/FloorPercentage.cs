/*
 * Integer percentage helpers that truncate toward zero, so 55.Percentage(10) gives 5.
 */
namespace SimpledialogFrameWork
{
    static class FloorPercentage
    {
        internal static int Percentage(this int x, int p) => x * p / 100;
        internal static int Tenth(this int x) => x.Percentage(10);
    }
}
