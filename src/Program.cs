namespace WindowsForms3
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Starts the program with its window.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
