/*
 * Entry point that runs MainForm in a single-threaded apartment message loop.
 */
using System;
using System.Windows.Forms;

namespace selleren
{
	public class Program {
		[STAThread]
		public static void Main() {
			Application.Run(new MainForm());
		}
	}
}
