/*
 * Declares P/Invoke entry points into Dll_LabBootloader.dll, and each returns an int status while
 * passing its data back through out parameters. Most calls address a device by index, and
 * Dll_WaitDevices reports through count how many devices were found.
 */
using System.Runtime.InteropServices;
namespace Test__Dll_LabBootloader
{
    /// <summary>
    /// Calls into the vendor's native library Dll_LabBootloader.dll. A result below 1 is a failure.
    /// </summary>
    unsafe public static class CDll_LabBootloader
    {
        /// <summary>
        /// Upload states reported by Dll_CheckUploadStatus, in the order an upload goes through them.
        /// </summary>
        public enum UploadStatus
        {
            /// <summary>
            /// Members take the default values 0 through 5 in declared order, so a status number
            /// from Dll_CheckUploadStatus maps onto this enum by value, and reordering members
            /// would change that mapping.
            /// </summary>
            IDLE,
            START,
            MASS_ERASE,
            PROGRAM,
            COMPLETED_OK,
            COMPLETED_ERR
        }

        /// <summary>
        /// No CharSet or CallingConvention is given, so the DllImport defaults apply to every entry
        /// point here.
        /// </summary>
        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_WaitDevices(uint par1, uint par2, uint timeout_ms, out uint count);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_GetDeviceInfo(uint index, out uint MAC_HH, out uint MAC_LL, out uint Version);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_GetDeviceProductId(uint index, out uint FirmwareSpecificationVersion, out uint ProductId);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_ResetAllDevices(uint par1, uint productId);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_PingDevice(uint index);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_ResetDevice(uint index);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_ExitBootloader(uint index);

        /// <summary>
        /// The native side receives the address of the caller's byte pointer, so the bytes it
        /// points to must stay fixed in memory for the whole call.
        /// </summary>
        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_UploadBootloader(uint index, ref byte* path, uint timeout);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_UploadFirmwareUsingPacket(uint index, ref byte* path, uint timeout);

        /// <summary>
        /// All three results come back through out parameters, and status is read as an
        /// UploadStatus by its numeric value.
        /// </summary>
        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_CheckUploadStatus(out uint status, out uint percent, out uint error);

        [DllImport("Dll_LabBootloader.dll")]
        public static extern int Dll_WaitUploadTermination(out uint error, uint timeout);
    }
}
