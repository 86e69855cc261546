using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LMS_PDA.Tests
{
    /// <summary>
    /// Runs the program's forms on one UI thread, as the PDA does, and answers its message boxes as a user would.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Every queued body runs on the one thread below, in the order it was added.
        /// </summary>
        static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

        static Ui()
        {
            // The program reaches the stand-in on this machine, never the addresses written in MAIN.
            Environment.SetEnvironmentVariable("LMS_PDA_SERVER", "127.0.0.1");
            // The loop never ends, and IsBackground lets the test process exit anyway.
            Thread thread = new Thread(() => { foreach (Action a in Queue.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            // Windows Forms needs an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the test body on the UI thread.</summary>
        public static void Run(Action body)
        {
            // The body runs on the UI thread, so its failure is carried back and thrown on the
            // test thread, with the original as inner exception.
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                Queue.Add(() =>
                {
                    try { body(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                // finally sets the event even when the body throws, so this wait always returns.
                done.WaitOne();
            }
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Does what the user does while answering each box with the next of the answers ("OK", "Yes", "No");
        /// returns the texts of the boxes shown.
        /// </summary>
        public static List<string> Boxes(Action act, params string[] answers)
        {
            List<string> shown = new List<string>();
            // A Forms timer ticks on the UI thread inside the modal loop of an open box, so it can
            // answer boxes that block act.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.GetType().Name.Contains("MessageBox") || !f.Visible) continue;
                    // The box text is read from its private field.
                    shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    // Boxes past the given answers get OK, and a box with no OK button gets No.
                    // With answers {"Yes"}, the second box gets OK.
                    string answer = shown.Count <= answers.Length ? answers[shown.Count - 1] : "OK";
                    foreach (Control c in f.Controls)
                        if (c is Button && (c.Text == answer || (answer == "OK" && c.Text == "No")))
                        {
                            ((Button)c).PerformClick();
                            break;
                        }
                    // One box per tick, so a box opened by this answer is handled on a later tick.
                    break;
                }
            };
            timer.Start();
            // Boxes that open after act returns are still caught during the 200 ms pump.
            try { act(); Pump(200); }
            finally { timer.Stop(); timer.Dispose(); }
            return shown;
        }

        /// <summary>Lets the forms handle their messages for a while.</summary>
        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static T Get<T>(object owner, string field)
        {
            // Private fields of a base class are not returned for the derived type, so each type
            // up the chain is asked in turn.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                // DeclaredOnly takes the most derived declaration first, rather than matching
                // inherited ones as well.
                MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) { m.Invoke(owner, args); return; }
            }
            throw new MissingMethodException(owner.GetType().Name, method);
        }
    }
}
