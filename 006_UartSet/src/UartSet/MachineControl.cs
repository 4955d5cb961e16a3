/*
 * Reads and writes the COM1 and COM2 UART settings that an FPGA keeps in its XRAM, and applies
 * settings to the live ports through the native COM function calls. LoadFromXram and SaveToXram
 * each open XRAM with a retried init, move 16-byte blocks (RT at 0, COM1 at 64, COM2 at 80)
 * through one unmanaged buffer, and close it with a retried uninit. Each port block ends in a
 * byte-sum checksum over its first 15 bytes. A block that fails the checksum is skipped on load
 * and replaced on save. SetUartState configures only ports not flagged as runtime, and runs a
 * VCC-enable handshake on the Ri line first when VCC is requested.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Security.Principal;
using ApplicationCommon;
using System.Linq;
#endregion

namespace UartSet {
	/// <summary>
	/// Stateless: every method opens and closes its own XRAM session or calls the native COM
	/// functions directly, so calls share no managed state.
	/// </summary>
	internal static class MachineControl {
		#region Private Constants - FPGAAPI
		/// <summary>
		/// Limit in milliseconds for the init and uninit retry loops, measured against masked
		/// Environment.TickCount values.
		/// </summary>
		private const int FpgaApiTimeout = 1000;	// タイムアウト時間

		/// <summary>
		/// Byte offsets of the 16-byte XRAM blocks; the COM1 and COM2 blocks each keep their
		/// checksum in their last byte (index 15).
		/// </summary>
		private const uint XramUartBlockStart_RT = 0;
		private const uint XramUartBlockStart_COM1 = 64;
		private const uint XramUartBlockStart_COM2 = 80;
		private const uint XramUartBlockSize = 16;
		#region XRAM値オフセット
		/// <summary>
		/// The function-info field values used elsewhere equal these masks: for example, RS232C is
		/// 4 in wSwitch and 0x04 here, and AUTO is 128 in wAutoTxState and 0x80 here.
		/// </summary>
		private const byte XramCtrlBit0Com1Rtinuse = 0x80;		// XRAM_UART_RT_BLOCK - bit 0 - COM1 RTの使用可/不可 -1 ON/0 OFF
		private const byte XramCtrlBit0Com1Ri = 0x08;			// XRAM_UART_RT_BLOCK - bit 0 - COM1 内部RS切替 -1 内部Ri/0 内部Si
		private const byte XramCtrlBit0Com1Rs232c = 0x04;		// XRAM_UART_RT_BLOCK - bit 0 - COM1 内部RS切替 -1 RS232C/0 RS422A
		private const byte XramCtrlBit0Com1Vccen = 0x02;		// XRAM_UART_RT_BLOCK - bit 0 - COM1 VCCENABLE状態 -1 VCCENABLE/0 なし
		private const byte XramCtrlBit0Com1Rien = 0x01;			// XRAM_UART_RT_BLOCK - bit 0 - COM1 RIENABLE状態 -1 RIENABLE/0 なし
		private const byte XramCtrlBit1Com1Autoen = 0x80;		// XRAM_UART_RT_BLOCK - bit 1 - COM1 Universal Mode - AUTO拡張機能 -1 AUTO/0 なし
		private const byte XramCtrlBit1Com1Noecho = 0x40;		// XRAM_UART_RT_BLOCK - bit 1 - COM1 Universal Mode - ECHO機能 -1 NO ECHO/0 ECHO
		private const byte XramCtrlBit1Com1Pa = 0x08;			// XRAM_UART_RT_BLOCK - bit 1 - COM1 Universal Mode - パリティ機能 -1 ODD/0 EVEN
		private const byte XramCtrlBit1Com1Stp = 0x04;			// XRAM_UART_RT_BLOCK - bit 1 - COM1 Universal Mode - ストップビット機能 -1 2ビット/0 1ビット
		/// <summary>
		/// Two-bit field holding the data length code 0..3, which is copied unchanged to and from
		/// wTransferDataLen.
		/// </summary>
		private const byte XramCtrlBit1Com1Length = 0x03;		// XRAM_UART_RT_BLOCK - bit 1 - COM1 Universal Mode - 転送データ長機能 0 5ビット/1 6ビット/2 7ビット/3 8ビット
		private const byte XramCtrlBitLength5 = 0;
		private const byte XramCtrlBitLength6 = 1;
		private const byte XramCtrlBitLength7 = 2;
		private const byte XramCtrlBitLength8 = 3;
		private const byte XramCtrlBit3Com1Comled = 0x02;		// XRAM_UART_RT_BLOCK - bit 3 - COM1 Universal Mode - LED機能 -1 ON/0 OFF
		private const byte XramCtrlBit3Com1Term = 0x01;			// XRAM_UART_RT_BLOCK - bit 3 - COM1 Universal Mode - 終端抵抗機能 -1 ON/0 OFF
		private const byte XramCtrlBit6Com2Rtinuse = 0x80;		// XRAM_UART_RT_BLOCK - bit 6 - COM2のRTの使用可/不可 -1 ON/0 OFF
		private const byte XramCtrlBit6Com2Ri = 0x08;			// XRAM_UART_RT_BLOCK - bit 6 - COMCOM2 内部RS切替 -1 内部Ri/0 内部Si
		private const byte XramCtrlBit6Com2Rs232c = 0x04;		// XRAM_UART_RT_BLOCK - bit 6 - COMCOM2 内部RS切替 -1 RS232C/0 RS422A
		private const byte XramCtrlBit6Com2Vccen = 0x02;		// XRAM_UART_RT_BLOCK - bit 6 - COMCOM2 VCCENABLE状態 -1 VCCENABLE/0 なし
		private const byte XramCtrlBit6Com2Rien = 0x01;			// XRAM_UART_RT_BLOCK - bit 6 - COMCOM2 RIENABLE状態 -1 RIENABLE/0 なし
		private const byte XramCtrlBit7Com2Autoen = 0x80;		// XRAM_UART_RT_BLOCK - bit 7 - COM2 Universal Mode - AUTO拡張機能 -1 AUTO/0 なし
		private const byte XramCtrlBit7Com2Noecho = 0x40;		// XRAM_UART_RT_BLOCK - bit 7 - COM2 Universal Mode - ECHO機能 -1 NO ECHO/0 ECHO
		private const byte XramCtrlBit7Com2Pa = 0x08;			// XRAM_UART_RT_BLOCK - bit 7 - COM2 Universal Mode - パリティ機能 -1 ODD/0 EVEN
		private const byte XramCtrlBit7Com2Stp = 0x04;			// XRAM_UART_RT_BLOCK - bit 7 - COM2 Universal Mode - ストップビット機能 -1 2ビット/0 1ビット
		private const byte XramCtrlBit7Com2Length = 0x03;		// XRAM_UART_RT_BLOCK - bit 7 - COM2 Universal Mode - 転送データ長機能 0 5ビット/1 6ビット/2 7ビット/3 8ビット
		#endregion
		/// <summary>
		/// Milliseconds to wait after each COM function write before reading back wRi in the
		/// VCC-enable handshake.
		/// </summary>
		private const int RiChangeWaitTime = 100;	// RI変化待ち時間
		#endregion

		#region Internal Methods
		/// <summary>XRAM参照関数</summary>
		internal static bool LoadFromXram(
			ref bool com1runtime, ref NativeMethods.FPGA_COM1_FUNC_INF com1fnc,
			ref bool com2runtime, ref NativeMethods.FPGA_COM2_FUNC_INF com2fnc) {
			// Defaults are assigned first, so a port whose block cannot be read or fails its
			// checksum returns these values (9600 bps divisor 240, 8 data bits, and so on) while
			// the method returns false. The method returns false at once, with only these
			// defaults, if XRAM cannot be opened.
			com1runtime = false;			// 待機
			com1fnc.wRi = 0;				// 内部Si - 空き(参照時は反映されない)
			com1fnc.wSwitch = 0;			// RS422A - 空き(参照時は反映されない)
			com1fnc.wVccState = 0;			// VCCDISABLE - 空き(参照時は反映されない)
			com1fnc.wRiState = 1;			// RIENABLE - 空き(参照時は反映されない)
			com1fnc.byTxOff = 1;			// TX処理ON - 空き(参照時は反映されない)
			com1fnc.wAutoTxState = 0;		// 機能なし - 空き(参照時は反映されない)
			com1fnc.wNoEchoState = 0;		// ECHO有り - 空き(参照時は反映されない)
			com1fnc.wParityState = 0;		// EVEN - 空き(参照時は反映されない)
			com1fnc.wStopBitLength = 0;		// 1ビット - 空き(参照時は反映されない)
			com1fnc.wTransferDataLen = 3;	// 8ビット - 空き(参照時は反映されない)
			com1fnc.wLEDState = 0;			// LED消灯 - 空き(参照時は反映されない)
			com1fnc.wTermCtrlState = 0;		// 終端抵抗OFF - 空き(参照時は反映されない)
			// The divisor is 16 bits in XRAM (bytes 4 and 5 for COM1), so only values up to 65535
			// survive a save and load.
			com1fnc.dwDivisor = 240;		// 分周比 - 代入書き換え(9600bps)

			com2runtime = false;			// 待機
			com2fnc.wRi = 0;				// 内部Si - 空き(参照時は反映されない)
			com2fnc.wSwitch = 0;			// RS422A - 空き(参照時は反映されない)
			com2fnc.wVccState = 0;			// VCCDISABLE - 空き(参照時は反映されない)
			com2fnc.wRiState = 1;			// RIENABLE - 空き(参照時は反映されない)
			com2fnc.byTxOff = 1;			// TX処理ON - 空き(参照時は反映されない)
			com2fnc.wAutoTxState = 0;		// 機能なし - 空き(参照時は反映されない)
			com2fnc.wNoEchoState = 0;		// ECHO有り - 空き(参照時は反映されない)
			com2fnc.wParityState = 0;		// EVEN - 空き(参照時は反映されない)
			com2fnc.wStopBitLength = 0;		// 1ビット - 空き(参照時は反映されない)
			com2fnc.wTransferDataLen = 3;	// 8ビット - 空き(参照時は反映されない)
			com2fnc.dwDivisor = 240;		// 分周比 - 代入書き換え(9600bps)

			// Cleared by any failed read, checksum mismatch or failed uninit, but the method still
			// goes on to decode whatever blocks passed.
			bool result = true;

			bool com1sum = false;
			bool com2sum = false;

			//==============
			// FPGA初期化発行
			// リトライ処理あり
			//==============
			int ret;
			IntPtr xrambase = IntPtr.Zero;
			// Masking with int.MaxValue keeps the tick count non-negative, so the wrap check below
			// sees a wrapped counter as end < start.
			int apistart_fpga = (Environment.TickCount) & int.MaxValue;
			while (true) {
				// Only the ER_USB2XX_POWER error is retried, once per millisecond until
				// FpgaApiTimeout passes; any other nonzero code returns false at once.
				ret = NativeMethods.FpgaInitXRAM(ref xrambase, 8);
				if (ret == 0) {
					break;
				} else if (ret != NativeMethods.ER_USB2XX_POWER) {
					return false;
				} else {
					int apiend_fpga = (Environment.TickCount) & int.MaxValue;
					int apitime_fpga = apiend_fpga - apistart_fpga;
					if (apiend_fpga < apistart_fpga) {
						// Elapsed time across a wrap: for start = int.MaxValue - 10 and end = 5
						// this gives 10 + 5 = 15 ms.
						apitime_fpga = int.MaxValue - apistart_fpga + apiend_fpga;
					}
					if (apitime_fpga >= FpgaApiTimeout) {
						// タイムアウト
						return false;
					} else {
						Thread.Sleep(1);
					}
				}
			}
			//==============
			// FPGA呼出前処理
			//==============
			byte[] readBuff0 = new byte[XramUartBlockSize];
			byte[] readBuff1 = new byte[XramUartBlockSize];
			byte[] readBuff2 = new byte[XramUartBlockSize];
			// One unmanaged buffer of the block size is reused for all three reads and copied into
			// a separate managed array after each read.
			IntPtr intPtr = Marshal.AllocHGlobal((int)XramUartBlockSize);
			//==============
			// FPGA呼出開始
			//==============
			//==============
			// RT
			//==============
			ret = NativeMethods.FpgaReadXRAM(xrambase, XramUartBlockStart_RT, intPtr, XramUartBlockSize);
			// The RT block has no checksum check; if its read fails, readBuff0 stays all zero, so
			// both runtime flags decode as false.
			if (ret == 0) {
				Marshal.Copy(intPtr, readBuff0, 0, (int)XramUartBlockSize);
			} else {
				result = false;
			}
			//==============
			// COM1
			//==============
			ret = NativeMethods.FpgaReadXRAM(xrambase, XramUartBlockStart_COM1, intPtr, XramUartBlockSize);
			if (ret == 0) {
				Marshal.Copy(intPtr, readBuff1, 0, (int)XramUartBlockSize);
				// チェックサム確認
				byte checksum1 = GetCheckSum(readBuff1, XramUartBlockSize - 1);
				// A stored checksum that differs from the recomputed sum leaves com1sum false, so
				// COM1 keeps its defaults.
				if (checksum1 == readBuff1[XramUartBlockSize - 1]) {
					// 一致
					com1sum = true;
				} else {
					result = false;
				}
			} else {
				result = false;
			}
			//==============
			// COM2
			//==============
			ret = NativeMethods.FpgaReadXRAM(xrambase, XramUartBlockStart_COM2, intPtr, XramUartBlockSize);
			if (ret == 0) {
				Marshal.Copy(intPtr, readBuff2, 0, (int)XramUartBlockSize);
				// チェックサム確認
				byte checksum2 = GetCheckSum(readBuff2, XramUartBlockSize - 1);
				if (checksum2 == readBuff2[XramUartBlockSize - 1]) {
					// 一致
					com2sum = true;
				} else {
					result = false;
				}
			} else {
				result = false;
			}
			//==============
			// FPGA呼出終了
			//==============
			Marshal.FreeHGlobal(intPtr);
			//==============
			// FPGA終了発行
			// リトライ処理あり
			//==============
			apistart_fpga = (Environment.TickCount) & int.MaxValue;
			// Unlike init, uninit is retried on any nonzero code; on timeout the loop ends and the
			// last code decides the result below.
			while (true) {
				ret = NativeMethods.FpgaUninitXRAM(xrambase);
				if (ret == 0) {
					break;
				} else {
					int apiend_fpga = (Environment.TickCount) & int.MaxValue;
					int apitime_fpga = apiend_fpga - apistart_fpga;
					if (apiend_fpga < apistart_fpga) {
						apitime_fpga = int.MaxValue - apistart_fpga + apiend_fpga;
					}
					if (apitime_fpga >= FpgaApiTimeout) {
						// タイムアウト
						break;
					} else {
						Thread.Sleep(1);
					}
				}
			}
			//==============
			// 正常性判定
			//==============
			if (ret != 0) {
				// A failed uninit marks the whole load as failed, even if all blocks were read and
				// decoded.
				result = false;
			}
			//==============
			// Read値の変換
			//==============
			// COM1動作モード
			if ((readBuff0[0] & XramCtrlBit0Com1Rtinuse) != 0) {
				// The COM1 runtime flag comes from byte 0 of the RT block, not from the COM1
				// block.
				com1runtime = true;
			} else {
				com1runtime = false;
			}
			// COM1情報取得
			if (com1sum) {
				// Switch
				if ((readBuff1[0] & XramCtrlBit0Com1Rs232c) != 0) {
					// Each flag is mapped to the field value equal to its bit mask, which is the
					// value SaveToXram compares against when it sets the bit back.
					com1fnc.wSwitch = 4;
				} else {
					com1fnc.wSwitch = 0;
				}
				// VCC En
				if ((readBuff1[0] & XramCtrlBit0Com1Vccen) != 0) {
					com1fnc.wVccState = 2;
				} else {
					com1fnc.wVccState = 0;
				}
				// Ri
				if ((readBuff1[0] & XramCtrlBit0Com1Rien) != 0) {
					com1fnc.wRiState = 1;
				} else {
					com1fnc.wRiState = 0;
				}
				// Auto Tx
				if ((readBuff1[1] & XramCtrlBit1Com1Autoen) != 0) {
					com1fnc.wAutoTxState = 128;
				} else {
					com1fnc.wAutoTxState = 0;
				}
				// No Echo
				if ((readBuff1[1] & XramCtrlBit1Com1Noecho) != 0) {
					com1fnc.wNoEchoState = 64;
				} else {
					com1fnc.wNoEchoState = 0;
				}
				// Parity
				if ((readBuff1[1] & XramCtrlBit1Com1Pa) != 0) {
					com1fnc.wParityState = 8;
				} else {
					com1fnc.wParityState = 0;
				}
				// Stop Bit Length
				if ((readBuff1[1] & XramCtrlBit1Com1Stp) != 0) {
					com1fnc.wStopBitLength = 4;
				} else {
					com1fnc.wStopBitLength = 0;
				}
				// Transfer Length
				int value = readBuff1[1] & XramCtrlBit1Com1Length;
				// All four values of the two-bit field are covered, so wTransferDataLen always
				// gets the code 0..3.
				switch (value) {
					case XramCtrlBitLength5:
						com1fnc.wTransferDataLen = 0;
						break;
					case XramCtrlBitLength6:
						com1fnc.wTransferDataLen = 1;
						break;
					case XramCtrlBitLength7:
						com1fnc.wTransferDataLen = 2;
						break;
					case XramCtrlBitLength8:
						com1fnc.wTransferDataLen = 3;
						break;
				}
				// TxTimer
				com1fnc.byTxOff = readBuff1[2];
				// LED
				if ((readBuff1[3] & XramCtrlBit3Com1Comled) != 0) {
					com1fnc.wLEDState = 2;
				} else {
					com1fnc.wLEDState = 0;
				}
				// Term
				if ((readBuff1[3] & XramCtrlBit3Com1Term) != 0) {
					com1fnc.wTermCtrlState = 1;
				} else {
					com1fnc.wTermCtrlState = 0;
				}
				// BPS
				com1fnc.dwDivisor = (uint)(readBuff1[5]) << 8;
				com1fnc.dwDivisor = com1fnc.dwDivisor + readBuff1[4];
			}
			// COM2動作モード
			if ((readBuff0[6] & XramCtrlBit6Com2Rtinuse) != 0) {
				// The COM2 runtime flag is read from byte 6 of the RT block.
				com2runtime = true;
			} else {
				com2runtime = false;
			}
			// COM2情報取得
			if (com2sum) {
				// Switch
				if ((readBuff2[6] & XramCtrlBit6Com2Rs232c) != 0) {
					// In the COM2 block the control bits are at bytes 6 and 7, the Tx timer at 8
					// and the divisor at 9 and 10.
					com2fnc.wSwitch = 4;
				} else {
					com2fnc.wSwitch = 0;
				}
				// VCC En
				if ((readBuff2[6] & XramCtrlBit6Com2Vccen) != 0) {
					com2fnc.wVccState = 2;
				} else {
					com2fnc.wVccState = 0;
				}
				// Ri
				if ((readBuff2[6] & XramCtrlBit6Com2Rien) != 0) {
					com2fnc.wRiState = 1;
				} else {
					com2fnc.wRiState = 0;
				}
				// Auto Tx
				if ((readBuff2[7] & XramCtrlBit7Com2Autoen) != 0) {
					com2fnc.wAutoTxState = 128;
				} else {
					com2fnc.wAutoTxState = 0;
				}
				// No Echo
				if ((readBuff2[7] & XramCtrlBit7Com2Noecho) != 0) {
					com2fnc.wNoEchoState = 64;
				} else {
					com2fnc.wNoEchoState = 0;
				}
				// Parity
				if ((readBuff2[7] & XramCtrlBit7Com2Pa) != 0) {
					com2fnc.wParityState = 8;
				} else {
					com2fnc.wParityState = 0;
				}
				// Stop Bit Length
				if ((readBuff2[7] & XramCtrlBit7Com2Stp) != 0) {
					com2fnc.wStopBitLength = 4;
				}else {
					com2fnc.wStopBitLength = 0;
				}
				// Transfer Length
				int value = readBuff2[7] & XramCtrlBit7Com2Length;
				switch (value) {
					case XramCtrlBitLength5:
						com2fnc.wTransferDataLen = 0;
						break;
					case XramCtrlBitLength6:
						com2fnc.wTransferDataLen = 1;
						break;
					case XramCtrlBitLength7:
						com2fnc.wTransferDataLen = 2;
						break;
					case XramCtrlBitLength8:
						com2fnc.wTransferDataLen = 3;
						break;
				}
				// Tx Timer
				com2fnc.byTxOff = readBuff2[8];
				// BPS
				com2fnc.dwDivisor = (uint)(readBuff2[10]) << 8;
				com2fnc.dwDivisor = com2fnc.dwDivisor + readBuff2[9];
			}
			// True only if every read, both checksums and the uninit succeeded.
			return result;
		}
		
		/// <summary>FPGA-XRAM書込み関数</summary>
		/// <remarks>
		/// ポートが有効(どちらか必ずいずれか)の場合、XRAMを参照し
		/// ポートのモードが無効と格納されていた場合
		/// - かつFPGAの仕様書にない次ポートの制御コードが入っていた場合ドライバ規定値を設定します
		/// - そうでなければその値を元に新しいXRAMを構成します
		/// </remarks>
		internal static bool SaveToXram(
			bool com1runtime, NativeMethods.FPGA_COM1_FUNC_INF com1fnc,
			bool com2runtime, NativeMethods.FPGA_COM2_FUNC_INF com2fnc) {
			// For each port that is not runtime, the stored block is used as a base, the caller's
			// settings are merged into its control bits and divisor, and the checksum is
			// recomputed. A block is written back only when the result differs from what was read,
			// so runtime ports and unchanged settings cause no XRAM write.
			bool result = true;
			int ret;

			//==============
			// FPGA初期化発行
			// リトライ処理あり
			//==============
			IntPtr xrambase = IntPtr.Zero;
			int apistart_fpga = (Environment.TickCount) & int.MaxValue;
			while (true) {
				// Same retry rule as in LoadFromXram: only ER_USB2XX_POWER is retried until
				// FpgaApiTimeout; other errors return false before anything is read.
				ret = NativeMethods.FpgaInitXRAM(ref xrambase, 8);
				if (ret == 0) {
					break;
				} else if (ret != NativeMethods.ER_USB2XX_POWER) {
					return false;
				} else {
					int apiend_fpga = (Environment.TickCount) & int.MaxValue;
					int apitime_fpga = apiend_fpga - apistart_fpga;
					if (apiend_fpga < apistart_fpga) {
						apitime_fpga = int.MaxValue - apistart_fpga + apiend_fpga;
					}
					if (apitime_fpga >= FpgaApiTimeout) {
						// タイムアウト
						return false;
					} else {
						Thread.Sleep(1);
					}
				}
			}
			//==============
			// FPGA呼出前処理
			//==============
			byte[] readBuffer_com1 = new byte[XramUartBlockSize];
			byte[] readBuffer_com2 = new byte[XramUartBlockSize];
			//==============
			// FPGA呼出開始
			//==============
			byte[] writeBuffer_com1 = new byte[XramUartBlockSize];
			byte[] writeBuffer_com2 = new byte[XramUartBlockSize];
			// Freed after both reads and allocated again before the writes.
			IntPtr intPtr = Marshal.AllocHGlobal((int)XramUartBlockSize);
			//==============
			// COM1読込み処理
			//==============
			ret = NativeMethods.FpgaReadXRAM(xrambase, XramUartBlockStart_COM1, intPtr, XramUartBlockSize);
			if (ret == 0) {
				Marshal.Copy(intPtr, readBuffer_com1, 0, (int)XramUartBlockSize);
				// チェックサム確認
				byte checksum1 = GetCheckSum(readBuffer_com1, XramUartBlockSize - 1);
				// On a checksum mismatch both the read copy and the base for writing become all
				// 0xFF with the Tx timer byte set to 1, so bits the merge does not touch start
				// from 0xFF.
				if (checksum1 != readBuffer_com1[XramUartBlockSize - 1]) {
					for (int i = 0; i < XramUartBlockSize; i++) {
						readBuffer_com1[i] = 0xff;
					}
					readBuffer_com1[2] = 1;
				}

				// The write buffer starts as a copy of the read buffer; the comparison before
				// writing depends on this.
				readBuffer_com1.CopyTo(writeBuffer_com1, 0);
			} else {
				// エラー時は全0xFF値埋め
				for (int i = 0; i < XramUartBlockSize; i++) {
					// On a read error both buffers are filled alike, so a runtime port stays
					// unwritten, while a non-runtime port is rebuilt from 0xFF and written.
					readBuffer_com1[i] = 0xff;
					writeBuffer_com1[i] = 0xff;
				}
			}
			//==============
			// COM2読込み処理
			//==============
			ret = NativeMethods.FpgaReadXRAM(xrambase, XramUartBlockStart_COM2, intPtr, XramUartBlockSize);
			if (ret == 0) {
				Marshal.Copy(intPtr, readBuffer_com2, 0, (int)XramUartBlockSize);
				// チェックサム確認
				byte checksum2 = GetCheckSum(readBuffer_com2, XramUartBlockSize - 1);
				if (checksum2 != readBuffer_com2[XramUartBlockSize - 1]) {
					for (int i = 0; i < XramUartBlockSize; i++) {
						readBuffer_com2[i] = 0xff;
					}
					// For COM2 the Tx timer byte is at index 8, matching where LoadFromXram reads
					// byTxOff.
					readBuffer_com2[8] = 1;
				}
				readBuffer_com2.CopyTo(writeBuffer_com2, 0);
			} else {
				// エラー時は全0xFF値埋め
				for (int i = 0; i < XramUartBlockSize; i++) {
					readBuffer_com2[i] = 0xff;
					writeBuffer_com2[i] = 0xff;
				}
			}
			//==============
			// FPGA読込終了
			//==============
			Marshal.FreeHGlobal(intPtr);
			//==============
			// COM1の変換
			//==============
			if (!com1runtime) {
				//==============
				// RS422Aバス切替
				//==============
				writeBuffer_com1[0] |= XramCtrlBit0Com1Rtinuse;
				// The RT-in-use and internal-Ri bits are always set for a non-runtime port; only
				// the RS232C bit below depends on the caller's value.
				writeBuffer_com1[0] |= XramCtrlBit0Com1Ri;
				// Each setting clears its bit first and sets it again only on an exact match, so
				// any value other than the mask value (here 4) saves as the cleared state.
				writeBuffer_com1[0] &= unchecked((byte)~XramCtrlBit0Com1Rs232c);
				if (com1fnc.wSwitch == 4) {
					writeBuffer_com1[0] |= XramCtrlBit0Com1Rs232c;
				}
				//==============
				// VCCイネーブル
				//==============
				// 設定解除
				writeBuffer_com1[0] &= unchecked((byte)~XramCtrlBit0Com1Vccen);
				// Only wVccState == 2 sets the bit; every other value saves as VCC disabled.
				if (com1fnc.wVccState == 2) {
					writeBuffer_com1[0] |= XramCtrlBit0Com1Vccen;
				}
				//==============
				// RIイネーブル
				//==============
				writeBuffer_com1[0] &= unchecked((byte)~XramCtrlBit0Com1Rien);
				if (com1fnc.wRiState == 1) {
					writeBuffer_com1[0] |= XramCtrlBit0Com1Rien;
				}
				//==============
				// AUTO機能
				//==============
				writeBuffer_com1[1] &= unchecked((byte)~XramCtrlBit1Com1Autoen);
				if (com1fnc.wAutoTxState == 0x0080) {
					writeBuffer_com1[1] |= XramCtrlBit1Com1Autoen;
				}
				//==============
				// ECHO機能
				//==============
				writeBuffer_com1[1] &= unchecked((byte)~XramCtrlBit1Com1Noecho);
				if (com1fnc.wNoEchoState == 0x0040) {
					writeBuffer_com1[1] |= XramCtrlBit1Com1Noecho;
				}
				//==============
				// パリティ
				//==============
				writeBuffer_com1[1] &= unchecked((byte)~XramCtrlBit1Com1Pa);
				if (com1fnc.wParityState == 0x0008) {
					writeBuffer_com1[1] |= XramCtrlBit1Com1Pa;
				}
				//==============
				// ストップビット
				//==============
				writeBuffer_com1[1] &= unchecked((byte)~XramCtrlBit1Com1Stp);
				if (com1fnc.wStopBitLength == 4) {
					writeBuffer_com1[1] |= XramCtrlBit1Com1Stp;
				}
				//==============
				// データ長
				//==============
				writeBuffer_com1[1] &= unchecked((byte)~XramCtrlBit1Com1Length);
				// Codes outside 0..3 are saved as 8-bit data length.
				switch (com1fnc.wTransferDataLen) {
					case 0:
						writeBuffer_com1[1] |= XramCtrlBitLength5;
						break;
					case 1:
						writeBuffer_com1[1] |= XramCtrlBitLength6;
						break;
					case 2:
						writeBuffer_com1[1] |= XramCtrlBitLength7;
						break;
					case 3:
						writeBuffer_com1[1] |= XramCtrlBitLength8;
						break;
					default :
						writeBuffer_com1[1] |= XramCtrlBitLength8;
						break;
				}
				//==============
				// TXタイマ
				//==============
				//	Txの転送量は変更しない
				//==============
				// 分周比
				//==============
				writeBuffer_com1[4] = (byte)(com1fnc.dwDivisor & 0x000000ff);
				writeBuffer_com1[5] = (byte)((com1fnc.dwDivisor & 0x0000ff00) >> 8);
				//==============
				// チェックサム計算
				//==============
				writeBuffer_com1[XramUartBlockSize - 1] = GetCheckSum(writeBuffer_com1, XramUartBlockSize - 1);
			}

			//==============
			// COM2の変換
			//==============
			if (!com2runtime) {
				//==============
				// RS422Aバス切替
				//==============
				writeBuffer_com2[6] |= XramCtrlBit6Com2Rtinuse;
				// COM2 uses the same merge rules as COM1, applied to bytes 6, 7, 9 and 10 of its
				// block.
				writeBuffer_com2[6] |= XramCtrlBit6Com2Ri;
				writeBuffer_com2[6] &= unchecked((byte)~XramCtrlBit6Com2Rs232c);
				// Any wSwitch value other than 4 saves as RS422A.
				if (com2fnc.wSwitch == 4) {
					writeBuffer_com2[6] |= XramCtrlBit6Com2Rs232c;
				}
				//==============
				// VCCイネーブル
				//==============
				// 設定解除
				writeBuffer_com2[6] &= unchecked((byte)~XramCtrlBit6Com2Vccen);
				if (com2fnc.wVccState == 2) {
					writeBuffer_com2[6] |= XramCtrlBit6Com2Vccen;
				}
				//==============
				// RIイネーブル
				//==============
				writeBuffer_com2[6] &= unchecked((byte)~XramCtrlBit6Com2Rien);
				if (com2fnc.wRiState == 1) {
					writeBuffer_com2[6] |= XramCtrlBit6Com2Rien;
				}
				//==============
				// AUTO機能
				//==============
				writeBuffer_com2[7] &= unchecked((byte)~XramCtrlBit7Com2Autoen);
				if (com2fnc.wAutoTxState == 128) {
					writeBuffer_com2[7] |= XramCtrlBit7Com2Autoen;
				}
				//==============
				// ECHO機能
				//==============
				writeBuffer_com2[7] &= unchecked((byte)~XramCtrlBit7Com2Noecho);
				if (com2fnc.wNoEchoState == 64) {
					writeBuffer_com2[7] |= XramCtrlBit7Com2Noecho;
				}
				//==============
				// パリティ
				//==============
				writeBuffer_com2[7] &= unchecked((byte)~XramCtrlBit7Com2Pa);
				if (com2fnc.wParityState == 8) {
					writeBuffer_com2[7] |= XramCtrlBit7Com2Pa;
				}
				//==============
				// ストップビット
				//==============
				writeBuffer_com2[7] &= unchecked((byte)~XramCtrlBit7Com2Stp);
				if (com2fnc.wStopBitLength == 4) {
					writeBuffer_com2[7] |= XramCtrlBit7Com2Stp;
				}
				//==============
				// データ長
				//==============
				writeBuffer_com2[7] &= unchecked((byte)~XramCtrlBit7Com2Length);
				// As for COM1, codes outside 0..3 are saved as 8-bit.
				switch (com2fnc.wTransferDataLen) {
					case 0:
						writeBuffer_com2[7] |= XramCtrlBitLength5;
						break;
					case 1:
						writeBuffer_com2[7] |= XramCtrlBitLength6;
						break;
					case 2:
						writeBuffer_com2[7] |= XramCtrlBitLength7;
						break;
					case 3:
						writeBuffer_com2[7] |= XramCtrlBitLength8;
						break;
					default :
						writeBuffer_com2[7] |= XramCtrlBitLength8;
						break;
				}
				//==============
				// TXタイマ
				//==============
				//	Txの転送量は変更しない
				//==============
				// 分周比
				//==============
				writeBuffer_com2[9] = (byte)(com2fnc.dwDivisor & 0x000000ff);
				writeBuffer_com2[10] = (byte)((com2fnc.dwDivisor & 0x0000ff00) >> 8);
				//==============
				// チェックサム計算
				//==============
				writeBuffer_com2[XramUartBlockSize - 1] = GetCheckSum(writeBuffer_com2, XramUartBlockSize - 1);
			}

			// Fresh unmanaged buffer for the writes, since the read buffer was freed above.
			intPtr = Marshal.AllocHGlobal((int)XramUartBlockSize);
			//==============
			// COM1の書込み処理
			//==============
			if (!writeBuffer_com1.SequenceEqual(readBuffer_com1)) {
				Marshal.Copy(writeBuffer_com1, 0, intPtr, (int)XramUartBlockSize);
				// The buffer holds the whole 16-byte block including the recomputed checksum, so
				// LoadFromXram accepts it.
				ret = NativeMethods.FpgaWriteXRAM(xrambase, XramUartBlockStart_COM1, intPtr, XramUartBlockSize);
				if (ret != 0) {
					result = false;
				}
			}
			//==============
			// COM2の書込み処理
			//==============
			if (!writeBuffer_com2.SequenceEqual(readBuffer_com2)) {
				Marshal.Copy(writeBuffer_com2, 0, intPtr, (int)XramUartBlockSize);
				ret = NativeMethods.FpgaWriteXRAM(xrambase, XramUartBlockStart_COM2, intPtr, XramUartBlockSize);
				if (ret != 0) {
					result = false;
				}
			}
			//==============
			// FPGA書込後処理
			//==============
			Marshal.FreeHGlobal(intPtr);
			//==============
			// FPGA終了発行
			// リトライ処理あり
			//==============
			apistart_fpga = (Environment.TickCount) & int.MaxValue;
			// Retried on any nonzero code until the timeout, as in LoadFromXram.
			while (true) {
				ret = NativeMethods.FpgaUninitXRAM(xrambase);
				if (ret == 0) {
					break;
				} else {
					int apiend_fpga = (Environment.TickCount) & int.MaxValue;
					int apitime_fpga = apiend_fpga - apistart_fpga;
					if (apiend_fpga < apistart_fpga) {
						apitime_fpga = int.MaxValue - apistart_fpga + apiend_fpga;
					}
					if (apitime_fpga >= FpgaApiTimeout) {
						// タイムアウト
						break;
					} else {
						Thread.Sleep(1);
					}
				}
			}
			if (ret != 0) {
				result = false;
			}
			// False if either write failed or the uninit did not succeed; a failed read alone does
			// not clear the result.
			return result;
		}

		/// <summary>COMポート状態設定関数(SetUartState)</summary>
		internal static bool SetUartState(
			bool com1runtime, NativeMethods.FPGA_COM1_FUNC_INF com1fnc,
			bool com2runtime, NativeMethods.FPGA_COM2_FUNC_INF com2fnc, ref bool vccErr) {
			// The function-info structs are passed by value, so changes made here (Ri, Tx timer,
			// VCC fallback) stay local and do not reach the caller.
			bool result = true;

			// Reset on every call; set only when a requested VCC enable fails for either port.
			vccErr = false;
			
			if (!com1runtime) {	// COM1が稼働状態でなければ、COM1の機能を設定する
				// この時 Ri値を取得しておくとSettingのRun操作時の
				// VCCEnableの設定検出に不利益な問題が解決します。
				NativeMethods.FPGA_COM1_FUNC_INF com1fncSav = new NativeMethods.FPGA_COM1_FUNC_INF();
				// wRi, byTxOff, wLEDState and wTermCtrlState are taken from the current port state
				// when it can be read, so the caller's values for these fields are ignored. If the
				// read fails, the caller's values are used.
				if (NativeMethods.FpgaGetCOM1Func(ref com1fncSav) == 0) {
					com1fnc.wRi = com1fncSav.wRi;
					com1fnc.byTxOff = com1fncSav.byTxOff;
					com1fnc.wLEDState = com1fncSav.wLEDState;
					com1fnc.wTermCtrlState = com1fncSav.wTermCtrlState;
				}
				// VCC値が 2でVCCEnableの設定が失敗した場合はVCC無効に戻す
				if (com1fnc.wVccState == 2 && !SetCom1VccEnable()) {
					// When the handshake fails, the port is set with VCC disabled and Ri enabled,
					// instead of the requested VCC state.
					vccErr = true;
					com1fnc.wVccState = 0;
					com1fnc.wRiState = 1;
				}
				// A failed set for COM1 clears the result but does not stop COM2 from being set.
				int ret = NativeMethods.FpgaSetCOM1Func(ref com1fnc);
				if (ret != 0) {
					result = false;
				}
			}
			if (!com2runtime) {		// COM2が稼働状態でなければ、COM2の機能を設定する
				// この時 Ri値を取得しておくとSettingのRun操作時の
				// VCCEnableの設定検出に不利益な問題が解決します。
				NativeMethods.FPGA_COM2_FUNC_INF com2fncSav = new NativeMethods.FPGA_COM2_FUNC_INF();
				// For COM2 only wRi and byTxOff are carried over from the current state.
				if (NativeMethods.FpgaGetCOM2Func(ref com2fncSav) == 0) {
					com2fnc.wRi = com2fncSav.wRi;
					com2fnc.byTxOff = com2fncSav.byTxOff;
				}
				// VCC値が 2でVCCEnableの設定が失敗した場合はVCC無効に戻す
				if (com2fnc.wVccState == 2 && !SetCom2VccEnable()) {
					vccErr = true;
					com2fnc.wVccState = 0;
					com2fnc.wRiState = 1;
				}
				// Failure is reported through the return value only; the VCC fallback above is
				// reported through vccErr.
				int ret = NativeMethods.FpgaSetCOM2Func(ref com2fnc);
				if (ret != 0) {
					result = false;
				}
			}
			return result;
		}
		#endregion

		#region Private Methods
		#region ボード通知処理
		/// <summary>COM内部VCC通知関数（COM1）</summary>
		private static bool SetCom1VccEnable() {
			// Checks the COM1 Ri line through a fixed order of steps, each followed by a 100 ms
			// wait and a readback. First, with RS232C forced and VCC and Ri off, wRi must be
			// nonzero. Next, with Ri enabled, wRi must not be 8. Last, with Ri off and VCC on, wRi
			// must be 0. True means VCC was left enabled.
			NativeMethods.FPGA_COM1_FUNC_INF com1info = new NativeMethods.FPGA_COM1_FUNC_INF();
			// 現在のCOM1設定情報取得
			if (NativeMethods.FpgaGetCOM1Func(ref com1info) != 0) {
				// Any failing get or set returns false at once, without restoring the settings the
				// port had before.
				return false;
			}
			// RS232C固定
			com1info.wSwitch = 4;
			// Vcc無効
			com1info.wVccState = 0;
			// Ri無効
			com1info.wRiState = 0;
			// COM1設定（送信）
			if (NativeMethods.FpgaSetCOM1Func(ref com1info) != 0) {
				return false;
			}
			// 待機
			Thread.Sleep(RiChangeWaitTime);

			// COM1現況取得
			if (NativeMethods.FpgaGetCOM1Func(ref com1info) != 0) {
				return false;
			}
			// First check: with VCC and Ri disabled, wRi reading 0 counts as failure.
			if (com1info.wRi == 0) {
				// 失敗
				return false;
			}

			// Ri有効
			com1info.wRiState = 1;
			// COM1設定（送信）
			if (NativeMethods.FpgaSetCOM1Func(ref com1info) != 0) {
				return false;
			}
			// 待機
			Thread.Sleep(RiChangeWaitTime);

			// COM1現況取得
			if (NativeMethods.FpgaGetCOM1Func(ref com1info) != 0) {
				return false;
			}
			// RiにSIが上がっていれば異常
			if (com1info.wRi == 8) {
				// Ri無効
				com1info.wRiState = 0;
				// COM1設定（送信）
				if (NativeMethods.FpgaSetCOM1Func(ref com1info) != 0) {
					return false;
				} else {
					// Both outcomes of the set are failures; the set only turns Ri off again
					// before returning.
					return false;	// 失敗
				}
			}

			// Ri無効
			com1info.wRiState = 0;
			// COM1設定（送信）
			if (NativeMethods.FpgaSetCOM1Func(ref com1info) != 0) {
				// Ri is turned off before VCC is turned on, as two separate sets.
				return false;
			}
			// Vcc有効
			com1info.wVccState = 2;
			// COM1設定（送信）
			if (NativeMethods.FpgaSetCOM1Func(ref com1info) != 0) {
				return false;
			}
			// 待機
			Thread.Sleep(RiChangeWaitTime);

			// COM1現況取得
			if (NativeMethods.FpgaGetCOM1Func(ref com1info) != 0) {
				return false;
			}
			// RiがLowだったらエラー
			if (com1info.wRi != 0) {
				// Ri無効
				com1info.wRiState = 0;
				// COM1設定（送信）
				if (NativeMethods.FpgaSetCOM1Func(ref com1info) != 0) {
					// Ri is already off here, so this set repeats the current state before the
					// method reports failure.
					return false;
				} else {
					return false;	// 失敗
				}
			}
			// On success COM1 is left in RS232C with VCC enabled and Ri off; SetUartState then
			// writes the caller's settings over this.
			return true;
		}
		/// <summary>COM内部VCC通知関数（COM2）</summary>
		private static bool SetCom2VccEnable() {
			// Runs the same handshake as SetCom1VccEnable, using the COM2 get and set calls and
			// the same wRi checks.
			NativeMethods.FPGA_COM2_FUNC_INF com2info = new NativeMethods.FPGA_COM2_FUNC_INF();
			// 現在のCOM2設定情報取得
			if (NativeMethods.FpgaGetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// RS232C固定
			com2info.wSwitch = 4;
			// Vcc無効
			com2info.wVccState = 0;
			// Ri無効
			com2info.wRiState = 0;
			// COM2設定（送信）
			if (NativeMethods.FpgaSetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// 待機
			Thread.Sleep(RiChangeWaitTime);

			// COM2現況取得
			if (NativeMethods.FpgaGetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// With VCC and Ri disabled, a zero wRi counts as failure here too.
			if (com2info.wRi == 0) {
				// 失敗
				return false;
			}

			// Ri有効
			com2info.wRiState = 1;
			// COM2設定（送信）
			if (NativeMethods.FpgaSetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// 待機
			Thread.Sleep(RiChangeWaitTime);

			// COM2現況取得
			if (NativeMethods.FpgaGetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// RiにSIが上がっていれば異常
			if (com2info.wRi == 8) {
				// Ri無効
				com2info.wRiState = 0;
				// COM2設定（送信）
				if (NativeMethods.FpgaSetCOM2Func(ref com2info) != 0) {
					return false;
				} else {
					return false;	// 失敗
				}
			}

			// Ri無効
			com2info.wRiState = 0;
			// COM2設定（送信）
			if (NativeMethods.FpgaSetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// Vcc有効
			com2info.wVccState = 2;
			// COM2設定（送信）
			if (NativeMethods.FpgaSetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// 待機
			Thread.Sleep(RiChangeWaitTime);

			// COM2現況取得
			if (NativeMethods.FpgaGetCOM2Func(ref com2info) != 0) {
				return false;
			}
			// RiがLowだったらエラー
			if (com2info.wRi != 0) {
				// Ri無効
				com2info.wRiState = 0;
				// COM2設定（送信）
				if (NativeMethods.FpgaSetCOM2Func(ref com2info) != 0) {
					return false;
				} else {
					return false;	// 失敗
				}
			}
			// Success leaves COM2 in RS232C with VCC enabled and Ri off, until SetUartState
			// applies the caller's settings.
			return true;
		}
		#endregion ボード通知処理

		#region サブルーチン
		/// <summary>ファイルチェックサム計算ヘルパ</summary>
		private static byte GetCheckSum(byte[] data, uint size) {
			// The byte sum wraps modulo 256: for instance 0xF0 + 0x20 gives 0x10.
			byte sum = 0;
			// Callers pass size 15, so the sum covers every block byte except the stored checksum
			// at index 15.
			for (int i = 0; i < size; i++) {
				sum += data[i];
			}
			return sum;
		}
		#endregion
		#endregion Private Methods
	}
}
