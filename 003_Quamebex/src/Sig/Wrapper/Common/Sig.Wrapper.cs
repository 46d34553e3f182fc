/*
 * Declares native entry points used across the wrappers: error and memory calls in the signing
 * library, and GDI DeleteObject bound through a Windows and a Unix library name.
 */
using System;
using System.Runtime.InteropServices;

namespace Sig.Wrapper.Common
{
    public static class Imports
    {
        public const string path = "SigSignAPI.WrapperNE.dll";

        [DllImportAttribute(path, EntryPoint = "FreeAll")]
        public static extern Int32 FreeAll();

        [DllImportAttribute(path, EntryPoint = "Free")]
        public static extern Int32 Free(IntPtr ptr);

        /// <summary>
        /// SetLastError is not set on these imports, so Marshal.GetLastWin32Error does not reflect
        /// them; errors are read through this call instead.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "GetLastSigError")]
        public static extern Int32 GetLastSigError();
    }

    static class InvokeGDIOnWin
    {
        const string winGDI = "gdi32.dll";
        [DllImportAttribute(winGDI, EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);
    }

    static class InvokeGDIOnUnix
    {
        const string UnixGdi = "gdi32";
        [DllImportAttribute(UnixGdi, EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);
    }

}
