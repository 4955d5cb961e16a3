/*
 * Modal prompt shown after a mode change that either starts an immediate forced restart or just
 * closes. The constructor builds the controls and then greys out the Close item of the window's
 * system menu, which disables the title-bar close button so the user has to pick one of the two
 * buttons.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MiniUsbDownloadManager_Zallanex
{
    public class RebootDialog : Form
    {
        /// <summary>
        /// Win32 system-menu command ID and EnableMenuItem flags. MF_BYCOMMAND and MF_ENABLED are
        /// both zero, so passing only MF_GRAYED still selects SC_CLOSE by its command ID.
        /// </summary>
        const int SC_CLOSE = 0xF060;
        const int MF_BYCOMMAND = 0x00000000;
        const int MF_GRAYED = 0x00000001;
        const int MF_ENABLED = 0x00000000;        
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);        
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnRestartNow;
        private System.Windows.Forms.Button btnRestartLater;
        private System.Windows.Forms.Label lblMessage;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RebootDialog));
            this.btnRestartNow = new System.Windows.Forms.Button();
            this.btnRestartLater = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnRestartNow
            // 
            this.btnRestartNow.Location = new System.Drawing.Point(99, 53);
            this.btnRestartNow.Name = "btnRestartNow";
            this.btnRestartNow.Size = new System.Drawing.Size(85, 23);
            this.btnRestartNow.TabIndex = 0;
            this.btnRestartNow.Text = " Restart now";
            this.btnRestartNow.UseVisualStyleBackColor = true;
            this.btnRestartNow.Click += new System.EventHandler(this.btnRestartNow_Click);
            // 
            // btnRestartLater
            // 
            this.btnRestartLater.Location = new System.Drawing.Point(190, 53);
            this.btnRestartLater.Name = "btnRestartLater";
            this.btnRestartLater.Size = new System.Drawing.Size(85, 23);
            this.btnRestartLater.TabIndex = 1;
            this.btnRestartLater.Text = "Restart Later";
            this.btnRestartLater.UseVisualStyleBackColor = true;
            this.btnRestartLater.Click += new System.EventHandler(this.btnRestartLater_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(25, 22);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(250, 13);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "A system restart is required to complete the change.";
            // 
            // RebootDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(295, 88);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnRestartLater);
            this.Controls.Add(this.btnRestartNow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RebootDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restart";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public RebootDialog()
        {
            InitializeComponent();
            // Reading form.Handle inside creates the window handle if it does not exist yet, so
            // this call runs after the controls are built.
            DisableCloseButton(this);
        }

        /// <summary>
        /// Starts the shutdown command through a hidden cmd window whose /C switch makes the shell
        /// exit afterwards. It returns without waiting for the command to finish.
        /// </summary>
        private static void StartShutDown(string param)
        {
            ProcessStartInfo proc = new ProcessStartInfo();
            proc.FileName = "cmd";
            proc.WindowStyle = ProcessWindowStyle.Hidden;
            proc.Arguments = "/C shutdown " + param;
            Process.Start(proc);
        }
         
        /// <summary>
        /// -f forces running applications to close, -r restarts instead of powering off, and -t 0
        /// sets a delay of zero seconds.
        /// </summary>
        private void btnRestartNow_Click(object sender, EventArgs e)
        {
            // -> restart immediately
            StartShutDown("-f -r -t 0");
            this.Close();
        }

        private void btnRestartLater_Click(object sender, EventArgs e)
        {
            this.Close();            
        }

        /// <summary>
        /// Any exception while getting the handle or the menu is swallowed, and the close button
        /// then stays active.
        /// </summary>
        private void DisableCloseButton(Form form)
        {
            try
            {                
                IntPtr hMenu = GetSystemMenu(form.Handle, false);
                EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);          
            }            
            catch (Exception)
            {
            }
        }
    }
}
