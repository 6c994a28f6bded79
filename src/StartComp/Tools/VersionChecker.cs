namespace StartComp.Tools
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Net;
	using System.Net.Cache;
	using System.Reflection;
	using System.Text;
	using System.Xml;
	using Microsoft.Win32;
	using Microsoft.WindowsAPICodePack.Dialogs;

	using StartComp.Properties;

	/// <summary>
	/// Provides access to retrieve information about versions.
	/// </summary>
	public static class VersionChecker
	{
		#region Constants Region

		private const string DownloadFileName = "SetupStartComp.exe";
		private const string BlockedFromUpdate = "BlockedFromUpdate";
		private const string IgnoreNotMatchingInstallDir = "IgnoreNotMatchingInstallDir";
		private const string RegistryApplication = "Software\\StartComp\\";
		private const string RegistryApplicationSettings = "Software\\StartComp\\Settings\\";
		private const string NewLine = "\n";

		#endregion

		#region Member Variables Region

		private static bool versionCheckExecuted;
		private static Version currentVersion;
		private static VersionInfo latestVersionInfo;

		#endregion

		#region Public Static Properties

		/// <summary>
		/// Gets a value indicating whether a version check was executed.
		/// </summary>
		public static bool VersionCheckExecuted
		{
			get { return versionCheckExecuted; }
		}

		/// <summary>
		/// Gets the currently installed version.
		/// </summary>
		public static Version CurrentVersion
		{
			get { return currentVersion; }
		}

		/// <summary>
		/// Gets the latest version.
		/// </summary>
		public static Version LatestVersion
		{
			// Valid only once latestVersionInfo has been assigned, which happens only when
			// CheckForUpdates found a current version.
			get { return latestVersionInfo.LatestVersion; }
		}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Indicates whether the application is up to date, giving back corresponding informational texts.
		/// </summary>
		/// <returns>
		/// Returns true if we are on the latest version; false otherwise.
		/// </returns>
		public static bool IsUpToDate(ref string informationTitle, ref string informationText)
		{
			var status = RetrieveVersionCheckStatus();
			switch (status)
			{
				case VersionCheckStatus.NotChecked:
					// No check ran, so currentVersion is unset and the product version is read
					// from the running file instead.
					informationTitle = StrHlp.FormatCC(Resources.updateInformationTitleNotChecked);
					informationText = StrHlp.FormatCC(
						Resources.updateInformationNotChecked,
						FileVersionInfo.GetVersionInfo(GetRunningLocation()).ProductVersion, NewLine, NewLine, NewLine);
					break;

				case VersionCheckStatus.NotMatchingInstall:
					informationTitle = StrHlp.FormatCC(Resources.updateInformationTitleNotMatchingInstall);
					informationText = StrHlp.FormatCC(Resources.updateInformationNotMatchingInstall, NewLine, NewLine);
					break;

				case VersionCheckStatus.ErrorOnCheck:
					informationTitle = StrHlp.FormatCC(Resources.updateInformationTitleError);
					informationText = StrHlp.FormatCC(
						Resources.updateInformationError, currentVersion, NewLine, NewLine, NewLine, NewLine);
					break;

				case VersionCheckStatus.OutDated:
					informationTitle = StrHlp.FormatCC(Resources.updateInformationTitleOutdated);
					informationText = StrHlp.FormatCC(
						Resources.updateInformationOutdated, CurrentVersion, NewLine, LatestVersion, NewLine, NewLine,
						NewLine);
					break;

				case VersionCheckStatus.UpToDate:
					informationTitle = StrHlp.FormatCC(Resources.updateInformationTitleUptodate);
					informationText = StrHlp.FormatCC(
						Resources.updateInformationUptodate, CurrentVersion, NewLine, LatestVersion, NewLine, NewLine);
					break;
			}

			// Every state other than UpToDate, including a failed or skipped check, yields false.
			return status == VersionCheckStatus.UpToDate;
		}

		/// <summary>
		/// Performs a check whether a new version is available or not.
		/// </summary>
		/// <param name="versionInfoUri">
		/// The version info URI.
		/// </param>
		/// <returns>
		/// Returns true if a version check was possible and a new version was available; otherwise, false.
		/// </returns>
		public static bool CheckForUpdates(Uri versionInfoUri)
		{
			// Set first so that an early return below is still reported as an executed check
			// rather than NotChecked.
			versionCheckExecuted = true;
			var result = false;

			// May show a dialog about the install folder; null means versions are not to be
			// compared.
			currentVersion = GetCurrentVersion();
			if (currentVersion != null)
			{
				latestVersionInfo = GetLatestVersionInfo(versionInfoUri);
				// A null version info means the page could not be fetched or parsed, and no dialog
				// is shown then.
				if (latestVersionInfo.IsNullVersion == false)
				{
					result = CheckForUpdates(currentVersion, latestVersionInfo);
				}
			}

			return result;
		}

		#endregion

		#region Private Static Methods

		/// <summary>
		/// Performs a check whether a new version is available or not.
		/// </summary>
		/// <param name="currentVersion">
		/// The current version.
		/// </param>
		/// <param name="latestVersionInfo">
		/// The latest version information.
		/// </param>
		/// <returns>
		/// Returns true if a version check was possible and a new version was available; otherwise, false.
		/// </returns>
		private static bool CheckForUpdates(Version currentVersion, VersionInfo latestVersionInfo)
		{
			// Only a strictly newer version prompts; an equal or older published version returns
			// false.
			if (latestVersionInfo.LatestVersion > currentVersion)
			{
				// we allow users to ignore individual updates
				if (GetLatestVersionBlocked(latestVersionInfo) == false)
				{
					// important reset of blocked update version information
					SetLatestVersionBlocked(new VersionInfo());

					// Clearing the block before showing means an ignored version stays ignored
					// only while it is the latest one; choosing ignore below writes it back.
					using (TaskDialog taskDialog = new TaskDialog(false))
					{
						taskDialog.Caption = Resources.updateCaption;
						taskDialog.InstructionText = StrHlp.FormatCC(
							Resources.updateInstruction, latestVersionInfo.LatestVersion, currentVersion);
						taskDialog.Text = Resources.updateText +
										(latestVersionInfo.LatestMessage.Length > 0
											? "\r\n\r\n" + latestVersionInfo.LatestMessage
											: string.Empty);
						taskDialog.FooterText = Resources.updateFooter;
						taskDialog.FooterIcon = TaskDialogStandardIcon.Shield;
						taskDialog.StartupLocation = TaskDialogStartupLocation.CenterScreen;

						// Each link closes with its own result: Yes downloads and runs the setup,
						// Ok opens the website, No just closes, Cancel blocks this version.
						TaskDialogCommandLink buttonYesAuto = new TaskDialogCommandLink();
						buttonYesAuto.Text = StrHlp.FormatCC(Resources.updateYesAuto, NewLine);
						buttonYesAuto.Click += (sender, e) =>
						((TaskDialog)((TaskDialogButton)sender).HostingDialog).Close(TaskDialogResult.Yes);

						TaskDialogCommandLink buttonYes = new TaskDialogCommandLink();
						buttonYes.Text = StrHlp.FormatCC(Resources.updateYes, NewLine);
						buttonYes.Click += (sender, e) =>
						((TaskDialog)((TaskDialogButton)sender).HostingDialog).Close(TaskDialogResult.Ok);

						TaskDialogCommandLink buttonNo = new TaskDialogCommandLink();
						buttonNo.Text = StrHlp.FormatCC(Resources.updateNo, NewLine);
						buttonNo.Click += (sender, e) =>
						((TaskDialog)((TaskDialogButton)sender).HostingDialog).Close(TaskDialogResult.No);

						TaskDialogCommandLink buttonIgnore = new TaskDialogCommandLink();
						buttonIgnore.Text = StrHlp.FormatCC(Resources.updateIgnore, NewLine);
						buttonIgnore.Click += (sender, e) =>
						((TaskDialog)((TaskDialogButton)sender).HostingDialog).Close(TaskDialogResult.Cancel);

						// the setup is downloaded and run only over https, so no one on the way can replace it
						if (IsWebAddress(latestVersionInfo.LatestVersionUrl)
							&& new Uri(latestVersionInfo.LatestVersionUrl).Scheme == Uri.UriSchemeHttps)
						{
							taskDialog.Controls.Add(buttonYesAuto);
						}

						// The homepage text is later handed to Process.Start, so only an absolute
						// http or https address gets this button.
						if (IsWebAddress(latestVersionInfo.LatestVersionHp))
						{
							taskDialog.Controls.Add(buttonYes);
						}

						taskDialog.Controls.Add(buttonNo);
						taskDialog.Controls.Add(buttonIgnore);

						var dialogResult = taskDialog.Show();

						if (dialogResult == TaskDialogResult.Yes)
						{
							// open latest setup
							DownloadAndRunUpdate(new Uri(latestVersionInfo.LatestVersionUrl));

							// True means an update was started, not that it finished.
							return true;
						}

						if (dialogResult == TaskDialogResult.Ok)
						{
							// open website
							Process.Start(latestVersionInfo.LatestVersionHp);

							return true;
						}

						if (dialogResult == TaskDialogResult.Cancel)
						{
							// Only the version number is stored, so a later release with a
							// different number prompts again.
							SetLatestVersionBlocked(latestVersionInfo);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Downloads and runs latest setup.
		/// </summary>
		/// <param name="downloadUri">
		/// The download URI.
		/// </param>
		private static void DownloadAndRunUpdate(Uri downloadUri)
		{
			// a new folder of its own with an unpredictable name, so no other program can place a file there first
			var downloadLocation = Path.Combine(
				Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, DownloadFileName);

			using (TaskDialog progressTaskDialog = new TaskDialog(false))
			{
				TaskDialogButton cancelButton = new TaskDialogButton("CancelButton", Resources.cancel);
				cancelButton.Default = true;
				cancelButton.Click += (sender, e) => ((TaskDialog)((TaskDialogButton)sender).HostingDialog).Close(
					TaskDialogResult.Cancel);

				// Holds the result once Show returns; the progress handler cancels the download
				// when it reads Cancel.
				TaskDialogResult progressTaskDialogResult = TaskDialogResult.None;
				// Written by the completion handler and read after Show returns.
				Exception downloadError = null;

				progressTaskDialog.Caption = Resources.updateProgressCaption;
				progressTaskDialog.ProgressBar = new TaskDialogProgressBar("DownloadProgressBar");
				progressTaskDialog.Controls.Add(cancelButton);

				using (WebClient myWebClient = new WebClient())
				{
					// Bypasses every cache so the setup is always fetched fresh.
					myWebClient.CachePolicy =
						new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
					myWebClient.DownloadProgressChanged += (sender, e) =>
						{
							// cancel download
							if (progressTaskDialogResult == TaskDialogResult.Cancel)
							{
								myWebClient.CancelAsync();
								return;
							}

							progressTaskDialog.ProgressBar.Value = e.ProgressPercentage;
						};

					myWebClient.DownloadFileCompleted += (sender, e) =>
						{
							// A cancelled download with no error leaves the dialog to be closed by
							// its cancel button.
							if (e.Cancelled == false && e.Error == null)
							{
								// Disabled so a click during the short pause cannot turn a
								// finished download into a cancel.
								cancelButton.Enabled = false;
								progressTaskDialog.ProgressBar.Value = 100;

								// give user 0.5 second to see result - is visible
								System.Threading.Thread.Sleep(500);

								// close dialog
								progressTaskDialog.Close(TaskDialogResult.Ok);
							}
							else if (e.Error != null)
							{
								// a failed download closes the dialog and is reported below
								downloadError = e.Error;
								// Cancel here keeps the failed file from being started below.
								progressTaskDialog.Close(TaskDialogResult.Cancel);
							}
						};

					// start download
					myWebClient.DownloadFileAsync(downloadUri, downloadLocation);

					// show download progress and wait for end
					progressTaskDialogResult = progressTaskDialog.Show();
					if (downloadError != null)
					{
						Messager.ShowErrorTaskDialog(downloadError.Message);
					}

					// run latest setup
					if (progressTaskDialogResult == TaskDialogResult.Ok)
					{
						try
						{
							Process.Start(downloadLocation);
						}
						catch (Win32Exception)
						{
							// update not allowed
						}
					}
				}
			}
		}

		#region Registry Methods

		/// <summary>
		/// Gets a value indicating whether the latest version is blocked or not.
		/// </summary>
		/// <param name="latestVersionInfo">The latest version information.</param>
		/// <returns>Returns true if the latest version is blocked; otherwise, false.</returns>
		private static bool GetLatestVersionBlocked(VersionInfo latestVersionInfo)
		{
			// CreateSubKey opens or creates the key, so it is never null, even on first run.
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(
				RegistryApplicationSettings, RegistryKeyPermissionCheck.ReadSubTree))
			{
				// The value is expected as the string written by SetLatestVersionBlocked; another
				// stored type makes the cast throw.
				var blockedFromUpdate = (string)registryKey.GetValue(
					BlockedFromUpdate, string.Empty);

				if (blockedFromUpdate.Length > 0)
				{
					VersionInfo blockedVersionInfo = new VersionInfo(
						blockedFromUpdate, string.Empty, string.Empty, string.Empty);

					// Version equality compares every component, so 2.1 and 2.1.0 differ.
					if (blockedVersionInfo.LatestVersion == latestVersionInfo.LatestVersion)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Sets a value indicating whether the latest version is blocked or not.
		/// </summary>
		/// <param name="latestVersionInfo">The latest version information.</param>
		private static void SetLatestVersionBlocked(VersionInfo latestVersionInfo)
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(
				RegistryApplicationSettings, RegistryKeyPermissionCheck.ReadWriteSubTree))
			{
				// An empty VersionInfo removes the value; the false argument keeps a missing value
				// from throwing.
				if (latestVersionInfo.IsNullVersion)
				{
					// reset
					registryKey.DeleteValue(BlockedFromUpdate, false);
				}
				else
				{
					// set
					registryKey.SetValue(BlockedFromUpdate, latestVersionInfo.LatestVersion.ToString());
				}
			}
		}

		#endregion

		/// <summary>
		/// Retrieves version info.
		/// </summary>
		/// <returns>
		/// Returns information about latest version.
		/// </returns>
		private static VersionInfo GetLatestVersionInfo(Uri versionInfoUri)
		{
			XmlDocument myXmlDocument = new XmlDocument();
			// No resolver, so DTDs or external entities named in the downloaded text are never
			// fetched.
			myXmlDocument.XmlResolver = null;

			// check if connection and download of file is possible (controlled timeout)
			string webPage = GetWebPage(versionInfoUri);

			string latestVersionText = string.Empty, latestVersionHp = string.Empty, latestVersionUrl = string.Empty, latestMessage = string.Empty;
			if (LoadXmlDocument(myXmlDocument, webPage))
			{
				// Each path matches the first element of that name anywhere in the document; a
				// missing element gives an empty string.
				latestVersionText = SelectSingleNodeInnerText(myXmlDocument, "//latestversion");
				latestVersionHp = SelectSingleNodeInnerText(myXmlDocument, "//latestversionhp");
				latestVersionUrl = SelectSingleNodeInnerText(myXmlDocument, "//latestversionurl");
				// Only the exact culture name de-DE picks the German message; a missing German
				// element gives an empty message, not the default one.
				latestMessage = CultureInfo.CurrentUICulture.Name == "de-DE"
					? SelectSingleNodeInnerText(myXmlDocument, "//latestmessage-de-DE")
					: SelectSingleNodeInnerText(myXmlDocument, "//latestmessage");
			}

			return new VersionInfo(latestVersionText, latestVersionHp, latestVersionUrl, latestMessage);
		}

		#region XML Methods

		/// <summary>
		/// Loads the specified web page into an XML document.
		/// </summary>
		/// <param name="document">The XML document.</param>
		/// <param name="webPage">The web page.</param>
		/// <returns>Returns true on success; otherwise false.</returns>
		private static bool LoadXmlDocument(XmlDocument document, string webPage)
		{
			// Null or empty text counts as failure without trying to parse.
			if (string.IsNullOrEmpty(webPage))
			{
				return false;
			}

			try
			{
				document.LoadXml(webPage);
			}
			catch (XmlException)
			{
				// invalid xml file given by versioncheck?
				return false;
			}

			return true;
		}

		/// <summary>
		/// Selects a single node in an XML document and gets back the text.
		/// </summary>
		/// <param name="document">The XML document.</param>
		/// <param name="xpath">The XPATH.</param>
		/// <returns>
		/// Returns the inner text of the xml selection or an empty string.
		/// </returns>
		private static string SelectSingleNodeInnerText(XmlDocument document, string xpath)
		{
			// Returns the first match in document order; InnerText joins the text of all
			// descendants.
			XmlNode node = document.SelectSingleNode(xpath);
			if (node != null)
			{
				return node.InnerText;
			}

			return string.Empty;
		}

		#endregion

		#region Executable Location Methods

		/// <summary>
		/// Returns the registry install location.
		/// </summary>
		/// <returns>Returns the registry install location.</returns>
		private static string GetInstalledLocation()
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(
				RegistryApplication, RegistryKeyPermissionCheck.ReadSubTree))
			{
				// The empty name reads the key's default value; an unset value yields an empty
				// string, meaning no install is recorded.
				return (string)registryKey.GetValue(
					string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// Returns the running location.
		/// </summary>
		/// <returns>Returns the running location.</returns>
		private static string GetRunningLocation()
		{
			return Assembly.GetExecutingAssembly().Location;
		}

		#region Ignore Methods

		/// <summary>
		/// Gets a value indicating whether to ignore not matching install directory messages.
		/// </summary>
		/// <returns>If true ignore messages; otherwise, false.</returns>
		private static bool? GetIgnoreNotMatchingInstallDir()
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(
				RegistryApplicationSettings, RegistryKeyPermissionCheck.ReadSubTree))
			{
				// -1 stands for an unset value; the cast expects the DWORD written by
				// SetIgnoreNotMatchingInstallDir.
				var ignoreValue = (int)registryKey.GetValue(
					IgnoreNotMatchingInstallDir, -1);

				if (ignoreValue == 0)
				{
					return false;
				}

				if (ignoreValue == 1)
				{
					return true;
				}
			}

			// Null means the user has not been asked yet, which includes any stored value other
			// than 0 or 1.
			return null;
		}

		/// <summary>
		/// Sets a value indicating whether to ignore not matching install directory messages or not.
		/// </summary>
		/// <param name="yesOrNo">If true ignore messages; otherwise, false.</param>
		private static void SetIgnoreNotMatchingInstallDir(bool yesOrNo)
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(
				RegistryApplicationSettings, RegistryKeyPermissionCheck.ReadWriteSubTree))
			{
				if (yesOrNo)
				{
					registryKey.SetValue(IgnoreNotMatchingInstallDir, 1);
				}
				else
				{
					registryKey.SetValue(IgnoreNotMatchingInstallDir, 0);
				}
			}
		}

		#endregion

		/// <summary>
		/// Checks the two directories loosely.
		/// </summary>
		/// <param name="installedLocationDir">The installed location directory.</param>
		/// <param name="runningLocationDir">The running location directory.</param>
		/// <returns>If false don't compare versions; otherwise continue version check.</returns>
		private static bool CheckDirectories(string installedLocationDir, string runningLocationDir)
		{
			// is application installed (thus are we not in debug)?
			if (installedLocationDir.Length > 0)
			{
				// directories do not match
				if (installedLocationDir != runningLocationDir)
				{
					// The comparison is exact and case-sensitive, so a trailing separator or
					// different letter case counts as a mismatch.
					return false;
				}
			}

			// No recorded install location counts as a match.
			return true;
		}

		#endregion

		/// <summary>
		/// Gets the current version.
		/// </summary>
		/// <returns>
		/// Returns the running version if versions are to be compared; null otherwise.
		/// </returns>
		private static Version GetCurrentVersion()
		{
			Version runningVersion = null;
			var compareVersions = false;

			// where am I
			var runningLocation = GetRunningLocation();

			// where should I be (corresponding folders)
			// or are we running in debug mode?
			var runningLocationDir = Path.GetDirectoryName(runningLocation);

			// where am I installed
			var installedLocationDir = GetInstalledLocation();

			// do we ignore checks
			var ignoreNotMatchingInstallDir = GetIgnoreNotMatchingInstallDir();

			// are directories equal (or install unknown)
			var matchInstallDirs = CheckDirectories(installedLocationDir, runningLocationDir);

			// user said he wants to ignore
			if (ignoreNotMatchingInstallDir.HasValue && ignoreNotMatchingInstallDir.Value)
			{
				compareVersions = true;
			}

			// user not yet asked + install dirs not match = folder moved or debug
			else if (ignoreNotMatchingInstallDir.HasValue == false && matchInstallDirs == false)
			{
				// Asked only when no choice is saved and the folders differ; a saved no leaves
				// compareVersions false.
				using (TaskDialog taskDialog = new TaskDialog(false))
				{
					taskDialog.Icon = TaskDialogStandardIcon.Warning;
					taskDialog.Caption = Resources.warning;
					taskDialog.InstructionText = Resources.updateNotMatchingInstallInstruction;
					taskDialog.Text = Resources.updateNotMatchingInstallText;
					taskDialog.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
					taskDialog.StartupLocation = TaskDialogStartupLocation.CenterScreen;
					taskDialog.FooterCheckBoxText = Resources.updateNotMatchingInstallFooterCheckBoxText;
					taskDialog.ExpansionMode = TaskDialogExpandedDetailsLocation.ExpandContent;
					taskDialog.DetailsExpandedLabel = Resources.updateNotMatchingInstallExpandedLabel;
					taskDialog.DetailsCollapsedLabel = Resources.updateNotMatchingInstallCollapsedLabel;
					taskDialog.DetailsExpandedText = StrHlp.FormatCC(
						Resources.updateNotMatchingInstallExpandedText, Environment.NewLine, installedLocationDir, Environment.NewLine, Environment.NewLine, Environment.NewLine, runningLocationDir);

					compareVersions = taskDialog.Show() == TaskDialogResult.Yes ? true : false;
                    // The answer is saved only when the footer checkbox is ticked; otherwise the
                    // question comes again next time.
                    if (taskDialog.FooterCheckBoxChecked.HasValue && taskDialog.FooterCheckBoxChecked.Value)
                    {
                        // save choice it in registry
                        SetIgnoreNotMatchingInstallDir(compareVersions);
                    }
				}
			}

			// do we check versions
			if (compareVersions == true || matchInstallDirs == true)
			{
				runningVersion = new Version(FileVersionInfo.GetVersionInfo(runningLocation).ProductVersion);
			}

			return runningVersion;
		}

		#region Web Methods

		/// <summary>
		/// Determines whether the given text is an absolute http or https address.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <returns>Returns true if the address is an absolute http or https address; otherwise, false.</returns>
		private static bool IsWebAddress(string address)
		{
			Uri uri;
			// Relative text and any scheme other than http or https, such as file, fail.
			return Uri.TryCreate(address, UriKind.Absolute, out uri)
				&& (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}

		/// <summary>
		/// Gets the specified web page.
		/// </summary>
		/// <param name="versionInfoUri">
		/// The version info URI.
		/// </param>
		/// <returns>
		/// Returns the contents of the web page or an empty string.
		/// </returns>
		private static string GetWebPage(Uri versionInfoUri)
		{
			// The URI must be http or https; for other schemes the cast yields null before the try
			// block is reached.
			HttpWebRequest request = WebRequest.Create(versionInfoUri) as HttpWebRequest;
			request.CachePolicy = new HttpRequestCachePolicy(
				HttpRequestCacheLevel.NoCacheNoStore);
			request.ContentLength = 0L;
			request.Method = WebRequestMethods.Http.Get;
			// At most four redirects are followed; more end in the catch below and an empty
			// result.
			request.MaximumAutomaticRedirections = 4;
			// This limit is in kilobytes, so a response with more than 4 KB of headers fails and
			// yields an empty string.
			request.MaximumResponseHeadersLength = 4;

			try
			{
				using (HttpWebResponse httpResponse = request.GetResponse() as HttpWebResponse)
				{
					using (Stream responseStream = httpResponse.GetResponseStream())
					{
						// The body is always decoded as UTF-8, whatever charset the server
						// declares.
						using (StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8))
						{
							return streamReader.ReadToEnd();
						}
					}
				}
			}
			catch (Exception)
			{
				// ignore any failure while retrieving the page
				return string.Empty;
			}
		}

		#endregion

		/// <summary>
		/// Retrieves current version check status.
		/// </summary>
		/// <returns>
		/// Returns current version check status.
		/// </returns>
		private static VersionCheckStatus RetrieveVersionCheckStatus()
		{
			if (VersionCheckExecuted == false)
			{
				return VersionCheckStatus.NotChecked;
			}

			// This order matters: latestVersionInfo is assigned only when CurrentVersion is set,
			// so checking CurrentVersion first keeps LatestVersion from reading an unassigned
			// field.
			if (CurrentVersion == null)
			{
				return VersionCheckStatus.NotMatchingInstall;
			}

			if (LatestVersion == null)
			{
				return VersionCheckStatus.ErrorOnCheck;
			}

			// A current version newer than the published one still counts as up to date.
			if (CurrentVersion < LatestVersion)
			{
				return VersionCheckStatus.OutDated;
			}

			return VersionCheckStatus.UpToDate;
		}

		#endregion

		#region Embedded Classes

		/// <summary>
		/// Defines different version check status.
		/// </summary>
		internal enum VersionCheckStatus
		{
			/// <summary>
			/// The version checker was not checked.
			/// </summary>
			NotChecked,

			/// <summary>
			/// The version checker does not match install location.
			/// </summary>
			NotMatchingInstall,

			/// <summary>
			/// The version checker could not get latest version info.
			/// </summary>
			ErrorOnCheck,

			/// <summary>
			/// The version checker determined we are outdated.
			/// </summary>
			OutDated,

			/// <summary>
			/// The version checker determined we are up to date.
			/// </summary>
			UpToDate
		}

		/// <summary>
		/// Holds information about latest version.
		/// </summary>
		internal class VersionInfo
		{
			#region Member Variables Region

			private Version latestVersion;
			private string latestVersionHp = string.Empty;
			private string latestVersionUrl = string.Empty;
			private string latestMessage = string.Empty;

			#endregion

			#region Constructor Region

			/// <summary>
			/// Initializes a new instance of the <see cref="VersionInfo"/> class.
			/// </summary>
			public VersionInfo()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="VersionInfo"/> class.
			/// </summary>
			/// <param name="latestVersion">The latest version.</param>
			/// <param name="latestVersionHp">The latest version hp.</param>
			/// <param name="latestVersionUrl">The latest version url.</param>
			/// <param name="latestMessage">The latest message.</param>
			public VersionInfo(string latestVersion, string latestVersionHp, string latestVersionUrl, string latestMessage)
			{
				// An empty text gives a null version; other text must parse as a Version or this
				// throws. The string arguments must not be null.
				this.latestVersion = latestVersion.Length == 0 ? null : new Version(latestVersion);
				this.latestVersionHp = latestVersionHp;
				this.latestVersionUrl = latestVersionUrl;
				this.latestMessage = latestMessage;
			}

			#endregion

			#region Public Properties

			/// <summary>
			/// Gets the latest version.
			/// </summary>
			public Version LatestVersion
			{
				get { return this.latestVersion; }
			}

			/// <summary>
			/// Gets the latest version hp.
			/// </summary>
			public string LatestVersionHp
			{
				get { return this.latestVersionHp; }
			}

			/// <summary>
			/// Gets the latest version url.
			/// </summary>
			public string LatestVersionUrl
			{
				get { return this.latestVersionUrl; }
			}

			/// <summary>
			/// Gets the latest message.
			/// </summary>
			public string LatestMessage
			{
				get { return this.latestMessage; }
			}

			/// <summary>
			/// Gets a value indicating whether this <see cref="VersionInfo"/> is a null version.
			/// </summary>
			/// <value><c>true</c> if null version; otherwise, <c>false</c>.</value>
			public bool IsNullVersion
			{
				get
				{
					// True only when all four fields are empty, as for the parameterless
					// constructor or a failed fetch; one filled field makes it false.
					return
						(this.latestVersion == null)
						&& (this.latestVersionHp.Length == 0)
						&& (this.latestVersionUrl.Length == 0)
						&& (this.latestMessage.Length == 0);
				}
			}

			#endregion
		}

		#endregion
	}
}
