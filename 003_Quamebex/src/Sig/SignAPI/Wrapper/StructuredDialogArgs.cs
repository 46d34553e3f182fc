/*
 * Packs scene name, component name, component type and page number into native-ready values.
 */
namespace Sig.SignAPI.Wrapper;

using Sig.Wrapper.Common;

/// <summary>
/// The args for StructuredDialog.
/// </summary>
internal struct StructuredDialogArgs {
    /// <summary>
    /// A struct is laid out sequentially in declaration order by default, so reordering these
    /// fields changes the native layout.
    /// </summary>
    private readonly nint SceneName;
    private readonly nint ComponentName;
    private readonly int ComponentType;
    private readonly int PageNo;

    /// <summary>
    /// Only raw pointers are kept, not the StringToFree values, so this struct neither keeps their
    /// memory alive nor releases it.
    /// </summary>
    private StructuredDialogArgs(StringToFree sceneName, StringToFree componentName, int componentType, int pageNo) {
        this.SceneName = sceneName;
        this.ComponentName = componentName;
        this.ComponentType = componentType;
        this.PageNo = pageNo;
    }

    internal static StructuredDialogArgs Of(StringToFree sceneName, StringToFree componentName, int componentType, int pageNo) {
        return new StructuredDialogArgs(sceneName, componentName, componentType, pageNo);
    }
}
