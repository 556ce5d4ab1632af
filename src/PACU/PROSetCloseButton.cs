/*
 * Turns a form's title-bar Close command on or off through the Win32 window menu, and moves the
 * call onto the form's UI thread first when a background thread asks.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace PACU
{
    class PROSetCloseButton
    {
        #region Property Declarations
        public delegate void EnableMenuDelegate(Form PROSetForm, Boolean CloseEnabled);
        #endregion

        #region Property External Declarations
        [DllImport("user32.dll")]
        private extern static IntPtr GetSystemMenu(IntPtr MenuHandle, Boolean MenuReEnable);

        [DllImport("user32.dll")]
        private extern static Int32 EnableMenuItem(IntPtr Menu, Int32 EnableItem, Int32 Enable);
        #endregion

        #region Methods
        public static void Enabled(Form PROSetForm, Boolean CloseEnabled)
        {//Enabled
            // Invoke re-enters this method on the thread that owns the form, so the Win32 calls
            // below always run there.
            if (PROSetForm.InvokeRequired == true)
            {
                PROSetForm.Invoke(new EnableMenuDelegate(Enabled), new Object[] { PROSetForm, CloseEnabled });
            }
            else
            {
                // A true flag makes GetSystemMenu reset the window menu to its default, which
                // re-enables Close; a false flag returns the current menu, whose SC_CLOSE item
                // (0xF060) is then greyed (0x01).
                EnableMenuItem(GetSystemMenu(PROSetForm.Handle, CloseEnabled), 0XF060, 0X01);
            }//else
        }//Enabled
        #endregion
    }
}
