/*
 * Copies bytes between managed arrays and native HGlobal memory, including a layout of a 4-byte
 * length followed by the payload; reads run inside Try so a failed copy gives None instead of an
 * exception.
 */
using System.Runtime.InteropServices;
using LanguageExt;

namespace Sig.Wrapper.Common;

public static class ByteMarshal
{
    public static MemoryStream ToMemoryStream(byte[] octets)
    {
        var ms = new MemoryStream();
        ms.Write(octets);
        // Rewinds so readers such as an image decoder start at the first byte, not at the end
        // position left by Write.
        ms.Seek(0, SeekOrigin.Begin);
        return ms;
    }
    public static Option<byte[]> FromLengthPrefixedHArray(nint document)
    {
        return ThrowsFromLengthPrefixedHArray(document).Match(
            Succ: Prelude.Some,
            Fail: _ => Option<byte[]>.None
        );
    }

    private static Try<byte[]> ThrowsFromLengthPrefixedHArray(nint document){
        // The Int32 length is read at the pointer in native byte order and the payload starts 4
        // bytes later; e.g. on little-endian, 03 00 00 00 followed by three bytes yields a 3-byte
        // array.
        return () => ThrowsFromHArray(document + 4, Marshal.ReadInt32(document));
    }
    public static Option<byte[]> FromHArray(nint head, int length)
    {
        return TryFromHArray(head,length).Match(
            Succ: Prelude.Some,
            Fail: _ => Option<byte[]>.None
        );
    }
    private static Try<byte[]> TryFromHArray(nint head, int length)
    {
        return () => ThrowsFromHArray(head,length);
    }

    private static byte[] ThrowsFromHArray(nint payload, int length)
    {
        // A negative length throws here, which the Try wrappers turn into None.
        var bytes = new byte[length];
        Marshal.Copy(payload, bytes, 0, length);
        return bytes;
    }

    /// <summary>
    /// Writes a 4-byte length and then the bytes, the layout FromLengthPrefixedHArray reads. The
    /// caller must register or free the pointer.
    /// </summary>
    public static nint ToLengthPrefixedHArray(byte[] data)
    {
        var ptrData = Marshal.AllocHGlobal(4 + data.Length);
        Marshal.WriteInt32(ptrData, data.Length);
        Marshal.Copy(data, 0, ptrData + 4, data.Length);
        return ptrData;
    }

    public static nint ToHArray(byte[] data)
    {
        var ptrData = Marshal.AllocHGlobal(data.Length);
        Marshal.Copy(data, 0, ptrData, data.Length);
        // The HGlobalToFree is created only for its allocation log and converts straight back to
        // the raw pointer; it is not added to any tree here.
        return HGlobalToFree.Of(ptrData);
    }
}

/// <summary>
/// Extension form of <see cref="ByteMarshal.FromHArray"/>, as the device wrapper calls it.
/// </summary>
public static class ByteMarshalEx
{
    public static Option<byte[]> FromHArray(this nint head, int length)
    {
        return ByteMarshal.FromHArray(head, length);
    }
}
