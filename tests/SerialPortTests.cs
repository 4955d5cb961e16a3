/*
 * Runs MachineControl's XRAM load/save and UART setup against EmulatedDevice, whose static state
 * each test resets in the constructor. Tests stage 16-byte XRAM blocks for each port and the
 * runtime-lock block, call MachineControl, and then check the decoded structs, the bytes written
 * back, the emulated port state and the XRAM write count. A port flagged as runtime is expected to
 * be left alone on save and on state setup.
 */
using System;
using System.Linq;
using PanelDevice;
using UartSet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 006: MachineControl as Client calls it, against the emulated device.
    /// </summary>
    public class SerialPortTests
    {
        public SerialPortTests()
        {
            // xUnit builds a fresh instance for each test, so this runs before every test and
            // keeps XRAM contents, write counts and the stuck-RI flag from leaking between tests.
            EmulatedDevice.Reset();
        }

        private static byte[] Block(int start)
        {
            // Copies one 16-byte block, so before/after comparisons are not affected by later
            // writes to Xram.
            return EmulatedDevice.Xram.Skip(start).Take(16).ToArray();
        }

        [Fact]
        public void LoadFromXramDecodesBothPortsAndTheRuntimeLocks()
        {
            // The 0x80 in the runtime block is expected to flip both lock flags: the true passed
            // for COM1 comes back false, and the false for COM2 comes back true.
            EmulatedDevice.SetBlock(EmulatedDevice.UartRuntimeBlock, 0, 0, 0, 0, 0, 0, 0x80);
            // Bytes 4–5 hold the divisor low byte first (20, 0 gives 20), and byte 2 comes back as
            // byTxOff.
            EmulatedDevice.SetBlock(EmulatedDevice.Com1Block, 0x8E, 0xCD, 5, 0x03, 20, 0);
            // The divisor bytes 0x80, 0x07 read as 0x0780, which is 1920.
            EmulatedDevice.SetBlock(EmulatedDevice.Com2Block, 0, 0, 0, 0, 0, 0, 0x89, 0x02, 1, 0x80, 0x07);
            bool com1runtime = true, com2runtime = false;
            var com1 = new NativeMethods.FPGA_COM1_FUNC_INF();
            var com2 = new NativeMethods.FPGA_COM2_FUNC_INF();

            Assert.True(MachineControl.LoadFromXram(ref com1runtime, ref com1, ref com2runtime, ref com2));

            Assert.False(com1runtime);
            Assert.True(com2runtime);
            Assert.Equal(new ushort[] { 4, 2, 0, 128, 64, 8, 4, 1, 2, 1 },
                new[] { com1.wSwitch, com1.wVccState, com1.wRiState, com1.wAutoTxState, com1.wNoEchoState, com1.wParityState, com1.wStopBitLength, com1.wTransferDataLen, com1.wLEDState, com1.wTermCtrlState });
            Assert.Equal(5, com1.byTxOff);
            Assert.Equal(20u, com1.dwDivisor);
            Assert.Equal(new ushort[] { 0, 0, 1, 0, 0, 0, 0, 2 },
                new[] { com2.wSwitch, com2.wVccState, com2.wRiState, com2.wAutoTxState, com2.wNoEchoState, com2.wParityState, com2.wStopBitLength, com2.wTransferDataLen });
            Assert.Equal(1920u, com2.dwDivisor);
        }

        [Fact]
        public void LoadFromXramWithABadChecksumKeepsThatPortsDefaults()
        {
            EmulatedDevice.SetBlock(EmulatedDevice.Com1Block, 0x8E, 0xCD, 5, 0x03, 20, 0);
            // Byte 15 holds the checksum (see the save test), so bumping it makes COM1's block
            // fail validation.
            EmulatedDevice.Xram[EmulatedDevice.Com1Block + 15]++;
            bool com1runtime = false, com2runtime = false;
            var com1 = new NativeMethods.FPGA_COM1_FUNC_INF();
            var com2 = new NativeMethods.FPGA_COM2_FUNC_INF();

            Assert.False(MachineControl.LoadFromXram(ref com1runtime, ref com1, ref com2runtime, ref com2));
            Assert.Equal(0, com1.wSwitch);
            // The structs start zeroed, so 240 must be the default that LoadFromXram fills in
            // itself.
            Assert.Equal(240u, com1.dwDivisor);
            Assert.Equal(240u, com2.dwDivisor);
        }

        [Fact]
        public void SaveToXramWritesTheFreePortAndSkipsTheRest()
        {
            byte[] com2Before = Block(EmulatedDevice.Com2Block);
            var com1 = new NativeMethods.FPGA_COM1_FUNC_INF { wSwitch = 0, wRiState = 1, wAutoTxState = 128, wNoEchoState = 64, wParityState = 8, wStopBitLength = 4, wTransferDataLen = 2, dwDivisor = 0x780 };
            var com2 = new NativeMethods.FPGA_COM2_FUNC_INF { wSwitch = 4, wVccState = 2, dwDivisor = 20 };

            // COM2 is runtime here, so only COM1's block may be written, and that write counts
            // once.
            Assert.True(MachineControl.SaveToXram(false, com1, true, com2));

            byte[] com1Block = Block(EmulatedDevice.Com1Block);
            // Divisor 0x780 is stored low byte first as 0x80, 0x07.
            Assert.Equal(new byte[] { 0x89, 0xCE, 0x01, 0x00, 0x80, 0x07 }, com1Block.Take(6));
            // The checksum is the byte-wrapped sum of the block's data bytes. The zero byte adds
            // nothing to it.
            Assert.Equal(unchecked((byte)(0x89 + 0xCE + 0x01 + 0x80 + 0x07)), com1Block[15]);
            Assert.Equal(com2Before, Block(EmulatedDevice.Com2Block));
            Assert.Equal(1, EmulatedDevice.XramWrites);

            // With both ports free, this call is still expected to add no XRAM write.
            Assert.True(MachineControl.SaveToXram(false, com1, false, new NativeMethods.FPGA_COM2_FUNC_INF { wRiState = 1, wTransferDataLen = 3, dwDivisor = 240 }));
            Assert.Equal(1, EmulatedDevice.XramWrites);
        }

        [Fact]
        public void SetUartStateRunsTheVccSequenceOnAFreePortAndLeavesARuntimePort()
        {
            var com2Before = EmulatedDevice.Com2;
            var com1 = new NativeMethods.FPGA_COM1_FUNC_INF { wSwitch = 4, wVccState = 2, wRiState = 0, wTransferDataLen = 3, dwDivisor = 240 };
            var com2 = new NativeMethods.FPGA_COM2_FUNC_INF { wSwitch = 4, wVccState = 2, dwDivisor = 20 };
            bool vccErr = true;

            // COM1 is free and goes through the VCC sequence. COM2 is runtime, so the emulated
            // COM2 must stay as it was.
            Assert.True(MachineControl.SetUartState(false, com1, true, com2, ref vccErr));

            Assert.False(vccErr);
            Assert.Equal(new ushort[] { 4, 2, 0 }, new[] { EmulatedDevice.Com1.wSwitch, EmulatedDevice.Com1.wVccState, EmulatedDevice.Com1.wRiState });
            // byTxOff was left at 0 in the request, so the 1 here comes from the sequence itself.
            Assert.Equal(1, EmulatedDevice.Com1.byTxOff);
            Assert.Equal(com2Before, EmulatedDevice.Com2);
        }

        [Fact]
        public void SetUartStateFallsBackToRiWhenTheRiLineDoesNotAnswer()
        {
            // With RI stuck, the call still succeeds. It sets vccErr and drops both ports from VCC
            // 2 / RI 0 to VCC 0 / RI 1.
            EmulatedDevice.RiLineStuck = true;
            var com1 = new NativeMethods.FPGA_COM1_FUNC_INF { wSwitch = 4, wVccState = 2, wRiState = 0 };
            var com2 = new NativeMethods.FPGA_COM2_FUNC_INF { wSwitch = 4, wVccState = 2, wRiState = 0 };
            bool vccErr = false;

            Assert.True(MachineControl.SetUartState(false, com1, false, com2, ref vccErr));

            Assert.True(vccErr);
            Assert.Equal(new ushort[] { 0, 1, 0, 1 }, new[] { EmulatedDevice.Com1.wVccState, EmulatedDevice.Com1.wRiState, EmulatedDevice.Com2.wVccState, EmulatedDevice.Com2.wRiState });
        }

        [Fact]
        public void XramHeldByAnotherHandleMakesLoadAndSaveFail()
        {
            IntPtr other = IntPtr.Zero;
            // A second handle holds XRAM, so MachineControl cannot open it. Both calls fail, and
            // nothing is written.
            Assert.Equal(0, NativeMethods.FpgaInitXRAM(ref other, 8));
            bool com1runtime = false, com2runtime = false;
            var com1 = new NativeMethods.FPGA_COM1_FUNC_INF();
            var com2 = new NativeMethods.FPGA_COM2_FUNC_INF();

            Assert.False(MachineControl.LoadFromXram(ref com1runtime, ref com1, ref com2runtime, ref com2));
            Assert.False(MachineControl.SaveToXram(false, com1, false, com2));
            Assert.Equal(0, EmulatedDevice.XramWrites);
            // Releases the handle opened above.
            NativeMethods.FpgaUninitXRAM(other);
        }
    }
}
