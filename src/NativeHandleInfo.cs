/*
 * Sequential layout with the ANSI charset keeps two handles and two 32-bit words in declared order
 * for native marshaling.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct NativeHandleInfo
{
    public IntPtr hDstDLL;
    public IntPtr hDstEXE;
    public UInt32 dwHandleActive;
    public UInt32 dwReserved;
}
