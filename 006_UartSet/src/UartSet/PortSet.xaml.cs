/*
 * Edits one serial port's settings: port type (RS232 or RS4xx), VCC or RI, 2- or 4-wire, echo,
 * baud rate, stop bits, parity and data length. The public SetControl and GetControl overloads
 * copy a COM1 or COM2 native struct field by field into or out of the shared COM_FUNC_COMMON_INF.
 * The private overloads then map those values onto radio buttons and combo boxes and back. The
 * Checked handlers enable or lock the controls that depend on port type and wire mode, and every
 * handler raises the bubbling Changed event. The constructor fills the combo boxes from the string
 * tables before any values are loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace UartSet {
	///----------------------------------------------------------------------------
	/// PortSet
	///----------------------------------------------------------------------------
	public sealed partial class PortSet : UserControl {

		/// <summary>
		/// Bubbles, so handlers on any ancestor element receive Changed from this control.
		/// </summary>
		internal static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent(
			"Changed",
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),
			typeof(PortSet)
		);

		/// <summary>
		/// Port-independent copy of the fields both native structs share, which lets one private
		/// SetControl/GetControl pair serve COM1 and COM2.
		/// </summary>
		private struct COM_FUNC_COMMON_INF {
			internal ushort Switch;
			internal ushort VccState;
			internal ushort RiState;
			internal ushort AutoTxState;
			internal ushort NoEchoState;
			internal ushort ParityState;
			internal ushort StopBitLength;
			internal ushort TransferDataLen;
			internal uint Divisor;
		}

		/// <summary>
		/// One combo box entry, whose Text comes from App.GetLocalizeString with the given key and
		/// default text.
		/// </summary>
		private struct ComboBoxStringTbl {
			internal int Id;
			internal string Text;
			internal ComboBoxStringTbl(int id, string keyName, string defaultText) {
				Id   = id;
				Text = App.GetLocalizeString(keyName, defaultText);
			}
		}

		/// <summary>
		/// Row order must match the divisor switches in SetControl and GetControl, because the
		/// combo index is the row number; rate times divisor is 2,304,000 in each row (9600 bps ×
		/// 240). The row with empty Text ends the fill loop in InitializeString, so it must stay
		/// last.
		/// </summary>
		private ComboBoxStringTbl[] baudrateTbl = new ComboBoxStringTbl[] {
			new ComboBoxStringTbl(0x0000, "Br1200",   "1200 bps" ),
			new ComboBoxStringTbl(0x0001, "Br2400",   "2400 bps" ),
			new ComboBoxStringTbl(0x0002, "Br4800",   "4800 bps" ),
			new ComboBoxStringTbl(0x0003, "Br9600",   "9600 bps" ),
			new ComboBoxStringTbl(0x0004, "Br14400",  "14400 bps"),
			new ComboBoxStringTbl(0x0005, "Br19200",  "19200 bps"),
			new ComboBoxStringTbl(0x0006, "Br38400",  "38400 bps"),
			new ComboBoxStringTbl(0x0007, "Br57600",  "57600 bps"),
			new ComboBoxStringTbl(0x0008, "Br115200", "115200 bps"),
			new ComboBoxStringTbl(      -1, String.Empty, String.Empty),
		};

		/// <summary>
		/// Only rows 0 and 2 become combo items. Row 1 supplies the label that
		/// DataCmb_SelectionChanged puts on item 1 when 5-bit data is chosen, so combo index 1 maps
		/// to the same stored StopBitLength either way.
		/// </summary>
		private ComboBoxStringTbl[] stopbitTbl = new ComboBoxStringTbl[] {
			new ComboBoxStringTbl(0x0000, "Stop1",  "1 bit"  ),
			new ComboBoxStringTbl(0x0001, "Stop15", "1.5 bit"),
			new ComboBoxStringTbl(0x0001, "Stop2",  "2 bit"  ),
			new ComboBoxStringTbl(      -1, String.Empty, String.Empty),
		};

		private ComboBoxStringTbl[] parityTbl = new ComboBoxStringTbl[] {
			new ComboBoxStringTbl(0x0000, "None",    "None"      ),
			new ComboBoxStringTbl(0x0001, "EvenOdd", "EVEN or ODD"),
			new ComboBoxStringTbl(      -1, String.Empty, String.Empty),
		};

		/// <summary>
		/// The combo index equals the stored TransferDataLen value, 0 to 3.
		/// </summary>
		private ComboBoxStringTbl[] dataTbl = new ComboBoxStringTbl[] {
			new ComboBoxStringTbl(0x0000, "Dl5", "5 bit"),
			new ComboBoxStringTbl(0x0001, "Dl6", "6 bit"),
			new ComboBoxStringTbl(0x0002, "Dl7", "7 bit"),
			new ComboBoxStringTbl(0x0003, "Dl8", "8 bit"),
			new ComboBoxStringTbl(      -1, String.Empty, String.Empty),
		};

		// --- constructor-----
		public PortSet() {
			// InitializeString clears and refills the combo boxes, so it has to run after
			// InitializeComponent has created them.
			InitializeComponent();
			InitializeString();
			App.SetResources(Resources);
		}

		// --- event-----
		internal event RoutedEventHandler Changed {
			add    { AddHandler   (ChangedEvent, value); }
			remove { RemoveHandler(ChangedEvent, value); }
		}

		// --- public method -----
		internal void SetControl(bool runtime, NativeMethods.FPGA_COM1_FUNC_INF com1fnc) {
			// Copies the nine shared fields into the common struct and delegates to the private
			// overload; the COM2 overload below does the same.
			COM_FUNC_COMMON_INF comfnc;
			comfnc.Switch        = com1fnc.wSwitch;
			comfnc.VccState      = com1fnc.wVccState;
			comfnc.RiState       = com1fnc.wRiState;
			comfnc.AutoTxState   = com1fnc.wAutoTxState;
			comfnc.NoEchoState   = com1fnc.wNoEchoState;
			comfnc.ParityState   = com1fnc.wParityState;
			comfnc.StopBitLength = com1fnc.wStopBitLength;
			comfnc.TransferDataLen = com1fnc.wTransferDataLen;
			comfnc.Divisor       = com1fnc.dwDivisor;
			SetControl(runtime, comfnc);
		}

		internal void SetControl(bool runtime, NativeMethods.FPGA_COM2_FUNC_INF com2fnc) {
			COM_FUNC_COMMON_INF comfnc;
			comfnc.Switch        = com2fnc.wSwitch;
			comfnc.VccState      = com2fnc.wVccState;
			comfnc.RiState       = com2fnc.wRiState;
			comfnc.AutoTxState   = com2fnc.wAutoTxState;
			comfnc.NoEchoState   = com2fnc.wNoEchoState;
			comfnc.ParityState   = com2fnc.wParityState;
			comfnc.StopBitLength = com2fnc.wStopBitLength;
			comfnc.TransferDataLen = com2fnc.wTransferDataLen;
			comfnc.Divisor       = com2fnc.dwDivisor;
			SetControl(runtime, comfnc);
		}

		internal void GetControl(ref NativeMethods.FPGA_COM1_FUNC_INF com1fnc) {
			// Only the nine mapped fields are written through the ref; any other fields of com1fnc
			// keep the caller's values.
			COM_FUNC_COMMON_INF comfnc = new COM_FUNC_COMMON_INF();
			GetControl(ref comfnc);
			com1fnc.wSwitch       = comfnc.Switch;
			com1fnc.wVccState     = comfnc.VccState;
			com1fnc.wRiState      = comfnc.RiState;
			com1fnc.wAutoTxState  = comfnc.AutoTxState;
			com1fnc.wNoEchoState  = comfnc.NoEchoState;
			com1fnc.wParityState  = comfnc.ParityState;
			com1fnc.wStopBitLength = comfnc.StopBitLength;
			com1fnc.wTransferDataLen = comfnc.TransferDataLen;
			com1fnc.dwDivisor     = comfnc.Divisor;
		}

		internal void GetControl(ref NativeMethods.FPGA_COM2_FUNC_INF com2fnc) {
			COM_FUNC_COMMON_INF comfnc = new COM_FUNC_COMMON_INF();
			GetControl(ref comfnc);
			com2fnc.wSwitch       = comfnc.Switch;
			com2fnc.wVccState     = comfnc.VccState;
			com2fnc.wRiState      = comfnc.RiState;
			com2fnc.wAutoTxState  = comfnc.AutoTxState;
			com2fnc.wNoEchoState  = comfnc.NoEchoState;
			com2fnc.wParityState  = comfnc.ParityState;
			com2fnc.wStopBitLength  = comfnc.StopBitLength;
			com2fnc.wTransferDataLen  = comfnc.TransferDataLen;
			com2fnc.dwDivisor     = comfnc.Divisor;
		}

		// --- private method -----
		private void SetControl(bool runtime, COM_FUNC_COMMON_INF comfnc) {
			// In runtime mode this block is skipped, so the radio buttons keep their state and the
			// controls are locked at the end instead.
			if (!runtime) {
				// Cleared so that checking the port type below always runs its Checked handler,
				// which locks the controls that type does not use.
				rs232Rbtn.IsChecked = false;
				rs4xxRbtn.IsChecked = false;
				rs232Rbtn.IsEnabled = true;
				rs4xxRbtn.IsEnabled = true;
				vccriLbl.IsEnabled = true;
				vccRbtn.IsEnabled = true;
				riRbtn.IsEnabled = true;
				wireLbl.IsEnabled = true;
				wire2Rbtn.IsEnabled = true;
				wire4Rbtn.IsEnabled = true;
				echoLbl.IsEnabled = true;
				echoonRbtn.IsEnabled = true;
				echooffRbtn.IsEnabled = true;
				baudrateLbl.IsEnabled = true;
				baudrateCmb.IsEnabled = true;
				stopbitLbl.IsEnabled = true;
				stopbitCmb.IsEnabled = true;
				parityLbl.IsEnabled = true;
				parityCmb.IsEnabled = true;
				dataLbl.IsEnabled = true;
				dataCmb.IsEnabled = true;
			}

			// Port type is set before wire and echo because the RS232 and RS4xx Checked handlers
			// force 4-wire and echo off; the lines after this then replace those defaults with the
			// loaded values. Any Switch other than 0x0004 shows RS4xx.
			if (comfnc.Switch==0x0004) {		// RS232
				rs232Rbtn.IsChecked = true;
			} else {							// RS4XX
				rs4xxRbtn.IsChecked = true;
			}

			// VCC is shown only when VccState is 0x0002 and RiState is 0; every other pair shows
			// RI, matching the two pairs that GetControl writes.
			if (comfnc.VccState==0x0002) {
				if (comfnc.RiState==0x0000) {			// VCC
					vccRbtn.IsChecked = true;
				} else {							// RI
					riRbtn.IsChecked = true;
				}
			} else {								// RI
				riRbtn.IsChecked = true;
			}

			if (comfnc.AutoTxState==0x0080) {
				wire2Rbtn.IsChecked = true;
			} else {
				wire4Rbtn.IsChecked = true;
			}

			if (comfnc.NoEchoState==0x0040) {
				echoonRbtn.IsChecked = true;
			} else {
				echooffRbtn.IsChecked = true;
			}

			// Unknown divisors select index 3 (9600 bps), the same default GetControl writes when
			// nothing is selected; for example, 60 selects index 6, the 38400 bps row.
			switch (comfnc.Divisor) {
			 case 1920: baudrateCmb.SelectedIndex = 0; break;
			 case  960: baudrateCmb.SelectedIndex = 1; break;
			 case  480: baudrateCmb.SelectedIndex = 2; break;
			 case  240: baudrateCmb.SelectedIndex = 3; break;
			 case  160: baudrateCmb.SelectedIndex = 4; break;
			 case  120: baudrateCmb.SelectedIndex = 5; break;
			 case   60: baudrateCmb.SelectedIndex = 6; break;
			 case   40: baudrateCmb.SelectedIndex = 7; break;
			 case   20: baudrateCmb.SelectedIndex = 8; break;
			 default  : baudrateCmb.SelectedIndex = 3; break;
			}

			// The stop-bit combo has two items: 0x0004 selects item 1, and any other value selects
			// item 0.
			if (comfnc.StopBitLength==0x0004) {		// 2bit
				stopbitCmb.SelectedIndex = 1;
			} else {									// 1bit
				stopbitCmb.SelectedIndex = 0;
			}

			if (comfnc.ParityState==0x0008) {
				parityCmb.SelectedIndex = 1;
			} else {
				parityCmb.SelectedIndex = 0;
			}

			// Out-of-range lengths fall back to index 3, the 8-bit row.
			switch (comfnc.TransferDataLen) {
			 case 0x0000: dataCmb.SelectedIndex = 0; break;
			 case 0x0001: dataCmb.SelectedIndex = 1; break;
			 case 0x0002: dataCmb.SelectedIndex = 2; break;
			 case 0x0003: dataCmb.SelectedIndex = 3; break; 
			 default    : dataCmb.SelectedIndex = 3; break; 
			}

			// Locking runs last, after the Checked handlers above have set their own enabled
			// states, so no control stays editable in runtime mode; otherwise runtimeLbl is
			// hidden.
			if (runtime) {
				runtimeLbl.Visibility = System.Windows.Visibility.Visible;
				rs232Rbtn.IsEnabled = false;
				rs4xxRbtn.IsEnabled = false;
				vccriLbl.IsEnabled = false;
				vccRbtn.IsEnabled = false;
				riRbtn.IsEnabled = false;
				wireLbl.IsEnabled = false;
				wire2Rbtn.IsEnabled = false;
				wire4Rbtn.IsEnabled = false;
				echoLbl.IsEnabled = false;
				echoonRbtn.IsEnabled = false;
				echooffRbtn.IsEnabled = false;
				baudrateLbl.IsEnabled = false;
				baudrateCmb.IsEnabled = false;
				stopbitLbl.IsEnabled = false;
				stopbitCmb.IsEnabled = false;
				parityLbl.IsEnabled = false;
				parityCmb.IsEnabled = false;
				dataLbl.IsEnabled = false;
				dataCmb.IsEnabled = false;
			} else {
				runtimeLbl.Visibility = System.Windows.Visibility.Hidden;
			}
		}

		private void GetControl(ref COM_FUNC_COMMON_INF comfnc) {
			// SWITCH
			if (rs232Rbtn.IsChecked.GetValueOrDefault() && rs232Rbtn.IsChecked != null) {
				comfnc.Switch = 0x0004;
			} else {
				comfnc.Switch = 0x0000;
			}

			// VCC/RI
			if (vccRbtn.IsChecked.GetValueOrDefault() && vccRbtn.IsChecked != null) {
				// Writes the pair that SetControl reads as VCC; RI is written as VccState 0 and
				// RiState 1.
				comfnc.VccState = 0x2;
				comfnc.RiState = 0x0000;
			} else {
				comfnc.VccState = 0x0000;
				comfnc.RiState = 0x0001;
			}

			// WIRE
			if (wire2Rbtn.IsChecked.GetValueOrDefault() && wire2Rbtn.IsChecked != null) {
				comfnc.AutoTxState = 0x0080;
			} else {
				comfnc.AutoTxState = 0x0000;
			}

			// ECHO
			if (echoonRbtn.IsChecked.GetValueOrDefault() && echoonRbtn.IsChecked != null) {
				comfnc.NoEchoState = 0x0040;
			} else {
				comfnc.NoEchoState = 0x0000;
			}

			// BAUDRATE
			// Same divisor table as SetControl; no selection (-1) writes 240, the 9600 bps
			// divisor.
			switch (baudrateCmb.SelectedIndex) {
			 case 0 : comfnc.Divisor = 1920; break;
			 case 1 : comfnc.Divisor =  960; break;
			 case 2 : comfnc.Divisor =  480; break;
			 case 3 : comfnc.Divisor =  240; break;
			 case 4 : comfnc.Divisor =  160; break;
			 case 5 : comfnc.Divisor =  120; break;
			 case 6 : comfnc.Divisor =   60; break;
			 case 7 : comfnc.Divisor =   40; break;
			 case 8 : comfnc.Divisor =   20; break;
			 default: comfnc.Divisor =  240; break;
			}

			// STOP BIT
			if (stopbitCmb.SelectedIndex == 1) {
				// Item 1 stores 0x0004 whether it shows the Stop2 label or the Stop15 label.
				comfnc.StopBitLength = 0x0004;
			} else {
				comfnc.StopBitLength = 0x0000;
			}

			// PARITY
			if (parityCmb.SelectedIndex == 1) {
				comfnc.ParityState = 0x0008;
			} else {
				comfnc.ParityState = 0x0000;
			}

			// TRANSFER DATA LENGTH
			switch (dataCmb.SelectedIndex) {
			 // Each index maps to the same value; no selection writes 0x0003.
			 case 0: comfnc.TransferDataLen = 0x0000; break;
			 case 1: comfnc.TransferDataLen = 0x0001; break;
			 case 2: comfnc.TransferDataLen = 0x0002; break;
			 case 3: comfnc.TransferDataLen = 0x0003; break;	
			 default: comfnc.TransferDataLen = 0x0003; break;
			}
		}

		private void RaiseChangedEvent() {
			RoutedEventArgs e = new RoutedEventArgs( ChangedEvent );
			this.RaiseEvent( e );
		}

		private void InitializeString() {
			rs232Rbtn.Content = App.GetLocalizeString("RS232C", rs232Rbtn.Content.ToString());
			rs4xxRbtn.Content = App.GetLocalizeString("RS4xx", rs4xxRbtn.Content.ToString());
			vccriLbl.Content = App.GetLocalizeString("VccRI", vccriLbl.Content.ToString());
			vccRbtn.Content = App.GetLocalizeString("Vcc", vccRbtn.Content.ToString());
			riRbtn.Content = App.GetLocalizeString("RI", riRbtn.Content.ToString());
			wireLbl.Content = App.GetLocalizeString("wire", wireLbl.Content.ToString());
			wire2Rbtn.Content = App.GetLocalizeString("wire2", wire2Rbtn.Content.ToString());
			wire4Rbtn.Content = App.GetLocalizeString("wire4", wire4Rbtn.Content.ToString());
			echoLbl.Content = App.GetLocalizeString("Echo", echoLbl.Content.ToString());
			echoonRbtn.Content = App.GetLocalizeString("EchoOn", echoonRbtn.Content.ToString());
			echooffRbtn.Content = App.GetLocalizeString("EchoOff", echooffRbtn.Content.ToString());
			baudrateLbl.Content = App.GetLocalizeString("Baudrate", baudrateLbl.Content.ToString());
			stopbitLbl.Content = App.GetLocalizeString("Stop", stopbitLbl.Content.ToString());
			parityLbl.Content = App.GetLocalizeString("Parity", parityLbl.Content.ToString());
			dataLbl.Content = App.GetLocalizeString("Data", dataLbl.Content.ToString());
			string text = App.GetLocalizeString("Runtime", runtimeTxt.Text);
			// The localized runtime text may carry the two characters \n, which are turned into
			// real line breaks here.
			runtimeTxt.Text = text.Replace(@"\n", "\n");

			// Items from the markup are cleared before filling. Each loop stops at the first entry
			// with empty Text, which is the terminator row.
			baudrateCmb.Items.Clear();
			ComboBoxItem item;
			for (int i = 0; !String.IsNullOrEmpty(baudrateTbl[i].Text); i++) {
				item = new ComboBoxItem();
				item.Content = baudrateTbl[i].Text;
				baudrateCmb.Items.Add(item);
			}

			stopbitCmb.Items.Clear();
			// Adds rows 0 and 2 only, so the list has exactly two items; DataCmb_SelectionChanged
			// relies on item 1 existing.
			item = new ComboBoxItem();
			item.Content = stopbitTbl[0].Text;
			stopbitCmb.Items.Add(item);
			item = new ComboBoxItem();
			item.Content = stopbitTbl[2].Text;
			stopbitCmb.Items.Add(item);

			parityCmb.Items.Clear();
			for (int i = 0; !String.IsNullOrEmpty(parityTbl[i].Text); i++) {
				item = new ComboBoxItem();
				item.Content = parityTbl[i].Text;
				parityCmb.Items.Add(item);
			}
			
			dataCmb.Items.Clear();
			for (int i = 0; !String.IsNullOrEmpty(dataTbl[i].Text); i++) {
				item = new ComboBoxItem();
				item.Content = dataTbl[i].Text;
				dataCmb.Items.Add(item);
			}
		}

		/// <summary>
		/// Sets RS232 mode: only VCC/RI stays editable, and wire and echo are forced to 4-wire and
		/// echo off. Checking wire4 can also run Wire4Rbtn_Checked, so one click may raise Changed
		/// more than once.
		/// </summary>
		private void Rs232Rbtn_Checked(object sender, RoutedEventArgs e) {
			vccriLbl.IsEnabled = true;
			vccRbtn.IsEnabled = true;
			riRbtn.IsEnabled = true;
			wireLbl.IsEnabled = false;
			wire2Rbtn.IsEnabled = false;
			wire4Rbtn.IsEnabled = false;
			echoLbl.IsEnabled = false;
			echoonRbtn.IsEnabled = false;
			echooffRbtn.IsEnabled = false;
			baudrateLbl.IsEnabled = false;
			baudrateCmb.IsEnabled = false;
			stopbitLbl.IsEnabled = false;
			stopbitCmb.IsEnabled = false;
			parityLbl.IsEnabled = false;
			parityCmb.IsEnabled = false;
			dataLbl.IsEnabled = false;
			dataCmb.IsEnabled = false;
			wire4Rbtn.IsChecked = true;
			echooffRbtn.IsChecked = true;
			RaiseChangedEvent();
		}

		/// <summary>
		/// Sets RS4xx mode: VCC/RI is locked with RI checked and the line settings are enabled.
		/// Echo is editable only when 2-wire is selected; with 4-wire, echo is forced off.
		/// </summary>
		private void Rs4xxRbtn_Checked(object sender, RoutedEventArgs e) {
			vccriLbl.IsEnabled = false;
			vccRbtn.IsEnabled = false;
			riRbtn.IsEnabled = false;
			wireLbl.IsEnabled = true;
			wire2Rbtn.IsEnabled = true;
			wire4Rbtn.IsEnabled = true;
			baudrateLbl.IsEnabled = true;
			baudrateCmb.IsEnabled = true;
			stopbitLbl.IsEnabled = true;
			stopbitCmb.IsEnabled = true;
			parityLbl.IsEnabled = true;
			parityCmb.IsEnabled = true;
			dataLbl.IsEnabled = true;
			dataCmb.IsEnabled = true;
			riRbtn.IsChecked = true;
			if (wire4Rbtn.IsChecked.GetValueOrDefault() && wire4Rbtn.IsChecked != null) {
				echoLbl.IsEnabled = false;
				echooffRbtn.IsChecked = true;
				echoonRbtn.IsEnabled = false;
				echooffRbtn.IsEnabled = false;
			} else {
				echoLbl.IsEnabled = true;
				echoonRbtn.IsEnabled = true;
				echooffRbtn.IsEnabled = true;
			}
			RaiseChangedEvent();
		}

		/// <summary>
		/// Radio handlers that have no dependent controls only raise Changed.
		/// </summary>
		private void VccRbtn_Checked(object sender, RoutedEventArgs e) {
			RaiseChangedEvent();
		}

		private void RiRbtn_Checked(object sender, RoutedEventArgs e) {
			RaiseChangedEvent();
		}

		/// <summary>
		/// 2-wire allows echo to be chosen, and the current echo choice is kept.
		/// </summary>
		private void Wire2Rbtn_Checked(object sender, RoutedEventArgs e) {
			echoLbl.IsEnabled = true;
			echoonRbtn.IsEnabled = true;
			echooffRbtn.IsEnabled = true;
			RaiseChangedEvent();
		}

		/// <summary>
		/// 4-wire locks echo and forces it off, matching the rule in Rs4xxRbtn_Checked.
		/// </summary>
		private void Wire4Rbtn_Checked(object sender, RoutedEventArgs e) {
			echoLbl.IsEnabled = false;
			echoonRbtn.IsEnabled = false;
			echooffRbtn.IsEnabled = false;
			echooffRbtn.IsChecked = true;
			RaiseChangedEvent();
		}

		private void EchoonRbtn_Checked(object sender, RoutedEventArgs e) {
			RaiseChangedEvent();
		}

		private void EchooffRbtn_Checked(object sender, RoutedEventArgs e) {
			RaiseChangedEvent();
		}

		/// <summary>
		/// Combo selection handlers only announce the change; GetControl reads the values later.
		/// </summary>
		private void BaudrateCmb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			RaiseChangedEvent();
		}

		private void StopbitCmb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			RaiseChangedEvent();
		}

		private void ParityCmb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			RaiseChangedEvent();
		}

		private void DataCmb_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			// Item 1 is relabelled by data length: with 5-bit data (index 0) it shows the Stop15
			// text, otherwise the Stop2 text, and the stored value is 0x0004 in both cases. This
			// needs stopbitCmb to hold two items, which InitializeString adds.
			ComboBoxItem stopbit2 = (ComboBoxItem)stopbitCmb.Items.GetItemAt(1);
			if (dataCmb.SelectedIndex == 0) {
				stopbit2.Content = stopbitTbl[1].Text;
			} else {
				stopbit2.Content = stopbitTbl[2].Text;
			}
			RaiseChangedEvent();
		}
	}
}
