using System;

namespace VelroRio.WinControls.DualSelectBox
{
	/// <summary>
	/// The direction an item was moved in.
	/// </summary>
	public enum Directions
	{
		ToSelected,
		ToAvailabled
	}

	/// <summary>
	/// Represents the method that handles the DualSelectBox.OnItemUpdated event.
	/// </summary>
	public delegate void ItemUpdatedEventHandler(object sender, ItemUpdatedEventArgs e);

	/// <summary>
	/// Provides data for the event DualSelectBox.OnItemUpdated
	/// </summary>
	public class ItemUpdatedEventArgs : System.EventArgs 
	{
        /// <summary>
        /// Initializes a new instance of the ItemUpdatedEventArgs class.
        /// </summary>
        /// <param name="direction">The direction the item was moved in.</param>
        /// <param name="itemValue">The display value of the moved item.</param>
        /// <param name="itemSelected">The new selection status of the moved item.</param>
		public ItemUpdatedEventArgs(Directions direction, string itemValue, bool itemSelected)
		{
			// Direction and value are fixed at construction. Only the selection state can be
			// changed afterwards.
			directionCore = direction;
			itemValueCore = itemValue;
			itemSelectedCore = itemSelected;
		}

		private Directions directionCore;
		/// <summary>
		/// The property of event argument to determine direction of moved item(s).
		/// </summary>
		public Directions Direction
		{
			get
			{
				return directionCore;
			}
		}

		private string itemValueCore;
		/// <summary>
		/// The property of event argument to determine value of moved item(s).
		/// </summary>
		public string ItemValue
		{
			get
			{
				return itemValueCore;
			}
		}
		
		/// <summary>
		/// This is the flag value after the move, so true means the item is now in the selected
		/// list. A handler that changes it sets the row's flag to the new value.
		/// </summary>
		private bool itemSelectedCore;
		/// <summary>
		/// The property of event argument to determine selection status of removed item(s).
		/// </summary>
		public bool ItemSelected
		{
			get
			{
				return itemSelectedCore;
			}
			set
			{
				itemSelectedCore = value;
			}
		}
	}
}
