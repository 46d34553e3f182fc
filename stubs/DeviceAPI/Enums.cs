// Stand-in for the signature pad's device library (a simulated pad, see SimulatedPad.cs):
// the enums the project's code names, with the values it uses.
namespace Sig.DeviceAPI
{
    /// <summary>
    /// Result of a pad command. All the success names are 0; failures are negative, so the
    /// wrapper can hand them to a host as they are.
    /// </summary>
    public enum Error
    {
        OK = 0,
        Success = 0,
        SUCCESS = 0,
        None = 0,
        Unknown = -1,
        IO_ERROR = -2,
        IO_ERROR_SIGNATURE_ALREADY_CAPTURED = -3,
        INVALID_DEVICE = -4,
        INVALID_HANDLE_VALUE = -5,
    }

    /// <summary>
    /// The pad's buttons. The numbers are what a host sends and receives; none is 0.
    /// </summary>
    public enum ButtonKind
    {
        none, Cancel, Clear, Ok, Repeat, Repeat1, Repeat2, Next, Prev, NextTab1, Zoom, ZoomIn, ZoomOut, Landscape,
        Right, SignStart, StartSignature, NextPageButton, PrevPageButton, DocViewZoom, GoToPage, Done4_5_OrSignCompleted,
    }

    /// <summary>The screens a button bar belongs to.</summary>
    public enum ButtonBarMode { Sign, DigSig, ViewDocument, DocView }

    /// <summary>How a capture is started; H is a signature inside a dialog's box.</summary>
    public enum SignMode { Signature, Standard, StandardSign, H }

    /// <summary>Display orientations, portrait ones first.</summary>
    public enum DisplayOrientation
    {
        Portrait, Portrait180Degree, PortraitSquare, PortraitSquareLeft,
        Landscape, LandscapeLeft, LandscapeSquare, LandscapeSquareLeft,
    }

    /// <summary>The simple dialog's buffers: the display RAM, the current and the shadow buffer.</summary>
    public enum SelectBuf { DsiplayRamBuf, Current, Shadow }

    public enum SelectBufClearOption { DisplayRam, Bufferall }

    /// <summary>DisplayBufCopy and Copyimage show the current buffer; SetCurrentToShadow saves it in the shadow buffer.</summary>
    public enum CopyBufOption { DisplayBufCopy, Copyimage, SetCurrentToShadow }

    public enum SimpleDialogFileLoadOptions { LoadFileDefaultPallette }

    /// <summary>SCRECT_ADVANTUREZOOMED: the rectangle lies on a page image that the pad scrolls so that it shows at the scroll position.</summary>
    public enum SignRectOption { NoneStaySame, SCRECT_ADVANTUREZOOMED }

    [Flags]
    public enum SignRectScrollCorrect { SignRectNoOption = 0, SCRECT_SCROLL_CORRECT_HOR = 1, SCRECT_SCROLL_CORRECT_VER = 2 }

    /// <summary>None keeps the stroke at the pad's pixel scale; Fit scales it to fill the image.</summary>
    public enum ResizeOptions { None, Fit }

    /// <summary>None puts the stroke at the top left of the image; Center centres it.</summary>
    public enum Alignments { None, Center }

    public enum Language { EN }

    public enum FilterDeviceKind { HID }

    public enum CommunicationType { HID }

    /// <summary>Pen up and down, numbered as the dialog framework numbers them.</summary>
    public enum PenEventType { PenUp = 0, PenDown = 1 }
}

// Namespaces of the device library that the project's files import. Nothing of theirs is used,
// so each holds only a marker, which makes the namespace exist for the importing files.
namespace Sig.DeviceAPI.Helper.Constants { internal static class Marker { } }
namespace Sig.DeviceAPI.Helper.Extensions { internal static class Marker { } }
namespace Sig.DeviceAPI.Helper.Extension { internal static class Marker { } }
namespace Sig.DeviceAPI.Helper.Models { internal static class Marker { } }
namespace Sig.DeviceAPI.Exceptions { internal static class Marker { } }
namespace Sig.DeviceAPI.Wacom { internal static class Marker { } }
namespace Sig.DeviceCom { internal static class Marker { } }
namespace Sig.DeviceCom.Constants { internal static class Marker { } }
namespace Sig.Shared.Helper { internal static class Marker { } }
