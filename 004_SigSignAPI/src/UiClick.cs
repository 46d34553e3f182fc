/*
 * Internal callback that takes a ButtonKind from the device API and returns nothing.
 */
using Sig.DeviceAPI;

namespace Sig.SignAPI;

internal delegate void UiClick(ButtonKind kind);
