using StartComp.Data.RepositoryItems;
using StartComp.Tools;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Implements a device listview column comparer class.
	/// </summary>
	public sealed class ColumnSorterDevices : ColumnSorterLvi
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
			// Column 0 sorts as text. Columns 1 and 2 sort by the size value parsed from the cell
			// text, and any other column leaves the items equal.
			switch ( ColumnToSort )
			{
				case ( 0 ):
					{
						return ( ObjectCompare.Compare(
							listViewItemX.SubItems[ColumnToSort].Text,
							listViewItemY.SubItems[ColumnToSort].Text));
					}

				case ( 1 ):
				case ( 2 ):
					{
						return DoNumeralCompare(
							listViewItemX,
							listViewItemY);
					}

				default:
					{
						return ( base.DoCompare(
							listViewItemX,
							listViewItemY));
					}
			}
		}

		/// <summary>
		/// Compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="listViewItemX">First 'ListViewItem' object to be compared.</param>
		/// <param name="listViewItemY">Second 'ListViewItem' object to be compared.</param>
		/// <returns>The result of the comparison. Zero if equal, otherwise nagative or positive.</returns>
		private int DoNumeralCompare(ListViewItemEx listViewItemX, ListViewItemEx listViewItemY)
		{
			int compareResult = 0;

			// The cell text is converted back to a number, so that for example a 2-unit cell sorts
			// before a 10-unit cell instead of by character order.
			long sizeX = SizeString.GetSizeLong(
				listViewItemX.SubItems[ColumnToSort].Text);
			long sizeY = SizeString.GetSizeLong(
				listViewItemY.SubItems[ColumnToSort].Text);

			// Compares the two values explicitly rather than returning their difference, which
			// could overflow an int.
			if ( sizeX < sizeY )
			{
				compareResult = -1;
			}
			else if ( sizeX > sizeY )
			{
				compareResult = 1;
			}

			return compareResult;
		}
		#endregion
	}
}
