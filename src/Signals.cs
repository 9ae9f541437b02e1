/*
 * Turns the raw integer arrays read from the device into readable values. Status arrays are
 * indexed by StatusParam, control flags are tested bit by bit, and ADC counts are scaled to
 * millivolts, degrees, amps, volts or throttle percent. Some methods return numbers for logging
 * and display, others build text for a status listing. DecodeSig exists in a string-returning form
 * and in a ref-filling form that GetStatusStrings uses.
 */
using System;
using System.Text;

namespace norrora
{
    class Signals
    {
        /* must match signals.h */
        public enum ControlParam
        {
            eControlFlags = 0,
            eDutyCycleRampPer10ms = 1,
            eCurrentLim_A = 2,
            /// <summary>
            /// Not a parameter but the number of entries before it, 3, which GetControlParamCnt
            /// returns.
            /// </summary>
            eControlParamCnt = 3
        };

        /* must match signals.h */
        public enum StatusParam
        {
            /// <summary>
            /// Entries number up from 0 in this order, so each name is also its index in a status
            /// array, from eStatusCount at 0 to eCurrentAdcSum at 13.
            /// </summary>
            eStatusCount = 0,
            eAppliedOutput,
            eBatteryVoltageAdc,
            eCurrentAdc,
            eTempAdc,
            eCurrentTare,
            eDecodedCurrent_mA,
            eDecodedVbat_mV,
            eStatusFlags,
            ePwmFreq,
            ePulseWidthUs,
            eCurrLimState,
            eCurrLimLevel,
            eCurrentAdcSum,
            /// <summary>
            /// Equals 14, the number of status entries listed before it.
            /// </summary>
            ExpectedCount        /* for runtime checking */
        }


        /* must match control_param_defs in signals */
        public const uint kFloatArrayCapacity = 100;




        /********** miscellaneous logic extracting interest from signal arrays ********/
        public static int GetControlParamCnt()
        {
            return (int)ControlParam.eControlParamCnt;
        }

        public static bool IsBrakeEn(int flags)
        {
            // Bit 0 (0x0001) of the control flags word; the three helpers below test bits 1, 2 and
            // 3 the same way.
            if ((flags & 0x0001) > 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsBattElimEn(int flags)
        {
            if ((flags & 0x0002) > 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsCurrLimEn(int flags)
        {
            if ((flags & 0x0004) > 0)
            {
                return true;
            }
            return false;
        }

        public static bool IsRampingEn(int flags)
        {
            if ((flags & 0x0008) > 0)
            {
                return true;
            }
            return false;
        }

        public static int GetCurrentAdcTare(int[] statusSigs)
        {
            return statusSigs[(int)StatusParam.eCurrentTare];
        }

        public static int GetCurrentAdc(int[] statusSigs)
        {
            return statusSigs[(int)StatusParam.eCurrentAdc];
        }

        public static int GetBiasedCurrentAdc(int[] statusSigs)
        {
            int tare_adc = statusSigs[(int)StatusParam.eCurrentTare];
            int cur_adc = statusSigs[(int)StatusParam.eCurrentAdc];
            // Raw current count minus its tare, e.g. 530 - 512 = 18; the result can be negative.
            int biased_adc = cur_adc - tare_adc;
            return biased_adc;
        }

        public static String CalcCurrent(int[] statusSigs)
        {
            int sigADC = statusSigs[(int)StatusParam.eCurrentAdc];
            int tareADC = statusSigs[(int)StatusParam.eCurrentTare];

            int observedADC = sigADC - tareADC;

            // Linear fit on the tared count, e.g. 18 gives 0.870411332 * 18 + 0.4715 ≈ 16.14,
            // which the text below labels as amps.
            double curr_A = 0.870411332 * observedADC + 0.4715;

            return "Current in Amps (using math):" + curr_A + "\r\n" +
                "Current dADC:" + observedADC;
        }


        public static void GetStatusString(ref StringBuilder sb, uint numSigs, int[] sigs)
        {
            // Writes one tab-separated line for each of the first numSigs entries, so sigs must
            // hold at least that many; an index with no StatusParam name prints as its number,
            // because enum ToString falls back to the numeric value.
            for (int i = 0; i < numSigs; ++i)
            {
                StatusParam p = (StatusParam)i;

                String meanings = DecodeSig(p, sigs[i], sigs);

                sb.AppendLine(p.ToString() + "\t" + sigs[i] + "\t" + meanings);
            }
        }

        public static void GetStatusStrings(ref String[] elems, uint numSigs, int[] sigs, int idx)
        {
            // Fills one row for entry idx: Sense and Decoded come from the ref form of DecodeSig,
            // Signal gets the enum name and Value the raw number, so elems must be long enough for
            // every StatusItem index used here.
            StatusParam p = (StatusParam)idx;

            DecodeSig(p, sigs[idx], sigs, ref elems[(int)StatusItem.Sense],ref elems[(int)StatusItem.Decoded]);

            elems[(int)StatusItem.Signal] = p.ToString();
            elems[(int)StatusItem.Value] = "" + sigs[idx];
        }


        public static int GetPwmFreq(int[] allValues)
        {
            int id = (int)StatusParam.ePwmFreq;
            // An array too short to hold ePwmFreq (index 9) falls back to 15625, which
            // GetMaxPwmDutyCycle turns into 1023.
            if (id < allValues.Length)
            {
                return allValues[id];
            }
            return 15625;
        }

        

        public static double GetMotorOutPercent(int[] allValues)
        {
            int maxOut = GetMaxPwmDutyCycle(allValues);

            int outputVal = allValues[(int)StatusParam.eAppliedOutput];

            // Scales the applied output against the top duty count, clamps it to ±100, then rounds
            // the magnitude to two decimals half away from zero: 512 of 1023 gives 50.0489, times
            // 100 plus .5 gives 5005.38, cut to 5005, so 50.05.
            double drive = 100.0 * outputVal / maxOut;
            if (drive > 100.0)
                return 100.0;
            if (drive < -100.0)
                return -100.0;
            bool negative = drive < 0;
            if (drive < 0)
                drive = drive * -1;
            drive *= 100;
            drive += .5;
            drive = (int)drive;
            drive /= 100;
            if (negative == true)
                drive = drive * -1;
            return drive;
        }

        public static double GetBatteryV(int[] allValues)
        {
            int milliV = allValues[(int)StatusParam.eDecodedVbat_mV];
            // Rounds to 10 mV: 12345 mV gives 1234.5 + .5 = 1235, returned as 12.35 V.
            long VroundTo10Mv = (long)((milliV / 1000.0) * 100.0 + .5);
            return VroundTo10Mv / 100.0;
        }

        public static double GetCurrentA(int[] allValues)
        {
            int mA = allValues[(int)StatusParam.eDecodedCurrent_mA];

            return mA * .001;
        }

        public static string GetCurrentStr(int[] allValues)
        {
            double a = GetCurrentA(allValues);
            // Negative current shows as "0.00". Otherwise amps are rounded to hundredths and split
            // into a whole part and a fraction, with a zero pad when the fraction is under 10:
            // 1.05 A gives 105, so "1.05" rather than "1.5".
            if (a < 0)
                return "0.00";
            a *= 100;
            a += .5;
            int b = (int)a;
            int aDotVal = b / 100;
            int aTail = b - 100 * aDotVal;
            if (aTail < 10)
            {
                return aDotVal + ".0" + aTail;
            }
            return aDotVal + "." + aTail;
        }

      

        public static int GetPwmUs(int[] allValues)
        {
            // An array too short to hold ePulseWidthUs (index 10) yields 0 instead of an
            // exception.
            try { 
                 return allValues[(int)StatusParam.ePulseWidthUs];
             }
             catch (IndexOutOfRangeException)
             {

             }
            return 0;
        } 





        /***** Format and Decode Information *****/
        public static String DecodeSig(StatusParam p, int value, int[] allValues)
        {
            // Text form used by GetStatusString. Each case scales a 10-bit count to millivolts as
            // value / 1023 * 3300, e.g. 512 gives about 1651 mV, and entries without a case return
            // an empty string.
            switch (p)
            {
                case StatusParam.eBatteryVoltageAdc:
                    double vSense = (value / 1023.0) * 3300.0;
                    // 16.016129032258064 equals 99.3 / 6.2, the same factor GetVbat_mV uses, so
                    // 1651 mV of sense reads as about 26451 mV of battery.
                    double vBat = 16.016129032258064 * vSense;
                    return ((int)vSense) + "mVsense\t" + ((int)vBat) + "mVbatt";
                case StatusParam.eCurrentAdc:
                    double curSense = (value / 1023.0) * 3300.0;
                    return "" + ((int)curSense) + "mVsense\t";
                case StatusParam.eTempAdc:
                    /* http://ww1.microchip.com/downloads/en/AppNotes/01140a.pdf */
                    double tempAdcSense = (value / 1023.0) * 3300.0;
                    // 500 mV maps to 0 degC and each further 10 mV adds one degree, e.g. 750 mV
                    // gives 25 degC.
                    double tempC = (tempAdcSense - 500.0) / 10.0;

                    return ((int)tempAdcSense) + "mVsense\t" + ((int)tempC) + "degC";
                case StatusParam.eCurrentTare:
                    double senseMv = (value / 1023.0) * 3300.0;
                    return "" + ((int)senseMv) + "mVsense\t";
            }
            return "";
        }

        /***** Format and Decode Information *****/
        public static void DecodeSig(StatusParam p, int value, int[] allValues, ref String sense, ref String decode)
        {
            // Both outputs are reset first, so entries without a case come back as empty strings.
            sense = "";
            decode = "";
            switch (p)
            {
                case StatusParam.eBatteryVoltageAdc:
                    double vSense = (value / 1023.0) * 3300.0;
                    double vBat = 16.016129032258064 * vSense;
                    sense = ((int)vSense) + "mV";
                    decode = ((int)vBat) + "  mV batt(est)";
                    break;
                case StatusParam.eCurrentAdc:
                    // The tared count comes from the current and tare entries of allValues rather
                    // than from value; 870 and 472 are the CalcCurrent coefficients times 1000,
                    // giving milliamps, e.g. a difference of 18 gives 16132 mA.
                    int biasAdc = allValues[(int)StatusParam.eCurrentAdc] - allValues[(int)StatusParam.eCurrentTare];
                    double curSense = (value / 1023.0) * 3300.0;
                    double current = (biasAdc * 870 + 472);
                    sense = ((int)curSense) + "mV";
                    decode = ((int)current) + "mA (est)";
                    break;
                case StatusParam.eTempAdc:
                    /* http://ww1.microchip.com/downloads/en/AppNotes/01140a.pdf */
                    double tempAdcSense = (value / 1023.0) * 3300.0;
                    double tempC = (tempAdcSense - 500.0) / 10.0;

                    sense = ((int)tempAdcSense) + "mV";
                    decode = ((int)tempC) + "degC";
                    break;
                case StatusParam.eCurrentTare:
                    // Shows the tared current count next to the tare entry's own sense voltage.
                    int differential = allValues[(int)StatusParam.eCurrentAdc] - allValues[(int)StatusParam.eCurrentTare];
                    double senseMv = (value / 1023.0) * 3300.0;
                    sense = ((int)senseMv) + "mV";
                    decode = "biased:" + differential;
                    break;
                default:
                    return;
            }
        }


        public static double GetVbat_mV(int[] statusSigs)
        {
            // Same count-to-millivolt scaling as DecodeSig, then multiplied by 99.3 / 6.2; Logger
            // divides this result by 1000 for its Vbat column.
            double milliV = (statusSigs[(int)StatusParam.eBatteryVoltageAdc] / 1023.0) * 3300.0 * 99.3 / 6.2;
            return milliV;
        }

        public static double GetTempC(int[] statusSigs)
        {
            double adc = statusSigs[(int)StatusParam.eTempAdc];
            double milliV = adc / 1023.0 * 3300;
            // Same 500 mV offset and 10 mV per degree as DecodeSig, but the result is not
            // truncated.
            double degC = (milliV - 500) / 10;
            return degC;
        }

        public static int GetThrottle(int[] statusSigs)
        {
            // Raw applied output; GetMotorOutPercent converts it to a percentage.
            return statusSigs[(int)StatusParam.eAppliedOutput];
        }

        public static int GetPwmDutyCycle(int[] statusSigs)
        {
            return statusSigs[(int)StatusParam.ePulseWidthUs];
        }

        public static int GetCurrentAdcSum(int[] statusSigs)
        {
            return statusSigs[(int)StatusParam.eCurrentAdcSum];
        }

        public static int GetMaxPwmDutyCycle(int[] allValues)
        {
            int hz = GetPwmFreq(allValues);
            int maxDc = 0x3ff;
            if (hz != 0)
            {
                // 16000000 divided by the PWM frequency, minus one, e.g. 15625 Hz gives 1024 - 1 =
                // 1023; a frequency of 0 keeps 0x3ff, which is also 1023.
                maxDc = 16000000 / hz;
                maxDc--;
            }
            // Frequencies above 8000000 and up to 16000000 make the quotient 1 and the result 0,
            // which is replaced here.
            if (maxDc == 0)
                maxDc = 0x61F; /* couldnt read it. its fastest speed */
            return maxDc;
        }
    }
}
