/*
 * Makes a TextBox whose native window is the Windows IP address control, and keeps the typed
 * address inside fixed ranges. OnTextChanged splits the text on dots and limits the first octet to
 * 1–223 and the other three to at most 255, writing each corrected text back through m_TextCache.
 * OnKeyPress lets through only digits and control characters, and IsInputKey keeps the left and
 * right arrows for the control.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PACU
{
    public class IPTextBox : TextBox
    {
        private string m_TextCache = null;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // SysIPAddress32 is the window class of the Windows common IP address control, so
                // the box shows four octet fields instead of a plain edit line.
                cp.ClassName = "SysIPAddress32";
                return cp;
            }
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Setting this.Text below raises OnTextChanged again; the nested call finds Text equal
            // to the cached string and stops here, which ends the recursion.
            if (Text.Equals(m_TextCache))
            {
                return;
            }
            int octetvalue;
            string[] octets = Text.Split('.');
            if (int.TryParse(octets[0], out octetvalue))
            {
                if (octetvalue > 223)
                {
                    octets[0] = 223.ToString();
                    m_TextCache = string.Join(".", octets);
                    this.Text = m_TextCache;
                }
                if (octetvalue < 1)
                {
                    octets[0] = 1.ToString();
                    m_TextCache = string.Join(".", octets);
                    this.Text = m_TextCache;
                }
            }
            // The length checks skip octets the split did not produce, such as when the text has
            // fewer than three dots.
            if (octets.Length > 1 && int.TryParse(octets[1], out octetvalue) && octetvalue > 255)
            {
                octets[1] = 255.ToString();
                m_TextCache = string.Join(".", octets);
                this.Text = m_TextCache;
            }
            if (octets.Length > 2 && int.TryParse(octets[2], out octetvalue) && octetvalue > 255)
            {
                octets[2] = 255.ToString();
                m_TextCache = string.Join(".", octets);
                this.Text = m_TextCache;
            }
            if (octets.Length > 3 && int.TryParse(octets[3], out octetvalue) && octetvalue > 255)
            {
                octets[3] = 255.ToString();
                m_TextCache = string.Join(".", octets);
                this.Text = m_TextCache;
            }
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar))
            {
                return;
            }
            else
            {
                // Marking the key as handled drops the character, so letters and punctuation never
                // reach the control.
                e.Handled = true;
            }
        }
        protected override bool IsInputKey(Keys keyData)
        {
            // Without this, the left and right arrows would be taken for navigation and would not
            // reach the control to move the caret.
            if (keyData == Keys.Left || keyData == Keys.Right)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }
    }
}
