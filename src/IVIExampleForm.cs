/*
 * Shows a Windows Forms window where the user picks GPIB, USB or LAN and edits the matching
 * address, then collects readings into a list box. Get Readings opens a port through Module1 only
 * when the shared Module1.connected flag is false, then runs setup and readings. Any change of I/O
 * type or address text closes an open session and clears that flag, so the next click reconnects.
 * Exit closes an open session before calling Module1.exit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace IVIExample
{
	public  class IVIExampleForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.Label Label1;
		private System.Windows.Forms.GroupBox SelectIOType;
		internal System.Windows.Forms.RadioButton LANType;
		internal System.Windows.Forms.RadioButton USBType;
		internal System.Windows.Forms.RadioButton GPIBType;
		internal System.Windows.Forms.TextBox lanaddr;
		internal System.Windows.Forms.TextBox usbaddr;
		internal System.Windows.Forms.TextBox gpibaddr;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button GetReadings;
		private System.Windows.Forms.Button ExitProg;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IVIExampleForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region CleanUpResources
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeGUI 
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Label1 = new System.Windows.Forms.Label();
			this.SelectIOType = new System.Windows.Forms.GroupBox();
			this.LANType = new System.Windows.Forms.RadioButton();
			this.USBType = new System.Windows.Forms.RadioButton();
			this.GPIBType = new System.Windows.Forms.RadioButton();
			this.lanaddr = new System.Windows.Forms.TextBox();
			this.usbaddr = new System.Windows.Forms.TextBox();
			this.gpibaddr = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.GetReadings = new System.Windows.Forms.Button();
			this.ExitProg = new System.Windows.Forms.Button();
			this.SelectIOType.SuspendLayout();
			this.SuspendLayout();
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(0, 8);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(408, 16);
			this.Label1.TabIndex = 81;
			this.Label1.Text = "Select the I/O type and enter the appropriate data; then click on \"Get Readings\"";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// SelectIOType
			// 
			this.SelectIOType.Controls.Add(this.LANType);
			this.SelectIOType.Controls.Add(this.USBType);
			this.SelectIOType.Controls.Add(this.GPIBType);
			this.SelectIOType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SelectIOType.Location = new System.Drawing.Point(6, 24);
			this.SelectIOType.Name = "SelectIOType";
			this.SelectIOType.Size = new System.Drawing.Size(104, 88);
			this.SelectIOType.TabIndex = 82;
			this.SelectIOType.TabStop = false;
			this.SelectIOType.Text = "Select I/O Type";
			// 
			// LANType
			// 
			this.LANType.Location = new System.Drawing.Point(20, 64);
			this.LANType.Name = "LANType";
			this.LANType.Size = new System.Drawing.Size(57, 17);
			this.LANType.TabIndex = 4;
			this.LANType.Text = "LAN";
			this.LANType.CheckedChanged += new System.EventHandler(this.LANType_CheckedChanged_1);
			// 
			// USBType
			// 
			this.USBType.Location = new System.Drawing.Point(20, 40);
			this.USBType.Name = "USBType";
			this.USBType.Size = new System.Drawing.Size(57, 17);
			this.USBType.TabIndex = 2;
			this.USBType.Text = "USB";
			this.USBType.CheckedChanged += new System.EventHandler(this.USBType_CheckedChanged_1);
			// 
			// GPIBType
			// 
			this.GPIBType.Checked = true;
			this.GPIBType.Location = new System.Drawing.Point(20, 16);
			this.GPIBType.Name = "GPIBType";
			this.GPIBType.Size = new System.Drawing.Size(64, 17);
			this.GPIBType.TabIndex = 1;
			this.GPIBType.TabStop = true;
			this.GPIBType.Text = "GPIB";
			this.GPIBType.CheckedChanged += new System.EventHandler(this.GPIBType_CheckedChanged_1);
			// 
			// lanaddr
			// 
			this.lanaddr.Location = new System.Drawing.Point(112, 88);
			this.lanaddr.Name = "lanaddr";
			this.lanaddr.Size = new System.Drawing.Size(128, 20);
			this.lanaddr.TabIndex = 5;
			this.lanaddr.Text = "TCPIP0::<IP>";
			this.lanaddr.TextChanged += new System.EventHandler(this.lanaddr_TextChanged_1);
			// 
			// usbaddr
			// 
			this.usbaddr.Location = new System.Drawing.Point(112, 64);
			this.usbaddr.Name = "usbaddr";
			this.usbaddr.Size = new System.Drawing.Size(128, 20);
			this.usbaddr.TabIndex = 3;
			this.usbaddr.Text = "USB0::2391::2567::<sn>";
			this.usbaddr.TextChanged += new System.EventHandler(this.usbaddr_TextChanged_1);
			// 
			// gpibaddr
			// 
			this.gpibaddr.Location = new System.Drawing.Point(112, 40);
			this.gpibaddr.Name = "gpibaddr";
			this.gpibaddr.Size = new System.Drawing.Size(128, 20);
			this.gpibaddr.TabIndex = 0;
			this.gpibaddr.Text = "GPIB0::22";
			this.gpibaddr.TextChanged += new System.EventHandler(this.gpibaddr_TextChanged_1);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(248, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(152, 17);
			this.label4.TabIndex = 88;
			this.label4.Text = "<IP> = DMM IP Address";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 20);
			this.label3.TabIndex = 87;
			this.label3.Text = "<sn> = DMM Serial Number";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(248, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(148, 17);
			this.label2.TabIndex = 86;
			this.label2.Text = "22 = default GPIB address";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(36, 120);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(336, 134);
			this.listBox1.TabIndex = 90;
			this.listBox1.TabStop = false;
			// 
			// GetReadings
			// 
			this.GetReadings.Location = new System.Drawing.Point(156, 264);
			this.GetReadings.Name = "GetReadings";
			this.GetReadings.Size = new System.Drawing.Size(96, 32);
			this.GetReadings.TabIndex = 6;
			this.GetReadings.Text = "Get Readings";
			this.GetReadings.Click += new System.EventHandler(this.GetReadings_Click_1);
			// 
			// ExitProg
			// 
			this.ExitProg.Location = new System.Drawing.Point(156, 304);
			this.ExitProg.Name = "ExitProg";
			this.ExitProg.Size = new System.Drawing.Size(96, 32);
			this.ExitProg.TabIndex = 7;
			this.ExitProg.Text = "Exit";
			this.ExitProg.Click += new System.EventHandler(this.ExitProg_Click_1);
			// 
			// IVIExampleForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(409, 352);
			this.Controls.Add(this.GetReadings);
			this.Controls.Add(this.ExitProg);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lanaddr);
			this.Controls.Add(this.usbaddr);
			this.Controls.Add(this.gpibaddr);
			this.Controls.Add(this.SelectIOType);
			this.Controls.Add(this.Label1);
			this.Name = "IVIExampleForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IVI Example";
			this.SelectIOType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		
		private void GetReadings_Click_1(object sender, System.EventArgs e)
		{

			// Cleared before connecting, so a failed open leaves the list empty.
			listBox1.Items.Clear();

			if(!Module1.connected)
			{
				// On a false return the buttons are still enabled, so the user can correct the
				// address and click again.
				if(!Module1.open_port())
				{
					return;
				}
			}

			// Both buttons stay disabled until setup and readings return; an exception from either
			// would leave them disabled.
			GetReadings.Enabled = false;
			ExitProg.Enabled = false;

			Module1.setup();
			Module1.readings();

			GetReadings.Enabled = true;
			ExitProg.Enabled = true;
			ExitProg.Focus();
		}

		private void ExitProg_Click_1(object sender, System.EventArgs e)
		{
			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			Module1.exit(0);
		}

		private void GPIBType_CheckedChanged_1(object sender, System.EventArgs e)
		{

			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			// Switching radio buttons raises CheckedChanged on both the old and the new button, so
			// the first event closes the session and the second only clears the flag again.
			Module1.connected = false;
		}

		private void USBType_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			Module1.connected = false;
		}

		private void LANType_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			Module1.connected = false;
		}

		private void gpibaddr_TextChanged_1(object sender, System.EventArgs e)
		{

			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			// Fires on every keystroke, so the first character edited drops the session.
			Module1.connected = false;

		}

		private void usbaddr_TextChanged_1(object sender, System.EventArgs e)
		{
			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			Module1.connected = false;
		}

		private void lanaddr_TextChanged_1(object sender, System.EventArgs e)
		{
			if(Module1.connected)
			{
				Module1.CloseSession();
			}
			Module1.connected = false;
		}
	}
}
