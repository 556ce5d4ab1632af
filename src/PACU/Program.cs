/*
 * Entry point that requires administrator rights, allows one running copy through a named mutex,
 * and checks registry values before showing the PROSet form. A second copy opens no window of its
 * own and instead brings the first copy's main window forward, restoring it if it is minimized.
 * The mutex is disposed on every exit path.
 */
using System;
using System.Windows.Forms;
using Intel.PowerShell.Network;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using Intel.PROSet.CommonInterface;

namespace PACU
{
    static class Program
    {
        /// <summary>
        /// Win32 calls used to raise and restore the window of the instance that is already
        /// running.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr handle);

        [DllImport("User32.dll")]
        private static extern bool IsIconic(IntPtr handle);

        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr handle, int restore);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            TraceObj trace = new TraceObj();

            if (!CommonCode.AdminCheck())
            {
                MessageBox.Show("You must have administrative privileges to use this utility.", "Intel® PROSet Adapter Configuration Utility",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // createdNew is true only for the process that created the named mutex. Because
            // initiallyOwned is true, that process also owns the mutex until ReleaseMutex runs
            // after Run returns.
            bool createdNew = false;
            String appGUID = "Intel® PROSet Adapter Configuration Utility";//must be unique
            Mutex mutex = new Mutex(true, appGUID, out createdNew);//Single Instance mutex
            try
            {
                if (createdNew)
                {
                    bool verValid = true;
                    // A missing key, a missing PROSetVersion value, or a version string that
                    // differs from this assembly's full version all mark the install as
                    // incompatible.
                    RegistryKey RegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Intel\\NETWORK_SERVICES\\DMIX");
                    if (RegKey != null)
                    {
                        // Convert.ToInt32 turns an absent OSBuildNumber into 0, so a missing value
                        // also falls below 17682.
                        if (Convert.ToInt32(RegKey.GetValue("OSBuildNumber")) < 17682)
                        {
                            MessageBox.Show("Intel® PROSet Adapter Configuration Utility cannot be run on this version of Microsoft Windows*. " +
                                       "See the adapter user guide for more information.",
                                       "Intel® PROSet Adapter Configuration Utility",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);

                            RegKey.Close();
                            return;
                        }

                        if (RegKey.GetValue("PROSetVersion") != null)
                        {
                            if (typeof(Program).Assembly.GetName().Version.ToString() != RegKey.GetValue("PROSetVersion").ToString())
                                verValid = false;
                        }
                        else
                            verValid = false;
                        RegKey.Close();
                    }
                    else
                        verValid = false;

                    if (!verValid)
                    {
                        MessageBox.Show("This version of Intel(R) PROSet Adapter Configuration Utility is incompatible with the installed " +
                                        "Intel(R) PROSet software or the Intel PROSet software is not installed. Please reinstall Intel(R) " +
                                        "PROSet and try again.", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }


                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // Blocks until the main form closes.
                    Application.Run(new PROSet());
                    mutex.ReleaseMutex();
                }
                else //if (other instance already running)
                {
                    // Takes the first other process with that name. A handle of zero, as for a
                    // process without a main window, leaves nothing to do.
                    IntPtr hWnd = IntPtr.Zero;
                    int currentId = Process.GetCurrentProcess().Id;
                    foreach (Process process in Process.GetProcessesByName("PROSetACU"))
                    {
                        if (process.Id != currentId)
                        {
                            hWnd = process.MainWindowHandle;
                            break;
                        }
                    }
                    if (hWnd != IntPtr.Zero)
                    {
                        SetForegroundWindow(hWnd);
                        if (IsIconic(hWnd))
                        {
                            // 9 is the Win32 SW_RESTORE command, which returns a minimized window
                            // to its earlier size and position.
                            ShowWindow(hWnd, 9);
                        }
                    }
                }
            }
            finally //release and close mutex when exiting
            {
                if (mutex != null)
                    mutex.Dispose();
            }
        }
    }
}
