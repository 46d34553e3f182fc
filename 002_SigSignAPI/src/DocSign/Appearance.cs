/*
 * Rectangle style defaults: transparent fill and a red border of width two.
 */
using System.Drawing;

namespace Sig.SignAPI.DocSign
{
    internal class Appearance
    {
        internal Color color = Color.Transparent;
        internal Color borderColor = Color.Red;
        internal int borderWidth = 2;
    }
}
