/*
 * These tests check start-up without connecting. Form1 begins in eLoadDll_0, and each tick
 * advances one state until it reaches eDisconnected with its prompt shown. After a further pause
 * and tick, the port list matches the system's serial ports.
 */
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Xunit;

namespace norrora.Tests
{
    public class StartTests : FormTest
    {
        [Fact]
        public void LoadsTheLibraryThenWaitsDisconnectedWithThePortsListed()
        {
            // The form is built directly, not through Start, so _showMessage is left as Form1 set
            // it.
            Form = new Form1();
            Assert.Equal(AppState.eLoadDll_0, Form._state);
            Tick();
            Assert.Equal(AppState.eLoadDll_1, Form._state);
            Tick();
            Assert.Equal(AppState.eDisconnected, Form._state);
            Assert.Equal("Enter Serial Port Number and press Connect", Form.topLabel.Text);
            Assert.Equal(Color.Red, Form.topLabel.ForeColor);
            Assert.True(Form.connectButton.Enabled);

            // The port list is compared only after this pause and one more tick.
            Thread.Sleep(300);
            Tick();
            Assert.Equal(SerialPort.GetPortNames(), Form.portComboBox.Items.Cast<string>().ToArray());
        }
    }
}
