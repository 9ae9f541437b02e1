using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace norrora
{
    /// <summary>
    /// Wrappers that send list-view extended style messages straight to the native control.
    /// </summary>
    public class ListViewHelper
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);

        private ListViewHelper() { }

        /// <summary>
        /// Read-modify-write: OR-ing into the current styles keeps every style already set. Reading
        /// Handle creates the window if it does not exist yet.
        /// </summary>
        public static void SetExtendedStyle(Control control, ListViewExtendedStyles exStyle)
        {
            ListViewExtendedStyles styles;
            styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            styles |= exStyle;
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }

        public static void EnableDoubleBuffer(Control control)
        {
            ListViewExtendedStyles styles;
            // read current style
            styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            // enable double buffer and border select
            styles |= ListViewExtendedStyles.DoubleBuffer | ListViewExtendedStyles.BorderSelect;
            // write new style
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }

        public static void DisableDoubleBuffer(Control control)
        {
            ListViewExtendedStyles styles;
            // read current style
            styles = (ListViewExtendedStyles)SendMessage(control.Handle, (int)ListViewMessages.GetExtendedStyle, 0, 0);
            // disable double buffer and border select
            styles -= styles & ListViewExtendedStyles.DoubleBuffer;
            styles -= styles & ListViewExtendedStyles.BorderSelect;
            // write new style
            SendMessage(control.Handle, (int)ListViewMessages.SetExtendedStyle, 0, (int)styles);
        }
    }

    /// <summary>
    /// List-view extended styles that ListViewHelper sets and clears.
    /// </summary>
    public enum ListViewExtendedStyles
    {
        BorderSelect = 0x00008000,
        DoubleBuffer = 0x00010000
    }

    /// <summary>
    /// The list-view message base 0x1000 plus 54 and 55.
    /// </summary>
    public enum ListViewMessages
    {
        SetExtendedStyle = 0x1036,
        GetExtendedStyle = 0x1037
    }
}
