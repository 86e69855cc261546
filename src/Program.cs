/*
 * Opens the main form only when coredll's FindWindow finds no window titled "LMS_PDA". Otherwise
 * it shows a message, so a second launch doesn't open another copy.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CALLAVIO
{
    static class Program
    {
        [DllImport("coredll.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [MTAThread]
        static void Main()
        {
            IntPtr pWindow = FindWindow(null, "LMS_PDA");
            if (pWindow == IntPtr.Zero)
                Application.Run(new CALLAVIO.Forms.COM.MAIN());
            else
                MessageBox.Show("This program is being run.");
        }

    }
}
