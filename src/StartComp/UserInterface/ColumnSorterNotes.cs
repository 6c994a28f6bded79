using StartComp.Data.RepositoryItems;
using System.Windows.Forms;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Implements a note listview column comparer class.
	/// </summary>
	public sealed class ColumnSorterNotes : ColumnSorterLvi
	{
		#region Helpers for user control needs
		/// <summary>
		/// Resets properties to default values.
		/// </summary>
		public override void Reset()
		{
			// Notes default to column 1, the creation time, newest first.
			ColumnToSort = 1;
			OrderOfSort = SortOrder.Descending;
		}
		#endregion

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
						return ( ObjectCompare.Compare(
							listViewItemX.SubItems[ColumnToSort].Text,
							listViewItemY.SubItems[ColumnToSort].Text));
					}

				case (1):
					{
						RepositoryItemNotes noteX = listViewItemX.Tag as RepositoryItemNotes;
						RepositoryItemNotes noteY = listViewItemY.Tag as RepositoryItemNotes;

						// If either tag is not a notes item, or the times are equal, control falls
						// through to the base result, which leaves the pair equal.
						if ((noteX != null) && (noteY != null))
						{
							// Sorts by the stored time, not by the cell text, so the order does
							// not depend on how the date is formatted for display.
							if (noteX.CreationTime < noteY.CreationTime)
							{
								return -1;
							}
							else if (noteX.CreationTime > noteY.CreationTime)
							{
								return 1;
							}
						}

						break;
					}

				case ( 2 ):
					{
						RepositoryItemNotes noteX = listViewItemX.Tag as RepositoryItemNotes;
						RepositoryItemNotes noteY = listViewItemY.Tag as RepositoryItemNotes;

						if ((noteX != null) && (noteY != null))
						{
							if (noteX.ModifiedTime < noteY.ModifiedTime)
							{
								return -1;
							}
							else if (noteX.ModifiedTime > noteY.ModifiedTime)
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
