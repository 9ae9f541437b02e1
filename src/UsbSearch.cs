/*
 * Watches the list of serial port names in the background. A thread started by the constructor
 * rebuilds the list every 100 ms under a lock and sets an auto-reset event whenever the number of
 * ports changes. GetSerialList checks that event without blocking and, when it is set, copies the
 * list out under the same lock. Dispose asks the thread to stop and waits up to 500 ms for it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Ports;

namespace norrora
{
    class UsbSearch
    {
        public class USBDeviceInfo
        {
            /// <summary>
            /// Holds a description string that ToString returns unchanged.
            /// </summary>
            public USBDeviceInfo(string description)
            {
                this.Description = description;
            }
            public string Description { get; private set; }
            public override string ToString()
            {
                return this.Description;
            }
        }
        const string kUsbSerialDevice = "USB Serial";

        System.Threading.Thread _thrd;
        object _lock = new object();
        List<string> _list = new List<string>();
        /// <summary>
        /// Starts at -1 so the first scan signals new ports, even when it finds none.
        /// </summary>
        int _portCnt = -1;
        /// <summary>
        /// Auto-reset: one successful WaitOne in GetSerialList consumes the signal, so only one
        /// caller sees each change.
        /// </summary>
        AutoResetEvent _newPorts = new AutoResetEvent(false);
        /// <summary>
        /// Manual-reset, so once Dispose sets it, it stays set for every later wait in the loop.
        /// </summary>
        EventWaitHandle _stopThread = new EventWaitHandle(false, EventResetMode.ManualReset);
        EventWaitHandle _isStopped = new EventWaitHandle(false, EventResetMode.ManualReset);


        public UsbSearch()
        {
            _thrd = new Thread(backgroundTask);
            _thrd.Start();
        }

        public void Dispose()
        {
            // Returns when the thread signals _isStopped or after 500 ms, whichever comes first;
            // in the second case the thread may still be running.
            _stopThread.Set();
            /* block until stopped */
            _isStopped.WaitOne(500);
        }

        /* returns true when this has new ports.  otherwise people shouldnt lick the list */
        /* non-blocking */
        public bool GetSerialList(ref List<string> list)
        {
            // WaitOne(0) tests and clears the event without blocking; the copy is taken under
            // _lock because the background thread clears and refills _list in place.
            if (_newPorts.WaitOne(0) == true)
            {
                lock (_lock)
                {
                    list.Clear();
                    for (int i = 0; i < _list.Count; ++i)
                    {
                        list.Add(_list[i]);
                    }
                    return true;
                }
            }
            return false;
        }


        void backgroundTask()
        {
            // Waiting 100 ms on the stop event serves as the poll interval and also ends the loop
            // as soon as Dispose sets the event.
            while (_stopThread.WaitOne(100) == false)
            {
                lock (_lock)
                {
                    GenerateList(ref _list);
                    // Only the count is compared, so the event fires when ports are added or
                    // removed, but not when one name replaces another.
                    if (_portCnt != _list.Count)
                    {
                        _portCnt = _list.Count;
                        _newPorts.Set();
                    }
                }
            }
            _isStopped.Set();
        }

        private List<string> getPortByVPid(string VID, string PID)
        {
            // Searches HKLM\SYSTEM\CurrentControlSet\Enum three levels deep: each enumerator key,
            // then device keys whose names start with VID_<VID>, any one character and PID_<PID>,
            // ignoring case, then every instance key below those, taking PortName from its Device
            // Parameters subkey. VID and PID are inserted into the pattern as given.
            Regex vpRegex = new Regex(string.Format("^VID_{0}.PID_{1}", VID, PID), RegexOptions.IgnoreCase);

            List<string> comports = new List<string>();

            RegistryKey rk1 = Registry.LocalMachine;
            RegistryKey rk2 = rk1.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum");
            if (rk1 != null && rk2 != null)
            {
                foreach (string s3 in rk2.GetSubKeyNames())
                {
                    RegistryKey rk3 = rk2.OpenSubKey(s3);
                    if (rk3 != null)
                    {
                        foreach (string s in rk3.GetSubKeyNames())
                        {
                            if (vpRegex.Match(s).Success)
                            {
                                RegistryKey rk4 = rk3.OpenSubKey(s);
                                if (rk4 != null)
                                {
                                    foreach (string s2 in rk4.GetSubKeyNames())
                                    {
                                        RegistryKey rk5 = rk4.OpenSubKey(s2);
                                        if (rk5 != null)
                                        {
                                            RegistryKey rk6 = rk5.OpenSubKey("Device Parameters");
                                            if (rk6 != null)
                                            {
                                                comports.Add((string)rk6.GetValue("PortName"));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return comports;
        }

        void GenerateList(ref List<string> filteredList)
        {
            // Copies every name from SerialPort.GetPortNames without filtering; the list is
            // cleared first, so anyone reading it while this runs must hold _lock.
            String[] allPorts = System.IO.Ports.SerialPort.GetPortNames();
            filteredList.Clear();
            foreach (String p in allPorts)
            {
                filteredList.Add(p);
            }
        }
    }
}
