/*
 * Drives Form1 through its timer and handlers, using the bbsercomm library, and checks what the
 * window shows and what the device keeps. The base class provides Form, Start, Connect, Tick,
 * TickUntil and the Messages list used below, and each test uses its own port number. The tests
 * cover connecting and disconnecting, painting of device info, status and controls, and commands
 * reaching the device. They also cover the error paths for a port box with no number, a refused
 * port, a port held elsewhere and a failed status poll.
 */
using System;
using System.Threading;
using Xunit;

namespace norrora.Tests
{
    public class DeviceTests : FormTest
    {
        /// <summary>
        /// PaintStatus puts status entry i in row i, so a StatusParam value is also its row index,
        /// and a StatusItem value is its column.
        /// </summary>
        private string Cell(Signals.StatusParam row, StatusItem column)
        {
            return Form.statusListView.Items[(int)row].SubItems[(int)column].Text;
        }

        [Fact]
        public void ConnectsThenDisconnectsAndFreesThePort()
        {
            Connect(11);
            Assert.Equal("Connected", Form.topLabel.Text);
            Assert.True(Form.disconnectButton.Enabled);
            Assert.True(CurrLimConfig.IsValid());

            Form.disconnectButton_Click(null, EventArgs.Empty);
            TickUntil(AppState.eDisconnected);
            // eDisconnecting cleared CurrLimConfig.
            Assert.False(CurrLimConfig.IsValid());
            UInt32 handle = 0;
            // This open succeeds only if the form closed its handle; a port still held returns
            // serialAlreadyOpened.
            Assert.Equal(bbsercomm.error.ok, bbsercomm.BBSERCOMM_OpenDevice(ref handle, 11));
            bbsercomm.BBSERCOMM_CloseDevice(handle);
        }

        [Fact]
        public void PaintsTheDeviceInfo()
        {
            Connect(12);
            // Matches the text PaintDeviceInfo builds, including hyphenated hex serial bytes and a
            // two-digit hex chip id.
            Assert.Equal("App version: 1.5\r\nBootloader version: 0.9\r\nSerial number: B0-B0-20-26-00-00-00-0C\r\n" +
                "Manufactured: Mar 14, 2026\r\nHardware revision: 1.0\r\nChip id: 0x2A", Form.deviceInfoLabel.Text);
        }

        [Fact]
        public void ShowsTheStatusWithSenseAndDecodedInTheirColumns()
        {
            Connect(13);
            // Entering eConnected paints no rows; this tick runs the first status poll, which
            // fills the list and the four labels.
            Tick();
            // One row for each status entry the device reported.
            Assert.Equal(14, Form.statusListView.Items.Count);
            Assert.Equal("eBatteryVoltageAdc", Cell(Signals.StatusParam.eBatteryVoltageAdc, StatusItem.Signal));
            Assert.Equal("240", Cell(Signals.StatusParam.eBatteryVoltageAdc, StatusItem.Value));
            Assert.Equal("774mV", Cell(Signals.StatusParam.eBatteryVoltageAdc, StatusItem.Sense));
            Assert.Equal("12399  mV batt(est)", Cell(Signals.StatusParam.eBatteryVoltageAdc, StatusItem.Decoded));
            Assert.Equal("25degC", Cell(Signals.StatusParam.eTempAdc, StatusItem.Decoded));
            Assert.Equal("Battery: 12.4 V", Form.vbatLabel.Text);
            Assert.Equal("Current: 0.00 A", Form.currentLabel.Text);
            Assert.Equal("Motor output: 0 %", Form.outputLabel.Text);
            Assert.Equal("Pulse width: 0 us", Form.pwmLabel.Text);
        }

        [Fact]
        public void ControlChangesReachTheDevice()
        {
            Connect(14);
            // The stand-in starts with current limit and ramping on, 500 per 10 ms and 40 A.
            Assert.False(Form.brakeCheckBox.Checked);
            Assert.False(Form.battElimCheckBox.Checked);
            Assert.True(Form.currLimCheckBox.Checked);
            Assert.True(Form.rampingCheckBox.Checked);
            Assert.Equal(500, Form.rampNumeric.Value);
            Assert.Equal(40, Form.currLimNumeric.Value);

            // Each change runs control_Changed while connected, which sends the whole control
            // array; the tick then reads the device's status back.
            Form.battElimCheckBox.Checked = true;
            Form.rampingCheckBox.Checked = false;
            Form.currLimNumeric.Value = 25;
            Tick();
            // 0x06 is battery elimination (0x02) plus current limit (0x04), with brake and ramping
            // cleared.
            Assert.Equal(0x06, Form._status[(int)Signals.StatusParam.eStatusFlags]);
            Assert.Equal(25, Form._status[(int)Signals.StatusParam.eCurrLimLevel]);
            Assert.Equal("Pulse width: 1500 us", Form.pwmLabel.Text);
        }

        [Fact]
        public void ThrottleDrivesTheMotorAndReturnsToZeroOnReconnect()
        {
            Connect(15);
            // Set while connected, so the trackbar handler sends the duty cycle at once.
            Form.throttleTrackBar.Value = 32768;
            Tick();
            Assert.Equal("Current: 5.00 A", Form.currentLabel.Text);
            Assert.Equal("Motor output: 49.95 %", Form.outputLabel.Text);

            Form.disconnectButton_Click(null, EventArgs.Empty);
            TickUntil(AppState.eDisconnected);
            // eDisconnecting zeroed the trackbar, and on reconnect the zero duty cycle sent while
            // painting leaves no current.
            Assert.Equal(0, Form.throttleTrackBar.Value);
            Form.connectButton_Click(null, EventArgs.Empty);
            TickUntil(AppState.eConnected);
            Tick();
            Assert.Equal("Current: 0.00 A", Form.currentLabel.Text);
        }

        [Fact]
        public void AppliesTheCurrentLimitSettings()
        {
            Connect(16);
            Assert.Equal(0.5m, Form.pNumeric.Value);
            Assert.Equal(100, Form.clRampNumeric.Value);

            Form.pNumeric.Value = 0.25m;
            Form.dNumeric.Value = 0.125m;
            Form.clRampNumeric.Value = 200;
            Form.applyCurrLimButton_Click(null, EventArgs.Empty);
            Form.disconnectButton_Click(null, EventArgs.Empty);
            TickUntil(AppState.eDisconnected);
            // Disconnecting cleared CurrLimConfig, so after this reconnect the boxes are painted
            // from what PaintCurrLimConfig reads from the device.
            Form.connectButton_Click(null, EventArgs.Empty);
            TickUntil(AppState.eConnected);
            Assert.Equal(0.25m, Form.pNumeric.Value);
            Assert.Equal(0.125m, Form.dNumeric.Value);
            Assert.Equal(200, Form.clRampNumeric.Value);
        }

        [Theory]
        [InlineData("")]
        [InlineData("COM")]
        public void APortBoxWithoutANumberConnectsNothing(string text)
        {
            Start();
            Form.portComboBox.Text = text;
            Form.connectButton_Click(null, EventArgs.Empty);
            // The prompt is the only message, and the tick shows the state never left
            // eDisconnected.
            Tick();
            Assert.Equal(AppState.eDisconnected, Form._state);
            Assert.StartsWith("Enter a serial port number", Assert.Single(Messages));
        }

        [Fact]
        public void PortZeroIsRefused()
        {
            Start();
            // The trailing 0 parses, so a connect starts and the open is what fails. The message
            // is the popup, a blank line and the library's error text.
            Form.portComboBox.Text = "/dev/ttyS0";
            Form.connectButton_Click(null, EventArgs.Empty);
            Tick();
            Assert.Equal(AppState.eDisconnected, Form._state);
            Assert.StartsWith("Can't seem to open serial port, is the correct port selected?", Assert.Single(Messages));
            Assert.EndsWith("The serial port is disconnected or does not exist.", Messages[0]);
        }

        [Fact]
        public void APortHeldByAnotherHandleIsTriedThenGivenUp()
        {
            UInt32 other = 0;
            // This handle holds port 17 for the whole test and is closed in finally, even if an
            // assertion fails.
            Assert.Equal(bbsercomm.error.ok, bbsercomm.BBSERCOMM_OpenDevice(ref other, 17));
            try
            {
                Start();
                Form.portComboBox.Text = "17";
                Form.connectButton_Click(null, EventArgs.Empty);
                Tick();
                Assert.Equal(AppState.eConnecting_AwaitingOpenedPort, Form._state);
                // The waiting state is younger than kSlowActionMs, so there is no bottom message
                // yet.
                Assert.Equal("", Form.bottomLabel.Text);
                // 1100 ms is past the 1000 ms slow threshold but short of the 3000 ms give-up
                // limit.
                Thread.Sleep(1100);
                Tick();
                Assert.Equal("Opening Serial Port, but it appears already opened. (hover for more...) ", Form.bottomLabel.Text);
                // Ticks until the 3000 ms limit sends the form through GiveUp, with
                // serialAlreadyOpened as the last error.
                TickUntil(AppState.eDisconnected);
                Assert.StartsWith("Can't seem to open serial port, it appears that something else has it opened already", Assert.Single(Messages));
                Assert.EndsWith("The serial port is already opened by another handle.", Messages[0]);
            }
            finally
            {
                bbsercomm.BBSERCOMM_CloseDevice(other);
            }
        }

        [Fact]
        public void AFailedStatusPollReopensThePort()
        {
            Connect(18);
            // The stand-in's handle is the port number: closing it under the window fails the next poll.
            bbsercomm.BBSERCOMM_CloseDevice(18);
            // The next GetStatus fails, which moves the form to eConnecting_ReOpen without a
            // message; the reopen then reaches eConnected again.
            Tick();
            Assert.Equal(AppState.eConnecting_ReOpen, Form._state);
            TickUntil(AppState.eConnected);
            Assert.Empty(Messages);
        }
    }
}
