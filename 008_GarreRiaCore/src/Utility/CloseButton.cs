/*
 * Grays out the Close item of a window's system menu through user32, which also greys the
 * title-bar close button. Disable takes the handle as an int and wraps it in an IntPtr. The
 * results of both calls are not checked.
 */
using System;
using System.Runtime.InteropServices;

namespace GarreRia.Core.Utility
{
    /// <summary>
    /// 窗口关闭按钮。
    /// </summary>
    internal static class CloseButton
    {
        private const uint ScClose = 0xF060;
        private const uint MfByCommand = 0x0;
        private const uint MfGrayed = 0x1;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIdEnableItem, uint uEnable);

        /// <summary>
        /// 禁用窗口的关闭按钮（系统菜单的关闭项置灰）。
        /// </summary>
        /// <param name="hwnd">窗口句柄。</param>
        public static void Disable(int hwnd)
        {
            var menu = GetSystemMenu(new IntPtr(hwnd), false);
            EnableMenuItem(menu, ScClose, MfByCommand | MfGrayed);
        }
    }
}
