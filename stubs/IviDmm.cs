// Stand-in for the meter's IVI driver and the meter behind it: no meter and no IVI driver
// can be had here. It checks the resource name as a driver would, keeps the configuration,
// and reads the voltage applied at its terminals, taken from DMM_VOLTS (0 when unset).
using System;

namespace IviDmmDriver
{
	public enum DmmFunction
	{
		DCVolts
	}

	public class IviDmm
	{
		/// <summary>
		/// Voltage at the meter's terminals; a test may set it.
		/// </summary>
		public static double AppliedVolts = Convert.ToDouble(Environment.GetEnvironmentVariable("DMM_VOLTS") ?? "0", System.Globalization.CultureInfo.InvariantCulture);

		private bool open;
		private DmmFunction function;
		private double range;
		private double resolution;
		private int count = 1;

		public void Initialize(string resourceName, bool idQuery, bool reset, string optionString)
		{
			string name = (resourceName ?? "").Trim().ToUpperInvariant();
			if(name.Length == 0 || name.IndexOf('<') >= 0 || name.IndexOf('>') >= 0
				|| !(name.StartsWith("GPIB") || name.StartsWith("USB") || name.StartsWith("TCPIP")))
			{
				throw new ArgumentException("Invalid resource name: \"" + resourceName + "\"");
			}
			open = true;
		}

		public void Configure(DmmFunction function, double range, double resolution, int count)
		{
			this.function = function;
			this.range = range;
			this.resolution = resolution;
			this.count = count;
		}

		public double[] Read()
		{
			if(!open)
			{
				throw new InvalidOperationException("No session is open");
			}
			double value = Math.Round(AppliedVolts / resolution) * resolution;
			double[] values = new double[count];
			for(int i = 0; i < count; i++)
			{
				values[i] = value;
			}
			return values;
		}

		public void Close()
		{
			open = false;
		}
	}
}
