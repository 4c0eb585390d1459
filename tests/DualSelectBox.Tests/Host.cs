using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelroRio.WinControls.DualSelectBox;

// Windows Forms under Mono wants one UI thread at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Creates controls as a host program does, and acts on them as a user would.
/// </summary>
static class Host
{
	public static int NoticesClosed;

	/// <summary>
	/// A new DualSelectBox on a shown form. The licence notice that it may show is closed with its
	/// OK button.
	/// </summary>
	public static DualSelectBox Create()
	{
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form notice in Application.OpenForms)
				if (notice.Modal && notice.Text == "DualSelectBox licence")
					foreach (Control button in notice.Controls)
						if (button is Button)
						{
							NoticesClosed++;
							((Button)button).PerformClick();
							return;
						}
		};
		timer.Start();
		DualSelectBox box = new DualSelectBox();
		timer.Dispose();
		Form form = new Form();
		form.StartPosition = FormStartPosition.Manual;
		form.Location = new Point(0, 0);
		form.ClientSize = new Size(300, 300);
		form.Controls.Add(box);
		form.Show();
		Application.DoEvents();
		return box;
	}

	public static T Child<T>(DualSelectBox box, string name) where T : Control
	{
		return (T)box.Controls[name];
	}

	/// <summary>
	/// The texts that a list shows, joined by commas.
	/// </summary>
	public static string Texts(ListBox list)
	{
		string[] texts = new string[list.Items.Count];
		for (int n = 0; n < texts.Length; n++) texts[n] = list.GetItemText(list.Items[n]);
		return string.Join(",", texts);
	}

	/// <summary>
	/// The screen point in the middle of a list's item, or of the list for -1.
	/// </summary>
	public static string At(ListBox list, int index)
	{
		Rectangle item = list.RectangleToScreen(index < 0 ? list.ClientRectangle : list.GetItemRectangle(index));
		return (item.X + item.Width / 2) + " " + (item.Y + item.Height / 2);
	}

	/// <summary>
	/// Runs xdotool with the pointer and key actions given, pumping messages until it ends.
	/// </summary>
	public static void Xdo(string actions)
	{
		Process xdotool = Process.Start(new ProcessStartInfo("xdotool", actions) { UseShellExecute = false });
		while (!xdotool.HasExited) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
		for (int n = 0; n < 20; n++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
	}
}
