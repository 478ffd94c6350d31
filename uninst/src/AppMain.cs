/*
 * Starts msiexec to uninstall one product by its product code, then exits without waiting.
 */
using System;

//Main application
namespace uninst
{
	class AppMain
	{
		[STAThread]
		static void Main(string[] args)
		{
			System.Diagnostics.Process proc = null;
			try
			{
				proc = System.Diagnostics.Process.Start("msiexec.exe","/x {3DF1F951-DE32-4429-9543-2283AACDC430}");
				// Close releases only this process handle, so the uninstall keeps running after
				// Main returns.
				proc.Close();
			}
			catch {}
		}
	}
}
