/*
 * Drives the program end to end. Each test runs Main on its own STA thread, waits for the window,
 * and then clicks buttons and sets controls by marshaling calls onto that thread. It checks the
 * list box, Module1.connected and the exit code, with IviDmm.AppliedVolts setting the voltage the
 * meter reads. Tests run one at a time because they share Module1's static fields.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IviDmmDriver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IVIExample.Tests
{
	// Each test starts the program through Main on its own thread and works its window from there.
	public class JobTests : IDisposable
	{
		private readonly Thread ui;
		private readonly IVIExampleForm form;
		private int exitCode = -1;

		public JobTests()
		{
			IviDmm.AppliedVolts = 1.23456;
			// Cleared so the wait below cannot pick up the previous test's window.
			Module1.form = null;
			ui = new Thread(() => exitCode = Module1.Main());
			// WinForms needs an STA thread, and the STAThread attribute on Main does not apply to
			// a thread started this way.
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			// BeginInvoke needs a window handle, so the test waits for the handle and not just the
			// form.
			Assert.True(SpinWait.SpinUntil(() => Module1.form != null && Module1.form.IsHandleCreated, 10000));
			form = Module1.form;
		}

		public void Dispose()
		{
			// The exit test has already ended the thread.
			if(ui.IsAlive)
			{
				On(() => form.Close());
				ui.Join(10000);
			}
		}

		// Runs f on the window's thread; fails rather than hangs when a message box is left open.
		private T On<T>(Func<T> f)
		{
			// BeginInvoke with a timed wait is used instead of Invoke, which would block forever
			// behind a modal box.
			IAsyncResult r = form.BeginInvoke(f);
			Assert.True(r.AsyncWaitHandle.WaitOne(10000), "the window did not answer");
			return (T)form.EndInvoke(r);
		}

		private void On(Action a)
		{
			On<object>(() => { a(); return null; });
		}

		private void Click(string button)
		{
			On(() => ((Button)form.Controls[button]).PerformClick());
		}

		private string[] List()
		{
			return On(() => form.listBox1.Items.Cast<string>().ToArray());
		}

		[Fact]
		public void StartOpensTheWindowWithGpibChecked()
		{
			Assert.Equal("IVI Example", On(() => form.Text));
			Assert.True(On(() => form.Visible && form.GPIBType.Checked));
		}

		[Fact]
		public void GetReadingsFillsTheListAndKeepsTheSession()
		{
			Click("GetReadings");
			string[] lines = List();
			Assert.True(lines.Length > 1);
			// 1.23456 at 0.0001 resolution gives Math.Round(12345.6) = 12346 steps, so the reading
			// is 1.2346.
			Assert.Equal("Reading 1: 1.2346 VDC", lines[0]);
			Assert.Equal("Reading " + lines.Length + ": 1.2346 VDC", lines.Last());
			Assert.True(Module1.connected);

			IviDmm.AppliedVolts = -2.5;
			Click("GetReadings");
			// An equal count shows that the list holds only the latest batch.
			Assert.Equal(lines.Length, List().Length);
			Assert.Equal("Reading 1: -2.5 VDC", List()[0]);
			Assert.True(Module1.connected);
		}

		[Fact]
		public void BadAddressShowsTheDriversMessageAndLeavesTheFormUsable()
		{
			On(() => form.USBType.Checked = true);
			// This call is not awaited, because the click blocks in the modal message box.
			form.BeginInvoke((Action)(() => ((Button)form.Controls["GetReadings"]).PerformClick()));
			Form box = null;
			Assert.True(SpinWait.SpinUntil(() => (box = On(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible))) != null, 10000));
			// The text is read from the box's string fields.
			string message = string.Join("\n", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box)));
			On(() => box.Close());

			Assert.Contains("USB0::2391::2567::<sn>", message);
			Assert.Contains("Invalid resource name", message);
			Assert.Empty(List());
			Assert.False(Module1.connected);
			Assert.True(On(() => form.Controls["GetReadings"].Enabled && form.Controls["ExitProg"].Enabled));

			On(() => form.usbaddr.Text = "USB0::2391::2567::MY12345");
			Click("GetReadings");
			Assert.NotEmpty(List());
			Assert.True(Module1.connected);
		}

		[Fact]
		public void ChangeOfTypeOrAddressClosesTheSession()
		{
			Click("GetReadings");
			On(() => form.LANType.Checked = true);
			Assert.False(Module1.connected);
			On(() => form.lanaddr.Text = "TCPIP0::localhost");
			Click("GetReadings");
			Assert.True(Module1.connected);
			Assert.NotEmpty(List());

			// This address is not the selected one, yet editing it still closes the session.
			On(() => form.gpibaddr.Text = "");
			Assert.False(Module1.connected);
			Click("GetReadings");
			Assert.True(Module1.connected);
		}

		[Fact]
		public void ExitClosesTheSessionAndEndsTheProgram()
		{
			Click("GetReadings");
			Click("ExitProg");
			Assert.True(ui.Join(10000));
			Assert.False(Module1.connected);
			Assert.Equal(0, exitCode);
		}
	}
}
