using System;
using System.Runtime.InteropServices;

namespace DorsaVia
{
	/// <summary>
	/// Shows and hides the device's task bar.
	/// </summary>
	public class TaskBarHelper
	{
		const int SW_HIDE = 0;
		const int SW_SHOW = 5;

		[DllImport("CoreDll")]
		private static extern IntPtr FindWindow(string className, string WindowsName);
		[DllImport("CoreDll")]
		private static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

		public static void Show()
		{
			// The task bar is looked up by its window class "HHTaskBar" on each call, so no handle
			// is kept between calls.
			ShowWindow(FindWindow("HHTaskBar", null), SW_SHOW);
		}

		public static void Hide()
		{
			ShowWindow(FindWindow("HHTaskBar", null), SW_HIDE);
		}
	}
}
