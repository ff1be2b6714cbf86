using System;
using HWND.Native;
using Xunit;

namespace HWND.Native.Tests
{
    // Run with LD_LIBRARY_PATH at stubs/, where build.sh puts the Desktop Window Manager stand-in.
    public class Win32Tests
    {
        [Fact]
        public void CompositionEnabledComesBackAsTheReturnValue()
        {
            Assert.True(Win32.DwmIsCompositionEnabled());
        }

        [Fact]
        public void ExtendingTheFrameOfANullWindowThrowsTheFailedHresult()
        {
            Win32.MARGINS margins = new Win32.MARGINS { Left = -1, Right = -1, Top = -1, Bottom = -1 };
            Assert.Throws<ArgumentException>(() => Win32.DwmExtendFrameIntoClientArea(IntPtr.Zero, ref margins));
        }
    }
}
