/*
 * Converts any struct to and from its marshalled byte image through a temporary unmanaged buffer,
 * which the finally blocks always free.
 */
using System;
using System.Runtime.InteropServices;

namespace Sig.Crypto.Extensions
{
    [Obsolete("Might be removed in a later version.")]
    public static class ExtensionsForStructs
    {
        [Obsolete("Might be removed in a later version.")]
        public static byte[] ToByteArray<T>(this T structure) where T : struct
        {
            // Marshal.SizeOf gives the unmanaged size, which is 16 bytes for BioBlock.
            var size = Marshal.SizeOf(typeof(T));
            var bytes = new byte[size];

            var ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(structure, ptr, true);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            return bytes;
        }

        [Obsolete("Might be removed in a later version.")]
        public static T ToStructure<T>(this byte[] byteArray) where T : struct
        {
            var t = new T();
            var size = Marshal.SizeOf(t);
            var ptr = Marshal.AllocHGlobal(size);
            try
            {
                // byteArray must hold at least the marshalled size, or Marshal.Copy throws. Bytes
                // beyond that size are ignored.
                Marshal.Copy(byteArray, 0, ptr, size);

                return (T)Marshal.PtrToStructure(ptr, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }

}
