using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using WebAPITestApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DemoCSSampleConversion.Tests
{
    /// <summary>
    /// Runs the real form on a UI thread of its own, as Program does, and answers the message
    /// boxes it shows.
    /// </summary>
    static class FormDriver
    {
        public static void Run(Action<MainFormWebAPI> body)
        {
            // As under a debugger on Windows, a control's handle used from another thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new MainFormWebAPI())
                    {
                        form.Show();
                        body(form);
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "The form is still busy after two minutes");
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button and returns the text of each message box it showed.</summary>
        public static List<string> Click(Form form, string buttonName)
        {
            return Answering(() => Get<Button>(form, buttonName).PerformClick());
        }

        /// <summary>Calls a handler that no enabled button reaches, as its button would.</summary>
        public static List<string> CallHandler(Form form, string handlerName)
        {
            MethodInfo handler = form.GetType().GetMethod(handlerName, BindingFlags.Instance | BindingFlags.NonPublic);
            return Answering(() => handler.Invoke(form, new object[] { form, EventArgs.Empty }));
        }

        /// <summary>
        /// Clicks the button and, in the file dialog that it opens in the folder, types the names as
        /// a user would and presses Open. Returns the text of each message box shown.
        /// </summary>
        public static List<string> ClickChoosing(Form form, string buttonName, string folder, params string[] names)
        {
            FileDialog dialog = (FileDialog)form.GetType().GetField("openFileDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            dialog.InitialDirectory = folder;
            // Mono's file dialog keeps its form and its controls in these fields.
            Func<string, object> part = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            return Answering(() => Get<Button>(form, buttonName).PerformClick(), () =>
            {
                if (((Form)part("form")).Visible)
                {
                    ((ComboBox)part("fileNameComboBox")).Text = names.Length == 1 ? names[0] : "\"" + string.Join("\" \"", names) + "\"";
                    ((Button)part("openSaveButton")).PerformClick();
                }
            });
        }

        static List<string> Answering(Action action, Action onTick = null)
        {
            var shown = new List<string>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    List<Form> boxes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList();
                    foreach (Form open in boxes)
                    {
                        // Mono keeps a message box's text in this field.
                        shown.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open));
                        open.Close();
                    }
                    if (boxes.Count == 0)
                    {
                        onTick?.Invoke();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
            return shown;
        }
    }
}
