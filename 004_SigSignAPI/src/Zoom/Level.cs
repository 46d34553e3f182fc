/*
 * Zoom choices for viewing a page; FitPage is value 0, so it is the default.
 */
namespace Sig.SignAPI.Zoom;

public enum Level
{
    FitPage,
    FitHeight,
    FitWidth,
    Maximum,
    Intermediate,
    original
}
