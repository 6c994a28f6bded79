/*
 * Two extension helpers: one reads whether an assembly's DebuggableAttribute enables JIT tracking,
 * the other maps a control's position into another control's client coordinates.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

namespace StartComp.Tools
{
    public static class Extensions
    {

        public static bool IsAssemblyDebugBuild(this Assembly assembly)
        {
            object[] attributes = assembly.GetCustomAttributes(false);
            // Returns false when no DebuggableAttribute is present, because FirstOrDefault over an
            // empty bool sequence gives false.
            return attributes.OfType<DebuggableAttribute>().Select(customAttribute => customAttribute.IsJITTrackingEnabled).FirstOrDefault();
        }

        public static Point CalcLocationOnControl(this Control control, Control controlToCalc)
        {
            // Location is relative to the parent, so it goes to screen coordinates through the
            // parent and then back into this control's client space; a parentless controlToCalc
            // throws.
            return control.PointToClient(controlToCalc.Parent.PointToScreen(controlToCalc.Location));
        }

    }
}
