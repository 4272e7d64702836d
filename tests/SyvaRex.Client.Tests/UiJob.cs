using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SyvaRex.Client.Tests
{
    /// <summary>
    /// A user's job on the running client. An instance is created inside the client's AppDomain
    /// (ClientApp.Run), so Run sees the program's own forms and state; it works on them through
    /// their UI thread, as the user's clicks and typing do.
    /// </summary>
    public abstract class UiJob : MarshalByRefObject
    {
        private const int DefaultSeconds = 90;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Null when the job passed, else the failure with its stack.
        /// </summary>
        public string Execute()
        {
            try
            {
                Run();
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        protected abstract void Run();

        protected static IList<Form> OpenForms()
        {
            while (true)
            {
                try
                {
                    return Application.OpenForms.Cast<Form>().ToList();
                }
                catch (InvalidOperationException)
                {
                    // The collection changed while it was read.
                }
            }
        }

        /// <summary>
        /// The first open form of that type name that is visible, once there is one.
        /// </summary>
        protected static Form WaitForForm(string typeName, int seconds = DefaultSeconds)
        {
            return WaitFor(() => OpenForms().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible), "form " + typeName, seconds);
        }

        protected static T WaitFor<T>(Func<T> probe, string what, int seconds = DefaultSeconds) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                T found = probe();
                if (found != null)
                {
                    return found;
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("Waited " + seconds + " s for " + what + "; open forms: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name)));
        }

        protected static void WaitUntil(Func<bool> condition, string what, int seconds = DefaultSeconds)
        {
            WaitFor(() => condition() ? what : null, what, seconds);
        }

        /// <summary>
        /// Runs on the control's UI thread and waits for it.
        /// </summary>
        protected static T OnUi<T>(Control control, Func<T> function)
        {
            // The job's thread does not hand on its context (its culture): what runs on the UI
            // thread runs there as the program's own events do.
            using (ExecutionContext.SuppressFlow())
            {
                return (T)control.Invoke(function);
            }
        }

        protected static void OnUi(Control control, Action action)
        {
            OnUi(control, () => { action(); return true; });
        }

        /// <summary>
        /// Runs on the control's UI thread without waiting: for what opens a modal dialog.
        /// </summary>
        protected static void Post(Control control, Action action)
        {
            using (ExecutionContext.SuppressFlow())
            {
                control.BeginInvoke(action);
            }
        }

        /// <summary>
        /// The child control of that name, at any depth.
        /// </summary>
        protected static Control Find(Control root, string name)
        {
            Control[] found = OnUi(root, () => root.Controls.Find(name, true));
            if (found.Length == 0)
            {
                throw new InvalidOperationException(root.GetType().Name + " has no control " + name);
            }
            return found[0];
        }

        protected static void Type(Control root, string name, string text)
        {
            Control control = Find(root, name);
            OnUi(control, () => control.Text = text);
        }

        /// <summary>
        /// Clicks the button without waiting, as a dialog may open.
        /// </summary>
        protected static void Click(Control root, string name)
        {
            Button button = (Button)Find(root, name);
            Post(button, button.PerformClick);
        }

        /// <summary>
        /// Clicks the left mouse button at the point of the control as the mouse does: the press
        /// and the release go through the program's message loop; a double click also puts the
        /// pointer there, where the handlers of double clicks look.
        /// </summary>
        protected static void ClickAt(Control control, System.Drawing.Point point, bool doubleClick = false)
        {
            System.Reflection.Assembly forms = typeof(Control).Assembly;
            Type message = forms.GetType("System.Windows.Forms.Msg");
            System.Reflection.MethodInfo post = forms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), message, typeof(IntPtr), typeof(IntPtr) }, null);
            IntPtr at = (IntPtr)((point.Y << 16) | point.X);
            // On the window's thread: a control without a window yet would get it on the caller's.
            OnUi(control.TopLevelControl, () =>
            {
                post.Invoke(null, new object[] { control.Handle, Enum.ToObject(message, 0x201), (IntPtr)1, at });
                post.Invoke(null, new object[] { control.Handle, Enum.ToObject(message, 0x202), IntPtr.Zero, at });
                if (doubleClick)
                {
                    Cursor.Position = control.PointToScreen(point);
                    post.Invoke(null, new object[] { control.Handle, Enum.ToObject(message, 0x203), (IntPtr)1, at });
                    post.Invoke(null, new object[] { control.Handle, Enum.ToObject(message, 0x202), IntPtr.Zero, at });
                }
            });
        }

        /// <summary>
        /// Waits for the question the form asks and clicks the button of that answer.
        /// </summary>
        protected static void Answer(Form owner, string answer)
        {
            Button button = WaitFor(() => OpenForms().Where(f => f.Visible && f.Modal && f != owner)
                .SelectMany(f => OnUi(f, () => All(f).OfType<Button>().ToList())).FirstOrDefault(b => b.Text.Replace("&", "") == answer),
                "a question with the answer " + answer);
            Post(button, button.PerformClick);
        }

        /// <summary>
        /// The error the program shows in its error box, or null when none is open.
        /// </summary>
        protected static string ErrorShown()
        {
            Form box = OpenForms().FirstOrDefault(f => f.GetType().Name == "DxSuperMessageBox");
            if (box == null)
            {
                return null;
            }
            System.Reflection.FieldInfo field = box.GetType().GetField("_Ex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return "the program shows an error: " + field.GetValue(box);
        }

        /// <summary>
        /// The controls of that type under the root, at any depth.
        /// </summary>
        protected static IList<T> Descendants<T>(Control root) where T : Control
        {
            return OnUi(root, () => All(root).OfType<T>().ToList());
        }

        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// From now on the record forms are the ribbon forms with the vertical grid, as with
        /// UseRibbonAndVerticalGrid=true in the program's configuration, which the program reads
        /// whenever it opens a record form.
        /// </summary>
        protected static void UseRibbonForms(Form main)
        {
            OnUi(main, () =>
            {
                System.Collections.Specialized.NameValueCollection settings = System.Configuration.ConfigurationManager.AppSettings;
                typeof(System.Collections.Specialized.NameObjectCollectionBase)
                    .GetProperty("IsReadOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(settings, false, null);
                settings.Set("UseRibbonAndVerticalGrid", "true");
            });
        }

        protected static void Check(bool condition, string message)
        {
            if (!condition)
            {
                throw new InvalidOperationException(message);
            }
        }
    }
}
