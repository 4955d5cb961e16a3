// Stand-in for the panel's device libraries (display unit and FPGA), see README.
// The programs call these members as NativeMethods.Xxx; this library answers them from a
// device emulated in memory (PanelDevice.EmulatedDevice) instead of the hardware.
using System;
using System.Runtime.InteropServices;
using PanelDevice;

/// <summary>
/// The display-unit and FPGA calls of the panel, answered by the emulated device.
/// </summary>
public static class NativeMethods
{
    public const int ER_SUCCESS = 0;

    /// <summary>The device is busy (XRAM held by another handle).</summary>
    public const int ER_USB2XX_POWER = -4;

    #region Display unit

    public static bool DispDeviceOpen()
    {
        lock (EmulatedDevice.Sync)
        {
            EmulatedDevice.DispOpen = EmulatedDevice.DispConnected;
            return EmulatedDevice.DispOpen;
        }
    }

    public static bool DispDeviceClose()
    {
        lock (EmulatedDevice.Sync)
        {
            EmulatedDevice.DispOpen = false;
            return true;
        }
    }

    public static bool DispResetPipe()
    {
        return EmulatedDevice.DispOpen;
    }

    public static bool DispResetDevice()
    {
        return EmulatedDevice.DispOpen;
    }

    /// <summary>Reads <paramref name="size"/> EEPROM bytes from <paramref name="address"/> of the device <paramref name="deviceAddress"/>.</summary>
    public static bool DispReadEEPROMData(int deviceAddress, int address, int size, IntPtr buffer)
    {
        lock (EmulatedDevice.Sync)
        {
            if (!EmulatedDevice.DispOpen || address < 0 || size < 0 || address + size > EmulatedDevice.Eeprom.Length)
            {
                return false;
            }
            Marshal.Copy(EmulatedDevice.Eeprom, address, buffer, size);
            return true;
        }
    }

    /// <summary>Sets the backlight level (hardware scale: 0 is the brightest, 100 the darkest).</summary>
    public static bool DispSetBLBrightness(int backlight, int level)
    {
        lock (EmulatedDevice.Sync)
        {
            if (!EmulatedDevice.DispOpen || backlight != 1 || level < 0 || level > 100)
            {
                return false;
            }
            EmulatedDevice.BacklightLevel = level;
            return true;
        }
    }

    public static bool DispGetBLBrightness(ref int backlight, ref int level)
    {
        lock (EmulatedDevice.Sync)
        {
            if (!EmulatedDevice.DispOpen)
            {
                return false;
            }
            backlight = 1;
            level = EmulatedDevice.BacklightLevel;
            return true;
        }
    }

    /// <summary>Stores the current backlight level as the level the display unit starts with.</summary>
    public static bool DispSaveBLBrightness()
    {
        lock (EmulatedDevice.Sync)
        {
            if (!EmulatedDevice.DispOpen)
            {
                return false;
            }
            EmulatedDevice.SavedBacklightLevel = EmulatedDevice.BacklightLevel;
            return true;
        }
    }

    /// <summary>Reads the state of a USB hub port (129, 130): 1 enabled, 0 disabled.</summary>
    public static bool DispGetUSBHubDevice(int port, ref int value)
    {
        lock (EmulatedDevice.Sync)
        {
            if (!EmulatedDevice.DispOpen || !EmulatedDevice.UsbHubPorts.ContainsKey(port))
            {
                return false;
            }
            value = EmulatedDevice.UsbHubPorts[port];
            return true;
        }
    }

    public static bool DispSetUSBHubDevice(int port, int value)
    {
        lock (EmulatedDevice.Sync)
        {
            if (!EmulatedDevice.DispOpen || !EmulatedDevice.UsbHubPorts.ContainsKey(port) || (value != 0 && value != 1))
            {
                return false;
            }
            EmulatedDevice.UsbHubPorts[port] = value;
            return true;
        }
    }

    #endregion

    #region FPGA XRAM

    /// <summary>Opens the XRAM exclusively: 0 and a handle, or -4 while another handle is open.</summary>
    public static int FpgaInitXRAM(ref IntPtr handle, int mode)
    {
        lock (EmulatedDevice.Sync)
        {
            if (EmulatedDevice.XramHandle != IntPtr.Zero)
            {
                return -4;
            }
            EmulatedDevice.XramHandle = new IntPtr(++EmulatedDevice.LastHandle);
            handle = EmulatedDevice.XramHandle;
            return 0;
        }
    }

    public static int FpgaUninitXRAM(IntPtr handle)
    {
        lock (EmulatedDevice.Sync)
        {
            if (handle == IntPtr.Zero || handle != EmulatedDevice.XramHandle)
            {
                return -1;
            }
            EmulatedDevice.XramHandle = IntPtr.Zero;
            return 0;
        }
    }

    public static int FpgaReadXRAM(IntPtr handle, uint address, IntPtr buffer, uint size)
    {
        lock (EmulatedDevice.Sync)
        {
            if (handle == IntPtr.Zero || handle != EmulatedDevice.XramHandle || address + size > EmulatedDevice.Xram.Length)
            {
                return -1;
            }
            Marshal.Copy(EmulatedDevice.Xram, (int)address, buffer, (int)size);
            return 0;
        }
    }

    public static int FpgaWriteXRAM(IntPtr handle, uint address, IntPtr buffer, uint size)
    {
        lock (EmulatedDevice.Sync)
        {
            if (handle == IntPtr.Zero || handle != EmulatedDevice.XramHandle || address + size > EmulatedDevice.Xram.Length)
            {
                return -1;
            }
            Marshal.Copy(buffer, EmulatedDevice.Xram, (int)address, (int)size);
            EmulatedDevice.XramWrites++;
            return 0;
        }
    }

    #endregion

    #region FPGA COM ports

    /// <summary>COM1 function registers. wRi is the sensed RI line (read only).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FPGA_COM1_FUNC_INF
    {
        public ushort wRi;
        public ushort wSwitch;
        public ushort wVccState;
        public ushort wRiState;
        public byte byTxOff;
        public ushort wAutoTxState;
        public ushort wNoEchoState;
        public ushort wParityState;
        public ushort wStopBitLength;
        public ushort wTransferDataLen;
        public ushort wLEDState;
        public ushort wTermCtrlState;
        public uint dwDivisor;
    }

    /// <summary>COM2 function registers. wRi is the sensed RI line (read only).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FPGA_COM2_FUNC_INF
    {
        public ushort wRi;
        public ushort wSwitch;
        public ushort wVccState;
        public ushort wRiState;
        public byte byTxOff;
        public ushort wAutoTxState;
        public ushort wNoEchoState;
        public ushort wParityState;
        public ushort wStopBitLength;
        public ushort wTransferDataLen;
        public uint dwDivisor;
    }

    public static int FpgaGetCOM1Func(ref FPGA_COM1_FUNC_INF info)
    {
        lock (EmulatedDevice.Sync)
        {
            info = EmulatedDevice.Com1;
            info.wRi = EmulatedDevice.SenseRi(info.wVccState, info.wRiState);
            return 0;
        }
    }

    public static int FpgaSetCOM1Func(ref FPGA_COM1_FUNC_INF info)
    {
        lock (EmulatedDevice.Sync)
        {
            EmulatedDevice.Com1 = info;
            return 0;
        }
    }

    public static int FpgaGetCOM2Func(ref FPGA_COM2_FUNC_INF info)
    {
        lock (EmulatedDevice.Sync)
        {
            info = EmulatedDevice.Com2;
            info.wRi = EmulatedDevice.SenseRi(info.wVccState, info.wRiState);
            return 0;
        }
    }

    public static int FpgaSetCOM2Func(ref FPGA_COM2_FUNC_INF info)
    {
        lock (EmulatedDevice.Sync)
        {
            EmulatedDevice.Com2 = info;
            return 0;
        }
    }

    #endregion

    #region Windows

    public const uint TOKEN_ADJUST_PRIVILEGES = 0x0020;
    public const uint TOKEN_QUERY = 0x0008;
    public const int SE_PRIVILEGE_ENABLED = 0x0002;
    public const string SE_SHUTDOWN_NAME = "SeShutdownPrivilege";

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TOKEN_PRIVILEGES
    {
        public int PrivilegeCount;
        public long Luid;
        public int Attributes;
    }

    // The token calls run only on Windows (MachineControl skips them elsewhere).
    [DllImport("advapi32.dll", SetLastError = true)]
    public static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    public static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

    [DllImport("advapi32.dll", SetLastError = true)]
    public static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, IntPtr returnLength);

    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool CloseHandle(IntPtr handle);

    /// <summary>Records the restart or shutdown request instead of carrying it out.</summary>
    public static bool ExitWindowsEx(uint flags, int reason)
    {
        // Unlike Windows, this ExitWindowsEx ignores its reason argument and reports success
        // whether or not SeShutdownPrivilege was enabled by the token calls above, so a missing
        // privilege step does not show up here.
        lock (EmulatedDevice.Sync)
        {
            EmulatedDevice.ExitWindowsRequests.Add(flags);
            return true;
        }
    }

    #endregion
}
