/*
 * Runs the message loop with a new Form1 as the main window, on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace Priverix
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
