/*
 * Runs the backlight side of MachineControl against the emulated panel device, through the same
 * static calls the client makes. Each test starts from EmulatedDevice.Reset() in the constructor,
 * and xUnit builds a new class instance per test, so tests do not share device state. The tests
 * cover reading the display type from EEPROM, the XRAM backlight block and its checksum, the
 * inverted brightness scale, and the case where another handle holds the XRAM.
 */
using System;
using BlBrightSet;
using PanelDevice;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 001: MachineControl as Client calls it, against the emulated device.
    /// </summary>
    public class BacklightTests
    {
        public BacklightTests()
        {
            EmulatedDevice.Reset();
        }

        [Theory]
        [InlineData(0x1F, MachineControl.TpTypeMatrix)]
        [InlineData(0x21, MachineControl.TpTypeAnalog)]
        public void GetDispTypeReadsBits4To6OfTheEepromByte(byte eeprom, int expected)
        {
            // In 0x1F bits 4 to 6 read 001, and in 0x21 they read 010, so each case reaches a
            // different display type.
            EmulatedDevice.Eeprom[EmulatedDevice.DispTypeAddress] = eeprom;
            int type = -1;

            Assert.True(MachineControl.GetDispType(ref type));
            Assert.Equal(expected, type);
            // GetDispType must close the display unit again after reading the EEPROM.
            Assert.False(EmulatedDevice.DispOpen);
        }

        [Fact]
        public void SaveToXramThenLoadFromXramRoundTrips()
        {
            int level = -1, brightness = -1;
            Assert.True(MachineControl.LoadFromXram(ref level, ref brightness));
            // On a freshly reset device the stored block reads as manual level with brightness
            // 100.
            Assert.Equal(new[] { MachineControl.AutoLevelManual, 100 }, new[] { level, brightness });

            Assert.True(MachineControl.SaveToXram(MachineControl.AutoLevelBright, 35));
            Assert.True(MachineControl.LoadFromXram(ref level, ref brightness));
            Assert.Equal(new[] { MachineControl.AutoLevelBright, 35 }, new[] { level, brightness });
            // Byte 15 is the block checksum; the brightness 35 adds to 3 from the other stored
            // bytes.
            Assert.Equal((byte)(3 + 35), EmulatedDevice.Xram[EmulatedDevice.BacklightBlock + 15]);

            // Out-of-range arguments are stored as manual and 100.
            Assert.True(MachineControl.SaveToXram(5, 150));
            Assert.True(MachineControl.LoadFromXram(ref level, ref brightness));
            // Level 5 and brightness 150 are both outside the accepted ranges.
            Assert.Equal(new[] { MachineControl.AutoLevelManual, 100 }, new[] { level, brightness });

            // The same values again leave the block unwritten.
            int writes = EmulatedDevice.XramWrites;
            Assert.True(MachineControl.SaveToXram(0, 100));
            Assert.Equal(writes, EmulatedDevice.XramWrites);
            // Every save releases its XRAM handle, so the next FpgaInitXRAM is not refused with
            // -4.
            Assert.Equal(IntPtr.Zero, EmulatedDevice.XramHandle);
        }

        [Fact]
        public void LoadFromXramWithABadChecksumGivesTheDefaults()
        {
            EmulatedDevice.SetBlock(EmulatedDevice.BacklightBlock, 0x02, 40);
            // Adding one to the checksum byte makes it disagree with the stored bytes.
            EmulatedDevice.Xram[EmulatedDevice.BacklightBlock + 15]++;
            int level = -1, brightness = -1;

            Assert.False(MachineControl.LoadFromXram(ref level, ref brightness));
            // A failed load still hands back the defaults rather than leaving the caller's values
            // untouched.
            Assert.Equal(new[] { MachineControl.AutoLevelManual, 100 }, new[] { level, brightness });
        }

        [Fact]
        public void SetAndSaveBrightnessUseTheInvertedHardwareScale()
        {
            Assert.True(MachineControl.SetBrightness(30));
            // The emulated hardware level is 100 minus the brightness, so 30 gives 70.
            Assert.Equal(70, EmulatedDevice.BacklightLevel);

            // Saving stores the given brightness and puts the shown level back.
            Assert.True(MachineControl.SaveBrightness(80));
            Assert.Equal(20, EmulatedDevice.SavedBacklightLevel);
            // 80 becomes 20 on the hardware scale, and the shown level must be back at 70 after
            // the save.
            Assert.Equal(70, EmulatedDevice.BacklightLevel);
        }

        [Fact]
        public void XramHeldByAnotherHandleTimesOut()
        {
            IntPtr other = IntPtr.Zero;
            // The test holds the XRAM itself, so every MachineControl call gets -4 until it is
            // released.
            Assert.Equal(0, NativeMethods.FpgaInitXRAM(ref other, 8));
            int level = -1, brightness = -1;

            Assert.False(MachineControl.LoadFromXram(ref level, ref brightness));
            Assert.False(MachineControl.SaveToXram(1, 50));
            Assert.Equal(0, EmulatedDevice.XramWrites);
            // Frees the handle taken above.
            NativeMethods.FpgaUninitXRAM(other);
        }
    }
}
