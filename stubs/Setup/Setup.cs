// Stand-in for a release's installer, the file that the stand-in update server hands out:
// it only says that it was started, and by which name.
using System;
using System.Windows.Forms;

namespace Stubs
{
	static class Setup
	{
		[STAThread]
		static void Main()
		{
			MessageBox.Show("Installer stand-in started as " + Environment.GetCommandLineArgs()[0] + ". It installs nothing.", "Setup");
		}
	}
}
