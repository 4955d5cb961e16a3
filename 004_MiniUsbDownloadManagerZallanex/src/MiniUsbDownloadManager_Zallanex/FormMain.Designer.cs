using System.Windows.Forms;
namespace MiniUsbDownloadManager_Zallanex
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton radVijeoDesigner;
        private System.Windows.Forms.RadioButton radVijeoXD;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.radVijeoDesigner = new System.Windows.Forms.RadioButton();
            this.radVijeoXD = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radVijeoDesigner
            // 
            this.radVijeoDesigner.AutoSize = true;
            this.radVijeoDesigner.Location = new System.Drawing.Point(42, 28);
            this.radVijeoDesigner.Name = "radVijeoDesigner";
            this.radVijeoDesigner.Size = new System.Drawing.Size(207, 17);
            this.radVijeoDesigner.TabIndex = 0;
            this.radVijeoDesigner.TabStop = true;
            this.radVijeoDesigner.Text = "Activate USB download for GP-Pro EX";
            this.radVijeoDesigner.UseVisualStyleBackColor = true;
            this.radVijeoDesigner.CheckedChanged += new System.EventHandler(this.rad_CheckedChanged);
            // 
            // radVijeoXD
            // 
            this.radVijeoXD.AutoSize = true;
            this.radVijeoXD.Location = new System.Drawing.Point(42, 61);
            this.radVijeoXD.Name = "radVijeoXD";
            this.radVijeoXD.Size = new System.Drawing.Size(184, 17);
            this.radVijeoXD.TabIndex = 1;
            this.radVijeoXD.TabStop = true;
            this.radVijeoXD.Text = "Activate USB download for BLUE";
            this.radVijeoXD.UseVisualStyleBackColor = true;
            this.radVijeoXD.CheckedChanged += new System.EventHandler(this.rad_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(156, 102);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(237, 102);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(324, 137);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.radVijeoXD);
            this.Controls.Add(this.radVijeoDesigner);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mini USB Download Manager ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

      }
}
