/*
 * Maps each AppState value to user-facing text for three places in a WinForms UI: an error message
 * box, a bottom status label shown while an action is slow, and a top connection label whose text
 * and colour are set directly. The three methods are independent static switches with no shared
 * fields, so they can be called in any order and again on every state change. States with no
 * message come out as an empty string.
 */
using System.Drawing;
using System.Windows.Forms;

namespace norrora
{
    class WarningErrorStatus
    {
        // for use with msgbox (only meant for errors)
        public static string GetPopupStatus(AppState state)
        {
            // Only the DLL load failure and the connection-phase states produce text here; every
            // other listed state breaks out to the empty return below.
            switch (state)
            {
                case AppState.eLoadDll_0:
                    return "Can't seem to load bbsercomm.dll.\r\nIs the DLL present next to the EXE?\r\nIs the Microsoft C++ Runtime Installed?";
                case AppState.eLoadDll_1: break;
                case AppState.eDisconnected: break;
                case AppState.eDisconnecting: break;
                // eConnecting_Open has no body and falls through, so opening and reopening the
                // port share the same message.
                case AppState.eConnecting_Open:
                case AppState.eConnecting_ReOpen: return "Can't seem to open serial port, is the correct port selected?\r\nMake sure USB-serial cable is inserted to PC-side.\r\nCheck Device Manager to confirm Serial Port";
                case AppState.eConnecting_AwaitingOpenedPort: return "Can't seem to open serial port, it appears that something else has it opened already";
                // The three handshake states return the same text, so the message box does not
                // show which step got no reply.
                case AppState.eConnecting_GetDevice: return "The serial port was opened, but device didn't not respond with data.\r\nCheck the cable end at the Victor BB.";
                case AppState.eConnecting_AttemptGetControl: return "The serial port was opened, but device didn't not respond with data.\r\nCheck the cable end at the Victor BB.";
                case AppState.eConnecting_AttemptGetStatus: return "The serial port was opened, but device didn't not respond with data.\r\nCheck the cable end at the Victor BB.";
                case AppState.eConnecting_PaintDeviceInfoAndControl: break;
                case AppState.eConnected: break;
                case AppState.eReflashing_0:
                case AppState.eReflashing_1: break;
                default: break;
            }
            return "";
        }

        //for use with label at bottom
        public static string GetBottomStatusMsgIfActionIsSlow(AppState state)
        {
            // Unlike GetPopupStatus, unknown states return directly from default, while listed
            // states that break reach the trailing return, with the same empty result either way.
            // Several strings keep a trailing space.
            switch (state)
            {
                case AppState.eLoadDll_0: return "Loading dll (hover for more...)";
                case AppState.eLoadDll_1: break;
                case AppState.eDisconnected: break;
                case AppState.eDisconnecting: return "Disconnecting Serial Port...";
                case AppState.eConnecting_Open: return "Opening Serial Port (hover for more...) ";
                case AppState.eConnecting_AwaitingOpenedPort: return "Opening Serial Port, but it appears already opened. (hover for more...) ";
                case AppState.eConnecting_ReOpen: return "Reconnecting to Serial Port (hover for more...) ";
                case AppState.eConnecting_GetDevice: return "Reading Device Info (hover for more...) ";
                case AppState.eConnecting_AttemptGetControl: return "Reading Control Info (hover for more...) ";
                case AppState.eConnecting_AttemptGetStatus: return "Reading Status Info (hover for more...) ";
                case AppState.eConnecting_PaintDeviceInfoAndControl: break;
                case AppState.eConnected: break;
                // eReflashing_0 falls through, so both reflashing states show the same text.
                case AppState.eReflashing_0:
                case AppState.eReflashing_1: return "Reflashing...";
                default: return "";
            }
            return "";
        }

        /// <summary>
        /// Text and ForeColor are set on the passed label, and the method never reassigns the
        /// caller's reference. Every state, listed or not, overwrites both properties.
        /// </summary>
        public static void GetTopConnectionString(AppState state, ref Label label)
        {
            string   str_updateConnStatus = "";
            
            // Black stays for the load, disconnecting, painting and unlisted states, because their
            // cases never change the colour.
            Color color_updateConnStatus = Color.Black;
            switch (state)
            {
                case AppState.eLoadDll_0:
                // eLoadDll_0 falls through, so both load states show "Loading dll".
                case AppState.eLoadDll_1: str_updateConnStatus = "Loading dll"; break;
                case AppState.eDisconnected:
                    str_updateConnStatus = "Enter Serial Port Number and press Connect";
                    color_updateConnStatus = Color.Red;
                    break;
                
                case AppState.eDisconnecting: str_updateConnStatus = "Disconnecting from Serial Port"; break;
                case AppState.eConnecting_Open:
                    str_updateConnStatus = "Opening Serial Port";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                case AppState.eConnecting_AwaitingOpenedPort:
                    str_updateConnStatus = "Opening Serial Port";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                case AppState.eConnecting_ReOpen:
                    str_updateConnStatus = "Reopening Serial Port";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                case AppState.eConnecting_GetDevice:
                    str_updateConnStatus = "Connecting...\r\nMake sure Victor is connected to serial cable.";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                case AppState.eConnecting_AttemptGetControl:
                    str_updateConnStatus = "Connecting...\r\nMake sure Victor is connected to serial cable.";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                case AppState.eConnecting_AttemptGetStatus: 
                    str_updateConnStatus = "Connecting...\r\nMake sure Victor is connected to serial cable.";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                // This state sets empty text with the default black colour, so it clears whatever
                // the label showed before.
                case AppState.eConnecting_PaintDeviceInfoAndControl: str_updateConnStatus = "";break;
                case AppState.eConnected:
                    str_updateConnStatus = "Connected";
                    color_updateConnStatus = Color.DarkGreen;
                    break;
                case AppState.eReflashing_0:
                case AppState.eReflashing_1:
                    str_updateConnStatus = "Reflashing...";
                    color_updateConnStatus = Color.DarkOrange;
                    break;
                // An unlisted state keeps the empty text and black colour, so the label is blanked
                // rather than left with the previous state's text.
                default: break;
            }
            // Both assignments run after the switch for every state, so no state leaves the old
            // colour paired with new text.
            label.Text = str_updateConnStatus;
            label.ForeColor = color_updateConnStatus;
        }
    }
}
