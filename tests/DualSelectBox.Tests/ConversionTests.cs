/*
 * Checks how Conversion turns the sources a DualSelectBox accepts into a DataTable with Value,
 * Selected and Tooltip columns, and how it turns that table back. It also checks the plain
 * Exception messages from StringTable that Conversion throws for a wrong source type, a wrong
 * target type and wrong columns.
 */
using System;
using System.Collections;
using System.Data;
using VelroRio.WinControls.DualSelectBox;
using Xunit;

public class ConversionTests
{
	[Fact]
	public void ConvertsBetweenSourcesAndTables()
	{
		DualSelectCollection items = new DualSelectCollection();
		items.Add(new DualSelectItem("a", "1", "tip a", false));
		items.Add(new DualSelectItem("b", "2", "tip b", true));
		DataTable table = Conversion.DataTableFromObject(items);
		// Row 1 is the second item: its text, its flag and its tooltip, in that order. The value
		// "2" is not part of the row.
		Assert.Equal(new object[] { "b", true, "tip b" }, table.Rows[1].ItemArray);
		table.Rows[0][1] = true;
		table.Rows[1][1] = false;
		object current = items;
		// The flags edited in the table are written back into the same items instance, so the
		// asserts read them through items.
		Conversion.DualSelectCollectionFromDataTable(table, ref current);
		Assert.True(items[0].Selected);
		Assert.False(items[1].Selected);

		object unselected = null, selected = null;
		// After the edits, "a" is true and "b" is false. A string-array target therefore gives
		// unselected { "b" } and selected { "a" }, both as string arrays.
		Conversion.ObjectsFromDataTable(table, new string[0], ref unselected, ref selected);
		Assert.Equal(new[] { "b" }, (string[])unselected);
		Assert.Equal(new[] { "a" }, (string[])selected);
		// A plain list converts with every row unselected. An ArrayList target therefore puts both
		// values in unselected and leaves selected empty.
		table = Conversion.DataTableFromObject(new ArrayList { "x", "y" });
		Conversion.ObjectsFromDataTable(table, new ArrayList(), ref unselected, ref selected);
		Assert.Equal(new ArrayList { "x", "y" }, (ArrayList)unselected);
		Assert.Empty((ArrayList)selected);
		// A null source gives a null table instead of an exception.
		Assert.Null(Conversion.DataTableFromObject(null));
	}

	[Fact]
	public void ThrowsItsMessagesForWrongTypesAndColumns()
	{
		DataTable table = Conversion.DataTableFromObject(new[] { "x" });
		object unselected = null, selected = null, current = "x";
		Assert.Equal("The source is not a DualSelectCollection, Array or IList.",
			Assert.Throws<Exception>(() => Conversion.DataTableFromObject(5)).Message);
		Assert.Equal("The target is neither an Array nor an IList.",
			Assert.Throws<Exception>(() => Conversion.ObjectsFromDataTable(table, 5, ref unselected, ref selected)).Message);
		Assert.Equal("The object is not a DualSelectCollection.",
			Assert.Throws<Exception>(() => Conversion.DualSelectCollectionFromDataTable(table, ref current)).Message);

		// The column checks run in order: a missing Value column is reported before its type is
		// checked. The message is the column name followed by ResourceText29 or ResourceText30.
		DataTable wrong = new DataTable();
		wrong.Columns.Add("Selected", typeof(bool));
		Assert.Equal("Value column is missing from the table.",
			Assert.Throws<Exception>(() => Conversion.ObjectsFromDataTable(wrong, new string[0], ref unselected, ref selected)).Message);
		wrong.Columns.Add("Value", typeof(int));
		Assert.Equal("Value column has the wrong data type.",
			Assert.Throws<Exception>(() => Conversion.ObjectsFromDataTable(wrong, new string[0], ref unselected, ref selected)).Message);
	}
}
