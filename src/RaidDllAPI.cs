using System;
using System.Runtime.InteropServices;

namespace VeldaNix
{
    /// <summary>
    /// The program's wrapper of the controller's native SDK library: RaidSdk.dll on Windows,
    /// libRaidSdk.so beside the program under Mono. Records cross as DllDefine declares them.
    /// </summary>
    public static class RaidDllAPI
    {
        private const string SdkLibrary = "RaidSdk";

        public static DllDefine.JMChipType chipType;

        [DllImport(SdkLibrary)]
        public static extern void InitAPISettings();

        [DllImport(SdkLibrary)]
        public static extern void SetChipType(DllDefine.JMChipType chipType);

        [DllImport(SdkLibrary)]
        public static extern void GetSDKVersion([Out] byte[] version);

        /// <summary>
        /// Fills MAX_CONTROLLER records and returns how many controllers are present.
        /// </summary>
        [DllImport(SdkLibrary)]
        public static extern byte GetControllerList([Out] DllDefine.Controller[] controllers);

        [DllImport(SdkLibrary)]
        public static extern void CopyController([Out] DllDefine.Controller[] dst, DllDefine.Controller[] src, byte count);

        /// <summary>
        /// The compare functions give 0 when the first count records are equal.
        /// </summary>
        [DllImport(SdkLibrary)]
        public static extern int CompareController(DllDefine.Controller[] a, DllDefine.Controller[] b, byte count);

        [DllImport(SdkLibrary)]
        public static extern int CompareDisk(DllDefine.DiskPort[] a, DllDefine.DiskPort[] b, byte count);

        [DllImport(SdkLibrary)]
        public static extern int CompareRaid(DllDefine.RaidPort[] a, DllDefine.RaidPort[] b, UInt32 count);

        [DllImport(SdkLibrary)]
        public static extern int CreateRAID(byte controller, byte count, DllDefine.RaidVolume[] raidVolume, DllDefine.Controller[] controllers);

        [DllImport(SdkLibrary)]
        public static extern int DeleteRAID(byte controller, byte count, DllDefine.RaidVolume[] raidVolume, DllDefine.Controller[] controllers);

        [DllImport(SdkLibrary)]
        public static extern int AddSpareDisk(byte controller, byte count, byte raidIndex, DllDefine.SPARE_DISK_INFO[] spareDisk);
    }
}
