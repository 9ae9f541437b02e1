/*
 * Holds one process-wide set of current-limit integers behind _lock, whose first four slots are
 * read and written as PID gains and a ramp rate.
 */
using System;

namespace norrora
{
  public static class CurrLimConfig {
    private static object _lock = new object();
    private static int[] _config = new int[100];
    private static UInt32 _len  = 0;
    /// <summary>
    /// Gains are stored as fixed point with 22 fractional bits: SetParams turns p = 0.5 into
    /// 2097152 and GetParams divides it back; rampPerSec is stored unscaled.
    /// </summary>
    private static float k10_22 = 4194304;

    public static void ClearCurrLimConfig() {
      lock (_lock) {
        _len = 0;
      }
    }

    public static void UpdateCurrLimConfig(int[] values, UInt32 numElems) {
      lock (_lock) {
        // Array.Copy throws if numElems exceeds 100 or the length of values.
        Array.Copy(values, _config, numElems);
        _len = numElems;
      }
    }

    public static int[] GetCurrLimControlParams() {
      int[] dup = null;
      lock (_lock) {
        // After ClearCurrLimConfig callers get null, not an empty array; the old values stay in
        // _config.
        if (_len <= 0) {
          return null;
        }
        dup = new int[_len];
        Array.Copy(_config, dup, _len);
      }
      return dup;
    }

    public static bool IsValid() {
      return _len >= 4;
    }

    /// <summary>
    /// These take _lock, so that no half-updated set of values is seen.
    /// </summary>
    public static void GetParams(out float p, out float i, out float d, out float rampPerSec) {
      lock (_lock) {
        p = _config[0]/k10_22;
        i = _config[1]/k10_22;
        d = _config[2]/k10_22;
        rampPerSec = _config[3];
      }
    }

    public static void SetParams(float p, float i, float d, float rampPerSec) {
      lock (_lock) {
        _config[0] = (int)(p * k10_22);
        _config[1] = (int)(i * k10_22);
        _config[2] = (int)(d * k10_22);
        _config[3] = (int)(rampPerSec); 
      }
    }


  }
}
