/*
 * A TextBox that shows hint text while empty by sending the Win32 EM_SETCUEBANNER message to its
 * native edit control each time WatermarkText is set.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PACU
{
    #region WatermarkTextBox class

    public class WatermarkTextBox : TextBox
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, uint wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        private const uint ECM_FIRST = 0x1500;
        /// <summary>
        /// The cue-banner message sits one past the edit-control message base; a wParam of 0 hides
        /// the banner while the box has focus.
        /// </summary>
        private const uint EM_SETCUEBANNER = ECM_FIRST + 1;
        private string watermarkText;
        public string WatermarkText
        {
            get
            {
                return watermarkText;
            }

            set
            {
                watermarkText = value;
                SetWatermark(watermarkText);
            }
        }

        private void SetWatermark(string watermarkText)
        {
            // Reading Handle creates the native control if needed, so the designer can set
            // WatermarkText before the form is shown.
            SendMessage(this.Handle, EM_SETCUEBANNER, 0, watermarkText);
        }
    }
    
    #endregion
}
