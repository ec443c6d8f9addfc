/*
 * Tests drive Form1 by clicking its buttons, which are found by control name, and then check the
 * four progress bars. The test thread pumps the message loop so that worker updates sent through
 * Invoke get applied. Each wait polls a condition until it holds or 20 s pass. A wait never fails
 * by itself, so the assertion after it reports a timeout.
 */
namespace WindowsForms3.Tests
{
	using System;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using Xunit;

	/// <summary>
	/// Drives the window through its own buttons. One class, so xunit runs these one at a time.
	/// </summary>
	public class Form1Tests
	{
		/// <summary>
		/// Pumps the window's messages, so the workers' Invoke calls run, until done or 20 s pass.
		/// </summary>
		private static void Pump(Func<bool> done)
		{
			DateTime deadline = DateTime.Now.AddSeconds(20);
			// On timeout the loop just ends without an error.
			while(!done() && DateTime.Now < deadline)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private static ProgressBar Bar(Form form, int n)
		{
			// Bars are looked up by the names progressBar1 to progressBar4.
			return (ProgressBar)form.Controls["progressBar" + n];
		}

		private static void Click(Form form, string name)
		{
			((Button)form.Controls[name]).PerformClick();
		}

		[Fact]
		public void EntryPointOpensForm1AndEndsWhenCloseIsClicked()
		{
			Form opened = null;
			// Application.Run blocks until the form closes, so the entry point runs on its own STA
			// thread. The Idle handler removes itself first, so it clicks Close only once, after
			// the message loop has started.
			Thread main = new Thread(() =>
			{
				EventHandler idle = null;
				idle = (sender, e) =>
				{
					Application.Idle -= idle;
					opened = Application.OpenForms[0];
					Click(opened, "Close");
				};
				Application.Idle += idle;
				typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
			});
			// If Join times out, a background thread that is still stuck in the loop does not keep
			// the test process alive.
			main.IsBackground = true;
			main.SetApartmentState(ApartmentState.STA);
			main.Start();
			Assert.True(main.Join(20000), "the program did not end when Close was clicked");
			Assert.IsType<Form1>(opened);
		}

		[Fact]
		public void StartAllResetsEveryBarAndFillsAllFour()
		{
			using(Form1 form = new Form1())
			{
				form.Show();
				for(int n = 1; n <= 4; n++)
					Bar(form, n).Value = n + 4;
				Click(form, "StartAll");
				for(int n = 1; n <= 4; n++)
					Assert.Equal(Bar(form, n).Minimum, Bar(form, n).Value);
				Pump(() => Enumerable.Range(1, 4).All(n => Bar(form, n).Value > Bar(form, n).Minimum));
				// Once every bar has left Minimum, none may be full yet, which shows the bars fill
				// at the same time.
				for(int n = 1; n <= 4; n++)
					Assert.True(Bar(form, n).Value < Bar(form, n).Maximum, "the bars filled one after another");
				Pump(() => Enumerable.Range(1, 4).All(n => Bar(form, n).Value == Bar(form, n).Maximum));
				for(int n = 1; n <= 4; n++)
					Assert.Equal(Bar(form, n).Maximum, Bar(form, n).Value);
			}
		}

		[Fact]
		public void CloseWhileTheBarsFillEndsTheWorkersWithoutAnError()
		{
			Exception thrown = null;
			UnhandledExceptionEventHandler record = (sender, e) => thrown = (Exception)e.ExceptionObject;
			AppDomain.CurrentDomain.UnhandledException += record;
			// There is no using block here, because clicking Close must dispose the form itself.
			Form1 form = new Form1();
			form.Show();
			Click(form, "StartAll");
			Pump(() => Bar(form, 1).Value > Bar(form, 1).Minimum);
			Click(form, "Close");
			// After the form closes, messages are pumped for one more second so that still-running
			// workers reach their Invoke calls; any exception they throw is caught by the handler
			// above.
			DateTime end = DateTime.Now.AddSeconds(1);
			Pump(() => DateTime.Now > end);
			AppDomain.CurrentDomain.UnhandledException -= record;
			Assert.True(form.IsDisposed);
			Assert.Null(thrown);
		}

		[Theory]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		public void ThreadButtonRefillsOnlyItsOwnBar(int n)
		{
			using(Form1 form = new Form1())
			{
				form.Show();
				for(int other = 1; other <= 4; other++)
					Bar(form, other).Value = 3;
				Click(form, "ButtonT" + n);
				Pump(() => Bar(form, n).Value == Bar(form, n).Maximum);
				Assert.Equal(Bar(form, n).Maximum, Bar(form, n).Value);
				for(int other = 1; other <= 4; other++)
					if(other != n)
						Assert.Equal(3, Bar(form, other).Value);
			}
		}

		[Fact]
		public void ThreadButtonOnAFullBarSetsItBackAndFillsItAgain()
		{
			using(Form1 form = new Form1())
			{
				form.Show();
				ProgressBar bar = Bar(form, 4);
				Click(form, "ButtonT4");
				Pump(() => bar.Value == bar.Maximum);
				Click(form, "ButtonT4");
				// This is checked before pumping, so the reset must happen within the click
				// itself.
				Assert.Equal(bar.Minimum, bar.Value);
				Pump(() => bar.Value == bar.Maximum);
				Assert.Equal(bar.Maximum, bar.Value);
			}
		}

		[Fact]
		public void ThreadButtonFillsItsBarInVisibleSteps()
		{
			using(Form1 form = new Form1())
			{
				form.Show();
				ProgressBar bar = Bar(form, 2);
				bool partlyFilled = false;
				// While the test thread pumps, this thread samples the bar until it sees Maximum.
				// It records whether any sample fell strictly between the limits.
				Thread watcher = new Thread(() =>
				{
					int seen;
					do
					{
						seen = bar.Value;
						partlyFilled |= seen > bar.Minimum && seen < bar.Maximum;
					}
					while(seen < bar.Maximum);
				});
				watcher.IsBackground = true;
				Click(form, "ButtonT2");
				watcher.Start();
				Pump(() => bar.Value == bar.Maximum);
				Assert.True(watcher.Join(20000));
				Assert.True(partlyFilled, "the bar jumped straight to full");
			}
		}
	}
}
