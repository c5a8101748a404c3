using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 热键 (WM_HOTKEY goes to the WndProc of the window passed in)
    /// </summary>
    public static class HotKey
    {
        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);

        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Control = 2,
            Shift = 4,
            WindowsKey = 8
        }
    }
}
