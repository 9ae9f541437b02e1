/*
 * Runs the main window of a tool that talks to a device through the bbsercomm library: it
 * connects, shows the device's status and sends it commands. Each timer tick first refreshes the
 * port list, then calls Step to advance the AppState machine by one step, then repaints the labels
 * and enables buttons to match the new state. The connect and disconnect buttons only set a port
 * or a state and leave the device work to later ticks. The control, throttle, current-limit and
 * calibration handlers call the device directly. Firmware updates and end-of-line tests run on
 * their own threads, and the tick follows them through shared fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace norrora
{
    /// <summary>
    /// The steps the main window's timer walks through, one device call a step while connecting.
    /// </summary>
    public enum AppState
    {
        /// <summary>
        /// eLoadDll_0 makes the first call into the DLL, so a missing library is caught before any
        /// port is used; eLoadDll_1 moves on to eDisconnected one tick later.
        /// </summary>
        eLoadDll_0,
        eLoadDll_1,
        eDisconnected,
        eDisconnecting,
        eConnecting_Open,
        /// <summary>
        /// Entered when the port is held by another handle. The open is tried again on each tick
        /// until kAwaitOpenedPortMs have passed since this state was entered.
        /// </summary>
        eConnecting_AwaitingOpenedPort,
        eConnecting_ReOpen,
        eConnecting_GetDevice,
        eConnecting_AttemptGetControl,
        eConnecting_AttemptGetStatus,
        eConnecting_PaintDeviceInfoAndControl,
        eConnected,
        eReflashing_0,
        eReflashing_1
    }

    /// <summary>
    /// Columns of the status list view, and the slots of the row Signals.GetStatusStrings fills.
    /// </summary>
    public enum StatusItem
    {
        Signal,
        Value,
        Sense,
        Decoded
    }

    public partial class Form1 : Form
    {
        /// <summary>
        /// How long a port that something else holds is tried again before giving up.
        /// </summary>
        const int kAwaitOpenedPortMs = 3000;
        /// <summary>
        /// A state that lasts this long shows its bottom message.
        /// </summary>
        const int kSlowActionMs = 1000;

        /// <summary>
        /// Internal so tests can read it. Change it only through SetState, since that also restarts
        /// the timing used for slow messages and for the open retry limit.
        /// </summary>
        internal AppState _state = AppState.eLoadDll_0;
        /// <summary>
        /// Tick count when the current state was entered; the elapsed-time checks subtract it from
        /// Environment.TickCount.
        /// </summary>
        private int _stateStartMs = Environment.TickCount;
        /// <summary>
        /// Port number parsed from the port box by connectButton_Click; reopening after a failed
        /// poll or a reflash uses the same number.
        /// </summary>
        private UInt32 _port = 0;
        /// <summary>
        /// Filled by BBSERCOMM_OpenDevice and used by every later device call; the end-of-line
        /// thread gets a copy taken when it starts.
        /// </summary>
        private UInt32 _handle = 0;
        /// <summary>
        /// Set only from a successful open, so GiveUp and Form1_FormClosed close the handle only
        /// when one was really opened.
        /// </summary>
        private bool _opened = false;
        /// <summary>
        /// Result of the last connecting step. Next reads it to choose between going on and GiveUp,
        /// and GiveUp appends its text to the popup.
        /// </summary>
        private bbsercomm.error _lastError = bbsercomm.error.ok;
        private bbsercomm.DeviceInfo _deviceInfo = new bbsercomm.DeviceInfo();
        /// <summary>
        /// One slot per control parameter, indexed by Signals.ControlParam; control_Changed
        /// rewrites three entries and sends the whole array, so the other entries keep what the
        /// device reported.
        /// </summary>
        private int[] _control = new int[Signals.GetControlParamCnt()];
        /// <summary>
        /// GetStatus fills up to kFloatArrayCapacity entries and sets _numStatus to how many are
        /// valid; both are passed on to PaintStatus and the logger.
        /// </summary>
        internal int[] _status = new int[Signals.kFloatArrayCapacity];
        internal UInt32 _numStatus = 0;
        private UsbSearch _usbSearch = new UsbSearch();
        /// <summary>
        /// Copied into the port box only on ticks where GetSerialList returns true.
        /// </summary>
        private List<string> _ports = new List<string>();
        private ToolTipContainer _bottomToolTip;
        internal Logger _logger = new Logger();
        /// <summary>
        /// The reflash thread writes _reflashResult and _reflashError; eReflashing_1 reads them
        /// only after the thread is no longer alive.
        /// </summary>
        private Thread _reflashThread;
        private byte[] _image;
        private byte[] _reflashError = new byte[256];
        private bbsercomm.error _reflashResult;
        internal Thread _eolThread;
        /// <summary>
        /// Set when an end-of-line run starts and kept afterwards; each tick copies its results,
        /// passes and fails into the labels.
        /// </summary>
        private Eol.DTO _eolDto;

        /// <summary>
        /// Tells the operator of an error. Tests put their own here in place of the modal box.
        /// </summary>
        internal Action<string> _showMessage = text => MessageBox.Show(text);

        /// <summary>
        /// Wraps bottomLabel for the tick's popup text and double-buffers the status list, which is
        /// repainted on every connected tick.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            _bottomToolTip = new ToolTipContainer(bottomLabel);
            ListViewHelper.EnableDoubleBuffer(statusListView);
        }

        /// <summary>
        /// Every state change goes through here so the entry time restarts. States that stay put
        /// across ticks, such as eConnecting_AwaitingOpenedPort and eReflashing_1, measure their
        /// time from it.
        /// </summary>
        private void SetState(AppState state)
        {
            _state = state;
            _stateStartMs = Environment.TickCount;
        }

        internal void timer1_Tick(object sender, EventArgs e)
        {
            // Clearing and refilling the items can disturb the box text, so the typed text is
            // saved first and put back afterwards.
            if (_usbSearch.GetSerialList(ref _ports))
            {
                string typed = portComboBox.Text;
                portComboBox.Items.Clear();
                portComboBox.Items.AddRange(_ports.ToArray());
                portComboBox.Text = typed;
            }

            // Step runs before the labels are painted, so they describe the state it just entered.
            Step();

            WarningErrorStatus.GetTopConnectionString(_state, ref topLabel);
            // A state entered less than kSlowActionMs ago shows no bottom message. For example, a
            // port held elsewhere shows its message only once the wait has passed one second.
            bool slow = Environment.TickCount - _stateStartMs >= kSlowActionMs;
            bottomLabel.Text = slow ? WarningErrorStatus.GetBottomStatusMsgIfActionIsSlow(_state) : "";
            _bottomToolTip.SetText(WarningErrorStatus.GetPopupStatus(_state));

            if (_eolDto != null)
            {
                eolResultsTextBox.Text = _eolDto.results;
                passLabel.Text = "Passes: " + _eolDto.passes;
                failLabel.Text = "Fails: " + _eolDto.fails;
            }

            // Disconnect, firmware update and a new end-of-line run stay disabled while a run's
            // thread is alive, since that thread uses the same handle.
            bool connected = _state == AppState.eConnected;
            bool eolRunning = _eolThread != null && _eolThread.IsAlive;
            connectButton.Enabled = _state == AppState.eDisconnected;
            disconnectButton.Enabled = connected && !eolRunning;
            updateFirmwareButton.Enabled = connected && !eolRunning;
            eolRunButton.Enabled = connected && !eolRunning;
            readCalButton.Enabled = connected;
            currLimGroupBox.Enabled = connected && CurrLimConfig.IsValid();
            logStartButton.Enabled = !_logger.IsLogging();
            logStopButton.Enabled = _logger.IsLogging();
            logOpenButton.Enabled = _logger.CanOpenLastCsv();
            logStatusLabel.Text = _logger.GetStatus();
        }

        /// <summary>
        /// Does the work of the current state and picks the next one. Connecting steps go through
        /// Next, so any error in them ends in GiveUp with that error's text.
        /// </summary>
        private void Step()
        {
            switch (_state)
            {
                case AppState.eLoadDll_0:
                    try
                    {
                        UInt32 version = 0;
                        // The version itself is not used; the call only shows that the DLL and its
                        // entry point load.
                        bbsercomm.BBSERCOMM_GetVersion(ref version);
                        SetState(AppState.eLoadDll_1);
                    }
                    catch (Exception)
                    {
                        // A missing DLL, or one without the entry point, throws at this first call.
                        timer1.Enabled = false;
                        // The timer was stopped just before, so no later tick runs Step and the
                        // window stays in eLoadDll_0.
                        _showMessage(WarningErrorStatus.GetPopupStatus(_state));
                    }
                    break;
                case AppState.eLoadDll_1:
                    SetState(AppState.eDisconnected);
                    break;
                case AppState.eConnecting_Open:
                case AppState.eConnecting_AwaitingOpenedPort:
                    // A free port gives ok and moves on to eConnecting_GetDevice; any other
                    // failure goes through Next to GiveUp. serialAlreadyOpened first switches to
                    // the waiting state, and later ticks retry without calling SetState, so the
                    // 3000 ms limit counts from the first refusal.
                    _lastError = bbsercomm.BBSERCOMM_OpenDevice(ref _handle, _port);
                    _opened = _lastError == bbsercomm.error.ok;
                    if (_lastError != bbsercomm.error.serialAlreadyOpened)
                        Next(AppState.eConnecting_GetDevice);
                    else if (_state == AppState.eConnecting_Open)
                        SetState(AppState.eConnecting_AwaitingOpenedPort);
                    else if (Environment.TickCount - _stateStartMs >= kAwaitOpenedPortMs)
                        GiveUp();
                    break;
                case AppState.eConnecting_ReOpen:
                    // The old handle is closed before opening again; a failed reopen goes through
                    // Next to GiveUp, just like a first open.
                    bbsercomm.BBSERCOMM_CloseDevice(_handle);
                    _lastError = bbsercomm.BBSERCOMM_OpenDevice(ref _handle, _port);
                    _opened = _lastError == bbsercomm.error.ok;
                    Next(AppState.eConnecting_GetDevice);
                    break;
                case AppState.eConnecting_GetDevice:
                    _lastError = bbsercomm.BBSERCOMM_GetDeviceInfo(_handle, ref _deviceInfo, (UInt32)Marshal.SizeOf(_deviceInfo));
                    Next(AppState.eConnecting_AttemptGetControl);
                    break;
                case AppState.eConnecting_AttemptGetControl:
                    UInt32 numControl = 0;
                    // Passing _control[0] by ref gives the library the start of the array, with
                    // the array length as its limit; numControl is not used afterwards.
                    _lastError = bbsercomm.BBSERCOMM_GetControl(_handle, ref _control[0], (UInt32)_control.Length, ref numControl);
                    Next(AppState.eConnecting_AttemptGetStatus);
                    break;
                case AppState.eConnecting_AttemptGetStatus:
                    _lastError = bbsercomm.BBSERCOMM_GetStatus(_handle, ref _status[0], Signals.kFloatArrayCapacity, ref _numStatus);
                    Next(AppState.eConnecting_PaintDeviceInfoAndControl);
                    break;
                case AppState.eConnecting_PaintDeviceInfoAndControl:
                    PaintDeviceInfo();
                    PaintControl();
                    PaintCurrLimConfig();
                    // The trackbar handler sends nothing outside eConnected, so the zero duty
                    // cycle is sent explicitly here. A reconnect therefore never starts at the old
                    // throttle.
                    throttleTrackBar.Value = 0;
                    bbsercomm.BBSERCOMM_SetDutyCycle(_handle, 0);
                    SetState(AppState.eConnected);
                    break;
                case AppState.eConnected:
                    // Only reads, so an end-of-line run's own commands stand.
                    if (bbsercomm.BBSERCOMM_GetStatus(_handle, ref _status[0], Signals.kFloatArrayCapacity, ref _numStatus) != bbsercomm.error.ok)
                    {
                        // A failed poll reconnects quietly through eConnecting_ReOpen, with no
                        // message box.
                        SetState(AppState.eConnecting_ReOpen);
                        break;
                    }
                    PaintStatus();
                    _logger.Process(_status, _numStatus);
                    break;
                case AppState.eDisconnecting:
                    bbsercomm.BBSERCOMM_CloseDevice(_handle);
                    _opened = false;
                    // Clearing makes CurrLimConfig invalid, which keeps the current-limit group
                    // disabled until the next connect reads the settings again.
                    CurrLimConfig.ClearCurrLimConfig();
                    // The state is not eConnected here, so resetting the trackbar sends nothing to
                    // the device.
                    throttleTrackBar.Value = 0;
                    SetState(AppState.eDisconnected);
                    break;
                case AppState.eReflashing_0:
                    // The update runs on its own thread so the timer keeps ticking and can paint
                    // progress. The lambda stores the result and the error text in the shared
                    // fields.
                    _reflashThread = new Thread(() => _reflashResult = bbsercomm.BBSERCOMM_UpdateFirmware(_handle, ref _image[0], _image.Length, ref _reflashError[0], (UInt32)_reflashError.Length));
                    _reflashThread.Start();
                    SetState(AppState.eReflashing_1);
                    break;
                case AppState.eReflashing_1:
                    // done is read before the progress call, so the tick that sees the thread
                    // finished still paints the last progress.
                    bool done = !_reflashThread.IsAlive;
                    int percent = 0;
                    byte[] text = new byte[256];
                    bbsercomm.BBSERCOMM_GetUpdateStatus(_handle, ref percent, ref text[0], (UInt32)text.Length);
                    // The reported percent is clamped to the bar's 0 to 100 range; for example,
                    // 105 shows as 100 and -3 shows as 0.
                    firmwareProgressBar.Value = Math.Max(0, Math.Min(100, percent));
                    firmwareLabel.Text = ToText(text);
                    if (!done)
                        break;
                    if (_reflashResult != bbsercomm.error.ok)
                        _showMessage(ToText(_reflashError));
                    // The device restarts after an update, so its info is read again.
                    SetState(AppState.eConnecting_ReOpen);
                    break;
            }
        }

        /// <summary>
        /// Goes on to the given state when _lastError is ok, and otherwise ends the connect through
        /// GiveUp.
        /// </summary>
        private void Next(AppState next)
        {
            if (_lastError == bbsercomm.error.ok)
                SetState(next);
            else
                GiveUp();
        }

        private void GiveUp()
        {
            // The popup is chosen by the state that failed. A state with no popup text ends
            // without a message box.
            string popup = WarningErrorStatus.GetPopupStatus(_state);
            if (popup.Length > 0)
                _showMessage(popup + "\r\n\r\n" + GetErrorMessage(_lastError));
            if (_opened)
                bbsercomm.BBSERCOMM_CloseDevice(_handle);
            _opened = false;
            SetState(AppState.eDisconnected);
        }

        private static string GetErrorMessage(bbsercomm.error er)
        {
            // The library writes the text for the error code into a 256-byte buffer, and ToText
            // reads it up to the first zero byte.
            byte[] text = new byte[256];
            bbsercomm.BBSERCOMM_GetErrorMessage(ref text[0], (UInt32)text.Length, (Int32)er);
            return ToText(text);
        }

        private static string ToText(byte[] buffer)
        {
            // Reads ASCII up to the first zero byte, or the whole buffer when there is none. For
            // example, the bytes 'O', 'K', 0 give "OK".
            int len = Array.IndexOf(buffer, (byte)0);
            return Encoding.ASCII.GetString(buffer, 0, len < 0 ? buffer.Length : len);
        }

        private void PaintDeviceInfo()
        {
            bbsercomm.DeviceInfo d = _deviceInfo;
            // The serial bytes print in order as hex pairs joined by hyphens. The year joins two
            // bytes: msb 0x07 and lsb 0xEA give 0x07EA, which is 2026.
            byte[] serial = { d.serial_no_0, d.serial_no_1, d.serial_no_2, d.serial_no_3, d.serial_no_4, d.serial_no_5, d.serial_no_6, d.serial_no_7 };
            deviceInfoLabel.Text =
                "App version: " + d.app_version_major + "." + d.app_version_minor + "\r\n" +
                "Bootloader version: " + d.bl_version_major + "." + d.bl_version_minor + "\r\n" +
                "Serial number: " + BitConverter.ToString(serial) + "\r\n" +
                "Manufactured: " + ManDate.DateToString(d.date_month, d.date_day, (d.date_year_msb << 8) | d.date_year_lsb) + "\r\n" +
                "Hardware revision: " + d.man_rev_major + "." + d.man_rev_minor + "\r\n" +
                "Chip id: 0x" + d.chip_id.ToString("X2");
        }

        private void PaintControl()
        {
            // These values come from the last GetControl. control_Changed returns early outside
            // eConnected, so setting these boxes while connecting does not send them back to the
            // device.
            int flags = _control[(int)Signals.ControlParam.eControlFlags];
            brakeCheckBox.Checked = Signals.IsBrakeEn(flags);
            battElimCheckBox.Checked = Signals.IsBattElimEn(flags);
            currLimCheckBox.Checked = Signals.IsCurrLimEn(flags);
            rampingCheckBox.Checked = Signals.IsRampingEn(flags);
            rampNumeric.Value = _control[(int)Signals.ControlParam.eDutyCycleRampPer10ms];
            currLimNumeric.Value = _control[(int)Signals.ControlParam.eCurrentLim_A];
        }

        private void PaintCurrLimConfig()
        {
            // If the read fails, CurrLimConfig keeps what it held. If that is not valid, the P, I,
            // D and ramp boxes keep their old values.
            int[] values = new int[Signals.kFloatArrayCapacity];
            UInt32 numFilled = 0;
            if (bbsercomm.BBSERCOMM_GetCurrLimConfig(_handle, ref values[0], (UInt32)values.Length, ref numFilled) == bbsercomm.error.ok)
                CurrLimConfig.UpdateCurrLimConfig(values, numFilled);
            if (!CurrLimConfig.IsValid())
                return;
            float p, i, d, rampPerSec;
            CurrLimConfig.GetParams(out p, out i, out d, out rampPerSec);
            pNumeric.Value = (decimal)p;
            iNumeric.Value = (decimal)i;
            dNumeric.Value = (decimal)d;
            clRampNumeric.Value = (decimal)rampPerSec;
        }

        private void PaintStatus()
        {
            // One slot per StatusItem column.
            string[] row = new string[4];
            statusListView.BeginUpdate();
            // Rows are rebuilt only when the count changes; otherwise the existing rows have their
            // cells rewritten in place.
            if (statusListView.Items.Count != _numStatus)
                statusListView.Items.Clear();
            for (int i = 0; i < _numStatus; ++i)
            {
                Signals.GetStatusStrings(ref row, _numStatus, _status, i);
                if (i >= statusListView.Items.Count)
                    statusListView.Items.Add(new ListViewItem(row));
                for (int c = 0; c < row.Length; ++c)
                    statusListView.Items[i].SubItems[c].Text = row[c];
            }
            statusListView.EndUpdate();

            vbatLabel.Text = "Battery: " + Signals.GetBatteryV(_status) + " V";
            currentLabel.Text = "Current: " + Signals.GetCurrentStr(_status) + " A";
            outputLabel.Text = "Motor output: " + Signals.GetMotorOutPercent(_status) + " %";
            pwmLabel.Text = "Pulse width: " + Signals.GetPwmUs(_status) + " us";
        }

        internal void connectButton_Click(object sender, EventArgs e)
        {
            // Takes the trailing digits, so "COM3", " COM3 " and "3" all give 3. "COM", an empty
            // box, or digits too large for UInt32 fail and show the prompt. "/dev/ttyS0" gives 0,
            // which passes here and is left to the device to refuse.
            Match digits = Regex.Match(portComboBox.Text.Trim(), @"\d+$");
            if (!digits.Success || !UInt32.TryParse(digits.Value, out _port))
            {
                _showMessage("Enter a serial port number, such as COM3 or 3, then press Connect.");
                return;
            }
            SetState(AppState.eConnecting_Open);
        }

        internal void disconnectButton_Click(object sender, EventArgs e)
        {
            SetState(AppState.eDisconnecting);
        }

        internal void control_Changed(object sender, EventArgs e)
        {
            // Painting the controls during a connect also changes these boxes, and this check
            // keeps those values from being written back.
            if (_state != AppState.eConnected)
                return;
            // Only the low four bits belong to the checkboxes; higher bits keep what the device
            // reported. For example, battery elimination plus current limit gives 0x02 | 0x04 =
            // 0x06.
            int flags = _control[(int)Signals.ControlParam.eControlFlags] & ~0x0F;
            flags |= brakeCheckBox.Checked ? 0x01 : 0;
            flags |= battElimCheckBox.Checked ? 0x02 : 0;
            flags |= currLimCheckBox.Checked ? 0x04 : 0;
            flags |= rampingCheckBox.Checked ? 0x08 : 0;
            _control[(int)Signals.ControlParam.eControlFlags] = flags;
            _control[(int)Signals.ControlParam.eDutyCycleRampPer10ms] = (int)rampNumeric.Value;
            _control[(int)Signals.ControlParam.eCurrentLim_A] = (int)currLimNumeric.Value;
            bbsercomm.BBSERCOMM_SetControl(_handle, _control, (UInt32)Signals.GetControlParamCnt());
        }

        internal void throttleTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (_state == AppState.eConnected)
                bbsercomm.BBSERCOMM_SetDutyCycle(_handle, throttleTrackBar.Value);
        }

        internal void applyCurrLimButton_Click(object sender, EventArgs e)
        {
            // The boxes go through CurrLimConfig to build the parameter array the device takes. On
            // an error only its text is shown, and the boxes keep the typed values.
            CurrLimConfig.SetParams((float)pNumeric.Value, (float)iNumeric.Value, (float)dNumeric.Value, (float)clRampNumeric.Value);
            int[] values = CurrLimConfig.GetCurrLimControlParams();
            bbsercomm.error er = bbsercomm.BBSERCOMM_SetCurrLimConfig(_handle, values, (UInt32)values.Length);
            if (er != bbsercomm.error.ok)
                _showMessage(GetErrorMessage(er));
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv";
                dialog.FileName = logPathTextBox.Text;
                if (dialog.ShowDialog() == DialogResult.OK)
                    logPathTextBox.Text = dialog.FileName;
            }
        }

        internal void logStartButton_Click(object sender, EventArgs e)
        {
            _logger.Start(logPathTextBox.Text, appendDateCheckBox.Checked);
            // The label is updated at once, without waiting for the next tick.
            logStatusLabel.Text = _logger.GetStatus();
        }

        internal void logStopButton_Click(object sender, EventArgs e)
        {
            _logger.Stop();
            logStatusLabel.Text = _logger.GetStatus();
        }

        private void logOpenButton_Click(object sender, EventArgs e)
        {
            _logger.OpenLastCsv();
        }

        private void updateFirmwareButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    StartReflash(dialog.FileName);
            }
        }

        internal void StartReflash(string path)
        {
            // ReadAllBytes throws on a missing or unreadable file. An empty file is refused before
            // any state change.
            byte[] image = File.ReadAllBytes(path);
            if (image.Length == 0)
            {
                _showMessage("The firmware file is empty: " + path);
                return;
            }
            // Must be set before the state change, because the thread started in eReflashing_0
            // reads _image.
            _image = image;
            SetState(AppState.eReflashing_0);
        }

        internal void eolRunButton_Click(object sender, EventArgs e)
        {
            Eol.DTO dto = new Eol.DTO();
            dto.bl_and_app_test = eolVersionCheckBox.Checked;
            dto.vtest = eolVbatCheckBox.Checked;
            dto.ttest = eolTempCheckBox.Checked;
            dto.atest = eolCurrentCheckBox.Checked;
            dto.biasTest = eolOffsetCheckBox.Checked;
            dto.pwmSigTest = eolPwmCheckBox.Checked;
            dto.btnTest = eolBrakeCheckBox.Checked;
            dto.checkCurrBothDirs = eolBothDirsCheckBox.Checked;
            dto.calibrate = eolCalibrateCheckBox.Checked;
            dto.vmin = (double)vMinNumeric.Value;
            dto.vmax = (double)vMaxNumeric.Value;
            dto.tmin = (double)tMinNumeric.Value;
            dto.tmax = (double)tMaxNumeric.Value;
            dto.amin = (double)aMinNumeric.Value;
            dto.amax = (double)aMaxNumeric.Value;
            _eolDto = dto;
            // The handle is copied before the thread starts, so the run keeps the handle it was
            // given.
            UInt32 handle = _handle;
            _eolThread = new Thread(() => new Eol(dto, handle).Test());
            _eolThread.Start();
            // Disabled at once; from then on each tick keeps it off while the thread is alive.
            eolRunButton.Enabled = false;
        }

        internal void readCalButton_Click(object sender, EventArgs e)
        {
            // The sector lands in this buffer. The label pairs the ADC reading at offset 32 with
            // its milliamp value at offset 36, and decodes the date from offset 64.
            byte[] sect = new byte[1536];
            bbsercomm.error er = bbsercomm.BBSERCOMM_ReadCalibrationSector(_handle, ref sect[0]);
            if (er != bbsercomm.error.ok)
            {
                _showMessage(GetErrorMessage(er));
                return;
            }
            calLabel.Text = "Date: " + CalSect.DecodeDateTime(BitConverter.ToUInt32(sect, 64)) + "\r\n" +
                "Current: adc " + BitConverter.ToUInt32(sect, 32) + " = " + BitConverter.ToUInt32(sect, 36) + " mA";
        }

        internal void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops any logging, releases the USB search and closes the handle only if one is
            // still open.
            _logger.Stop();
            _usbSearch.Dispose();
            if (_opened)
                bbsercomm.BBSERCOMM_CloseDevice(_handle);
        }
    }
}
