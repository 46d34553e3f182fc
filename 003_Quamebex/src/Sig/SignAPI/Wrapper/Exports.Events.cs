namespace Sig.SignAPI.Wrapper;

public static partial class Exports
{
    /// <summary>
    /// The XML signing run's progress reaches the host through the event queue it reads with
    /// GetEventQueue, as "SignAPI | XmlSigningUpdate | " and the counters.
    /// </summary>
    private static void OnSigningUpdateEvent(object? sender, EventArgs e)
    {
        if (e is not XmlSigningEventArgs args) return;
        var text = $"SignAPI | XmlSigningUpdate | total {args.totalSignatures} static {args.totalStaticSignatures} " +
                   $"digsig {args.totalDigSignatures} placeholder {args.totalPlaceholderSignatures} " +
                   $"skipped {args.skippedSignatures} signed {args.signedSignatures}";
        logger.Debug("Signing update: {event}", text);
        EventQueue.AddEvent(text);
    }
}
