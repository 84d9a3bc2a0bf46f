using System;
using System.Windows.Forms;
using IviDmmDriver;

namespace IVIExample
{
	public class Module1
	{
		public static bool connected = false;
		internal static IVIExampleForm form;
		private static IviDmm dmm;
		private static int exitCode = 0;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		internal static int Main()
		{
			form = new IVIExampleForm();
			Application.Run(form);
			return exitCode;
		}

		public static bool open_port()
		{
			// The address is the one beside the checked I/O type.
			string address;
			if(form.GPIBType.Checked)
			{
				address = form.gpibaddr.Text;
			}
			else if(form.USBType.Checked)
			{
				address = form.usbaddr.Text;
			}
			else
			{
				address = form.lanaddr.Text;
			}

			dmm = new IviDmm();
			try
			{
				dmm.Initialize(address, false, true, "");
			}
			catch(Exception ex)
			{
				MessageBox.Show("Could not open " + address + "\n" + ex.Message, "IVI Example");
				return false;
			}
			connected = true;
			return true;
		}

		public static void setup()
		{
			// DC volts, 10 V range, 0.0001 V resolution, 5 readings
			dmm.Configure(DmmFunction.DCVolts, 10, 0.0001, 5);
		}

		public static void readings()
		{
			double[] values = dmm.Read();
			for(int i = 0; i < values.Length; i++)
			{
				form.listBox1.Items.Add("Reading " + (i + 1) + ": " + values[i] + " VDC");
			}
		}

		public static void CloseSession()
		{
			dmm.Close();
			connected = false;
		}

		public static void exit(int code)
		{
			// Closing the window makes Application.Run return, and Main returns the code.
			exitCode = code;
			form.Close();
		}
	}
}
