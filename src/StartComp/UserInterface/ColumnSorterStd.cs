namespace StartComp.UserInterface
{
	/// <summary>
	/// Implements a string column comparer class.
	/// </summary>
	public sealed class ColumnSorterStd : ColumnSorterLvi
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
				case (0):
				{
					// Only column 0 is sorted, case-insensitively as text. Every other column
					// compares equal.
					return ( ObjectCompare.Compare(
						listViewItemX.SubItems[ColumnToSort].Text,
						listViewItemY.SubItems[ColumnToSort].Text));
				}

				default:
				{
					return ( base.DoCompare(
						listViewItemX,
						listViewItemY));
				}
			}
		}
		#endregion
	}
}
