// Part of the device stand-in (see NativeMethods.cs and README): the state of the emulated panel.
using System;
using System.Collections.Generic;

namespace PanelDevice
{
    /// <summary>
    /// The emulated panel: one device shared by every caller in the process. Reset() restores the
    /// factory image.
    /// </summary>
    public static class EmulatedDevice
    {
        /// <summary>EEPROM address of the display type byte (bits 4-6: 1 = matrix panel).</summary>
        public const int DispTypeAddress = 352;

        /// <summary>Start of the backlight block in XRAM.</summary>
        public const int BacklightBlock = 0x10;

        /// <summary>Start of the front USB block in XRAM (byte 0: stored setting, byte 1: effective state).</summary>
        public const int FrontUsbBlock = 32;

        /// <summary>Starts of the serial port blocks in XRAM: runtime locks, COM1, COM2.</summary>
        public const int UartRuntimeBlock = 0;
        public const int Com1Block = 64;
        public const int Com2Block = 80;

        internal static readonly object Sync = new object();

        public static byte[] Xram { get; private set; }

        public static byte[] Eeprom { get; private set; }

        /// <summary>False makes DispDeviceOpen fail, as with no display unit.</summary>
        public static bool DispConnected { get; set; }

        public static bool DispOpen { get; internal set; }

        /// <summary>The open XRAM handle, or zero.</summary>
        public static IntPtr XramHandle { get; internal set; }

        internal static int LastHandle;

        /// <summary>Number of XRAM writes since the last reset.</summary>
        public static int XramWrites { get; internal set; }

        /// <summary>Current backlight level on the hardware scale (0 brightest, 100 darkest).</summary>
        public static int BacklightLevel { get; set; }

        /// <summary>Backlight level saved in the display unit.</summary>
        public static int SavedBacklightLevel { get; set; }

        /// <summary>USB hub ports 129 and 130 of the display unit: 1 enabled, 0 disabled.</summary>
        public static Dictionary<int, int> UsbHubPorts { get; private set; }

        /// <summary>The flags of every ExitWindowsEx call since the last reset.</summary>
        public static List<uint> ExitWindowsRequests { get; private set; }

        /// <summary>COM1 function registers (wRi is not kept: it is sensed on each read).</summary>
        public static NativeMethods.FPGA_COM1_FUNC_INF Com1 { get; set; }

        /// <summary>COM2 function registers (wRi is not kept: it is sensed on each read).</summary>
        public static NativeMethods.FPGA_COM2_FUNC_INF Com2 { get; set; }

        /// <summary>True makes the sensed RI line of both ports read 0 always, as on a faulty port.</summary>
        public static bool RiLineStuck { get; set; }

        static EmulatedDevice()
        {
            Reset();
        }

        /// <summary>Restores the factory image: matrix panel, manual backlight at full brightness, front USB enabled, serial ports free.</summary>
        public static void Reset()
        {
            lock (Sync)
            {
                Xram = new byte[256];
                Eeprom = new byte[512];
                Eeprom[DispTypeAddress] = 0x10;
                SetBlock(BacklightBlock, 0x00, 100);
                SetBlock(FrontUsbBlock, 0x01, 0x01);
                UsbHubPorts = new Dictionary<int, int> { { 129, 1 }, { 130, 1 } };
                ExitWindowsRequests = new List<uint>();
                // Ports free (runtime block all zero); RS-422, RI, 4 wire, echo, 8 bit, 9600 bps.
                SetBlock(Com1Block, 0x89, 0x03, 0x01, 0x00, 240, 0);
                SetBlock(Com2Block, 0, 0, 0, 0, 0, 0, 0x89, 0x03, 0x01, 240, 0);
                Com1 = new NativeMethods.FPGA_COM1_FUNC_INF { wRiState = 1, byTxOff = 1, wTransferDataLen = 3, dwDivisor = 240 };
                Com2 = new NativeMethods.FPGA_COM2_FUNC_INF { wRiState = 1, byTxOff = 1, wTransferDataLen = 3, dwDivisor = 240 };
                RiLineStuck = false;
                DispConnected = true;
                DispOpen = false;
                XramHandle = IntPtr.Zero;
                XramWrites = 0;
                BacklightLevel = 0;
                SavedBacklightLevel = 0;
            }
        }

        /// <summary>
        /// The sensed RI line of a healthy port: 8 exactly when VCC is off and RI is disabled.
        /// </summary>
        internal static ushort SenseRi(ushort vccState, ushort riState)
        {
            return (ushort)(!RiLineStuck && vccState == 0 && riState == 0 ? 8 : 0);
        }

        /// <summary>Writes a 16-byte XRAM block from its leading bytes, with its byte-sum checksum in byte 15.</summary>
        public static void SetBlock(int start, params byte[] data)
        {
            Array.Clear(Xram, start, 16);
            Array.Copy(data, 0, Xram, start, data.Length);
            byte sum = 0;
            for (int i = 0; i < 15; i++)
            {
                sum += Xram[start + i];
            }
            Xram[start + 15] = sum;
        }
    }
}
