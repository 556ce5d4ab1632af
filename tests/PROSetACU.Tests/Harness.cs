// Test helpers: start the main form as Program does, pump its messages while its worker threads
// run, and answer the message boxes the program shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Management.Infrastructure;
using PACU;
using Xunit;

namespace PROSetACU.Tests
{
    static class Harness
    {
        /// <summary>Text of every message box shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();
        /// <summary>The thread each of those message boxes was shown on.</summary>
        public static readonly List<int> ShownOn = new List<int>();
        private static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        private static readonly System.Threading.Timer Closer = new System.Threading.Timer(CloseMessageBoxes, null, 100, 100);

        /// <summary>The next message boxes are answered with these; an unexpected one gets OK.</summary>
        public static void Answer(params DialogResult[] answers)
        {
            lock (Answers) foreach (DialogResult answer in answers) Answers.Enqueue(answer);
        }

        private static void CloseMessageBoxes(object state)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.Tag == null).ToList())
            {
                box.Tag = "answered";
                DialogResult answer;
                lock (Answers) answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                lock (Shown) Shown.Add(text);
                // Without an owner, Mono's finalizer of the box does not lay out the owner, which
                // may be finalized before it when the run ends.
                box.BeginInvoke((MethodInvoker)delegate { lock (Shown) ShownOn.Add(Thread.CurrentThread.ManagedThreadId); box.Owner = null; box.DialogResult = answer; });
            }
        }

        /// <summary>
        /// The main forms of earlier tests: hidden, with their status timers stopped, and kept, as
        /// the running program keeps its own (Mono finalizes the message boxes they own by laying
        /// out the owner).
        /// </summary>
        private static readonly List<PROSet> Earlier = new List<PROSet>();

        static Harness()
        {
            // Mono aborts the domain's threads when the runner unloads it; an abort that lands in the
            // timer thread while timers still tick may leave the run hung.
            AppDomain.CurrentDomain.DomainUnload += delegate
            {
                Closer.Dispose();
                foreach (PROSet form in Earlier) form.m_StatusUpdateTimer.Stop();
            };
        }

        /// <summary>Dialogs the tests drove, kept for the same reason.</summary>
        public static readonly List<Form> Dialogs = new List<Form>();

        /// <summary>Shows a new main form, with a new host session, and waits for its first load.</summary>
        public static PROSet Start()
        {
            foreach (PROSet earlier in Earlier.Where(f => f.Visible))
            {
                // Whatever the last test left running finishes before the next test starts.
                for (DateTime end = DateTime.Now.AddSeconds(3), settled = DateTime.Now.AddMilliseconds(500); DateTime.Now < end && !(DateTime.Now > settled && Idle(earlier));)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                earlier.m_StatusUpdateTimer.Stop();
                earlier.m_StatusUpdateTimer.Enabled = false;
                earlier.Hide();
            }
            lock (Shown) { Shown.Clear(); ShownOn.Clear(); }
            lock (Answers) Answers.Clear();
            PROSet form = new PROSet();
            Earlier.Add(form);
            form.Show();
            Pump(() => form.MiniportTreeView.SelectedNode != null && Idle(form));
            return form;
        }

        /// <summary>
        /// No worker is busy: the tree is enabled again, the progress label is empty and the adapter
        /// list is no longer being filled (its worker goes on a little after the selected node's load
        /// has finished, and a refresh then would be dropped).
        /// </summary>
        public static bool Idle(PROSet form)
        {
            return form.MiniportTreeView.Enabled && form.ProgressUpdateLabel.Text == "" && !Field<bool>(form, "m_bPopulatingAdapterList");
        }

        /// <summary>Every message box so far was shown on the calling (the forms') thread, as a modal box of its owner.</summary>
        public static void ShownOnThisThread()
        {
            lock (Shown) Assert.All(ShownOn, id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));
        }

        /// <summary>Processes window messages until the condition holds; fails after the timeout.</summary>
        public static void Pump(Func<bool> until, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out; message boxes: " + string.Join(" | ", Shown));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Selects a tree node by its text and waits for its load.</summary>
        public static void Select(PROSet form, string text)
        {
            TreeNode node = form.MiniportTreeView.Nodes.Find(text, true).First();
            form.MiniportTreeView.SelectedNode = node;
            Pump(() => form.MiniportNameLabel.Text == text && Idle(form));
        }

        /// <summary>A private field of one of the program's controls.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>Runs a private event handler or method of one of the program's controls.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>Picks a setting in the Adapter Settings list and waits for its editor.</summary>
        public static CimInstance SelectSetting(PROSet form, string displayName)
        {
            form.adapterSettings.ASList.SelectedItem = displayName;
            Application.DoEvents();
            return form.m_AdapterSettingObjects.First(s => (string)Value(s, "DisplayName") == displayName);
        }

        /// <summary>
        /// Runs an action that opens a modal dialog of type T, and drives the dialog once it shows,
        /// from within its modal loop; the dialog is closed afterwards if the drive left it open.
        /// </summary>
        public static void Modal<T>(Action open, Action<T> drive) where T : Form
        {
            Exception failure = null;
            bool driven = false;
            // The timer keeps ticking after the drive: its messages wake the modal loop so that
            // it sees the dialog closed.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null || driven) return;
                driven = true;
                Dialogs.Add(dialog);
                try { drive(dialog); }
                catch (Exception e) { failure = e; }
                if (!dialog.IsDisposed && dialog.Visible) dialog.Close();
                dialog.Owner = null;
            };
            timer.Start();
            open();
            timer.Dispose();
            if (failure != null) throw new Exception("in the dialog", failure);
        }

        /// <summary>Opens the Teaming/VLANs tab of the selected adapter and waits for its load.</summary>
        public static void OpenTeamingTab(PROSet form)
        {
            Field<ComboBox>(form.teaming, "TeamCombobox").Items.Clear();
            Call(form, "ANSTab_Click", null, EventArgs.Empty);
            Pump(() => Field<ComboBox>(form.teaming, "TeamCombobox").Items.Count > 0 && Idle(form));
        }

        /// <summary>Makes a team through the program's query object and reloads the tree on it.</summary>
        public static void MakeTeam(PROSet form, string name, params string[] members)
        {
            form.m_IntelNetQueryObject.CreateTeam(members.Select(m => form.m_AdapterObjects.First(a => (string)Value(a, "Name") == m)).ToArray(), "AdapterFaultTolerance", name);
            form.m_strSelectedMiniport = name;
            form.RefreshAdapterList();
            Pump(() => form.MiniportNameLabel.Text == name && form.TeamInfo.Visible && Idle(form));
        }

        public static object Value(CimInstance instance, string name)
        {
            return instance.CimInstanceProperties[name].Value;
        }

        /// <summary>The host's current copy of an instance, read through the program's own query object.</summary>
        public static CimInstance Fresh(PROSet form, CimInstance instance)
        {
            return form.m_IntelNetQueryObject.GetUpdatedObject(instance);
        }
    }
}
