/*
 * Reads and writes the front USB setting on two native devices: a 16-byte block in FPGA-backed
 * XRAM, and a display unit driven by open, command and close calls. Each device open and close
 * runs in a retry loop that polls every millisecond for up to 1000 ms, timed with TickCount masked
 * to a non-negative value. A failed open returns false at once, while a close that keeps failing
 * is abandoned after the timeout without changing the result. Saving writes XRAM first and only
 * then sends the setting to the display unit. ExitWindows enables the shutdown privilege on the
 * process token before asking Windows to reboot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;

namespace FrontUsbSet
{
    static class MachineControl
    {
        /// <summary>
        /// Passed to ExitWindowsEx, where 0x2 is the Win32 EWX_REBOOT flag.
        /// </summary>
        internal const uint EWXReboot = 0x00000002;
        /// <summary>
        /// Values written by GetDispType: matrix when bits 4-6 of the first EEPROM byte are 001,
        /// analog otherwise.
        /// </summary>
        internal const int TpTypeAnalog = 0;
        internal const int TpTypeMatrix = 1;
        /// <summary>
        /// Upper bound in milliseconds for each display open or close retry loop.
        /// </summary>
        private const int DispApiTimeout = 1000; // 1sec.
        /// <summary>
        /// Upper bound in milliseconds for each XRAM init or uninit retry loop.
        /// </summary>
        private const int FpgaApiTimeout = 1000; // 1sec.
        /// <summary>
        /// The front USB block starts at XRAM address 32 and spans 16 bytes: byte 0 holds the
        /// setting bit, byte 1 the current-state bit, and byte 15 a checksum of bytes 0-14.
        /// </summary>
        private const uint XramFrontUsbBlockStart = 32;
        private const uint XramFrontUsbBlockSize = 8 * 2;
        /// <summary>
        /// Only bit 0 of bytes 0 and 1 carries the flag; SaveToXram keeps the other bits as they
        /// were read.
        /// </summary>
        private const byte FrontUsbMask = 0x01;
        /// <summary>
        /// DispBaseAddr plus EepromBftOffset gives EEPROM address 0x0160 (352), where GetDispType
        /// reads 4 bytes.
        /// </summary>
        private const int DispBaseAddr = 0x0140;
        private const int EepromBftOffset = 32;

        /// <summary>
        /// Get the touch panel type of the Disp unit.
        /// </summary>
        /// <param name="type">It is a TP type at the time of success.</param>
        /// <returns>Returns the true on success, and returns the false on failure.</returns>
        internal static bool GetDispType(ref int type) {
            bool result = false;
            // Masking with Int32.MaxValue clears the sign bit, so the counter stays in
            // 0..Int32.MaxValue even after TickCount turns negative.
            int stopwatch = Environment.TickCount & Int32.MaxValue;

            // Retries the open every millisecond; after 1000 ms without success the method returns
            // false and leaves type unchanged.
            while (!result) {
                result = NativeMethods.DispDeviceOpen();
                if (result == false) {
                    int watchvalue = Environment.TickCount & Int32.MaxValue;
                    int intervtime = watchvalue - stopwatch;
                    // When the masked counter wraps from Int32.MaxValue back to 0, elapsed time is
                    // rebuilt from both sides: stopwatch = MaxValue - 400 and watchvalue = 599
                    // give 999 ms, still under the timeout.
                    if (watchvalue < stopwatch) {
                        intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                    }
                    if (intervtime >= DispApiTimeout) {
                        return false;
                    }
                    Thread.Sleep(1);
                }
            }
            byte[] typeData = new byte[4]; // byte sizeof 1 * 4 Byte
            IntPtr ptrReadBuff = Marshal.AllocHGlobal(4);
            // Reads 4 bytes from EEPROM address 0x0160 into unmanaged memory, then copies them
            // into typeData.
            if (NativeMethods.DispReadEEPROMData(52, DispBaseAddr + EepromBftOffset, 4, ptrReadBuff)) {
                Marshal.Copy(ptrReadBuff, typeData, 0, 4);
                result = true;
                // 0x70 keeps bits 4-6 of the first byte; only the pattern 0x10 selects matrix
                // (0x1F & 0x70 = 0x10), while anything else, such as 0x3F & 0x70 = 0x30, selects
                // analog.
                if ((typeData[0] & 0x70) == 0x10) {
                    type = TpTypeMatrix;
                } else {
                    type = TpTypeAnalog;
                }
            } else {
                result = false;
                // On a read failure the pipe is reset, and the whole device is reset only if the
                // pipe reset also fails.
                if (NativeMethods.DispResetPipe() == false) {
                    NativeMethods.DispResetDevice();
                }
            }
            Marshal.FreeHGlobal(ptrReadBuff);

            // The close runs even after a failed read; if it still fails after 1000 ms the loop
            // stops and the read result is returned as it stands.
            stopwatch = Environment.TickCount & Int32.MaxValue;
            while (!NativeMethods.DispDeviceClose()) {
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= DispApiTimeout) {
                    break;
                }
                Thread.Sleep(1);
            }

            return result;
        }

        /// <summary>
        /// Reading Front USB Hub settings from XRAM.
        /// </summary>
        /// <param name="setting">It is setting value at the time of success. (setting=true is "Enable", setting=false is "Disable".)</param>
        /// <param name="current">It is current value at the time of success. <BR/>
        /// (In the current version, the setting value is guaranteed to 
        /// current value is guaranteed at the time of failure.)</param>
        /// <returns>Returns the true on success, and returns the false on failure.</returns>
        internal static bool LoadFromXram(ref bool setting, ref bool current) {

            //failure value
            setting = true;
            // Both outputs are set to true first, so every early return leaves them reporting
            // Enable.
            current = true;
            bool result = false;
            int apiresult;
            IntPtr handle = IntPtr.Zero;
            int stopwatch = Environment.TickCount & Int32.MaxValue;

            while (true) {
                // Init is retried only while it reports ER_USB2XX_POWER; any other error ends the
                // call at once with false.
                apiresult = NativeMethods.FpgaInitXRAM(ref handle, 8);
                if (apiresult == NativeMethods.ER_SUCCESS) {
                    break;
                } else if (apiresult != NativeMethods.ER_USB2XX_POWER) {
                    return false;
                }
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= FpgaApiTimeout) {
                    return false;
                }
                Thread.Sleep(1);
            }

            byte[] blockData = new byte[XramFrontUsbBlockSize];
            IntPtr ptrReadBuff = Marshal.AllocHGlobal((int)XramFrontUsbBlockSize);
            apiresult = NativeMethods.FpgaReadXRAM(handle, XramFrontUsbBlockStart, ptrReadBuff, XramFrontUsbBlockSize);
            if (apiresult == NativeMethods.ER_SUCCESS) {
                Marshal.Copy(ptrReadBuff, blockData, 0, (int)XramFrontUsbBlockSize);
                // The byte sum of bytes 0-14 must match byte 15; on a mismatch both outputs stay
                // true and the result stays false.
                byte checkSum = GetCheckSum(blockData, 15);
                if (checkSum == blockData[15]) {
                    // Only bit 0 counts: 0xFE reads as disabled, and 0x01 or 0xFF as enabled.
                    if ((blockData[0] & MachineControl.FrontUsbMask) == 0x00) {
                        setting = false;
                    }
                    else {
                        setting = true;
                    }
                    if ((blockData[1] & MachineControl.FrontUsbMask) == 0x00) {
                        current = false;
                    }
                    else {
                        current = true;
                    }
                    result = true;
                }
            }
            Marshal.FreeHGlobal(ptrReadBuff);

            stopwatch = Environment.TickCount & Int32.MaxValue;
            // Uninit is retried for up to 1000 ms, but its outcome does not change the returned
            // result.
            while (true) {
                apiresult = NativeMethods.FpgaUninitXRAM(handle);
                if (apiresult == NativeMethods.ER_SUCCESS) {
                    break;
                }
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= FpgaApiTimeout) {
                    break;
                }
                Thread.Sleep(1);
            }
           
            return result;
        }

        /// <summary>
        /// To write the Front USB enable setting.
        /// </summary>
        /// <param name="enable">true is "Enable", false is "Disable" to write.</param>
        /// <returns>Returns the true on success, and returns the false on failure.</returns>
        internal static bool SaveFrontUsbEnable(bool enable) {
            //The writing to the previous state is not determined.
            if (SaveToXram(enable) && SetDispFrontUsbEnable(enable)) {
                // && skips the display command when the XRAM write fails; if XRAM succeeds but the
                // display command fails, the result is false while XRAM already holds the new
                // value.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acquisition of the status of the Front USB Hub by communicating with the Disp unit.
        /// </summary>
        /// <param name="enable">It is enable flag at the time of success. (enable=1 is "Enable", enable=0 is "Disable".)</param>
        /// <returns>Returns the true on success, and returns the false on failure.</returns>
        internal static bool GetCurrentFromDispUnit(ref bool enable) {
            enable = true; // default
            bool result = false;
            int stopwatch = Environment.TickCount & Int32.MaxValue;

            while (!result) {
                result = NativeMethods.DispDeviceOpen();
                if (result == false) {
                    int watchvalue = Environment.TickCount & Int32.MaxValue;
                    int intervtime = watchvalue - stopwatch;
                    if (watchvalue < stopwatch) {
                        intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                    }
                    if (intervtime >= DispApiTimeout) {
                        return false;
                    }
                    Thread.Sleep(1);
                }
            }

            // valbuf starts at 1, so if the query fails without writing it, enable reports true
            // while the method returns false.
            int valbuf = 1;
            // Reads index 130, the second of the two indexes that SetDispFrontUsbEnable sets.
            if (NativeMethods.DispGetUSBHubDevice(130, ref valbuf)) {
                result = true;
            }
            else {
                result = false;
                if (NativeMethods.DispResetPipe() == false) {
                    NativeMethods.DispResetDevice();
                }
            }

            // Only exactly 1 means enabled; 0 or any other value reads as disabled.
            if (valbuf == 1) {
                enable = true;
            }
            else {
                enable = false;
            }

            stopwatch = Environment.TickCount & Int32.MaxValue;
            while (!NativeMethods.DispDeviceClose()) {
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= DispApiTimeout) {
                    break;
                }
                Thread.Sleep(1);
            }

            return result;
        }

        /// <summary>
        /// ExitWindowsEx is called only after AdjustToken succeeds; its second argument, 0, is the
        /// shutdown reason code.
        /// </summary>
        internal static bool ExitWindows(uint flag) {
            if (AdjustToken() && NativeMethods.ExitWindowsEx(flag, 0)) {
                return true;
            }
            return false;
        }

        //---- private functions ----

        private static bool AdjustToken() {
            // Enables SE_SHUTDOWN_NAME on the current process token; the result is true only when
            // the token opens, the LUID lookup succeeds and AdjustTokenPrivileges returns true.
            bool result = false;
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) {
                // Other than Windows NT can reboot without permissions adjustment.
                return true;
            }

            IntPtr privToken;
            if (NativeMethods.OpenProcessToken(
                Process.GetCurrentProcess().Handle,
                NativeMethods.TOKEN_ADJUST_PRIVILEGES | NativeMethods.TOKEN_QUERY,
                out privToken))
            {
                NativeMethods.TOKEN_PRIVILEGES newPrivState;
                newPrivState = new NativeMethods.TOKEN_PRIVILEGES();
                newPrivState.Attributes = NativeMethods.SE_PRIVILEGE_ENABLED;
                // One LUID and attribute pair is filled in, matching PrivilegeCount 1.
                newPrivState.PrivilegeCount = 1;
                if (NativeMethods.LookupPrivilegeValue(null, NativeMethods.SE_SHUTDOWN_NAME, out newPrivState.Luid)) 
                {
                    result = NativeMethods.AdjustTokenPrivileges(privToken,
                        false, ref newPrivState, 0,IntPtr.Zero, IntPtr.Zero);
                }
                // The token handle is closed whether or not the lookup or adjustment succeeded.
                NativeMethods.CloseHandle(privToken);
            }
            return result;
        }

        /// <summary>
        /// To write the Front USB enable setting in XRAM.
        /// </summary>
        /// <param name="enable">true is "Enable", false is "Disable" to write.</param>
        /// <returns>Returns the true on success, and returns the false on failure.</returns>
        private static bool SaveToXram(bool enable) {
            // Reads the block, sets or clears bit 0 of byte 0, recomputes the checksum and writes
            // the block back, skipping the write when nothing changed.
            bool result = false;
            int apiresult;
            IntPtr handle = IntPtr.Zero;
            int stopwatch = Environment.TickCount & Int32.MaxValue;

            while (true) {
                // Same init rule as LoadFromXram: only ER_USB2XX_POWER is retried, and any other
                // error returns false at once.
                apiresult = NativeMethods.FpgaInitXRAM(ref handle, 8);
                if (apiresult == NativeMethods.ER_SUCCESS) {
                    break;
                } else if (apiresult != NativeMethods.ER_USB2XX_POWER) {
                    return false;
                }
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= FpgaApiTimeout) {
                    return false;
                }
                Thread.Sleep(1);
            }

            byte[] readData = new byte[XramFrontUsbBlockSize];
            byte[] writeData = new byte[XramFrontUsbBlockSize];
            IntPtr ptrReadBuff = Marshal.AllocHGlobal((int)XramFrontUsbBlockSize);
            apiresult = NativeMethods.FpgaReadXRAM(handle, XramFrontUsbBlockStart, ptrReadBuff, XramFrontUsbBlockSize);
            if (apiresult == NativeMethods.ER_SUCCESS) {
                Marshal.Copy(ptrReadBuff, readData, 0, (int)XramFrontUsbBlockSize);
                byte checkSum = GetCheckSum(readData, 15);
                // A block with a bad checksum is treated as blank: every byte becomes 0xFF, so the
                // other flag bits start set before byte 0 is updated.
                if (checkSum != readData[15]) {
                    for (int i = 0; i < XramFrontUsbBlockSize; i++) {
                        readData[i] = 0xff;
                    }
                }
                readData.CopyTo(writeData, 0);
            } else {
                // A failed read also starts writeData from all 0xFF, but readData stays all zero,
                // so the comparison below cannot match and the block is always written.
                for (int i = 0; i < XramFrontUsbBlockSize; i++) {
                    writeData[i] = 0xff;
                }
            }
            Marshal.FreeHGlobal(ptrReadBuff);

            if (enable) {
                writeData[0] |= MachineControl.FrontUsbMask;
            }
            else {
                // unchecked is needed because ~ turns the byte into int -2; casting it back gives
                // 0xFE, which clears only bit 0.
                writeData[0] &= unchecked((byte)(~MachineControl.FrontUsbMask));
            }

            // Example: byte 0 = 0x01 followed by fourteen 0xFF bytes sums to 0xDF3, which is
            // stored as 0xF3 because the byte sum wraps.
            writeData[15] = GetCheckSum(writeData, 15);
            // The arrays can match only when XRAM already held the wanted bit with a valid
            // checksum; then the handle is released and true is returned without writing.
            if (Enumerable.SequenceEqual(writeData, readData)) {
                stopwatch = Environment.TickCount & Int32.MaxValue;
                while (true) {
                    apiresult = NativeMethods.FpgaUninitXRAM(handle);
                    if (apiresult == NativeMethods.ER_SUCCESS) {
                        break;
                    }
                    int watchvalue = Environment.TickCount & Int32.MaxValue;
                    int intervtime = watchvalue - stopwatch;
                    if (watchvalue < stopwatch) {
                        intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                    }
                    if (intervtime >= FpgaApiTimeout) {
                        break;
                    }
                    Thread.Sleep(1);
                }
                return true;
            }
            // The pointer variable is reused for a new buffer that holds writeData for the write.
            ptrReadBuff = Marshal.AllocHGlobal((int)XramFrontUsbBlockSize);
            Marshal.Copy(writeData, 0, ptrReadBuff, (int)XramFrontUsbBlockSize);
            apiresult = NativeMethods.FpgaWriteXRAM(handle, XramFrontUsbBlockStart, ptrReadBuff, XramFrontUsbBlockSize);
            // Only a successful write sets result; the uninit loop afterwards does not affect it.
            if (apiresult == NativeMethods.ER_SUCCESS) {
                result = true;
            }
            Marshal.FreeHGlobal(ptrReadBuff);

            stopwatch = Environment.TickCount & Int32.MaxValue;
            while (true) {
                apiresult = NativeMethods.FpgaUninitXRAM(handle);
                if (apiresult == NativeMethods.ER_SUCCESS) {
                    break;
                }
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= FpgaApiTimeout) {
                    break;
                }
                Thread.Sleep(1);
            }

            return result;
        }

        /// <summary>
        /// To send a command about Front USB setting to the Disp unit.
        /// </summary>
        /// <param name="enable">true is "Enable", false is "Disable" to write.</param>
        /// <returns>Returns the true on success, and returns the false on failure.</returns>
        private static bool SetDispFrontUsbEnable(bool enable) {
            // Opens the display unit with the same 1000 ms retry, sends the flag as 1 or 0 to
            // index 129 and then 130, and closes the unit again.
            bool result = false;
            int stopwatch = Environment.TickCount & Int32.MaxValue;

            while (!result) {
                result = NativeMethods.DispDeviceOpen();
                if (result == false) {
                    int watchvalue = Environment.TickCount & Int32.MaxValue;
                    int intervtime = watchvalue - stopwatch;
                    if (watchvalue < stopwatch) {
                        intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                    }
                    if (intervtime >= DispApiTimeout) {
                        return false;
                    }
                    Thread.Sleep(1);
                }
            }
            int apiArg;
            if (enable) {
                apiArg = 1;
            }
            else {
                apiArg = 0;
            }
            // && skips index 130 when 129 fails; any failure resets the pipe, or the device if
            // that also fails, and the method returns false even if 129 was already set.
            if (NativeMethods.DispSetUSBHubDevice(129, apiArg) &&
                NativeMethods.DispSetUSBHubDevice(130, apiArg))
            {
                result = true;
            }
            else {
                result = false;
                if (NativeMethods.DispResetPipe() == false) {
                    NativeMethods.DispResetDevice();
                }
            }

            stopwatch = Environment.TickCount & Int32.MaxValue;
            while (!NativeMethods.DispDeviceClose()) {
                int watchvalue = Environment.TickCount & Int32.MaxValue;
                int intervtime = watchvalue - stopwatch;
                if (watchvalue < stopwatch) {
                    intervtime = (Int32.MaxValue - stopwatch) + watchvalue;
                }
                if (intervtime >= DispApiTimeout) {
                    break;
                }
                Thread.Sleep(1);
            }

            return result;
        }
        
        /// <summary>
        /// Adds the first size bytes into a byte, so the sum wraps modulo 256; callers pass 15 to
        /// cover bytes 0-14 and compare with or store into byte 15.
        /// </summary>
        private static byte GetCheckSum(byte[] data, uint size) {
            byte result = 0;
            for (int i = 0; i < size; i++) {
                result += data[i];
            }
            return result;
        }
    }
}
