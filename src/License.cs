using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VelroRio.WinControls.DualSelectBox
{
	/// <summary>
	/// The licence notice of the DualSelectBox control.
	/// </summary>
	internal static class License
	{
		private static bool shown = false;

		/// <summary>
		/// Shows the licence notice the first time it is called in a process; later calls show nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void ShowMessageOnce()
		{
			if (shown) return;
			shown = true;
			MessageBox.Show("DualSelectBox control library.\nThis control is licensed software; use it under the terms of its licence.",
				"DualSelectBox licence");
		}
	}
}
