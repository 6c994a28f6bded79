/*
 * Lets tests read, set and invoke non-public members of windows, feed them window messages, answer
 * their modal dialogs and pump the message loop until a condition holds. Get, Set and Call walk
 * from the runtime type up through each base type with DeclaredOnly, which is how private members
 * declared on a base class are found. Answer has to be set up before the code that opens the
 * dialog runs, because ShowDialog blocks until the dialog closes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace StartComp.Tests
{
    /// <summary>
    /// Reaches the windows' private members and lets their background work finish.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Instance members only, so static members are never found.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Get(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                // At each level a property is tried before a field, and the most derived match
                // wins.
                PropertyInfo property = type.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (property != null) return property.GetValue(target);
                FieldInfo field = type.GetField(name, All | BindingFlags.DeclaredOnly);
                if (field != null) return field.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        /// <summary>
        /// Only properties are searched here, never fields.
        /// </summary>
        public static void Set(object target, string name, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (property != null) { property.SetValue(target, value); return; }
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(All | BindingFlags.DeclaredOnly))
                {
                    // Methods are matched by name and argument count only, so among overloads with
                    // the same count the first one GetMethods returns is invoked.
                    if (method.Name == name && method.GetParameters().Length == args.Length)
                        return method.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>
        /// Delivers a window message to the form as Windows would.
        /// </summary>
        public static void Send(Control control, int msg, int wParam)
        {
            // Reading Handle creates the window handle if it doesn't exist yet, and lParam is
            // always zero.
            Message message = Message.Create(control.Handle, msg, new IntPtr(wParam), IntPtr.Zero);
            // The message goes straight into the control's WndProc override, skipping the message
            // queue.
            Call(control, "WndProc", message);
        }

        /// <summary>
        /// Answers the next modal window that matches, as the user would, once it is shown.
        /// </summary>
        public static void Answer(Func<Form, bool> match, Action<Form> answer)
        {
            // A Windows Forms timer ticks on the UI thread through the message loop, so it keeps
            // firing while a modal dialog's own loop runs.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    // Disposing first makes the answer run at most once, even if the answer itself
                    // pumps messages.
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Presses the button with the given text in the next window with the given caption.
        /// </summary>
        public static void Press(string caption, string button)
        {
            Answer(f => f.Text == caption, f => Find<Button>(f, button).PerformClick());
        }

        public static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                // The match is a prefix match on Text, searched depth-first in Controls order, and
                // the first hit is returned.
                if (child is T && child.Text.StartsWith(text)) return (T)child;
                T found = Find<T>(child, text);
                if (found != null) return found;
            }
            return null;
        }

        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(10)) throw new TimeoutException();
                // Pumping messages lets work that is posted back to the UI thread finish while the
                // test waits, and a wait of more than 10 seconds throws.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One more pass handles messages queued by whatever made the condition true.
            Application.DoEvents();
        }
    }
}
