/*
 * Runs the front USB side of MachineControl against the emulated device: the XRAM block that keeps
 * the setting, the two USB hub ports 129 and 130 on the display unit, the restart request and the
 * display-type read. Each test starts from EmulatedDevice.Reset() in the constructor. Byte 15 of
 * the block holds the low byte of the sum of bytes 0 to 14, as the all-ones rebuild below shows.
 */
using FrontUsbSet;
using PanelDevice;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 002: MachineControl as Client and App call it, against the emulated device.
    /// </summary>
    public class FrontUsbTests
    {
        public FrontUsbTests()
        {
            EmulatedDevice.Reset();
        }

        [Fact]
        public void LoadFromXramReadsTheStoredAndEffectiveBits()
        {
            // Byte 0 is 0xFE, bit 0 clear, and byte 1 is 0x01, bit 0 set, so the stored setting
            // reads false and the current state true.
            EmulatedDevice.SetBlock(EmulatedDevice.FrontUsbBlock, 0xFE, 0x01);
            bool setting = true, current = false;

            Assert.True(MachineControl.LoadFromXram(ref setting, ref current));
            Assert.False(setting);
            Assert.True(current);
        }

        [Fact]
        public void LoadFromXramWithABadChecksumFailsSoTheDisplayUnitIsAsked()
        {
            EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock + 15]++;
            // Port 130 is cleared here, and the current state read from the display unit comes out
            // false.
            EmulatedDevice.UsbHubPorts[130] = 0;
            bool setting = false, current = false;

            Assert.False(MachineControl.LoadFromXram(ref setting, ref current));
            // With a bad checksum the stored setting falls back to enabled.
            Assert.True(setting);

            Assert.True(MachineControl.GetCurrentFromDispUnit(ref current));
            Assert.False(current);
        }

        [Fact]
        public void SaveFrontUsbEnableWritesTheBlockAndBothHubPorts()
        {
            Assert.True(MachineControl.SaveFrontUsbEnable(false));
            Assert.Equal(0x00, EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock]);
            Assert.Equal(0x01, EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock + 1]);
            // Checksum 0x01 is 0x00 + 0x01 from bytes 0 and 1.
            Assert.Equal(0x01, EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock + 15]);
            Assert.Equal(0, EmulatedDevice.UsbHubPorts[129]);
            Assert.Equal(0, EmulatedDevice.UsbHubPorts[130]);

            Assert.True(MachineControl.SaveFrontUsbEnable(true));
            bool setting = false, current = false;
            Assert.True(MachineControl.LoadFromXram(ref setting, ref current));
            Assert.True(setting);
            Assert.Equal(1, EmulatedDevice.UsbHubPorts[129]);
            Assert.Equal(1, EmulatedDevice.UsbHubPorts[130]);
        }

        [Fact]
        public void SaveFrontUsbEnableFailsWhenAHubPortCannotBeSet()
        {
            // Without port 129 the emulated display unit refuses to set it.
            EmulatedDevice.UsbHubPorts.Remove(129);

            Assert.False(MachineControl.SaveFrontUsbEnable(false));
        }

        [Fact]
        public void SaveToABadBlockRebuildsItFromAllOnes()
        {
            EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock + 15]++;

            Assert.True(MachineControl.SaveFrontUsbEnable(false));
            Assert.Equal(0xFE, EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock]);
            Assert.Equal(0xFF, EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock + 14]);
            // 0xFE plus fourteen bytes of 0xFF is 3824, or 0xEF0, whose low byte is 0xF0.
            Assert.Equal(0xF0, EmulatedDevice.Xram[EmulatedDevice.FrontUsbBlock + 15]);
        }

        [Fact]
        public void ExitWindowsRecordsTheRestart()
        {
            Assert.True(MachineControl.ExitWindows(MachineControl.EWXReboot));
            // The request is recorded exactly once, with the reboot flag.
            Assert.Equal(new[] { MachineControl.EWXReboot }, EmulatedDevice.ExitWindowsRequests);
        }

        [Fact]
        public void GetDispTypeFailsWithoutADisplayUnit()
        {
            // DispDeviceOpen then fails, so no EEPROM read can happen.
            EmulatedDevice.DispConnected = false;
            int type = 0;

            Assert.False(MachineControl.GetDispType(ref type));
        }
    }
}
