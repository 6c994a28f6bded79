// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Dialogs), written for StartComp:
// the task dialog enumerations, with only the values the program names.
using System;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    /// <summary>
    /// The result of a task dialog: the button that closed it.
    /// </summary>
    public enum TaskDialogResult
    {
        None = 0x0,
        Ok = 0x1,
        Yes = 0x2,
        No = 0x4,
        Cancel = 0x8
    }

    /// <summary>
    /// The standard buttons a task dialog shows, combined as flags.
    /// </summary>
    [Flags]
    public enum TaskDialogStandardButtons
    {
        Ok = 0x1,
        Yes = 0x2,
        No = 0x4
    }

    /// <summary>
    /// The system icons a task dialog shows beside its content or footer.
    /// </summary>
    public enum TaskDialogStandardIcon
    {
        Warning,
        Error,
        Information,
        Shield
    }

    /// <summary>
    /// Where a task dialog appears when it opens.
    /// </summary>
    public enum TaskDialogStartupLocation
    {
        CenterScreen,
        CenterOwner
    }

    /// <summary>
    /// Where the expanded details of a task dialog are shown.
    /// </summary>
    public enum TaskDialogExpandedDetailsLocation
    {
        ExpandContent
    }
}
