/*
 * XML-serializable placement of a rectangle and its maximum size, each property written as an
 * element of the same name.
 */
using System.Xml.Serialization;

namespace Sig.SignAPI
{
    public class SignatureDisplayPlacements
    {
        [XmlElement("RectPosX")] public int RectPosX { get; set; }
        [XmlElement("RectPosY")] public int RectPosY { get; set; }
        [XmlElement("MaxWidth")] public int MaxWidth { get; set; }
        [XmlElement("MaxHeight")] public int MaxHeight { get; set; }
    }
}
