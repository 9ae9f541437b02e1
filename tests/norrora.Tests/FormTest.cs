using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace norrora.Tests
{
    /// <summary>
    /// Drives one Form1 by its own handlers, with the message boxes collected instead of shown.
    /// Each test uses its own port, so that the stand-in's devices keep no state between tests.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected readonly List<string> Messages = new List<string>();
        internal Form1 Form;

        protected void Start()
        {
            Form = new Form1();
            Form._showMessage = Messages.Add;
            TickUntil(AppState.eDisconnected);
        }

        protected void Connect(uint port)
        {
            Start();
            Form.portComboBox.Text = "COM" + port;
            Form.connectButton_Click(null, EventArgs.Empty);
            TickUntil(AppState.eConnected);
        }

        protected void Tick(int count = 1)
        {
            for (int i = 0; i < count; i++)
                Form.timer1_Tick(null, EventArgs.Empty);
        }

        protected void TickUntil(AppState state, int maxMs = 8000)
        {
            int start = Environment.TickCount;
            while (Form._state != state)
            {
                Assert.True(Environment.TickCount - start < maxMs, "still " + Form._state + ", waiting for " + state);
                Tick();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            if (Form == null)
                return;
            Form.Form1_FormClosed(null, null);
            Form.Dispose();
        }
    }
}
