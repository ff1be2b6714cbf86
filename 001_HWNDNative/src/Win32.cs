/*
 * P/Invoke bindings to the Desktop Window Manager for extending a window's frame into its client
 * area and checking whether composition is enabled.
 */
using System;
using System.Runtime.InteropServices;

namespace HWND.Native
{
	public static class Win32
	{

	

		/// <summary>
		/// PreserveSig false makes a failing HRESULT throw an exception instead of returning a
		/// code.
		/// </summary>
		[DllImport("DwmApi.dll", PreserveSig = false)]
		public static extern void DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS margins);


         [DllImport("DwmApi.dll", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();

        /// <summary>
        /// Field order must match the native layout, since the struct is passed by reference.
        /// </summary>
        public struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

  }
}
