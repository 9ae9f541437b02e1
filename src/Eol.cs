/*
 * Runs the end-of-line checks selected in a DTO against one device, reached through bbsercomm
 * calls on the stored handle. Test performs the enabled checks in a fixed order: versions, battery
 * voltage, temperature, current, current offset, PWM, brake input, current in both directions and
 * calibration. Each PASS or FAIL line comes with one counter increment, and UpdateStatus copies
 * text and counters into the DTO after each step so it holds partial results while Test runs. The
 * calibration step builds its sector with CalSect.GenerateCalSector before writing it to the
 * device.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace norrora {
  class Eol {
    private DTO _eolDTO;
    private UInt32 _dllHandle;
    public Eol(DTO dto, UInt32 dllHandle) {
      _eolDTO = dto;
      _dllHandle = dllHandle;
    }

    /// <summary>
    /// Overwrites rather than appends, so each call publishes the full text built so far.
    /// </summary>
    private void UpdateStatus(StringBuilder result, int passes, int fails) {
      _eolDTO.results = result.ToString();
      _eolDTO.passes = passes;
      _eolDTO.fails = fails;
    }

    public void Test() {
      int pass = 0;
      int fails = 0;
      StringBuilder sb = new StringBuilder();
      int i;
      // One status buffer is shared by all checks and refilled by each BBSERCOMM_GetStatus call,
      // so later parsing sees the most recent fetch.
      int[] status = new int[Signals.kFloatArrayCapacity];
      int[] control = new int[3];
      UInt32 len = 0;

      if (_eolDTO.bl_and_app_test) {
        bbsercomm.DeviceInfo info = new bbsercomm.DeviceInfo();
        bbsercomm.error res = bbsercomm.BBSERCOMM_GetDeviceInfo(_dllHandle, ref info, (UInt32)Marshal.SizeOf(info));
        if (res != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not retrieve Device Info.");
          UpdateStatus(sb, pass, fails);
        } else {
          
          // Versions are combined as major * 100 + minor, so 0.3 gives 3 and fails the bootloader
          // check while 1.0 gives 100 and passes; the app value must reach 18, and one exact
          // combined value is rejected as invalid.
          double blVer = info.bl_version_major * 100 + info.bl_version_minor;
          double appVer = info.app_version_major * 100 + info.app_version_minor;
          if(blVer < 4) {
            fails++;
            sb.AppendLine("FAIL: BL Version is too old:" + info.bl_version_major + "." + info.bl_version_minor);
            UpdateStatus(sb, pass, fails);
          } else if (appVer < 18) {
            fails++;
            sb.AppendLine("FAIL: APP Version is too old:" + info.app_version_major + "." + info.app_version_minor);
            UpdateStatus(sb, pass, fails);
          } else if (appVer == 25755) {
            fails++;
            sb.AppendLine("FAIL: APP Version is invalid:" + info.app_version_major + "." + info.app_version_minor);
            UpdateStatus(sb, pass, fails);
          } else {
            pass++;
            sb.AppendLine("PASS: BL Version is recent:" + info.bl_version_major + "." + info.bl_version_minor);
            UpdateStatus(sb, pass, fails);
          }
        }
      }

      if (_eolDTO.vtest) {
        if (bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len) != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not retrieve Vbat");
          UpdateStatus(sb, pass, fails);
        } else {
          // The status gives millivolts; scaling by 0.001 compares volts against vmin and vmax,
          // both inclusive, so 12500 mV becomes 12.5.
          double vbat = Signals.GetVbat_mV(status) * 0.001;
          if (_eolDTO.vmin <= vbat && vbat <= _eolDTO.vmax) {
            pass++;
            sb.AppendLine("PASS: Vbat measured:" + vbat);
            UpdateStatus(sb, pass, fails);
          } else {
            fails++;
            sb.AppendLine("FAIL: Vbat measured:" + vbat);
            UpdateStatus(sb, pass, fails);
          }
        }
      }

      if (_eolDTO.ttest) {
        if (bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len) != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not retrieve Temp");
          UpdateStatus(sb, pass, fails);
        } else {
          double temperature = Signals.GetTempC(status);
          if (_eolDTO.tmin <= temperature && temperature <= _eolDTO.tmax) {
            pass++;
            sb.AppendLine("PASS: Temp measured:" + temperature);
            UpdateStatus(sb, pass, fails);
          } else {
            fails++;
            sb.AppendLine("FAIL: Temp measured:" + temperature);
            UpdateStatus(sb, pass, fails);
          }
        }
      }

      if (_eolDTO.atest) {
        if (bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len) != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not retrieve Current");
          UpdateStatus(sb, pass, fails);
        } else {
          double amps = Signals.GetCurrentA(status);
          if (_eolDTO.amin <= amps && amps <= _eolDTO.amax) {
            pass++;
            sb.AppendLine("PASS: Current measured:" + amps);
            UpdateStatus(sb, pass, fails);
          } else {
            fails++;
            sb.AppendLine("FAIL: Current measured:" + amps);
            UpdateStatus(sb, pass, fails);
          }
        }
      }

      if (_eolDTO.biasTest) {
        if (bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len) != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not retrieve Current TARE");
          UpdateStatus(sb, pass, fails);
        } else {
          int tare = Signals.GetCurrentAdcTare(status);
          // The current offset passes only inside 500 to 524 inclusive; the DTO limits play no
          // part here.
          if (500 <= tare && tare <= 524) {
            pass++;
            sb.AppendLine("PASS: ADC offset for current is :" + tare);
            UpdateStatus(sb, pass, fails);
          } else {
            fails++;
            sb.AppendLine("FAIL: ADC offset for current is :" + tare);
            UpdateStatus(sb, pass, fails);
          }
        }
      }

      if (_eolDTO.pwmSigTest) {
        len = 0;
        if (bbsercomm.BBSERCOMM_GetControl(_dllHandle, ref control[0], 3, ref len) != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not get control sigs for PWM Test");
          UpdateStatus(sb, pass, fails);
        } else {

          Signals.IsBattElimEn(status[0]);

          // With bit 0x02 set in the first control word, the duty must lie between 600 and 2400
          // after a 700 ms wait; the wait is skipped if SetControl fails, but the duty is still
          // read.
          control[0] |= 0x02;
          if (bbsercomm.BBSERCOMM_SetControl(_dllHandle, control, (UInt32)control.Length) == 0) {
            System.Threading.Thread.Sleep(500 + 200);
          }

          if (bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len) != 0) {
            fails++;
            sb.AppendLine("FAIL: Could not retrieve PWM");
            UpdateStatus(sb, pass, fails);
          } else {
            int onDuty = Signals.GetPwmDutyCycle(status);
            if (600 <= onDuty && onDuty <= 2400) {
              pass++;
              sb.AppendLine("PASS: PWM measured:" + onDuty + ", when BE is on");
              UpdateStatus(sb, pass, fails);
            } else {
              fails++;
              sb.AppendLine("FAIL: PWM measured:" + onDuty + ", when BE is on");
              UpdateStatus(sb, pass, fails);
            }
          }

          // Clearing the bit then requires a duty of exactly 0 after 500 ms, and leaves the
          // device's control word with the bit off when the write succeeds.
          control[0] &= ~0x02;
          if (bbsercomm.BBSERCOMM_SetControl(_dllHandle, control, (UInt32)control.Length) == 0) {
            System.Threading.Thread.Sleep(500);
          }

          if (bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len) != 0) {
            fails++;
            sb.AppendLine("FAIL: Could not retrieve PWM");
            UpdateStatus(sb, pass, fails);
          } else {
            int offDuty = Signals.GetPwmDutyCycle(status);
            if (offDuty == 0) {
              pass++;
              sb.AppendLine("PASS: PWM measured:" + offDuty + ", when BE is off");
              UpdateStatus(sb, pass, fails);
            } else {
              fails++;
              sb.AppendLine("FAIL: PWM measured:" + offDuty + ", when BE is off");
              UpdateStatus(sb, pass, fails);
            }
          }
        }
      }

      if(_eolDTO.btnTest) {
        bool successFound = true;
        if(successFound) {

          // Polls up to 100 times, 25 ms apart, for bit 0 of the first control word, driving duty
          // 3276 between polls and adding a dot every second poll so the DTO shows progress.
          sb.Append("  Checking for BRAKE ON...(LEDs should be green) ");
          successFound = false;
          for(i=0; i < 100;i++) {
            if ((i & 1) == 0)
              sb.Append(".");
            UpdateStatus(sb, pass, fails);
            // A failed read leaves the previous control[0] value in place, so it does not count.
            if (bbsercomm.BBSERCOMM_GetControl(_dllHandle, ref control[0], 3, ref len) == 0 && (control[0] & 1) == 1) {
              successFound = true;
              break;
            }
            System.Threading.Thread.Sleep(25);
            bbsercomm.BBSERCOMM_SetDutyCycle(_dllHandle, 3276);
          }
          sb.AppendLine("");
          if (!successFound) {
            fails++;
            sb.AppendLine("FAIL: Brake was OFF, supposed to be ON");
            UpdateStatus(sb, pass, fails);
          } else {
            pass++;
            sb.AppendLine("PASS: Brake is ON");
            UpdateStatus(sb, pass, fails);
          }
        }

        // The OFF phase runs only after the ON phase passed, driving duty -3276 and waiting for
        // bit 0 to clear; if ON failed, no OFF line is written.
        if (successFound) {

          sb.Append("  Checking for BRAKE OFF...(also LEDs should be red) ");
          successFound = false;
          for (i = 0; i < 100; i++) {
            if ((i & 1) == 0)
              sb.Append(".");
            UpdateStatus(sb, pass, fails);
            bbsercomm.BBSERCOMM_GetControl(_dllHandle, ref control[0], 3, ref len);
            if ((control[0] & 1) != 1) {
              successFound = true;
              break;
            }
            System.Threading.Thread.Sleep(25);
            bbsercomm.BBSERCOMM_SetDutyCycle(_dllHandle, -3276);
          }
          sb.AppendLine("");
          if (!successFound) {
            fails++;
            sb.AppendLine("FAIL: Brake was ON, supposed to be OFF");
            UpdateStatus(sb, pass, fails);
          } else {
            pass++;
            sb.AppendLine("PASS: Brake is OFF");
            UpdateStatus(sb, pass, fails);
          }
        }
      }

      if (_eolDTO.checkCurrBothDirs) {
        // A reading counts as stable when it was read, is within 10 of the previous reading and is
        // inside 16384 to 19200. Two stable readings in a row end each direction early. Each
        // direction is given at most 30 samples, 10 ms apart.
        int ccp = -111;
        int ccn = 111;
        // prev starts at -1, so the first forward reading can never count as stable: being within
        // 10 of -1 and at least 16384 cannot both hold, so a stable run starts at the second
        // sample at the earliest.
        int prev = -1;
        int cnt = 0;
        int conCnt = 0;

        for (i = 0; i < 30; i++) {
          bbsercomm.BBSERCOMM_SetDutyCycle(_dllHandle, 65535);
          bbsercomm.error res = bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len);
          ccp = Signals.GetCurrentAdcSum(status);
          int diff = ccp - prev;
          if (diff < 0) {
            diff *= -1;
          }
          if (res != 0 || diff > 10) {
            cnt = 0;
          } else if (ccp < 16384) {
              cnt = 0;
          }  else if (ccp > 19200) {
              cnt = 0;
          } else {
            cnt++;
          }

          if (cnt > 1) {
            break;
          }

          prev = ccp;
          System.Threading.Thread.Sleep(10);
        }

        // prev is not reset here. The first reverse reading is compared with the last forward one.
        for (i = 0; i < 30; i++) {
          bbsercomm.BBSERCOMM_SetDutyCycle(_dllHandle, -65535);
          bbsercomm.error res = bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len);
          ccn = Signals.GetCurrentAdcSum(status);
          int diff = ccn - prev;
          if (diff < 0) {
            diff *= -1;
          }
          if (res != 0 || diff > 10) {
            conCnt = 0;
          } else if (ccn < 16384) {
            conCnt = 0;
          } else if (ccn > 19200) {
            conCnt = 0;
          } else {
            conCnt++;
          }
          if (conCnt > 1) {
            break;
          }

          prev = ccn;
          System.Threading.Thread.Sleep(10);
        }

        // A direction fails when its counter is 0 after its loop, meaning its last sample was not
        // stable; the forward result is checked first, so only one FAIL line appears even if both
        // directions failed.
        if (cnt < 1) {
          fails++;
          sb.AppendLine("FAIL: Positive Throttle did not yield the correct current");
          UpdateStatus(sb, pass, fails);
        } else if (conCnt < 1) {
          fails++;
          sb.AppendLine("FAIL: Reverse Throttle did not yield the correct current");
          UpdateStatus(sb, pass, fails);
        } else {
          pass++;
          sb.AppendLine("PASS: Good current in both directions.");
          UpdateStatus(sb, pass, fails);
        }
      }

      if (_eolDTO.calibrate) {
        // Same stability test as the two-direction check at full forward duty, but six stable
        // readings in a row are needed to stop early.
        int avgPosAdc = -217;
        int prev = -1;
        int cnt = 0;

        for (i = 0; i < 30; i++) {
          bbsercomm.BBSERCOMM_SetDutyCycle(_dllHandle, 65535);
          bbsercomm.error res = bbsercomm.BBSERCOMM_GetStatus(_dllHandle, ref status[0], Signals.kFloatArrayCapacity, ref len);
          avgPosAdc = Signals.GetCurrentAdcSum(status);
          int diff = avgPosAdc - prev;
          if (diff < 0) {
            diff *= -1;
          }
          if (res != 0 || diff > 10) {
            cnt = 0;
          } else if (avgPosAdc < 16384) {
            cnt = 0;
          } else if (avgPosAdc > 19200) {
            cnt = 0;
          } else {
            cnt++;
          }
          if (cnt > 5) {
            break;
          }
          prev = avgPosAdc;
          System.Threading.Thread.Sleep(10);
        }

        // Divides the ADC sum by 32 and subtracts the tare; both it and the temperature come from
        // the last status read in the loop. A sum of 17600 and a tare of 512 give 550 - 512 =
        // 38.0.
        double biasedAvgAdc = (avgPosAdc / 32.0) - Signals.GetCurrentAdcTare(status);
        UInt32 mFactor = 50;
        UInt32 amps = 10000 * mFactor;
        // The 10 A reference (10000 mA) and the ADC value are both scaled by 50, keeping their
        // ratio while a fractional ADC fits an integer; 38.0 gives adc 1900 and amps 500000, with
        // + 0.5 rounding positive values to nearest.
        UInt32 adc = (UInt32)(biasedAvgAdc * mFactor + 0.5);

        CalDTO dto = new CalDTO();

        dto.temp = (UInt32)Signals.GetTempC(status);
        // Only entry 0 of the mAmps table is filled; every other field, the millivolt table
        // included, stays zero.
        dto.adcMamps_numEntries = 1;
        dto.adcMamps_entry0_adc = adc;
        dto.adcMamps_entry0_mAmps = amps;
        dto.date_yr_mon_day = CalSect.GenerateDateTime();

        byte[] calSect = CalSect.GenerateCalSector(dto);

        // The sector is built even with too few stable samples, but it is written only when cnt
        // reached at least 5.
        if (cnt < 5) {
          fails++;
          sb.AppendLine("FAIL: Calibration could not good data: @10Amps the biased adc is:" + biasedAvgAdc);
          UpdateStatus(sb, pass, fails);
        } else if (bbsercomm.BBSERCOMM_WriteCalibrationSector(_dllHandle, ref calSect[0]) != 0) {
          fails++;
          sb.AppendLine("FAIL: Could not send calibration sector.");
          UpdateStatus(sb, pass, fails);
        } else {
          UInt64 outParam = 0;
          UInt32 outParamByteSz = 0;
          // After a successful write the device gets the BBCMD_BTL_Reset test operation, whose
          // result is not checked, and Test waits 500 ms before reporting PASS.
          bbsercomm.BBSERCOMM_TestRoutine(_dllHandle, (UInt32)bbsercomm.TestOperation.BBCMD_BTL_Reset, 0, ref outParam, ref outParamByteSz, 100);
          System.Threading.Thread.Sleep(500);
          pass++;
          sb.AppendLine("PASS: Calibration data sent: @10Amps the biased adc is:" + biasedAvgAdc);
          UpdateStatus(sb, pass, fails);
        }
      }

      // Publishes the final state even when no check was enabled, leaving empty results and zero
      // counts.
      UpdateStatus(sb, pass, fails);
    }

    /// <summary>
    /// Input and output for Test: the min and max pairs are inclusive limits, the flags choose
    /// which checks run, and Test overwrites results, passes and fails as it goes.
    /// </summary>
    public class DTO {
      public double vmin, vmax;
      public double tmin, tmax;
      public double amin, amax;
      public bool btnTest;
      public bool pwmSigTest;
      public bool vtest;
      public bool ttest;
      public bool atest;
      public bool bl_and_app_test;
      public bool biasTest;
      public bool calibrate;
      public bool checkCurrBothDirs;

      public string results;
      public int passes;
      public int fails;
    }
  }
}
