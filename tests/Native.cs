using System.Reflection;
using System.Runtime.InteropServices;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>
/// Reaches the exports the way a native host does: a function pointer to the
/// [UnmanagedCallersOnly] method, found by type and method name, and native memory for the data.
/// </summary>
static unsafe class Native
{
    public static nint Fn(string type, string name) =>
        Type.GetType(type + ", SigSignAPI.Wrapper", true)!
            .GetMethod(name, BindingFlags.Public | BindingFlags.Static)!
            .MethodHandle.GetFunctionPointer();

    public const string Common = "Sig.Wrapper.Common.Exports";
    public const string Crypto = "Sig.Crypto.Wrapper.Exports";
    public const string PdfClient = "Sig.PdfClient.Wrapper.Exports";
    public const string Device = "Sig.DeviceAPI.Wrapper.Exports";
    public const string SignAPI = "Sig.SignAPI.Wrapper.Exports";

    /// <summary>A length-prefixed copy of the bytes; the test frees it.</summary>
    public static nint Lp(byte[] data)
    {
        var p = Marshal.AllocHGlobal(4 + data.Length);
        Marshal.WriteInt32(p, data.Length);
        Marshal.Copy(data, 0, p + 4, data.Length);
        return p;
    }

    public static byte[] FromLp(nint p)
    {
        Assert.NotEqual(0, p);
        var data = new byte[Marshal.ReadInt32(p)];
        Marshal.Copy(p + 4, data, 0, data.Length);
        return data;
    }

    public static nint P(string type, string name) => ((delegate* unmanaged<nint>)Fn(type, name))();
    public static nint P(string type, string name, nint a) => ((delegate* unmanaged<nint, nint>)Fn(type, name))(a);
    public static int I(string type, string name) => ((delegate* unmanaged<int>)Fn(type, name))();
    public static int I(string type, string name, nint a) => ((delegate* unmanaged<nint, int>)Fn(type, name))(a);
    public static int I(string type, string name, nint a, nint b) => ((delegate* unmanaged<nint, nint, int>)Fn(type, name))(a, b);
    public static int I(string type, string name, nint a, int b) => ((delegate* unmanaged<nint, int, int>)Fn(type, name))(a, b);

    /// <summary>The StructuredFieldPosition layout as a host declares it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Position
    {
        public double Row0, Column0, Row1, Column1;
        public int PageNumber;
        public double PageWidth, PageHeight;
    }

    /// <summary>The loaded document's form fields by name, as the PDF client exports list them.</summary>
    public static Dictionary<string, nint> Fields()
    {
        var array = P(PdfClient, "GetAcroFormFields");
        return Enumerable.Range(1, (int)Marshal.ReadIntPtr(array))
            .Select(i => Marshal.ReadIntPtr(array, i * IntPtr.Size))
            .ToDictionary(f => Str(P(PdfClient, "GetFieldName", f))!);
    }

    public static nint Utf8(string s) => Marshal.StringToCoTaskMemUTF8(s);

    public static string? Str(nint p) => Marshal.PtrToStringUTF8(p);

    public static byte[] Data(string name) => File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "data", name));
}
