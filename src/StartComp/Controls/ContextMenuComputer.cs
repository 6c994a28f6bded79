using System;
using System.Windows.Forms;

namespace StartComp.Controls
{
    /// <summary>
    /// Class for the ContextMenu of the Computer CommandLink.
		/// Parent: CommandPane.
    /// </summary>
    public class ContextMenuComputer : ContextMenuBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuComputer"/> class.
        /// </summary>
        /// <param name="logOffHandler">The log off handler.</param>
        /// <param name="lockHandler">The lock handler.</param>
        /// <param name="suspendHandler">The suspend handler.</param>
        /// <param name="hibernateHandler">The hibernate handler.</param>
        /// <param name="rebootHandler">The reboot handler.</param>
        /// <param name="shutdownHandler">The shutdown handler.</param>
        public ContextMenuComputer(EventHandler logOffHandler, EventHandler lockHandler, EventHandler suspendHandler, EventHandler hibernateHandler, EventHandler rebootHandler, EventHandler shutdownHandler)
            : base(null)
        {
            // MenuItemEx for LogOff.
            this.MenuItems.Add(menuItemLogOff = CreateMenuItem(StartComp.Properties.Resources.logoff, StartComp.Properties.Resources._16_logoff, logOffHandler)); 
            // MenuItemEx for Lock.
            this.MenuItems.Add(menuItemLock = CreateMenuItem(StartComp.Properties.Resources.locker, StartComp.Properties.Resources._16_lock, lockHandler));
            // Static divider line.
            this.MenuItems.Add(new MenuItem("-"));
            // MenuItemEx for Suspend.
            this.MenuItems.Add(menuItemSuspend = CreateMenuItem(StartComp.Properties.Resources.suspend, StartComp.Properties.Resources._16_suspend, suspendHandler));
            // MenuItemEx for Hibernate.
            this.MenuItems.Add(menuItemHibernate = CreateMenuItem(StartComp.Properties.Resources.hibernate, StartComp.Properties.Resources._16_hibernate, hibernateHandler));
            // Static divider line.
            this.MenuItems.Add(new MenuItem("-"));
            // MenuItemEx for Reboot.
            this.MenuItems.Add(menuItemReboot = CreateMenuItem(StartComp.Properties.Resources.reboot, StartComp.Properties.Resources._16_reboot, rebootHandler));
			// MenuItemEx for Shutdown.
			this.MenuItems.Add(menuItemShutdown = CreateMenuItem(StartComp.Properties.Resources.shutdown, StartComp.Properties.Resources._16_shutdown, shutdownHandler));

            // Runs after all items are added, because it only processes items already in the menu.
            // The top-level order is log off, lock, separator, suspend, hibernate, separator,
            // reboot, shutdown (indices 0 to 7); the separators are plain MenuItems and are
            // skipped. No list view is passed to the base, so ParentListView stays null for this
            // menu.
            CreateMenuItemImages();
        }

        #region private member...
        /// <summary>
        /// LogOff menu item.
        /// </summary>
        private MenuItemEx menuItemLogOff;
        /// <summary>
        /// Lock menu item.
        /// </summary>
        private MenuItemEx menuItemLock;
        /// <summary>
        /// Suspend menu item.
        /// </summary>
        private MenuItemEx menuItemSuspend;
        /// <summary>
        /// Hibernate menu item.
        /// </summary>
        private MenuItemEx menuItemHibernate;
        /// <summary>
        /// Reboot menu item.
        /// </summary>
        private MenuItemEx menuItemReboot;
        /// <summary>
        /// Shutdown menu item.
        /// </summary>
        private MenuItemEx menuItemShutdown;  
        #endregion
    }
}
