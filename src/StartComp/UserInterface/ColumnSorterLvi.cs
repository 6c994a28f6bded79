using StartComp.Tools;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Implements an item sorting for a list view control, listing 'ListViewItem' items.
	/// </summary>
	public abstract class ColumnSorterLvi : ColumnSorterBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ColumnSorter class.
		/// </summary>
		protected ColumnSorterLvi()
		{
		}
		#endregion

		#region Comparison
		/// <summary>
		/// Compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First 'ListViewItem' object to be compared.</param>
		/// <param name="y">Second 'ListViewItem' object to be compared.</param>
		/// <returns>The result of the comparison. Zero if equal, otherwise negative or positive.</returns>
		protected override int DoCompare(object x, object y)
		{
			ListViewItemEx listViewItemX = x as ListViewItemEx;
			ListViewItemEx listViewItemY = y as ListViewItemEx;

			// Items that are not ListViewItemEx, including null, compare equal rather than
			// throwing.
			if ((listViewItemX == null) || (listViewItemY == null))
			{
				return 0;
			}

			// Passes the typed items on to the overload below, which subclasses override per
			// column.
			return DoCompare(listViewItemX, listViewItemY);
		}

		/// <summary>
        /// Compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="listViewItemX">First 'ListViewItemEx' object to be compared.</param>
        /// <param name="listViewItemY">Second 'ListViewItemEx' object to be compared.</param>
        /// <returns>The result of the comparison. Zero if equal, otherwise negative or positive.</returns>
		protected virtual int DoCompare(ListViewItemEx listViewItemX, ListViewItemEx listViewItemY)
		{
			// Default for columns a subclass does not handle: the items compare equal.
			return 0;
		}
		#endregion
	}
}
