/*
 * Zoom levels that ISigning.ViewDocumentAsync accepts as its optional zoomLevel.
 */
namespace Sig.SignAPI.Zoom
{
    public enum Level
    {
        FitPage,
        FitHeight,
        FitWidth,
        Maximum,
        Intermediate
    }
}
