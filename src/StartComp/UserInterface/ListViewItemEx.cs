using System.Runtime.Serialization;
using System.Windows.Forms;
using StartComp.Data.Interfaces;
using System;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Feed user state object for reporting progress with a background worker.
	/// </summary>
	public sealed class FeedUserState
	{
		/// <summary>
		/// Captures the name of the currently feeded repository.
		/// </summary>
		private string currentFeedName;

		/// <summary>
		/// Captures the number of the currently feeded repository.
		/// </summary>
		private int currentFeedNum;

		/// <summary>
		/// Captures the maximum number of all repositories to feed.
		/// </summary>
		private int maxFeeds;

		/// <summary>
		/// Initializes a new instance of the FeedUserState class.
		/// </summary>
		public FeedUserState(string name, int feedCount, int allFeedsCount)
		{
			CurrentFeedName = name;
			CurrentFeedNum = feedCount;
			MaxFeeds = allFeedsCount;
		}

		/// <summary>
		/// Gets or sets the name of the currently feeded repository.
		/// </summary>
		public string CurrentFeedName
		{
			get
			{
				return currentFeedName;
			}

			set
			{
				currentFeedName = value;
			}
		}

		/// <summary>
		/// Gets or sets the number of the currently feeded repository.
		/// </summary>
		public int CurrentFeedNum
		{
			get
			{
				return currentFeedNum;
			}

			set
			{
				currentFeedNum = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of all repositories to feed.
		/// </summary>
		public int MaxFeeds
		{
			get
			{
				return maxFeeds;
			}

			set
			{
				maxFeeds = value;
			}
		}
	}

	/// <summary>
	/// Implements an extended list view item that can keep an item object as tag.
	/// </summary>
	[Serializable()]
	public sealed class ListViewItemEx : ListViewItem, ICloneable
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ListViewItemEx class
		/// </summary>
		public ListViewItemEx()
		{
		}

		/// <summary>
		/// Initializes a new instance of the ListViewItemEx class.
		/// </summary>
		/// <param name="repositoryItem">The object to be used as tag object.</param>
		public ListViewItemEx(IRepositoryItem repositoryItem) : base(repositoryItem.Text)
		{
			// repositoryItem must not be null, because its Text is already read in the base
			// constructor call.
			this.Tag = repositoryItem;
		}

		/// <summary>
		/// Initializes a new instance of the ListViewItemEx class with serialized data.
		/// </summary>
		/// <param name="info">The 'SerializationInfo' that holds the serialized object data
		/// about the exception being thrown.</param>
		/// <param name="context">The 'StreamingContext' that contains contextual information
		/// about the source or destination.</param>
		private ListViewItemEx(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Implementation of interface ICloneable (overriding base implementation)
		/// <summary>
		/// Creates a copy of this item.
		/// </summary>
		/// <returns>The copied item.</returns>
		public override object Clone()
		{
			// The copy is built here rather than by the base clone, which under Mono creates a plain
			// ListViewItem and drops the group. It takes what the program sets on its items.
			ListViewItemEx clone = new ListViewItemEx();
			clone.Text = Text;
			for (int index = 1; index < SubItems.Count; index++)
			{
				clone.SubItems.Add(SubItems[index].Text);
			}
			clone.Tag = Tag;
			clone.Group = Group;
			clone.ImageIndex = ImageIndex;
			clone.Font = Font;
			clone.Checked = Checked;

			return clone;
		}
		#endregion

		#region Implementation of ISerializable interface
		/// <summary>
		/// Populates a 'SerializationInfo' with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The 'SerializationInfo' to populate with data.</param>
		/// <param name="context">The destination (see 'StreamingContext') for this serialization.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
		#endregion
	}
}
