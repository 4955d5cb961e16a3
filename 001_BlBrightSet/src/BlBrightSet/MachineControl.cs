/*
 * Talks to the display and FPGA native libraries for several tasks: reading the panel type from
 * EEPROM, reading and writing the auto-adjust level and brightness record kept in an XRAM block,
 * setting and persisting the backlight level, and signalling a global named event. Each hardware
 * method follows the same sequence: open the device or initialise an XRAM handle in a loop that
 * retries every millisecond until 1000 ms pass, do its reads or writes through unmanaged memory,
 * then close or uninitialise with the same bounded retry, whose failure never changes the result.
 * After a failed display call the pipe is reset, and the device is reset only if that also fails.
 * Callers use brightness 0 to 100, and the display receives it inverted as 100 minus brightness.
 * The XRAM record is 16 bytes: the low two bits of byte 0 hold the auto-adjust level, byte 1 the
 * brightness, and byte 15 a checksum of bytes 0 to 14.
 */
namespace BlBrightSet
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Linq;

    /// <summary>
    /// GB-Dispライブラリコントロールクラス（スタティック）
    /// </summary>
    internal static class MachineControl
    {
        /// <summary>
        /// 表示タイプ（アナログ）
        /// </summary>
        internal const int TpTypeAnalog = 0;

        /// <summary>
        /// 表示タイプ（デジタル）
        /// </summary>
        internal const int TpTypeMatrix = 1;

        /// <summary>
        /// 自動調整レベル（マニュアル）
        /// </summary>
        internal const int AutoLevelManual = 0;

        /// <summary>
        /// 自動調整レベル（暗）
        /// </summary>
        internal const int AutoLevelDark = 1;

        /// <summary>
        /// 自動調整レベル（標準）
        /// </summary>
        internal const int AutoLevelStandard = 2;

        /// <summary>
        /// 自動調整レベル（明）
        /// </summary>
        internal const int AutoLevelBright = 3;

        /// <summary>
        /// 自動調整レベルの最大値
        /// </summary>
        internal const int AutoLevelMax = 3;

        /// <summary>
        /// 輝度の最大値
        /// </summary>
        internal const int BrightnessMax = 100;

        /// <summary>
        /// タッチパネルサービスイベント名
        /// </summary>
        private const string ServiceEventName = "Global\\BrightnessMgrEvt";

        /// <summary>
        /// ライブラリAPIタイムアウト（ミリ秒）
        /// </summary>
        private const int DispApiTimeout = 1000;

        /// <summary>
        /// FPGA API タイムアウト（ミリ秒）
        /// </summary>
        private const int FpgaApiTimeout = 1000;

        /// <summary>
        /// XRAM ブロック１のスタートアドレス
        /// </summary>
        private const uint XramBlBlockStart = 0x10;

        /// <summary>
        /// XRAM ブロック１のサイズ
        /// </summary>
        private const uint XramBlBlockSize = 0x10;

        /// <summary>
        /// XRAM ブロック１の 自動調整モード のビットマスク
        /// </summary>
        private const byte BlAutoModeMask = 0x03;

        /// <summary>
        /// ディスプレイAPIでのEEPROMアクセスアドレスの加算値
        /// </summary>
        private const int DispBaseAddr = 320;

        /// <summary>
        /// GBモデルデータのEEPROM上のアドレスオフセット
        /// </summary>
        private const int EepromBftOffset = 32;

        /// <summary>
        /// 表示のタイプを取得
        /// </summary>
        /// <param name="type">表示タイプ格納変数の参照</param>
        /// <returns>処理を実行出来たらtrue、出来なかったらfalse</returns>
        internal static bool GetDispType(ref int type)
        {
            // ret first tracks whether the device opened and is then reused as the method's
            // result, so it is already true when the EEPROM read starts.
            bool ret = false;
            // Masking with int.MaxValue keeps tick values in 0 to int.MaxValue, so elapsed time is
            // measured on a non-negative range; the same idiom recurs in every retry loop below.
            int startTick = Environment.TickCount & int.MaxValue;
            int currTick = 0;
            int offsetTick = 0;

            // FPGAへ接続
            while (false == ret)
            {
                // DispDeviceOpen is retried until it returns true or the 1000 ms window runs out.
                ret = NativeMethods.DispDeviceOpen();
                if (false == ret)
                {
                    currTick = Environment.TickCount & int.MaxValue;
                    offsetTick = currTick - startTick;
                    // After the masked counter wraps from int.MaxValue to 0, currTick is below
                    // startTick and the plain difference would be negative, so the span is taken
                    // across the wrap instead, e.g. startTick = int.MaxValue - 5 and currTick = 3
                    // give 5 + 3 = 8.
                    if (currTick < startTick)
                    {
                        offsetTick = int.MaxValue - startTick + currTick;
                    }

                    // Opening kept failing for 1000 ms: return without a close, since nothing was
                    // opened.
                    if (DispApiTimeout <= offsetTick)
                    {
                        // タイムアウト
                        return false;
                    }

                    // Waits 1 ms between attempts so the loop does not spin while the device is
                    // unavailable.
                    Thread.Sleep(1);
                }
            }

            byte[] regInfo = new byte[4];
            // Unmanaged 4-byte buffer for the native read; it is freed after both the success and
            // the failure branch.
            IntPtr ptr = Marshal.AllocHGlobal(4);
            // Reads 4 bytes at EEPROM address EepromBftOffset + DispBaseAddr = 32 + 320 = 352;
            // type is written only when this read succeeds, otherwise the caller's value is left
            // as passed in.
            if (true == NativeMethods.DispReadEEPROMData(52, EepromBftOffset + DispBaseAddr, 4, ptr))
            {
                Marshal.Copy(ptr, regInfo, 0, 4);
                ret = true;

                // Bits 4 to 6 of the first byte select the type and only the pattern 001 means
                // matrix, e.g. 0x15 & 0x70 = 0x10 gives matrix, while 0x25 & 0x70 = 0x20 or 0x05 &
                // 0x70 = 0 give analog.
                if ((regInfo[0] & 0x70) == 0x10)
                {
                    type = TpTypeMatrix;
                }
                else
                {
                    type = TpTypeAnalog;
                }
            }
            else
            {
                ret = false;
                // Recovery after a failed read: the pipe is reset first and the whole device only
                // when that also fails; neither result changes ret.
                if (false == NativeMethods.DispResetPipe())
                {
                    NativeMethods.DispResetDevice();
                }
            }

            Marshal.FreeHGlobal(ptr);

            // The close loop starts its own 1000 ms window; on timeout it just stops retrying and
            // the read result is returned unchanged.
            startTick = Environment.TickCount & int.MaxValue;
            while (false == NativeMethods.DispDeviceClose())
            {
                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (DispApiTimeout <= offsetTick)
                {
                    break;
                }

                Thread.Sleep(1);
            }

            return ret;
        }

        /// <summary>
        /// XRAM 上のブロック１から 自動調整と輝度のデータを読み出す
        /// </summary>
        /// <param name="autolevel">自動調整格納変数の参照</param>
        /// <param name="brightness">輝度格納変数の参照</param>
        /// <returns>読み込みに成功したらtrue、失敗したらfalse</returns>
        internal static bool LoadFromXram(ref int autolevel, ref int brightness)
        {
            // 初期値
            autolevel = AutoLevelManual;
            // Defaults are set before any hardware access, so on every failure path the caller
            // receives manual mode and full brightness together with false.
            brightness = BrightnessMax;
            bool ret = false;
            int iret = 0;

            IntPtr handle = IntPtr.Zero;

            int startTick = Environment.TickCount & int.MaxValue;
            int currTick = 0;
            int offsetTick = 0;

            // FPGA初期化
            while (true)
            {
                // Only ER_USB2XX_POWER is treated as a temporary busy result and retried until the
                // timeout; success breaks out, and any other code returns false at once without
                // uninitialising, because no handle was obtained.
                iret = NativeMethods.FpgaInitXRAM(ref handle, 8);
                if (0 == iret)
                {
                    // 成功
                    break;
                }
                else if (NativeMethods.ER_USB2XX_POWER != iret)
                {
                    // 失敗
                    return false;
                }

                // -4:排他エラー
                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (FpgaApiTimeout <= offsetTick)
                {
                    // タイムアウト
                    return false;
                }

                Thread.Sleep(1);
            }

            // 前回値を読み込む
            byte[] oldVal = new byte[XramBlBlockSize];

            // Buffer for the 16-byte record that starts at XRAM address 0x10; it is freed whether
            // the read succeeds or not.
            IntPtr ptr = Marshal.AllocHGlobal((int)XramBlBlockSize);

            // A nonzero return skips all parsing, so ret stays false and the defaults remain.
            iret = NativeMethods.FpgaReadXRAM(handle, XramBlBlockStart, ptr, XramBlBlockSize);
            if (0 == iret)
            {
                Marshal.Copy(ptr, oldVal, 0, (int)XramBlBlockSize);

                // The stored checksum is the 8-bit sum of bytes 0 to 14 and sits in byte 15; a
                // block failing this check is treated as unreadable, leaving the defaults and
                // returning false.
                byte chkSum = GetCheckSum(oldVal, XramBlBlockSize - 1);
                if (chkSum == oldVal[XramBlBlockSize - 1])
                {
                    // Masking with 0x03 limits the level to 0 to 3, the manual, dark, standard and
                    // bright values, e.g. byte 0 = 0xF6 gives 2.
                    autolevel = oldVal[0] & BlAutoModeMask;

                    // A byte is never negative, so only the upper limit matters; a stored
                    // brightness above 100 keeps the default of 100 while the load still counts as
                    // successful.
                    if (0 <= oldVal[1] && BrightnessMax >= oldVal[1])
                    {
                        // ローカルに保存
                        brightness = oldVal[1];
                    }

                    ret = true;
                }
            }

            Marshal.FreeHGlobal(ptr);

            // Uninitialising gets its own 1000 ms retry window, and its failure does not affect
            // the returned result.
            startTick = Environment.TickCount & int.MaxValue;

            while (true)
            {
                iret = NativeMethods.FpgaUninitXRAM(handle);
                if (0 == iret)
                {
                    break;
                }

                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (FpgaApiTimeout <= offsetTick)
                {
                    break;
                }

                Thread.Sleep(1);
            }

            return ret;
        }

        /// <summary>
        /// XRAM 上のブロック１に 自動調整と輝度のデータを書き込む
        /// </summary>
        /// <param name="autolevel">自動調整</param>
        /// <param name="brightness">輝度</param>
        /// <returns>書き込みに成功したらtrue、失敗したらfalse</returns>
        internal static bool SaveToXram(int autolevel, int brightness)
        {
            bool ret = false;
            int iret = 0;

            int autolevelToWrite = autolevel;
            int brightnessToWrite = brightness;

            // Out-of-range inputs are replaced, not rejected: a level outside 0 to 3 is stored as
            // manual, e.g. 5 becomes 0, and a brightness outside 0 to 100 as 100, e.g. 150 or -1
            // becomes 100.
            if (0 > autolevel || AutoLevelMax < autolevel)
            {
                autolevelToWrite = AutoLevelManual;
            }

            if (0 > brightness || BrightnessMax < brightness)
            {
                brightnessToWrite = BrightnessMax;
            }

            IntPtr handle = IntPtr.Zero;

            int startTick = Environment.TickCount & int.MaxValue;
            int currTick = 0;
            int offsetTick = 0;

            // FPGA初期化
            while (true)
            {
                // Same init retry as LoadFromXram: only ER_USB2XX_POWER is retried, and any other
                // error returns false with nothing to release.
                iret = NativeMethods.FpgaInitXRAM(ref handle, 8);
                if (0 == iret)
                {
                    // 成功
                    break;
                }
                else if (NativeMethods.ER_USB2XX_POWER != iret)
                {
                    // 失敗
                    return false;
                }

                // -4:排他エラー
                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (FpgaApiTimeout <= offsetTick)
                {
                    // タイムアウト
                    return false;
                }

                Thread.Sleep(1);
            }

            // 前回値を読み込む
            byte[] oldVal = new byte[XramBlBlockSize];
            // newVal starts as a copy of the previous block, so every byte other than the level
            // bits, the brightness and the checksum is written back unchanged.
            byte[] newVal = new byte[XramBlBlockSize];

            IntPtr ptr = Marshal.AllocHGlobal((int)XramBlBlockSize);

            iret = NativeMethods.FpgaReadXRAM(handle, XramBlBlockStart, ptr, XramBlBlockSize);
            if (0 == iret)
            {
                Marshal.Copy(ptr, oldVal, 0, (int)XramBlBlockSize);

                byte chkSum = GetCheckSum(oldVal, XramBlBlockSize - 1);
                // A block with a bad checksum is replaced by all 0xFF bytes, so its other bytes
                // are written as 0xFF and byte 0 keeps its upper six bits set after the merge.
                if (chkSum != oldVal[XramBlBlockSize - 1])
                {
                    for (int i = 0; i < XramBlBlockSize; i++)
                    {
                        oldVal[i] = 0xFF;
                    }
                }

                oldVal.CopyTo(newVal, 0);
            }
            else
            {
                // If the read itself fails, oldVal stays all zero while newVal is filled with
                // 0xFF, so the two can never match and the write below always happens.
                for (int i = 0; i < XramBlBlockSize; i++)
                {
                    newVal[i] = 0xFF;
                }
            }

            Marshal.FreeHGlobal(ptr);

            // 自動調整と輝度をメモリ配列に格納
            newVal[0] &= 0xFC;                                          // 自動調整のビットをクリア
            // Clearing with 0xFC before OR-ing keeps the upper six bits of byte 0, e.g. 0xF1 with
            // level 2 becomes 0xF0 | 2 = 0xF2; the clamp above keeps the level within these two
            // bits.
            newVal[0] |= (byte)autolevelToWrite;                        // 自動調整のビットをセット
            newVal[1] = (byte)brightnessToWrite;                        // 輝度のビットをセット

            // The checksum is recomputed over bytes 0 to 14 after both fields change, so
            // LoadFromXram accepts the block; e.g. byte 0 = 0x02, byte 1 = 0x64 and zeros
            // elsewhere give 0x66.
            newVal[XramBlBlockSize - 1] = GetCheckSum(newVal, XramBlBlockSize - 1);    // 最終バイトにチェックサムをセット

            // When the merged block equals what was read, checksum included, nothing is written;
            // the handle is still released and true is returned.
            if (newVal.SequenceEqual(oldVal))
            {
                // データが変わっていない場合は、XRAMには書き込まずにライブラリを解放する

                startTick = Environment.TickCount & int.MaxValue;
                while (true)
                {
                    iret = NativeMethods.FpgaUninitXRAM(handle);
                    if (0 == iret)
                    {
                        break;
                    }

                    currTick = Environment.TickCount & int.MaxValue;
                    offsetTick = currTick - startTick;
                    if (currTick < startTick)
                    {
                        offsetTick = int.MaxValue - startTick + currTick;
                    }

                    if (FpgaApiTimeout <= offsetTick)
                    {
                        break;
                    }

                    Thread.Sleep(1);
                }

                return true;
            }

            // 書き込み用のデータをポインタにセットする
            ptr = Marshal.AllocHGlobal((int)XramBlBlockSize);
            // A new unmanaged buffer is needed because the read buffer was already freed; it
            // carries all 16 bytes to the write.
            Marshal.Copy(newVal, 0, ptr, (int)XramBlBlockSize);

            // データをXRAMに書き込み
            iret = NativeMethods.FpgaWriteXRAM(handle, XramBlBlockStart, ptr, XramBlBlockSize);
            // Only a zero return from the write makes the method succeed; the uninitialise loop
            // after it does not change ret.
            if (0 == iret)
            {
                ret = true;
            }

            Marshal.FreeHGlobal(ptr);

            startTick = Environment.TickCount & int.MaxValue;

            while (true)
            {
                iret = NativeMethods.FpgaUninitXRAM(handle);
                if (0 == iret)
                {
                    break;
                }

                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (FpgaApiTimeout <= offsetTick)
                {
                    break;
                }

                Thread.Sleep(1);
            }

            return ret;
        }

        /// <summary>
        /// 輝度を設定する
        /// </summary>
        /// <param name="brightness">輝度</param>
        /// <returns>成功したらtrue、失敗したらfalse</returns>
        internal static bool SetBrightness(int brightness)
        {
            bool ret = false;
            int startTick = Environment.TickCount & int.MaxValue;
            int currTick = 0;
            int offsetTick = 0;

            // FPGAへ接続
            while (false == ret)
            {
                ret = NativeMethods.DispDeviceOpen();
                if (false == ret)
                {
                    currTick = Environment.TickCount & int.MaxValue;
                    offsetTick = currTick - startTick;
                    if (currTick < startTick)
                    {
                        offsetTick = int.MaxValue - startTick + currTick;
                    }

                    if (DispApiTimeout <= offsetTick)
                    {
                        // タイムアウト
                        return false;
                    }

                    Thread.Sleep(1);
                }
            }

            // バックライトの輝度
            ret = NativeMethods.DispSetBLBrightness(1, BrightnessMax - brightness);
            // The display receives the inverted level, so brightness 70 is sent to backlight 1 as
            // 30; when that call fails, the pipe and if needed the device are reset before
            // closing.
            if (false == ret)
            {
                if (false == NativeMethods.DispResetPipe())
                {
                    NativeMethods.DispResetDevice();
                }
            }

            startTick = Environment.TickCount & int.MaxValue;
            while (false == NativeMethods.DispDeviceClose())
            {
                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (DispApiTimeout <= offsetTick)
                {
                    break;
                }

                Thread.Sleep(1);
            }

            return ret;
        }

        /// <summary>
        /// 輝度を不揮発メモリに保存する
        /// </summary>
        /// <param name="brightness">輝度</param>
        /// <returns>成功したらtrue、失敗したらfalse</returns>
        internal static bool SaveBrightness(int brightness)
        {
            bool ret = false;
            int startTick = Environment.TickCount & int.MaxValue;
            int currTick = 0;
            int offsetTick = 0;

            // FPGAへ接続
            while (false == ret)
            {
                ret = NativeMethods.DispDeviceOpen();
                if (false == ret)
                {
                    currTick = Environment.TickCount & int.MaxValue;
                    offsetTick = currTick - startTick;
                    if (currTick < startTick)
                    {
                        offsetTick = int.MaxValue - startTick + currTick;
                    }

                    if (DispApiTimeout <= offsetTick)
                    {
                        // タイムアウト
                        return false;
                    }

                    Thread.Sleep(1);
                }
            }

            // 書き込み前に現在の輝度を取得
            int backlightNo = 1;
            // Holds the inverted level being saved, e.g. brightness 80 gives 20.
            int backlightLevel = BrightnessMax - brightness;
            // The current hardware level is read so it can be restored after saving. It is already
            // in the inverted hardware scale, so it is passed back unchanged; if the read fails,
            // the level being saved stays.
            NativeMethods.DispGetBLBrightness(ref backlightNo, ref backlightLevel);

            // 輝度を設定
            NativeMethods.DispSetBLBrightness(1, BrightnessMax - brightness);

            // 輝度を保存
            ret = NativeMethods.DispSaveBLBrightness();

            // 元の輝度に戻す
            NativeMethods.DispSetBLBrightness(backlightNo, backlightLevel);

            // Only the save result decides success; the set and restore calls around it are not
            // checked. The save call takes no level, so the level to persist is set just before it
            // and the earlier level is set back afterwards.
            if (false == ret)
            {
                if (false == NativeMethods.DispResetPipe())
                {
                    NativeMethods.DispResetDevice();
                }
            }

            startTick = Environment.TickCount & int.MaxValue;
            while (false == NativeMethods.DispDeviceClose())
            {
                currTick = Environment.TickCount & int.MaxValue;
                offsetTick = currTick - startTick;
                if (currTick < startTick)
                {
                    offsetTick = int.MaxValue - startTick + currTick;
                }

                if (DispApiTimeout <= offsetTick)
                {
                    break;
                }

                Thread.Sleep(1);
            }

            return ret;
        }

        /// <summary>
        /// タッチパネルサービス停止待機するイベント
        /// </summary>
        /// <returns>イベントを通知できたらtrue、できなかったらfalse</returns>
        internal static bool SetEventToService()
        {
            // OpenExisting only opens an event that already exists; this method never creates one,
            // and each caught exception below means the event cannot be signalled.
            System.Threading.EventWaitHandle handle = null;

            try
            {
                handle = System.Threading.EventWaitHandle.OpenExisting(ServiceEventName);
            }
            catch (ArgumentException)
            {
                // eventNameが長すぎる
                handle = null;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // 名前付きシステム イベントは存在しない
                handle = null;
            }
            catch (System.IO.IOException)
            {
                // Win32エラー
                handle = null;
            }
            catch (UnauthorizedAccessException)
            {
                // 名前付きシステム イベントは存在するが、
                // セキュリティアクセス権がない。
                handle = null;
            }

            // Exception types other than the four caught above are not handled here and reach the
            // caller.
            if (handle == null)
            {
                return false;
            }

            // Set signals the event once, and Close then releases this process's handle to it.
            handle.Set();
            handle.Close();

            // サービス側にイベントを送信成功した時、trueを返すよ
            return true;
        }

        /// <summary>
        /// チェックサム算出
        /// </summary>
        /// <param name="data">算出対象データ</param>
        /// <param name="size">サイズ</param>
        /// <returns>チェックサム</returns>
        private static byte GetCheckSum(byte[] data, uint size)
        {
            byte ret = 0;

            // Sums the first size bytes, which must not exceed data.Length; the byte result wraps
            // modulo 256 in the default unchecked context, e.g. 0xF0 + 0x20 gives 0x10.
            for (uint i = 0; i < size; i++)
            {
                ret += data[i];
            }

            return ret;
        }
    }
}
