using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace TDIDemo.Tests
{
    /// <summary>Reaches the private controls and handlers of the program's forms, as a user's click would.</summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, All).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, All).SetValue(owner, value);
        }

        /// <summary>A constant of Form1 (DCAM_* ids and the like).</summary>
        public static T Const<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            try
            {
                foreach (MethodInfo m in owner.GetType().GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                        return m.Invoke(owner, args);
                throw new MissingMethodException(owner.GetType().Name, name);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static void Click(object owner, string handler)
        {
            Call(owner, handler, null, EventArgs.Empty);
        }

        /// <summary>Selects the tab pages that hold the control, as the user does to reach it.</summary>
        public static void Reveal(Control c)
        {
            for (; c != null; c = c.Parent)
                if (c is TabPage && c.Parent is TabControl)
                    ((TabControl)c.Parent).SelectedTab = (TabPage)c;
        }

        /// <summary>Whether the control itself is set visible (Mono keeps it apart from its parents' visibility).</summary>
        public static bool Shown(Control c)
        {
            return (bool)typeof(Control).GetField("is_visible", All).GetValue(c);
        }
    }
}
