#region Usings
using System;
using System.IO;

using StartComp.Data.Base;
#endregion

namespace StartComp.Data.RepositoryItems
{
    #region RepositoryItemDevices Class
    /// <summary>
    /// A device item in the Devices repository.
    /// </summary>
    public sealed class RepositoryItemDevices : RepositoryItem
    {
        #region Fields
        /// <summary>
        /// Free space and total size are kept as display strings, so no arithmetic or comparison is
        /// done on them here.
        /// </summary>
        private DriveType driveType;
        private String freeSpace = String.Empty;
        private String totalSize = String.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the RepositoryItemDevices with a given text, an associated file, a drive type, the free space and the total size.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="itemLink"></param>
        /// <param name="driveType"></param>
        /// <param name="freeSpace"></param>
        /// <param name="totalSize"></param>
        public RepositoryItemDevices(string text, FileSystemInfo itemLink, DriveType driveType, string freeSpace, string totalSize)
        :
            base(text, itemLink)
        {
            // Overrides the random repository Guid from the base constructor so every device item
            // belongs to the Devices repository.
            RepositoryGuid = RepositoryInfo.GuidDevices;
            this.driveType = driveType;
            this.freeSpace = freeSpace;
            this.totalSize = totalSize;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the disk type.
        /// </summary>
        public DriveType DriveType
        {
            get { return driveType; }
            set { driveType = value; }
        }

        /// <summary>
        /// Gets and sets the amount of free space on the device.
        /// </summary>
        public String FreeSpace
        {
            get { return freeSpace; }
            set { freeSpace = value; }
        }

        /// <summary>
        /// Gets and sets the total size of the device.
        /// </summary>
        public String TotalSize
        {
            get { return totalSize; }
            set { totalSize = value; }
        }
        #endregion
    }
    #endregion
}
