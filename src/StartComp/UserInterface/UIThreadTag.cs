using StartComp.Data.Base;

namespace StartComp.UserInterface
{
	/// <summary>
	/// Handles transfer of information from background thread to UI thread.
	/// </summary>
	public sealed class UIThreadTag
	{
		#region Data member declarations
		/// <summary>
		/// Captures the repository after the load.
		/// </summary>
		private Repository toViewMode;

		/// <summary>
		/// The set of UI parts that need an update.
		/// </summary>
		private UIPart userInterfaceParts;

		/// <summary>
		/// Whether to force reload.
		/// </summary>
		private bool forceReload;
		#endregion

		#region Constructor and properties
		/// <summary>
		/// Initializes a new instance of the UIThreadTag class.
		/// </summary>
		public UIThreadTag(Repository toViewMode, UIPart userInterfaceParts)
		{
			// This constructor leaves forceReload false.
			this.toViewMode = toViewMode;
			this.userInterfaceParts = userInterfaceParts;
		}

		/// <summary>
		/// Initializes a new instance of the UIThreadTag class.
		/// </summary>
		public UIThreadTag(Repository toViewMode, UIPart userInterfaceParts, bool forceReload)
		{
			this.toViewMode = toViewMode;
			this.userInterfaceParts = userInterfaceParts;
			this.forceReload = forceReload;
		}

		/// <summary>
		/// Gets or sets the repository after the load.
		/// </summary>
		public Repository ToViewMode
		{
			get
			{
				return toViewMode;
			}

			set
			{
				toViewMode = value;
			}
		}

		/// <summary>
		/// Gets or sets the set of UI parts that need an update.
		/// </summary>
		public UIPart UserInterfaceParts
		{
			get
			{
				return userInterfaceParts;
			}

			set
			{
				userInterfaceParts = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to force reload.
		/// </summary>
		public bool ForceReload
		{
			get
			{
				return forceReload;
			}

			set
			{
				forceReload = value;
			}
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Checks a part if to load.
		/// </summary>
		/// <param name="userInterfacePart">The flag to test.</param>
		/// <returns>True if the part is to be loaded.</returns>
		public bool IsPartToLoad(UIPart userInterfacePart)
		{
			// True only when every flag in userInterfacePart is set. A combined value needs all of
			// its parts, and the value zero always gives true.
			if ((this.UserInterfaceParts & userInterfacePart) == userInterfacePart)
			{
				return true;
			}

			return false;
		}
		#endregion
	}
}
