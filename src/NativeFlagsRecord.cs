/*
 * Plain value record pairing a 32-bit flags word with a handle and an enabled switch.
 */
using System;

internal struct NativeFlagsRecord
{
    public UInt32 Flags;
    public IntPtr Handle;
    public bool IsEnabled;
}
