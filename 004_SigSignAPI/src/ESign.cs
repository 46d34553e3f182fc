/*
 * Maps an XML e-signature description onto objects for System.Xml.Serialization: an ESign root
 * holds the PDF text, an AutoStartSig flag text and a Signatures block. Signatures splits its
 * children into static-position signatures, placeholder-based signatures and digital signature
 * fields, and each of the three kinds carries its own optional XStamp. Value-typed members such as
 * int and double stay at zero when their element is absent, while string and object members stay
 * null, so readers must check for null before use.
 */
using System.Xml.Serialization;

namespace Sig.SignAPI;

/// <summary>
/// XmlRoot takes effect only when ESign itself is passed to an XmlSerializer as the document type.
/// </summary>
[XmlRoot(ElementName = "ESign")]
public class ESign
{
    [XmlElement(ElementName = "Signatures")]
    public Signatures Signatures { get; set; }

    [XmlElement(ElementName = "PDF")]
    public string PDF { get; set; }

    [XmlElement(ElementName = "AutoStartSig")]
    public string AutoStartSig { get; set; }
 }

/// <summary>
/// Because each list uses XmlElement rather than XmlArray, its items appear directly under
/// Signatures with no wrapper element, and XmlSerializer writes them grouped in property order: all
/// Static, then all Signature, then all DigSig.
/// </summary>
public class Signatures
{
    [XmlElement(ElementName = "Static")]
    public List<StaticSignature> Static { get; set; }

    /// <summary>
    /// The property is named Placeholder, but its items are read from and written to Signature
    /// elements, not Placeholder elements.
    /// </summary>
    [XmlElement(ElementName = "Signature")]
    public List<Signature> Placeholder { get; set; }

    [XmlElement(ElementName = "DigSig")]
    public List<DigSig> DigSig { get; set; }
 }

[XmlRoot(ElementName = "Static")]
public class StaticSignature
{
    /// <summary>
    /// Page, X, Y, Width and Height are parsed as numbers, so non-numeric text in these elements
    /// makes deserialization fail.
    /// </summary>
    [XmlElement(ElementName = "Page")]
    public int Page { get; set; }

    [XmlElement(ElementName = "X")]
    public double X { get; set; }

    [XmlElement(ElementName = "Y")]
    public double Y { get; set; }

    [XmlElement(ElementName = "Width")]
    public double Width { get; set; }

    [XmlElement(ElementName = "Height")]
    public double Height { get; set; }

    [XmlElement(ElementName = "Signed")]
    public int Signed { get; set; }

    [XmlElement(ElementName = "Found")]
    public int Found { get; set; }

    /// <summary>
    /// Zoom is a string here but an int in Signature and DigSig, so the same element text is kept
    /// verbatim here and must be numeric there.
    /// </summary>
    [XmlElement(ElementName = "Zoom")]
    public string Zoom { get; set; }

    /// <summary>
    /// The element text must match a serialized name of SignatureDisplayPlacements, otherwise
    /// reading the document fails.
    /// </summary>
    [XmlElement(ElementName = "SignatureDisplayPlacement")]
    public SignatureDisplayPlacements SignatureDisplayPlacement { get; set; }

    [XmlElement(ElementName = "RectPosX")]
    public int RectPosX { get; set; }

    [XmlElement(ElementName = "RectPosY")]
    public int RectPosY { get; set; }

    [XmlElement(ElementName = "Stamp")]
    public XStamp Stamp { get; set; }

    [XmlElement(ElementName = "Mandatory")]
    public string Mandatory { get; set; }

    [XmlElement(ElementName = "Signer")]
    public string Signer { get; set; }

    [XmlElement(ElementName = "Reason")]
    public string Reason { get; set; }

    [XmlElement(ElementName = "Location")]
    public string Location { get; set; }
}

[XmlRoot(ElementName = "Signature")]
public class Signature
{
    [XmlElement(ElementName = "Placeholder")]
    public string Placeholder { get; set; }

    [XmlElement(ElementName = "FilterPage")]
    public string FilterPage { get; set; }

    [XmlElement(ElementName = "FilterCount")]
    public string FilterCount { get; set; }

    [XmlElement(ElementName = "Width")]
    public double Width { get; set; }

    [XmlElement(ElementName = "Height")]
    public double Height { get; set; }

    [XmlElement(ElementName = "DisplacementTLIndex")]
    public int DisplacementTLIndex { get; set; }

    [XmlElement(ElementName = "FeldPositionIndex")]
    public int FeldPositionIndex { get; set; }

    [XmlElement(ElementName = "Signed")]
    public int Signed { get; set; }

    [XmlElement(ElementName = "SignedProtocol")]
    public SignedProtocol SignedProtocol { get; set; }

    [XmlElement(ElementName = "Found")]
    public int Found { get; set; }

    [XmlElement(ElementName = "Mandatory")]
    public string Mandatory { get; set; }

    [XmlElement(ElementName = "Zoom")]
    public int Zoom { get; set; }

    [XmlElement(ElementName = "SignatureDisplayPlacement")]
    public SignatureDisplayPlacements SignatureDisplayPlacement { get; set; }

    [XmlElement(ElementName = "RectPosX")]
    public int RectPosX { get; set; }

    [XmlElement(ElementName = "RectPosY")]
    public int RectPosY { get; set; }

    [XmlElement(ElementName = "Stamp")]
    public XStamp Stamp { get; set; }

    [XmlElement(ElementName = "Signer")]
    public string Signer { get; set; }

    [XmlElement(ElementName = "Reason")]
    public string Reason { get; set; }

    [XmlElement(ElementName = "Location")]
    public string Location { get; set; }

    [XmlElement(ElementName = "Background")]
    public string Background { get; set; }

    /// <summary>
    /// Offsets are kept as raw text and are not converted to numbers in this mapping.
    /// </summary>
    [XmlElement(ElementName = "Offset_X")]
    public string Offset_X { get; set; }

    [XmlElement(ElementName = "Offset_Y")]
    public string Offset_Y { get; set; }
}

[XmlRoot(ElementName = "DigSig")]
public class DigSig
{
    [XmlElement(ElementName = "FieldName")]
    public string FieldName { get; set; }

    [XmlElement(ElementName = "Signed")]
    public int Signed { get; set; }

    [XmlElement(ElementName = "Zoom")]
    public int Zoom { get; set; }

    [XmlElement(ElementName = "SignatureDisplayPlacement")]
    public SignatureDisplayPlacements SignatureDisplayPlacement { get; set; }

    [XmlElement(ElementName = "Found")]
    public int Found { get; set; }

    [XmlElement(ElementName = "Stamp")]
    public XStamp Stamp { get; set; }

    [XmlElement(ElementName = "Signer")]
    public string Signer { get; set; }

    [XmlElement(ElementName = "Reason")]
    public string Reason { get; set; }

    [XmlElement(ElementName = "Location")]
    public string Location { get; set; }

    [XmlElement(ElementName = "Mandatory")]
    public string Mandatory { get; set; }
}

/// <summary>
/// When nested, the element name comes from the Stamp XmlElement on each owning property, so this
/// XmlRoot matters only when an XStamp is serialized on its own.
/// </summary>
[XmlRoot(ElementName = "Stamp")]
public class XStamp
{
    [XmlElement(ElementName = "Text")]
    public string Text { get; set; }

    [XmlElement(ElementName = "Color")]
    public string Color { get; set; }

    [XmlElement(ElementName = "Font")]
    public string Font { get; set; }

    [XmlElement(ElementName = "Size")]
    public int Size { get; set; }
}

public class Id
{
    /// <summary>
    /// For an element such as &lt;Entry Id="3"&gt;abc&lt;/Entry&gt;, the Id attribute gives Index 3
    /// and the element text gives Value "abc".
    /// </summary>
    [XmlAttribute("Id")]
    public int Index { get; set; }

    [XmlText]
    public string Value { get; set; }
}
