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
}
