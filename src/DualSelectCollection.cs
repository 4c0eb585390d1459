using System;
using System.Collections;

namespace VelroRio.WinControls.DualSelectBox
{
	/// <summary>
	/// Represents the collection of DualSelectItem.
	/// </summary>
	public class DualSelectCollection : CollectionBase
	{		
		/// <summary>
		/// Adds a object to the end of the DualSelectCollection.
		/// </summary>
		/// <param name="item">The DualSelectItem object.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		public int Add(DualSelectItem item)
		{
            // Returns the index the item was placed at, which is the last position.
            return this.List.Add(item);
		}

		/// <summary>
		/// Inserts an element into the DualSelectCollection at the specified index.
		/// </summary>
		/// <param name="index">The new element should be inserted.</param>
		/// <param name="item">The DualSelectItem object.</param>
		public void Insert(int index, DualSelectItem item)
		{
			List.Insert(index, item);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the DualSelectCollection.
		/// </summary>
		/// <param name="item">The object to remove from the DualSelectCollection.</param>
		public void Remove(DualSelectItem item)
		{
			// CollectionBase throws an ArgumentException when the item is not in the collection.
			List.Remove(item);
		}

		/// <summary>
		/// Determines whether a DualSelectCollection contains a specific value.
		/// </summary>
		/// <param name="item">The object to locate in the DualSelectCollection</param>
		/// <returns>true if the value parameter is found in the DualSelectCollection; otherwise, false.</returns>
		public bool Contains(DualSelectItem item)
		{
			return List.Contains(item);
		}

		/// <summary>
		/// Searches for the specified item and returns the zero-based index of the first occurrence within the DualSelectCollection
		/// </summary>
		/// <param name="item">The item was searching for.</param>
		/// <returns>The zero-based index of the first occurrence of value within the DualSelectCollection, if found;
		/// otherwise, -1.
		/// </returns>
		public int IndexOf(DualSelectItem item)
		{
			return List.IndexOf(item);
		}
		
		/// <summary>
		/// Copies the entire DualSelectCollection to a compatible one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="items">The one-dimensional Array that is the destination of the elements copied from DualSelectCollection.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(DualSelectItem[] items, int index)
		{
			List.CopyTo(items, index);
		}

		/// <summary>
		/// Gets or sets the DualSelectItem at the specified index.
		/// </summary>
		public DualSelectItem this[int index]
		{
			get
			{
				// Out-of-range indexes throw an ArgumentOutOfRangeException from the inner list.
				return (DualSelectItem)List[index];
			}
			set
			{
				List[index] = value;
			}
		}									
	} 
}
