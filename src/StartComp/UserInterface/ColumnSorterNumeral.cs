using StartComp.Data.Interfaces;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Implements a numeral sorter by the original number of the items.
	/// </summary>
	public sealed class ColumnSorterNumeral : ColumnSorterLvi
	{
		#region Comparison
		/// <summary>
		/// Compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="listViewItemX">First 'ListViewItemEx' object to be compared.</param>
		/// <param name="listViewItemY">Second 'ListViewItemEx' object to be compared.</param>
		/// <returns>The result of the comparison. Zero if equal, otherwise negative or positive.</returns>
		protected override int DoCompare(ListViewItemEx listViewItemX, ListViewItemEx listViewItemY)
		{
			switch ( ColumnToSort )
			{
				case ( 0 ):
					{
						// Column 0 sorts by the item's original number, not by its displayed text.
						// A pair whose tags are not repository items, or whose numbers are equal,
						// falls through to the base result.
						IRepositoryItem itemX = listViewItemX.Tag as IRepositoryItem;
						IRepositoryItem itemY = listViewItemY.Tag as IRepositoryItem;

						if ((itemX != null) && (itemY != null))
						{
							if (itemX.OriginalNumber < itemY.OriginalNumber)
							{
								return -1;
							}
							else if (itemX.OriginalNumber > itemY.OriginalNumber)
							{
								return 1;
							}
						}

						break;
					}
			}

			return ( base.DoCompare(
				listViewItemX,
				listViewItemY));
		}
		#endregion
	}
}
