/*
 * Fills four progress bars from worker threads while changing the controls only on the window's
 * thread. A per-bar button, or Start All for every bar, resets a bar to 1 and starts a thread. Its
 * ThreadProc hands the form to the matching SafeThread method. On the worker, that method calls
 * Invoke with a delegate to itself ten times, 80 ms apart. Each call then runs on the window's
 * thread, where it steps its bar by one. The form itself is the only shared state, passed to each
 * thread through Start.
 */
namespace WindowsForms3
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Threading;
    using System.Drawing.Drawing2D;



	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		
		private System.Windows.Forms.Button StartAll;
		/// <summary>
		/// Each bar runs from 1 to 10 with Step 1 and starts at Value 1, so nine steps fill it and
		/// the tenth of a run leaves it at Maximum.
		/// </summary>
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.ProgressBar progressBar3;
		private System.Windows.Forms.ProgressBar progressBar4;
		private System.Windows.Forms.Button Close;
		private System.Windows.Forms.Button ButtonT1;
		private System.Windows.Forms.Button ButtonT2;
		private System.Windows.Forms.Button ButtonT3;
		private System.Windows.Forms.Button ButtonT4;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call, where disposing is true, frees the designer
			// container; in either case the base class cleans up its own part.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.StartAll = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.progressBar3 = new System.Windows.Forms.ProgressBar();
            this.progressBar4 = new System.Windows.Forms.ProgressBar();
            this.Close = new System.Windows.Forms.Button();
            this.ButtonT1 = new System.Windows.Forms.Button();
            this.ButtonT2 = new System.Windows.Forms.Button();
            this.ButtonT3 = new System.Windows.Forms.Button();
            this.ButtonT4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // StartAll
            // 
            this.StartAll.Location = new System.Drawing.Point(103, 238);
            this.StartAll.Name = "StartAll";
            this.StartAll.Size = new System.Drawing.Size(75, 23);
            this.StartAll.TabIndex = 0;
            this.StartAll.Text = "Start All";
            this.StartAll.UseVisualStyleBackColor = true;
            this.StartAll.Click += new System.EventHandler(this.Start_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.progressBar1.ForeColor = System.Drawing.Color.Red;
            this.progressBar1.Location = new System.Drawing.Point(102, 22);
            this.progressBar1.Maximum = 10;
            this.progressBar1.Minimum = 1;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(472, 25);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Value = 1;
            // 
            // progressBar2
            // 
            this.progressBar2.ForeColor = System.Drawing.Color.Yellow;
            this.progressBar2.Location = new System.Drawing.Point(102, 67);
            this.progressBar2.Maximum = 10;
            this.progressBar2.Minimum = 1;
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(472, 26);
            this.progressBar2.Step = 1;
            this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar2.TabIndex = 2;
            this.progressBar2.Value = 1;
            // 
            // progressBar3
            // 
            this.progressBar3.ForeColor = System.Drawing.Color.Lime;
            this.progressBar3.Location = new System.Drawing.Point(102, 118);
            this.progressBar3.Maximum = 10;
            this.progressBar3.Minimum = 1;
            this.progressBar3.Name = "progressBar3";
            this.progressBar3.Size = new System.Drawing.Size(471, 27);
            this.progressBar3.Step = 1;
            this.progressBar3.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar3.TabIndex = 3;
            this.progressBar3.Value = 1;
            // 
            // progressBar4
            // 
            this.progressBar4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.progressBar4.Location = new System.Drawing.Point(103, 172);
            this.progressBar4.Maximum = 10;
            this.progressBar4.Minimum = 1;
            this.progressBar4.Name = "progressBar4";
            this.progressBar4.Size = new System.Drawing.Size(469, 32);
            this.progressBar4.Step = 1;
            this.progressBar4.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar4.TabIndex = 4;
            this.progressBar4.Value = 1;
            // 
            // Close
            // 
            this.Close.Location = new System.Drawing.Point(441, 238);
            this.Close.Name = "Close";
            this.Close.Size = new System.Drawing.Size(75, 23);
            this.Close.TabIndex = 5;
            this.Close.Text = "Close";
            this.Close.UseVisualStyleBackColor = true;
            this.Close.Click += new System.EventHandler(this.Close_Click);
            // 
            // ButtonT1
            // 
            this.ButtonT1.Location = new System.Drawing.Point(12, 24);
            this.ButtonT1.Name = "ButtonT1";
            this.ButtonT1.Size = new System.Drawing.Size(75, 23);
            this.ButtonT1.TabIndex = 6;
            this.ButtonT1.Text = "Thread1";
            this.ButtonT1.UseVisualStyleBackColor = true;
            this.ButtonT1.Click += new System.EventHandler(this.ButtonT1_Click);
            // 
            // ButtonT2
            // 
            this.ButtonT2.Location = new System.Drawing.Point(12, 67);
            this.ButtonT2.Name = "ButtonT2";
            this.ButtonT2.Size = new System.Drawing.Size(75, 26);
            this.ButtonT2.TabIndex = 7;
            this.ButtonT2.Text = "Thread2";
            this.ButtonT2.UseVisualStyleBackColor = true;
            this.ButtonT2.Click += new System.EventHandler(this.ButtonT2_Click);
            // 
            // ButtonT3
            // 
            this.ButtonT3.Location = new System.Drawing.Point(12, 118);
            this.ButtonT3.Name = "ButtonT3";
            this.ButtonT3.Size = new System.Drawing.Size(75, 25);
            this.ButtonT3.TabIndex = 8;
            this.ButtonT3.Text = "Thread3";
            this.ButtonT3.UseVisualStyleBackColor = true;
            this.ButtonT3.Click += new System.EventHandler(this.ButtonT3_Click);
            // 
            // ButtonT4
            // 
            this.ButtonT4.Location = new System.Drawing.Point(12, 172);
            this.ButtonT4.Name = "ButtonT4";
            this.ButtonT4.Size = new System.Drawing.Size(75, 24);
            this.ButtonT4.TabIndex = 10;
            this.ButtonT4.Text = "Thread4";
            this.ButtonT4.UseVisualStyleBackColor = true;
            this.ButtonT4.Click += new System.EventHandler(this.ButtonT4_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 273);
            this.Controls.Add(this.ButtonT4);
            this.Controls.Add(this.ButtonT3);
            this.Controls.Add(this.ButtonT2);
            this.Controls.Add(this.ButtonT1);
            this.Controls.Add(this.Close);
            this.Controls.Add(this.progressBar4);
            this.Controls.Add(this.progressBar3);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.StartAll);
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Matches the signature of the SafeThread methods, so Invoke can call them back with the
		/// form as their single argument.
		/// </summary>
		public delegate void ProgressBarCallback(Object obj);
		private static void SafeThread1(Object obj)
		{

			Form1 target;
			ProgressBarCallback progressCallback;
			object[] targetArg;

			target = (Form1)obj;

			// Called first on a worker thread, where InvokeRequired is true, so the method
			// re-enters itself on the window's thread through Invoke once for each step, and the
			// worker sleeps between steps, leaving the window free.
			if(target.progressBar1.InvokeRequired)
			{
				// A delegate back to this same method; targetArg wraps the form as the one
				// argument Invoke hands to it.
				progressCallback = new ProgressBarCallback(SafeThread1);
				targetArg = new object[]{target};
				// Runs Maximum times, 10 here, so a full run sends ten steps and takes about 10 ×
				// 80 = 800 ms.
				for(int i=1; i<= target.progressBar1.Maximum; i++)
				{
					try
					{
						// Invoke waits until the window's thread has run the step, so the worker
						// never queues more than one step at a time.
						target.Invoke(progressCallback,targetArg);
					}
					catch(InvalidOperationException)
					{
						// The window was closed before the bar was full, so this worker ends here.
						return;
					}
					//Sleep to throttle the progress bar slow enough for you to watch it move.
					Thread.Sleep(80);
				}
			}
			else
			{
				// PerformStep adds Step, 1, to Value and does not go past Maximum, so a bar
				// already at 10 stays there.
				target.progressBar1.PerformStep();
			}
		}

		private static void SafeThread2(Object obj)
		{
			Form1 target;
			ProgressBarCallback progressCallback;
			object[] targetArg;

			target = (Form1)obj;

			// Same pattern as SafeThread1, bound to progressBar2.
			if(target.progressBar2.InvokeRequired)
			{
				progressCallback = new ProgressBarCallback(SafeThread2);
				targetArg = new object[]{target};
				for(int i=1; i<= target.progressBar2.Maximum; i++)
				{
					try
					{
						target.Invoke(progressCallback,targetArg);
					}
					catch(InvalidOperationException)
					{
						// ObjectDisposedException derives from InvalidOperationException, so this
						// also ends the worker once the form is disposed.
						return;
					}
					//Sleep to throttle the progress bar slow enough for you to watch it move.
					Thread.Sleep(80);
				}
			}
			else
			{
				target.progressBar2.PerformStep();
			}
		}

		private static void SafeThread3(Object obj)
		{
			Form1 target;
			ProgressBarCallback progressCallback;
			object[] targetArg;

			target = (Form1)obj;

			// Same pattern as SafeThread1, bound to progressBar3.
			if(target.progressBar3.InvokeRequired)
			{
				progressCallback = new ProgressBarCallback(SafeThread3);
				targetArg = new object[]{target};
				for(int i=1; i<= target.progressBar3.Maximum; i++)
				{
					try
					{
						target.Invoke(progressCallback,targetArg);
					}
					catch(InvalidOperationException)
					{
						return;
					}
					//Sleep to throttle the progress bar slow enough for you to watch it move.
					Thread.Sleep(80);
				}
			}
			else
			{
				target.progressBar3.PerformStep();
			}
		}

		private static void SafeThread4(Object obj)
		{
			Form1 target;
			ProgressBarCallback progressCallback;
			object[] targetArg;

			target = (Form1)obj;

			// Same pattern as SafeThread1, bound to progressBar4.
			if(target.progressBar4.InvokeRequired)
			{
				progressCallback = new ProgressBarCallback(SafeThread4);
				targetArg = new object[]{target};
				for(int i=1; i<= target.progressBar4.Maximum; i++)
				{
					try
					{
						target.Invoke(progressCallback,targetArg);
					}
					catch(InvalidOperationException)
					{
						return;
					}
					//Sleep to throttle the progress bar slow enough for you to watch it move.
					Thread.Sleep(80);
				}
			}
			else
			{
				target.progressBar4.PerformStep();
			}
		}

		/// <summary>
		/// ParameterizedThreadStart needs an Object parameter; obj is the form passed in by
		/// Thread.Start(this).
		/// </summary>
		private static void ThreadProc1(Object obj)
		{
			Form1.SafeThread1(obj);
		}

		private static void ThreadProc2(Object obj)
		{
			Form1.SafeThread2(obj);
		}

		private static void ThreadProc3(Object obj)
		{
			Form1.SafeThread3(obj);
		}

		private static void ThreadProc4(Object obj)
		{
			Form1.SafeThread4(obj);
		}


		/// <summary>
		/// Resets all four bars and starts one worker per bar, so the bars fill side by side. A
		/// click while bars are still filling adds more workers to the same bars.
		/// </summary>
		private void Start_Click(object sender, System.EventArgs e)
		{
			Thread thread1, thread2, thread3, thread4;

			//Make sure your starting point is clear.
			progressBar1.Value = 1;
			progressBar2.Value = 1;
			progressBar3.Value = 1;
			progressBar4.Value = 1;

			//Sleep for a little bit to clear the GUI.
			Thread.Sleep(200);

			//Start up progress bar 1
			thread1 	= new Thread(new ParameterizedThreadStart(ThreadProc1));

			thread2		= new Thread(new ParameterizedThreadStart(ThreadProc2));

			thread3 	= new Thread(new ParameterizedThreadStart(ThreadProc3));


			thread4 	= new Thread(new ParameterizedThreadStart(ThreadProc4));

			thread1.Start(this);
			thread2.Start(this);
			thread3.Start(this);
			thread4.Start(this);


		}

		/// <summary>
		/// Restarts only bar 1. A second click while it is still filling sets it back and starts
		/// another worker beside the first.
		/// </summary>
		private void ButtonT1_Click(object sender, System.EventArgs e)
		{
			Thread thread1;
			//Set your starting point.
			progressBar1.Value = 1;
			//Sleep for a little bit to clear the GUI.
			Thread.Sleep(200);
			thread1 = new Thread(new ParameterizedThreadStart(ThreadProc1));
			thread1.Start(this);
		
		}


		/// <summary>
		/// Works like ButtonT1_Click, for bar 2 only.
		/// </summary>
		private void ButtonT2_Click(object sender, System.EventArgs e)
		{
			Thread thread2;

			progressBar2.Value = 1;
			Thread.Sleep(200);
			thread2		= new Thread(new ParameterizedThreadStart(ThreadProc2));
			thread2.Start(this);

		}

		/// <summary>
		/// Works like ButtonT1_Click, for bar 3 only.
		/// </summary>
		private void ButtonT3_Click(object sender, System.EventArgs e)
		{
			Thread thread3;

			progressBar3.Value = 1;
			Thread.Sleep(200);
			thread3 	= new Thread(new ParameterizedThreadStart(ThreadProc3));
			thread3.Start(this);
	
		}

		/// <summary>
		/// Works like ButtonT1_Click, for bar 4 only.
		/// </summary>
		private void ButtonT4_Click(object sender, System.EventArgs e)
		{
			Thread thread4;

			progressBar4.Value = 1;
			Thread.Sleep(200);
			thread4 = new Thread(new ParameterizedThreadStart(ThreadProc4));
			thread4.Start(this);
		}


		private void Close_Click(object sender, System.EventArgs e)
		{
			// The Close button field hides the inherited Form.Close method, so the call has to go
			// through base to close the window.
			base.Close();
		}

		private void StopAll_Click(object sender, System.EventArgs e)
		{
		}
	}
}
