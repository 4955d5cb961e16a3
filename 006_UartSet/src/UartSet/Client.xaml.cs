/*
 * Hosts the settings pages for two serial ports and tracks whether they hold unapplied edits.
 * Initialize reads both ports' settings and runtime flags through MachineControl.LoadFromXram and
 * hands them to the two PortSet controls. OnApply reads the controls back, saves them and applies
 * them with SetUartState. The shared changed flag is set by these two methods and by either port's
 * Changed handler, and every update is announced through the bubbling Changed event.
 */
using System.Windows;
using System.Windows.Controls;

namespace UartSet {
	///----------------------------------------------------------------------------
	/// Client
	///----------------------------------------------------------------------------
	public sealed partial class Client : UserControl {

		internal static readonly RoutedEvent ChangedEvent = EventManager.RegisterRoutedEvent(
			"Changed",
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),
			typeof(Client)
		);

		private bool  changed;
		/// <summary>
		/// Runtime flags are filled by LoadFromXram in Initialize and passed back unchanged by
		/// OnApply, so Initialize must run before OnApply.
		/// </summary>
		private bool  com1runtime;
		private bool  com2runtime;

		// --- constructor-----
		public Client() {
			InitializeComponent();
			InitializeString();
			App.SetResources(Resources);
		}

		// --- event-----
		internal event RoutedEventHandler Changed {
			add    { AddHandler   (ChangedEvent, value); }
			remove { RemoveHandler(ChangedEvent, value); }
		}

		// --- public property -----
		internal bool IsChanged {
			get { return this.changed; }
		}

		// --- public method -----
		internal void Initialize() {
			bool result = false;
			NativeMethods.FPGA_COM1_FUNC_INF com1fnc = new NativeMethods.FPGA_COM1_FUNC_INF();
			NativeMethods.FPGA_COM2_FUNC_INF com2fnc = new NativeMethods.FPGA_COM2_FUNC_INF();
			result = MachineControl.LoadFromXram(ref com1runtime, ref com1fnc, ref com2runtime, ref com2fnc);
			portSet1.SetControl(com1runtime, com1fnc);
			portSet2.SetControl(com2runtime, com2fnc);

			// Assigned after both SetControl calls, so this outcome replaces any changed flag set
			// while the controls were being filled; a failed load leaves the page marked changed.
			if (result) {
				changed = false;
			} else {
				changed = true;
			}

			RaiseChangedEvent();
		}

		internal void OnApply() {
			bool result = false;
			NativeMethods.FPGA_COM1_FUNC_INF com1fnc = new NativeMethods.FPGA_COM1_FUNC_INF();
			NativeMethods.FPGA_COM2_FUNC_INF com2fnc = new NativeMethods.FPGA_COM2_FUNC_INF();
			portSet1.GetControl(ref com1fnc);
			portSet2.GetControl(ref com2fnc);
			bool saved = MachineControl.SaveToXram(com1runtime, com1fnc, com2runtime, com2fnc);
			// The &= keeps saved false once SaveToXram fails, although SetUartState is still
			// called.
			saved &= MachineControl.SetUartState(com1runtime, com1fnc, com2runtime, com2fnc, ref result);
			// The page stays marked changed when saving or setting the ports fails, so the edits
			// can be applied again.
			changed = !saved;

			RaiseChangedEvent();
		}

		// --- private method -----
		private void RaiseChangedEvent() {
			RoutedEventArgs e = new RoutedEventArgs(ChangedEvent);
			this.RaiseEvent(e);
		}

		private void InitializeString() {
			TitleLbl.Content  = App.GetLocalizeString("Title",  TitleLbl.Content.ToString());
			port1Tab.Header  = App.GetLocalizeString("Com1", port1Tab.Header.ToString());
			port2Tab.Header  = App.GetLocalizeString("Com2", port2Tab.Header.ToString());
		}

		private void PortSet1_Changed( object sender, RoutedEventArgs e ) {
			changed = true;
			RaiseChangedEvent();
		}

		private void PortSet2_Changed( object sender, RoutedEventArgs e ) {
			changed = true;
			RaiseChangedEvent();
		}
	}
}
