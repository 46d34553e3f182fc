using Sig.SignAPI;

namespace Sig.DeviceAPI.Wrapper;

public static partial class Exports
{
    private static void OnDisconnect(object? sender, EventArgs e) => QueueEvent("Disconnect");

    private static void OnSignStarted(object? sender, EventArgs e) => QueueEvent("SignStarted");

    private static void OnSignHasTimedOut() => QueueEvent("SignHasTimedOut");

    private static void OnSignFinished(object? sender, EventArgs e) => QueueEvent("SignFinished");

    private static void OnSignImageChanged(object? sender, EventArgs e) => QueueEvent("SignImageChanged");

    private static void OnScrollEvent(object? sender, ScrollEventArgs e) =>
        QueueEvent($"ScrollEvent | {(e.IsPageNumber ? "page" : "tile")} {e.RequestedNumber}");

    private static void OnButtonEvent(object? sender, ButtonEventArgs e) => QueueEvent($"ButtonEvent | {e.ButtonKind}");

    private static void OnPenEvent(object? sender, PenEventArgs e) => QueueEvent($"PenEvent | {e.PenEventType} {e.X} {e.Y}");

    /// <summary>
    /// The driver's events reach the host through the event queue it reads with GetEventQueue,
    /// each as "DeviceAPI | " and the event, e.g. "DeviceAPI | ButtonEvent | Ok".
    /// </summary>
    private static void QueueEvent(string text)
    {
        logger.Debug("Device event: {event}", text);
        EventQueue.AddEvent("DeviceAPI | " + text);
    }
}
