/*
 * These tests drive end-of-line runs by calling Form1's handlers directly instead of through the
 * UI. Each test connects on its own port number through FormTest.Connect and picks steps with
 * TickOnly. Run clicks the run button, then pumps the form's timer while the EOL thread is alive.
 * It can call back after every tick so a test can act as the operator. The Eol class itself is
 * also run on its own against a handle that was never opened.
 */
using System;
using System.Threading;
using Xunit;

namespace norrora.Tests
{
    public class EolTests : FormTest
    {
        /// <summary>
        /// The callback runs after each tick, so it sees the results text as that tick left it. The
        /// loop sleeps 25 ms between ticks.
        /// </summary>
        private void Run(Action whileRunning = null)
        {
            Form.eolRunButton_Click(null, EventArgs.Empty);
            // The button must already be disabled when the click returns, which shows the run was
            // started synchronously.
            Assert.False(Form.eolRunButton.Enabled);
            while (Form._eolThread.IsAlive)
            {
                Tick();
                if (whileRunning != null)
                    whileRunning();
                Thread.Sleep(25);
            }
            // This extra tick after the thread ends lets the form take up the finished run; the
            // enabled assertion below depends on it.
            Tick();
            Assert.True(Form.eolRunButton.Enabled);
        }

        /// <summary>
        /// All nine EOL step boxes are set, and a box is checked only if that same instance was
        /// passed in, so calling with no arguments clears every step.
        /// </summary>
        private void TickOnly(params System.Windows.Forms.CheckBox[] tests)
        {
            foreach (System.Windows.Forms.CheckBox box in new[] { Form.eolVersionCheckBox, Form.eolVbatCheckBox, Form.eolTempCheckBox,
                Form.eolCurrentCheckBox, Form.eolOffsetCheckBox, Form.eolPwmCheckBox, Form.eolBrakeCheckBox, Form.eolBothDirsCheckBox, Form.eolCalibrateCheckBox })
                box.Checked = Array.IndexOf(tests, box) >= 0;
        }

        [Fact]
        public void AFullRunPassesAllButTheUnpressedBrakeAndWritesTodaysCalibration()
        {
            Connect(31);
            // No boxes are changed here, so the steps run are whatever Form1 checks by default.
            Run();
            Assert.Equal("Passes: 9", Form.passLabel.Text);
            Assert.Equal("Fails: 1", Form.failLabel.Text);
            // The brake step fails because nothing ticks brakeCheckBox during the run.
            Assert.Contains("FAIL: Brake was OFF, supposed to be ON", Form.eolResultsTextBox.Text);
            Assert.Contains("PASS: Calibration data sent: @10Amps the biased adc is:38", Form.eolResultsTextBox.Text);

            Form.readCalButton_Click(null, EventArgs.Empty);
            // The "yyyy-M-d" format writes month and day without leading zeros, so the label must
            // use the same form.
            Assert.Equal("Date: " + DateTime.Now.ToString("yyyy-M-d") + "\r\nCurrent: adc 1900 = 500000 mA", Form.calLabel.Text);
        }

        [Fact]
        public void TheBrakeStepPassesWhenTheOperatorTicksBrakeThenClearsIt()
        {
            Connect(32);
            TickOnly(Form.eolBrakeCheckBox);
            // Once "BRAKE ON" appears, the brake box is checked until "BRAKE OFF" also appears,
            // then cleared, so the operator's actions follow the prompts.
            Run(() =>
            {
                if (Form.eolResultsTextBox.Text.Contains("BRAKE ON"))
                    Form.brakeCheckBox.Checked = !Form.eolResultsTextBox.Text.Contains("BRAKE OFF");
            });
            Assert.Equal("Passes: 2", Form.passLabel.Text);
            Assert.Equal("Fails: 0", Form.failLabel.Text);
        }

        [Fact]
        public void AVbatOutsideTheRangeFails()
        {
            Connect(33);
            TickOnly(Form.eolVbatCheckBox);
            // The limit is set below the Vbat that the device reports, so this step fails.
            Form.vMaxNumeric.Value = 12;
            Run();
            Assert.Equal("Fails: 1", Form.failLabel.Text);
            Assert.StartsWith("FAIL: Vbat measured:12.39", Form.eolResultsTextBox.Text);
        }

        [Fact]
        public void EachStepFailsOnAHandleThatIsNotOpen()
        {
            Eol.DTO dto = new Eol.DTO { bl_and_app_test = true, vtest = true, ttest = true, atest = true, biasTest = true, pwmSigTest = true };
            // Test is called directly on this thread. Every enabled step records one failure in
            // the order shown below.
            new Eol(dto, 99).Test();
            Assert.Equal(0, dto.passes);
            Assert.Equal(6, dto.fails);
            Assert.Equal("FAIL: Could not retrieve Device Info.\r\nFAIL: Could not retrieve Vbat\r\nFAIL: Could not retrieve Temp\r\n" +
                "FAIL: Could not retrieve Current\r\nFAIL: Could not retrieve Current TARE\r\nFAIL: Could not get control sigs for PWM Test\r\n",
                dto.results.Replace(Environment.NewLine, "\r\n"));
        }

        [Fact]
        public void ABlockNeverWrittenReadsDateNotSet()
        {
            // The calibration block on a fresh port has not been written by any run.
            Connect(34);
            Form.readCalButton_Click(null, EventArgs.Empty);
            Assert.StartsWith("Date: Date not set", Form.calLabel.Text);
        }
    }
}
