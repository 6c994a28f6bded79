namespace StartComp.Tools
{
	using System.Timers;
	using System.Windows.Forms;

	using Timer = System.Timers.Timer;

	/// <summary>
	/// Provides animation mechanism for windows.
	/// </summary>
	public static class WindowAnimation
	{
		#region Member Variables Region

		/// <summary>
		/// One timer is shared, so only one fade runs at a time and a start call during a running
		/// fade is ignored.
		/// </summary>
		private static Timer fadeFormTimer;

		#endregion

		#region Constructor

		static WindowAnimation()
		{
			fadeFormTimer = new Timer();

			// sets the rate of "fade"
			fadeFormTimer.Interval = 10D;
		}

		#endregion

		#region Public StaticMethods

		/// <summary>
		/// Fades the form out.
		/// </summary>
		/// <param name="form">The form.</param>
		public static void FadeFormOut(Form form)
		{
			if (fadeFormTimer.Enabled == false)
			{
				fadeFormTimer.AutoReset = true;
				// The handler is added on each start and removed when the fade ends; if it stayed,
				// the next fade would run both handlers.
				fadeFormTimer.Elapsed += FadeFormTimerOutElapsed;
				// Elapsed then runs on the form's thread, and the handler gets the form back from
				// this property.
				fadeFormTimer.SynchronizingObject = form;
				fadeFormTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Fades the form in.
		/// </summary>
		/// <param name="form">The form.</param>
		public static void FadeFormIn(Form form)
		{
			if (fadeFormTimer.Enabled == false)
			{
				fadeFormTimer.AutoReset = true;
				fadeFormTimer.Elapsed += FadeFormTimerInElapsed;
				fadeFormTimer.SynchronizingObject = form;
				fadeFormTimer.Enabled = true;
			}
		}

		#endregion

		#region Private Static Methods

		/// <summary>
		/// Callback invoked each time fadeFormTimer fires; gradually
		/// decreases the visibility of a given form.
		/// </summary>
		private static void FadeFormTimerOutElapsed(object sender, ElapsedEventArgs e)
		{
			Timer timer = sender as Timer;
			if (timer != null)
			{
				// Ticks already queued after the fade stopped are skipped.
				if (timer.Enabled)
				{
					Form form = timer.SynchronizingObject as Form;
					if (form != null)
					{
						if (form.Opacity > 0)
						{
							// decrease opacity until completely clear
							form.Opacity -= .1;
						}
						else
						{
							// clean-up resources
							timer.Elapsed -= FadeFormTimerOutElapsed;
							timer.Enabled = false;

							// now we can hide
							form.Visible = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Callback invoked each time fadeFormTimer fires; gradually
		/// increases the visibility of a given form.
		/// </summary>
		private static void FadeFormTimerInElapsed(object sender, ElapsedEventArgs e)
		{
			Timer timer = sender as Timer;
			if (timer != null)
			{
				if (timer.Enabled)
				{
					Form form = timer.SynchronizingObject as Form;
					if (form != null)
					{
						// increase until entirely visible
						if (form.Opacity < 1)
						{
							// we need to make it visible first
							if (form.Visible == false)
							{
								// Shown before raising opacity; the fade starts from whatever
								// opacity the form already has.
								form.Visible = true;
							}

							form.Opacity += .1;
						}
						else
						{
							// clean up resources
							timer.Elapsed -= FadeFormTimerInElapsed;
							timer.Enabled = false;
						}
					}
				}
			}
		}

		#endregion
	}
}
