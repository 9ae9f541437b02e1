/*
 * Declares the native entry points of bbsercomm.dll and the types they exchange. OpenDevice turns
 * a serial port number into a handle, and that handle is passed to the status, control,
 * current-limit, duty-cycle, firmware, calibration and test calls until CloseDevice. Results come
 * back as the error enum, where 0 means success. The structs mirror native layouts field by field,
 * so their order and sizes must stay as they are.
 */
using System;
using System.Runtime.InteropServices;

namespace norrora
{
    public class bbsercomm
    {
        /// <summary>
        /// 64, the same width as the ByValTStr fields of DeviceDescriptor, which state 64
        /// themselves.
        /// </summary>
        public const Int32 MAX_STRING_LEN = 64;

        /// <summary>
        /// Values returned by the native calls; 0 is success and every failure listed is negative.
        /// </summary>
        public enum error
        {
            ok = 0,

            serialDisconnected = -505,
            serialAlreadyOpened = -18,
            BBSER_NoResp = -701,

            missingDll = -1000
        }

        /// <summary>
        /// Every value fits in one byte; BBSERCOMM_TestRoutine takes its operation as UInt32, so a
        /// value from this enum needs a cast there.
        /// </summary>
        public enum TestOperation
        {
            BBCMD_BTL_EnterBootloader = 0xB9,
            BBCMD_BTL_RunApp = 0xB8,
            BBCMD_BTL_Erase = 0xB7,
            BBCMD_BTL_Status = 0xBB,
            BBCMD_BTL_Validate = 0xB5,
            BBCMD_BTL_Reset = 0xBC
        }

        /* ======= Standard Library Support ======= */

        /* return API Version for device.  This is equal to BB_CTRLIB_VER_MAJOR * 100 + BB_CTRLIB_VER_MINOR */
        [DllImport("bbsercomm.dll")]
        public static extern UInt32 BBSERCOMM_GetVersion(ref UInt32 version);
        /// <summary>
        /// No CallingConvention is given, so these imports use the platform default, which is
        /// StdCall on Windows. The handle written here is the one every later call takes.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_OpenDevice(ref UInt32 handle, UInt32 serialPort);
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_CloseDevice(UInt32 handle);
        /// <summary>
        /// devInfoSz tells the native side how large the DeviceInfo buffer is; Marshal.SizeOf gives
        /// 22 bytes for the all-byte layout below.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_GetDeviceInfo(UInt32 handle, ref DeviceInfo deviceInfo, UInt32 devInfoSz);
        /// <summary>
        /// Passing ref to the first element of an Int32 array gives the native side a pointer into
        /// that array, so arrayCapacity must not exceed the array length; numFilled comes back by
        /// ref.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_GetStatus(UInt32 handle, ref Int32 valuesArray, UInt32 arrayCapacity, ref UInt32 numFilled);
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_GetControl(UInt32 handle, ref Int32 valuesArray, UInt32 arrayCapacity, ref UInt32 numFilled);
        /// <summary>
        /// Here the whole array is marshaled, and arrayCount says how many of its values to send.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_SetControl(UInt32 handle, Int32[] valuesArray, UInt32 arrayCount);
        /// <summary>
        /// er is an Int32, so an error value needs a cast; the message lands in the byte buffer
        /// behind errorMsgToFill, whose size is passed as errorMsgCapacity.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_GetErrorMessage(ref byte errorMsgToFill, UInt32 errorMsgCapacity, Int32 er);
        /// <summary>
        /// outParam is an 8-byte slot, and outParamByteSz comes back by ref alongside it.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_TestRoutine(UInt32 handle, UInt32 operation, UInt32 inParam, ref UInt64 outParam, ref UInt32 outParamByteSz, UInt32 timeoutMs);
        /// <summary>
        /// The percentage and the status text both come back through refs; statusCap gives the size
        /// of the byte buffer behind statusBuffer.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_GetUpdateStatus(UInt32 handle, ref Int32 percentComplete, ref byte statusBuffer, UInt32 statusCap);
        /// <summary>
        /// imageContents is the first byte of the image buffer and imageSize is its length in
        /// bytes; errorCap gives the size of the error text buffer.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_UpdateFirmware(UInt32 handle, ref byte imageContents, Int32 imageSize, ref byte errorBuffer, UInt32 errorCap);
        /// <summary>
        /// No length is passed with the buffer, so the array behind sector1536B must be at least as
        /// large as what the native side reads or writes.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_WriteCalibrationSector(UInt32 handle, ref byte sector1536B);
        /// <summary>
        /// The same buffer-size rule as the write call applies here.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_ReadCalibrationSector(UInt32 handle, ref byte sector1536B);
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_SetDutyCycle(UInt32 handle, Int32 dutyCycle);
        /// <summary>
        /// Same first-element array pattern as BBSERCOMM_GetStatus.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_GetCurrLimConfig(UInt32 handle, ref Int32 valuesArray, UInt32 arrayCapacity, ref UInt32 numFilled);
        /// <summary>
        /// Same whole-array form as BBSERCOMM_SetControl.
        /// </summary>
        [DllImport("bbsercomm.dll")]
        public static extern error BBSERCOMM_SetCurrLimConfig(UInt32 handle, Int32[] valuesArray, UInt32 arrayCount);



        /// <summary>
        /// With Pack=1 and only 4-byte fields there is no padding: 12 fields, 48 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack =1)]
        public struct ExtendedFeatures
        {
            public Int32 ForwardPeak;  /* units are amps */
            public Int32 ForwardNominal;
            public Int32 ReversePeak;
            public Int32 ReverseNominal;
            public UInt32 res1;
            public UInt32 res2;
            public UInt32 res3;
            public UInt32 res4;
            public UInt32 res5;
            public UInt32 res6;
            public UInt32 res7;
            public UInt32 res8;
        }

        /* these are returned as the current statuss fro get enum.... boot or
         * application 
         */
        public
        struct DeviceInfo
        {
            /** returns the application major version,
    see BBSERCOMM_CTRLIB_VER_MAJOR for more information.*/
            public byte app_version_major;

            /** returns the application minor version,
            see BBSERCOMM_CTRLIB_VER_MINOR for more information.*/
            public byte app_version_minor;

            /** returns the bootloader major version,
            see BBSERCOMM_CTRLIB_VER_MAJOR for more information.*/
            public byte bl_version_major;

            /** returns the bootloader minor version,
            see BBSERCOMM_CTRLIB_VER_MINOR for more information.*/
            public byte bl_version_minor;

            /** device serial number byte 0, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_0;

            /** device serial number byte 1, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_1;

            /** device serial number byte 2, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_2;

            /** device serial number byte 3, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_3;

            /** device serial number byte 4, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_4;

            /** device serial number byte 5, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_5;

            /** device serial number byte 6, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_6;

            /** device serial number byte 7, see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte serial_no_7;

            /** manufacture date (day of month 2..32), see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte date_day;

            /** manufacture date (month of year 1..12), see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte date_month;

            /** manufacture  date (year lsb)..32), see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte date_year_lsb;
            /** manufacture  date (year msb)..32), see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte date_year_msb;
            /** manufacture  date (revision part of serial number)..32), see BBSERCOMM_CTRLIB_SERIAL_NUMBER_SZ */
            public byte man_rev_major;

            /// <summary>
            /// Pairs with man_rev_major above; every field in this struct is one byte, so order
            /// alone fixes each offset.
            /// </summary>
            public byte man_rev_minor;

            /** chip id  */
            public byte chip_id;

            /** version for the api application (user api)  */
            public byte bootloaderApiVersion;

            /// <summary>
            /// A second major and minor revision pair, placed after the chip and API bytes.
            /// </summary>
            public byte man_rev2_major;
            public byte man_rev2_minor;

        }

        /// <summary>
        /// Has no StructLayout attribute, so C#'s default sequential layout applies; the private
        /// reserved fields still take space, giving 13 UInt32 values, 52 bytes.
        /// </summary>
        public struct CommStats
        {
            public UInt32 rxCount;
            public UInt32 txCount;
            public UInt32 rxTimeFromLastMs;
            public UInt32 statusFlags;

            UInt32 reserved_0;
            UInt32 reserved_1;
            UInt32 reserved_2;
            UInt32 reserved_3;
            UInt32 reserved_4;
            UInt32 reserved_5;
            UInt32 reserved_6;
            UInt32 reserved_7;
            UInt32 reserved_8;
        }

        /// <summary>
        /// Six floats, 24 bytes with Pack=1; DeviceDescriptor embeds two of these.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct PIDSlot
        {
            public float pGain;
            public float iGain;
            public float dGain;
            public float fGain;
            public float iZone;
            public float clRampRate;
        };

        /// <summary>
        /// Pack=1 layout of 548 bytes: three IDs, seven 64-character inline strings, seven UInt32
        /// fields, two UInt16 flags, two floats and two PIDSlot blocks.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DeviceDescriptor
        {
            public UInt32 deviceID;
            public UInt32 uniqueID;
            public UInt32 dynamicID;

            /// <summary>
            /// ByValTStr with SizeConst 64 stores the text inline in 64 characters, including the
            /// terminating null, so longer strings are cut to 63; the struct's default Ansi charset
            /// makes that 64 bytes per field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string model;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string currentVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string hardwareRev;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string bootloaderRev;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string manufactureDate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string softwareStatus;

            public UInt32 led;
            public UInt32 dynFlags;
            public UInt32 flags;
            /// <summary>
            /// Being UInt32, this field is 4 bytes in both 32-bit and 64-bit processes, so the
            /// offsets after it stay the same.
            /// </summary>
            public UInt32 ptrToString; // undefined/ reserved
            public UInt32 brakeMode;
            public UInt32 limitSwitchFwdMode;
            public UInt32 limitSwitchRevMode;
            /// <summary>
            /// Two-byte fields; with Pack=1 the floats that follow start right after them, with no
            /// gap.
            /// </summary>
            public UInt16 bFwdSoftLimitEnable;
            public UInt16 bRevSoftLimitEnable;
            public float softLimitFwd;
            public float softLimitRev;
            public PIDSlot slot0;
            public PIDSlot slot1;
        }

        /// <summary>
        /// 28 UInt32 fields, 112 bytes with Pack=1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CTRDeviceInfo
        {
            public UInt32 iStatusBits;
            public UInt32 iFirmwareMajor;
            public UInt32 iFirmwareMinor;
            public UInt32 iBootloaderMajor;
            public UInt32 iBootloaderMinor;
            public UInt32 iManDay;
            public UInt32 iManMonth;
            public UInt32 iManYear;
            public UInt32 iHardwareRevMajor;
            public UInt32 iHardwareRevMinor;
            public UInt32 iProdID;
            public UInt32 ip1;
            public UInt32 ip2;
            public UInt32 ip3;
            public UInt32 ip4;
            public UInt32 ip5;
            public UInt32 ip6;
            public UInt32 ipStatus;
            public UInt32 chipId;
            public UInt32 slaveChips;

            public UInt32 uid0;
            public UInt32 uid1;
            public UInt32 uid2;

            /* info that is the guts of DeviceDescriptor */
            /* device type.  0 - motor.  1 Brain Brake */
            public UInt32 DeviceType;
            public UInt32 CANID;
            public UInt32 reserved_2;
            public UInt32 reserved_3;
            public UInt32 reserved_4;
        }

    }
};
