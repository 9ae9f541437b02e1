/*
 * Writes a CSV log of motor readings. Start checks the path, can insert a timestamp before the
 * last dot, opens the file and writes the header row. While running, each Process call adds one
 * row of elapsed seconds, current, temperature, throttle and battery volts. Stop closes the file
 * and enables OpenLastCsv. A status string records each stage for display through GetStatus.
 */
using System;
using System.IO;

namespace norrora
{
    class Logger
    {
        private String _status = "";
        private bool _running = false;
        private StreamWriter _fs = null;
        private int _startTime = 0;
        private string _lastFilePath;
        private String _loggingMsg = "Logging...";
        private bool _canShellOpen;

        /* 0 - ok.  non-0 - failed to create */
        public int Start(String filePath, Boolean appendDateTimeToFileName)
        {
            _canShellOpen = false;
            // The path only has to contain ".csv" somewhere, in any letter case, not necessarily
            // at its end; on failure the status explains why and no file is opened.
            if (filePath.ToUpper().IndexOf(".CSV") < 0)
            {
                _status = "File path does not contain CSV extension (.csv)";
                return -1;
            }

            _lastFilePath = filePath;
            if (appendDateTimeToFileName == true)
            {
                // hh is the 12-hour clock, so tt (AM/PM) is the only part that keeps morning and
                // evening names apart.
                String appendToStr = String.Format("-{0:yyyy-MM-dd_hh-mm-ss-tt}", DateTime.Now);

                // The path is split on every dot and rejoined with the timestamp placed just
                // before the last piece, e.g. "a.b.csv" becomes "a.b-<timestamp>.csv"; the .csv
                // check above guarantees at least two pieces.
                String[] lstStr = filePath.Split('.');
                _lastFilePath = "";
                for (int i = 0; i < lstStr.Length; ++i)
                {
                    bool first = (i == 0);

                    if ((i + 1) >= lstStr.Length)
                        _lastFilePath += appendToStr;
                    if (first == false)
                        _lastFilePath += ".";
                    _lastFilePath += lstStr[i];
                }
            }


            try {
                _fs = new StreamWriter(_lastFilePath);
                _fs.Write("TimeSec,");
                _fs.Write("Current,");
                _fs.Write("TempC,");
                _fs.Write("Throttle,");
                _fs.Write("Vbat,");
                _fs.WriteLine("");

                // The tick count at open is the zero point for the TimeSec column.
                _startTime = Environment.TickCount;
                _status = "";
                _running = true;
            }
            catch (Exception)
            {
                _status = "Could not create: " + _lastFilePath;
                return -1;
            }
            // This status does not start with 'L', so the first logged row replaces it (see
            // Process).
            _status = "Created:" + _lastFilePath + Environment.NewLine+"Waiting for data to log.";
            return 0;
        }

        public void Stop()
        {
            if (_fs != null)
            {
                _fs.Close();
                _fs = null;
                _status = "File closed. "+_lastFilePath;
                // Only a file that was actually opened and then closed can be opened in the shell;
                // Start clears this flag again.
                _canShellOpen = true;
            }
            _running = false;
        }

        public Boolean IsLogging()
        {
            return _running;
        }

        public bool CanOpenLastCsv()
        {
            return _canShellOpen;
        }

        public void OpenLastCsv()
        {
            if (_canShellOpen == true)
            {
                System.Diagnostics.Process.Start(_lastFilePath);
            }
        }

        public void Process(int[] allValues, uint numSigs)
        {
            // GetVbat_mV returns millivolts, so dividing by 1000 puts the Vbat column in volts;
            // the argument order matches the header columns.
            double vbat = Signals.GetVbat_mV(allValues);
            double tempC = Signals.GetTempC(allValues);
            double current = Signals.GetCurrentA(allValues);
            double motorPercent = Signals.GetMotorOutPercent(allValues);
            Process(current, tempC, motorPercent, vbat / 1000.0);
        }


        public void Process(double current, double tempC, double throttle, double vbat)
        {

            // Rows that arrive before Start or after Stop are dropped without notice.
            if (_running == false)
            {
                return;
            }

            // Every other status set in this class starts with 'C' or 'F' or is empty, while
            // _loggingMsg starts with 'L', so the logging message is built on the first row and
            // then left alone.
            if (_status.IndexOf('L') != 0)
            {
                _status = _loggingMsg + " to file " + _lastFilePath;
            }


            int now = Environment.TickCount;
            int elapsedMs = now - _startTime;

            // Elapsed milliseconds times 0.001 gives seconds, e.g. 2500 ms is written as 2.5.
            _fs.Write((elapsedMs * .001));
            _fs.Write(",");
            _fs.Write(current);
            _fs.Write(",");
            _fs.Write(tempC);
            _fs.Write(",");
            _fs.Write(throttle);
            _fs.Write(",");
            _fs.Write(vbat);
            _fs.WriteLine("");
        }

        public string GetStatus()
        {
            return _status;
        }
    }
}
