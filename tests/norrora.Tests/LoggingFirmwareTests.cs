/*
 * These tests cover CSV logging and firmware reflashing through Form1's handlers. Each instance
 * makes its own temp directory for log and image files, so one test's files never appear in
 * another's directory. Logging is started and stopped by button handlers, and rows appear as the
 * timer ticks. Reflashing is entered by StartReflash and then driven tick by tick through its
 * states until the form reconnects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace norrora.Tests
{
    public class LoggingFirmwareTests : FormTest
    {
        /// <summary>
        /// The Guid makes the directory unique per instance, which lets APathWithoutCsvIsRefused
        /// assert that it stays empty.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "norrora-tests-" + Guid.NewGuid());

        public LoggingFirmwareTests()
        {
            Directory.CreateDirectory(_dir);
        }

        [Fact]
        public void LogsOneRowPerPollOfWhatTheDeviceReported()
        {
            Connect(21);
            Form.throttleTrackBar.Value = 32768;
            Form.logPathTextBox.Text = Path.Combine(_dir, "run.csv");
            Form.logStartButton_Click(null, EventArgs.Empty);
            Tick(3);
            Assert.StartsWith("Logging... to file ", Form.logStatusLabel.Text);
            Form.logStopButton_Click(null, EventArgs.Empty);
            Tick();
            Assert.True(Form.logOpenButton.Enabled);

            string[] lines = File.ReadAllLines(Path.Combine(_dir, "run.csv"));
            Assert.Equal("TimeSec,Current,TempC,Throttle,Vbat,", lines[0]);
            // The four lines are the header plus three rows, one per tick before stop. The tick
            // after stop adds no row.
            Assert.Equal(4, lines.Length);
            foreach (string line in lines.Skip(1))
            {
                // Parsing uses the invariant culture so the decimal point does not depend on the
                // machine. Every field is parsed, so a data row cannot end in a comma the way the
                // header does.
                double[] v = line.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(5.0, v[1], 3);
                Assert.Equal(25.16, v[2], 2);
                Assert.Equal(49.95, v[3], 2);
                Assert.Equal(12.4, v[4], 2);
            }
        }

        [Fact]
        public void APathWithoutCsvIsRefused()
        {
            Connect(22);
            Form.logPathTextBox.Text = Path.Combine(_dir, "run.txt");
            Form.logStartButton_Click(null, EventArgs.Empty);
            Tick();
            Assert.Equal("File path does not contain CSV extension (.csv)", Form.logStatusLabel.Text);
            Assert.False(Form.logStopButton.Enabled);
            // A refused path must not create any file.
            Assert.Empty(Directory.GetFiles(_dir));
        }

        [Fact]
        public void AnUpdateRunsTo100PercentAndReconnects()
        {
            Connect(23);
            string image = Path.Combine(_dir, "app.bin");
            File.WriteAllBytes(image, new byte[1000]);
            // StartReflash switches state synchronously, before any tick.
            Form.StartReflash(image);
            Assert.Equal(AppState.eReflashing_0, Form._state);

            var states = new HashSet<AppState>();
            var percents = new HashSet<int>();
            // The loop ends only on a tick that finds eConnected already recorded. The first
            // eConnected is newly added, so one more tick must confirm it.
            while (states.Add(Form._state) || Form._state != AppState.eConnected)
            {
                Tick();
                percents.Add(Form.firmwareProgressBar.Value);
                System.Threading.Thread.Sleep(20);
            }
            Assert.Contains(AppState.eConnecting_ReOpen, states);
            // A value strictly between 0 and 100 shows that progress was reported partway through.
            Assert.Contains(percents, p => p > 0 && p < 100);
            Assert.Equal(100, Form.firmwareProgressBar.Value);
            Assert.Equal("Writing firmware: 1000 of 1000 bytes", Form.firmwareLabel.Text);
            Assert.Empty(Messages);
        }

        [Fact]
        public void AnEmptyFirmwareFileIsRefused()
        {
            Connect(24);
            string image = Path.Combine(_dir, "empty.bin");
            File.WriteAllBytes(image, new byte[0]);
            Form.StartReflash(image);
            Tick();
            // One tick is enough to refuse the file and leave the form connected with a single
            // message.
            Assert.Equal(AppState.eConnected, Form._state);
            Assert.StartsWith("The firmware file is empty", Assert.Single(Messages));
        }
    }
}
