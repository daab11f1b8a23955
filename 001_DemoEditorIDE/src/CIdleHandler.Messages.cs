using System;
using System.Runtime.InteropServices;

/// <summary>
/// Win32 MSG, as PeekMessageA fills it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct W32MSG
{
	public IntPtr hwnd;
	public uint message;
	public IntPtr wParam;
	public IntPtr lParam;
	public uint time;
	public int ptX;
	public int ptY;
}

/// <summary>
/// Opaque native window handle type; only pointers to it are passed.
/// </summary>
public struct HWND__
{
}

public unsafe partial class CIdleHandler
{
	private const uint PM_NOREMOVE = 0;

	// The application is idle while no message waits in the queue; the message is left there.
	public static bool AppStillIdle()
	{
		W32MSG msg;
		return PeekMessageA(&msg, null, 0, 0, PM_NOREMOVE) == 0;
	}
}
