using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Parent class for implementing a column comparer class for list view controls.
	/// </summary>
	public abstract class ColumnSorterBase : IComparer
	{
		#region Data member declarations
		/// <summary>
		/// The column to sort.
		/// </summary>
		private int columnToSort;

		/// <summary>
		/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
		/// </summary>
		private SortOrder orderOfSort;

		/// <summary>
		/// The object for doing the comparing.
		/// </summary>
		private CaseInsensitiveComparer objectCompare;
		#endregion

		#region Constructor, properties and general methods
		/// <summary>
		/// Initializes a new instance of the ColumnSorter class.
		/// </summary>
		protected ColumnSorterBase()
		{
			this.columnToSort = 0;
			this.orderOfSort = SortOrder.None;
			// The invariant culture keeps case folding the same whatever the user's regional
			// settings are, so the sort order does not change between machines.
			this.objectCompare = new CaseInsensitiveComparer(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets or sets the number of the column to which to apply the sorting operation (defaults to '0').
		/// </summary>
		public int ColumnToSort
		{
			get
			{
				return columnToSort;
			}

			set
			{
				columnToSort = value;
			}
		}

		/// <summary>
		/// Gets or sets the order in which to sort (defaults to 'None').
		/// </summary>
		public SortOrder OrderOfSort
		{
			get
			{
				return orderOfSort;
			}

			set
			{
				orderOfSort = value;
			}
		}

		/// <summary>
		/// Gets the CaseInsensitiveComparer object (providing a case insensitive comparison operator).
		/// </summary>
		protected CaseInsensitiveComparer ObjectCompare
		{
			get
			{
				return this.objectCompare;
			}
		}	
		#endregion

		#region Implementation of interface IComparer
		/// <summary>
		/// Compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared.</param>
		/// <param name="y">Second object to be compared.</param>
		/// <returns>The result of the comparison. Zero if equal, otherwise negative or positive.</returns>
		public int Compare(object x, object y)
		{
			int compareResult = 0;

			// DoCompare gives the ascending result; the sign is flipped below for a descending
			// sort.
			compareResult = DoCompare(x, y);

			if ( this.orderOfSort == SortOrder.Ascending )
			{
				return compareResult;
			}
			else if ( this.orderOfSort == SortOrder.Descending )
			{
				return (-compareResult);
			}
			else
			{
				// With SortOrder.None every pair compares equal, so the list keeps no defined
				// order. This is the state a new sorter starts in until OrderOfSort is set.
				return 0;
			}
		}
		#endregion

		#region Helpers for user control needs
		/// <summary>
		/// Resets properties to default values.
		/// </summary>
		public virtual void Reset()
		{
			// Unlike the constructor, a reset turns sorting on (ascending by the first column)
			// instead of leaving the order at None.
			this.columnToSort = 0;
			this.orderOfSort = SortOrder.Ascending;
		}
		#endregion

		#region Comparison
		/// <summary>
		/// Overide this function to implement the performing of a comparison.
		/// </summary>
		/// <param name="x">First object to be compared.</param>
		/// <param name="y">Second object to be compared.</param>
		/// <returns>The result of the comparison. Zero if equal, otherwise negative or positive.</returns>
		protected virtual int DoCompare(object x, object y)
		{
			// Base result: every pair compares equal. Subclasses return this for columns they do
			// not handle.
			return 0;
		}
		#endregion
	}
}
