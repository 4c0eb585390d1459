/*
 * Builds a form filled by one DualSelectBox bound to one unselected item per command-line
 * argument, and prints each move event. When the form closes, it writes the box's split back into
 * the items and prints each item's text and Selected flag.
 */
using System;
using System.Windows.Forms;
using VelroRio.WinControls.DualSelectBox;

namespace DualSelectBoxExample
{
	/// <summary>
	/// Hosts a DualSelectBox over one item per command-line argument.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Form form = new Form();
			form.Text = "DualSelectBox example";
			DualSelectBox box = new DualSelectBox();
			box.Dock = DockStyle.Fill;
			form.Controls.Add(box);

			DualSelectCollection items = new DualSelectCollection();
			for (int n = 0; n < args.Length; n++)
			{
				items.Add(new DualSelectItem(args[n], args[n], "Item " + (n + 1) + " of " + args.Length, false));
			}
			box.SetBinding(items, null, null);

			box.OnItemUpdated += delegate(object sender, ItemUpdatedEventArgs e)
			{
				Console.WriteLine("{0} {1} {2}", e.Direction, e.ItemValue, e.ItemSelected);
			};
			form.FormClosed += delegate
			{
				// This call comes before the loop so that the items' Selected flags match the
				// lists as the user left them.
				box.ToBaseType();
				foreach (DualSelectItem item in items)
				{
					Console.WriteLine("{0} {1}", item.Text, item.Selected);
				}
			};
			Application.Run(form);
		}
	}
}
