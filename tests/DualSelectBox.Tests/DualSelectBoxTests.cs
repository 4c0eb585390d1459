/*
 * Drives a DualSelectBox on a shown form through its public members and its named child controls.
 * It checks layout; binding of tables, data sets, arrays, lists and DualSelectCollections; moves
 * by buttons, double-click, drag and filter; tooltips; and the ItemUpdated events. Each test gets
 * its own box from Host.Create, records every event as "direction value selected" text, and
 * disposes the hosting form at the end. The pointer tests send real input through Host.Xdo at
 * screen points from Host.At, so they need a display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using VelroRio.WinControls.DualSelectBox;
using Xunit;

public class DualSelectBoxTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts with a fresh box and an empty
	/// event list.
	/// </summary>
	readonly DualSelectBox box = Host.Create();
	readonly List<string> events = new List<string>();

	public DualSelectBoxTests()
	{
		box.OnItemUpdated += delegate(object sender, ItemUpdatedEventArgs e)
		{
			events.Add(e.Direction + " " + e.ItemValue + " " + e.ItemSelected);
		};
	}

	public void Dispose()
	{
		box.FindForm().Dispose();
	}

	ListBox Available { get { return Host.Child<ListBox>(box, "lbAvailabledListCore"); } }
	ListBox Selected { get { return Host.Child<ListBox>(box, "lbSelectedListCore"); } }

	void Click(string button)
	{
		Host.Child<Button>(box, button).PerformClick();
	}

	/// <summary>
	/// Three rows are unselected and only "date" is selected, which is the split that AssertSplit
	/// expects.
	/// </summary>
	static DataTable Fruits()
	{
		DataTable table = new DataTable("T");
		table.Columns.Add("Name", typeof(string));
		table.Columns.Add("Sel", typeof(bool));
		table.Columns.Add("Tip", typeof(string));
		table.Rows.Add("apple", false, "red");
		table.Rows.Add("banana", false, "yellow");
		table.Rows.Add("cherry", false, "dark");
		table.Rows.Add("date", true, "brown");
		return table;
	}

	static DualSelectCollection Items()
	{
		DualSelectCollection items = new DualSelectCollection();
		items.Add(new DualSelectItem("a", "1", "tip a", false));
		items.Add(new DualSelectItem("b", "2", "tip b", true));
		items.Add(new DualSelectItem("c", "3", "tip c", false));
		return items;
	}

	void AssertSplit(DualSelectBox box)
	{
		Assert.Equal("apple,banana,cherry", Host.Texts(Host.Child<ListBox>(box, "lbAvailabledListCore")));
		Assert.Equal("date", Host.Texts(Host.Child<ListBox>(box, "lbSelectedListCore")));
	}

	[Fact]
	public void NewBoxShowsTheNoticeOnceAndLaysOutItsParts()
	{
		// The counter is static and counts across the whole test process. It stays at 1 whichever
		// test created the first box, because the notice is shown once per process.
		Host.Create().FindForm().Dispose();
		Assert.Equal(1, Host.NoticesClosed);
		Assert.Equal("Available:", Host.Child<Label>(box, "lblAvaibledListHeadCore").Text);
		Assert.Equal("Selected:", Host.Child<Label>(box, "lblSelectedListHeadCore").Text);
		string[] buttons = { "btnMoveToToSelectedAllCore", "btnMoveToToSelectedCore", "btnMoveToToAvailabledCore", "btnMoveToToAvailabledAllCore" };
		Assert.Equal(new[] { ">>", ">", "<", "<<" }, Array.ConvertAll(buttons, name => Host.Child<Button>(box, name).Text));
		Image bitmap = new ToolboxBitmapAttribute(typeof(DualSelectBox), "DualSelectBox").GetImage(typeof(DualSelectBox));
		Assert.Equal(new Size(16, 16), bitmap.Size);

		box.Size = new Size(100, 100);
		// A request for 100 by 100 ends as 230 by 250. With width 230 each list is 83 wide, the
		// buttons start at 83+8=91 and the selected list at 230-83=147.
		Assert.Equal(new Size(230, 250), box.Size);
		TextBox filter = Host.Child<TextBox>(box, "tbFilterCore");
		int headHeight = box.Font.Height + 8;
		Assert.Equal(new Rectangle(0, headHeight, 83, filter.Height), filter.Bounds);
		Assert.Equal(new Point(147, headHeight + filter.Height + 8), Selected.Location);
		Assert.Equal(83, Selected.Width);
		Assert.Equal(new Point(91, 67), Host.Child<Button>(box, buttons[0]).Location);
		// Hiding the filter moves the available list up to the head height.
		box.IsFilterBoxVisible = false;
		Assert.Equal(headHeight, Available.Top);
		box.AvailabledListHead = "";
		Assert.Equal(headHeight, Available.Top);
		box.SelectedListHead = " ";
		// Once both heads are blank, and a single space counts as blank, the lists start at 0.
		Assert.Equal(0, Available.Top);
		box.SelectedListHead = "A long header that wraps";
		// The long head wraps to three lines within 83 pixels. That sets the top of both lists at
		// three font heights plus 8.
		Assert.Equal(3 * box.Font.Height + 8, Available.Top);
	}

	[Fact]
	public void BindsADataTableBySetBindingOrByProperties()
	{
		box.SetBinding(Fruits(), "Name", "Sel");
		AssertSplit(box);

		DualSelectBox byProperties = Host.Create();
		byProperties.DataSource = Fruits();
		byProperties.DisplayMember = "Name";
		byProperties.SelectedMember = "Sel";
		AssertSplit(byProperties);
		byProperties.FindForm().Dispose();

		// A source of an unsupported type throws a plain Exception with this message.
		Exception error = Assert.Throws<Exception>(() => box.SetBinding(5, "Name", "Sel"));
		Assert.Equal("Incorrect DataSource type!", error.Message);
	}

	[Fact]
	public void BindsADataSetByTableAndColumn()
	{
		DataSet set = new DataSet();
		set.Tables.Add(Fruits());
		// For a DataSet, each member names its table and column as "Table.Column".
		box.SetBinding(set, "T.Name", "T.Sel");
		AssertSplit(box);
	}

	[Fact]
	public void ArraysAndListsGetTheirSplitBackFromToBaseType()
	{
		// With null members, every element shows in the available list. ToBaseType returns the
		// unselected and selected parts in DisplayMember and SelectedMember, as string arrays even
		// for an int array.
		box.SetBinding(new int[] { 1, 2, 3 }, null, null);
		Assert.Equal("1,2,3", Host.Texts(Available));
		Available.SetSelected(0, true);
		Click("btnMoveToToSelectedCore");
		box.ToBaseType();
		Assert.Equal(new[] { "2", "3" }, (string[])box.DisplayMember);
		Assert.Equal(new[] { "1" }, (string[])box.SelectedMember);

		// Assigning only DataSource rebinds the box, and the split of an ArrayList comes back as
		// ArrayLists.
		box.DataSource = new ArrayList { "p", "q" };
		Click("btnMoveToToSelectedAllCore");
		box.ToBaseType();
		Assert.Empty((ArrayList)box.DisplayMember);
		Assert.Equal(new ArrayList { "p", "q" }, (ArrayList)box.SelectedMember);
	}

	[Fact]
	public void ADualSelectCollectionGetsItsFlagsBack()
	{
		DualSelectCollection byProperty = Items();
		box.DataSource = byProperty;
		Assert.Equal("a,c", Host.Texts(Available));
		Assert.Equal("b", Host.Texts(Selected));
		// After the move all, the selected list reads a, b, c, so index 1 is "b". Moving it back
		// gives the flags true, false, true.
		Click("btnMoveToToSelectedAllCore");
		Selected.SetSelected(1, true);
		Click("btnMoveToToAvailabledCore");
		box.ToBaseType();
		Assert.Equal(new[] { true, false, true }, new[] { byProperty[0].Selected, byProperty[1].Selected, byProperty[2].Selected });

		DualSelectCollection bySetBinding = Items();
		box.SetBinding(bySetBinding, null, null);
		Click("btnMoveToToAvailabledAllCore");
		box.ToBaseType();
		Assert.False(bySetBinding[1].Selected);
	}

	[Fact]
	public void ButtonsMoveItemsAndRaiseOneEventPerItem()
	{
		box.SetBinding(Fruits(), "Name", "Sel");
		Available.SetSelected(0, true);
		Available.SetSelected(2, true);
		// Only the selected rows move, in list order, with one event each. The next move all then
		// raises an event only for banana, the one item left.
		Click("btnMoveToToSelectedCore");
		Assert.Equal("banana", Host.Texts(Available));
		Click("btnMoveToToSelectedAllCore");
		Selected.SetSelected(0, true);
		Click("btnMoveToToAvailabledCore");
		Click("btnMoveToToAvailabledAllCore");
		Assert.Equal("apple,banana,cherry,date", Host.Texts(Available));
		Assert.Equal(new[] { "ToSelected apple True", "ToSelected cherry True", "ToSelected banana True", "ToAvailabled apple False",
			"ToAvailabled banana False", "ToAvailabled cherry False", "ToAvailabled date False" }, events);
	}

	[Fact]
	public void AHandlerThatSetsItemSelectedKeepsTheItemWhereItWas()
	{
		box.SetBinding(Fruits(), "Name", "Sel");
		// This handler runs after the recording one. Banana's event is therefore recorded as True,
		// yet its cleared flag keeps banana in the available list.
		box.OnItemUpdated += delegate(object sender, ItemUpdatedEventArgs e) { if (e.ItemValue == "banana") e.ItemSelected = false; };
		Click("btnMoveToToSelectedAllCore");
		Assert.Equal("banana", Host.Texts(Available));
		Assert.Contains("ToSelected banana True", events);
	}

	/// <summary>
	/// Presses, moves 12 pixels down to start the drag, moves to the target, nudges 2 pixels and
	/// releases. The optional keys stay held throughout, and the sleeps let the form handle each
	/// step.
	/// </summary>
	void Drag(string from, string to, string keys)
	{
		Host.Xdo((keys == null ? "" : "keydown " + keys + " ") + "mousemove " + from + " mousedown 1 sleep 0.2 mousemove_relative 0 12 sleep 0.2 mousemove "
			+ to + " sleep 0.3 mousemove_relative 2 2 sleep 0.3 mouseup 1" + (keys == null ? "" : " keyup " + keys));
	}

	[Fact]
	public void DoubleClickAndDragMoveItems()
	{
		box.SetBinding(Fruits(), "Name", "Sel");
		Host.Xdo("mousemove " + Host.At(Available, 0) + " click 1");
		// Clicking apple and then shift-dragging from cherry carries the range apple to cherry.
		// This gives three ToSelected events.
		Drag(Host.At(Available, 2), Host.At(Selected, -1), "shift");
		Assert.Equal("", Host.Texts(Available));
		// A double-click on banana in the selected list moves it back and raises one ToAvailabled
		// event.
		Host.Xdo("mousemove " + Host.At(Selected, 1) + " click --repeat 2 --delay 100 1");
		Assert.Equal("banana", Host.Texts(Available));
		Host.Xdo("mousemove " + Host.At(Selected, 2) + " click 1");
		Drag(Host.At(Available, 0), Host.At(Selected, -1), "shift");
		Assert.Equal("", Host.Texts(Available));
		Assert.Equal(new[] { "ToSelected apple True", "ToSelected banana True", "ToSelected cherry True", "ToAvailabled banana False",
			"ToSelected banana True" }, events);
	}

	[Fact]
	public void ADragCarriesTheSelectionAndThePressedItemOnlyToTheOtherList()
	{
		box.SetBinding(Fruits(), "Name", "Sel");
		// Dropping on the list the drag started from moves nothing and raises no event.
		Drag(Host.At(Available, 0), Host.At(Available, -1), null);
		Assert.Equal("apple,banana,cherry", Host.Texts(Available));
		Assert.Empty(events);

		Available.SetSelected(0, true);
		Available.SetSelected(2, true);
		// The ctrl-drag starts on banana while apple and cherry are selected, so all three move.
		Drag(Host.At(Available, 1), Host.At(Selected, -1), "ctrl");
		Assert.Equal("", Host.Texts(Available));
		Assert.Equal(3, events.Count);
	}

	[Fact]
	public void TheFilterBoxKeepsTheAvailableItemsThatContainItsText()
	{
		DataTable table = Fruits();
		// The quote in this row checks that a typed quote still matches; ResourceText06 takes the
		// text with its quotes doubled.
		table.Rows.Add("o'clock", false, "time");
		box.SetBinding(table, "Name", "Sel");
		TextBox filter = Host.Child<TextBox>(box, "tbFilterCore");
		filter.Text = "an";
		Assert.Equal("banana", Host.Texts(Available));
		filter.Text = "'";
		Assert.Equal("o'clock", Host.Texts(Available));
		// The filter narrows only the available list, and an empty text shows every available item
		// again.
		Assert.Equal("date", Host.Texts(Selected));
		filter.Text = "";
		Assert.Equal("apple,banana,cherry,o'clock", Host.Texts(Available));
	}

	[Fact]
	public void HoveringAnItemShowsItsTooltip()
	{
		// The tooltip component is a private field, so it is read by reflection.
		ToolTip toolTip = (ToolTip)typeof(DualSelectBox).GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		DataSet set = new DataSet();
		set.Tables.Add(Fruits());
		box.SetBinding(set, "T.Name", "T.Sel");
		box.ToolTipDisplayMember = "T.Tip";
		Host.Xdo("mousemove " + Host.At(Available, 1));
		Assert.Equal("yellow", toolTip.GetToolTip(Available));

		box.SetBinding(Items(), null, null);
		// The collection's items carry their own tooltips. Available holds a and c, so index 1
		// shows "tip c".
		Host.Xdo("mousemove " + Host.At(Available, 1));
		Assert.Equal("tip c", toolTip.GetToolTip(Available));

		box.SetBinding(Fruits(), "Name", "Sel");
		box.ToolTipDisplayMember = "Tip";
		Host.Xdo("mousemove " + Host.At(Selected, 0));
		Assert.Equal("brown", toolTip.GetToolTip(Selected));
	}
}
