using System;
using HWND.Native;

namespace HWND.Native.Example
{
    class Program
    {
        /// <summary>
        /// Prints whether composition is enabled and, when it is, extends the frame of the window
        /// whose handle is the first argument into its whole client area ("sheet of glass").
        /// </summary>
        static void Main(string[] args)
        {
            bool enabled = Win32.DwmIsCompositionEnabled();
            Console.WriteLine("Composition enabled : " + enabled);
            if (!enabled)
                return;
            try
            {
                Win32.MARGINS margins = new Win32.MARGINS { Left = -1, Right = -1, Top = -1, Bottom = -1 };
                Win32.DwmExtendFrameIntoClientArea(new IntPtr(long.Parse(args[0])), ref margins);
                Console.WriteLine("Frame extended into the client area of window " + args[0]);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + " : " + e.Message);
            }
        }
    }
}
