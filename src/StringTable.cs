namespace VelroRio.Text
{
	/// <summary>
	/// The fixed texts of the DualSelectBox library: filter expressions, the column names of a
	/// converted table and the messages that Conversion throws.
	/// </summary>
	internal static class StringTable
	{
		/// <summary>
		/// Filter of the available list: {0} flag column, {1} false, {2} display column, {3} typed
		/// text with its quotes doubled.
		/// </summary>
		public static string ResourceText06() { return "[{0}] = {1} AND [{2}] LIKE '%{3}%'"; }

		/// <summary>
		/// Filter on the flag column: {0} the column, {1} a bool.
		/// </summary>
		public static string ResourceText07() { return "[{0}] = {1}"; }

		/// <summary>
		/// Column of the value shown in a converted table.
		/// </summary>
		public static string ResourceText08() { return "Value"; }

		/// <summary>
		/// Column of the selected flag in a converted table.
		/// </summary>
		public static string ResourceText09() { return "Selected"; }

		/// <summary>
		/// Column of the tooltip in a converted table.
		/// </summary>
		public static string ResourceText10() { return "Tooltip"; }

		public static string ResourceText28() { return "The object is not a DualSelectCollection."; }

		/// <summary>
		/// Follows a column name.
		/// </summary>
		public static string ResourceText29() { return " column is missing from the table."; }

		/// <summary>
		/// Follows a column name.
		/// </summary>
		public static string ResourceText30() { return " column has the wrong data type."; }

		public static string ResourceText31() { return "The target is neither an Array nor an IList."; }

		public static string ResourceText32() { return "The source is not a DualSelectCollection, Array or IList."; }
	}
}
