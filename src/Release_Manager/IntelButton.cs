/*
 * Styles a button as a borderless flat control in a blue palette that lightens on hover and
 * darkens on press. When disabled, it blanks its own Text, switches to a gray background and
 * paints the remembered caption itself; re-enabling writes that caption back. The overridden Text
 * setter keeps the last non-empty caption, which both the disabled painting and the re-enable step
 * read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Release_Manager
{
    public class IntelButton : Button
    {
        /// <summary>
        /// Colors are given as alpha, red, green and blue, and are all fully opaque.
        /// </summary>
        private Color ColorIntelBlue_Normal = Color.FromArgb(255, 0, 113, 197);
        private Color ColorIntelBlue_Hover = Color.FromArgb(255, 0, 174, 239);
        private Color ColorIntelBlue_Pressed = Color.FromArgb(255, 0, 66, 128);
        private Color ColorDisabled_Background = Color.FromArgb(255, 215, 215, 215);
        private Color ColorDisabled_Text = Color.LightGray;
        /// <summary>
        /// The last non-empty caption, recorded by the Text setter.
        /// </summary>
        private String savedCaption;

        public IntelButton()
        {
            this.Height = 30;
            this.Font = new Font("Intel Clear", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.ForeColor = Color.White;
            this.BackColor = ColorIntelBlue_Normal;
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            // An alpha of 0 makes the border color fully transparent.
            this.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);

            this.Paint += IntelButton_Paint;
            this.EnabledChanged += IntelButton_EnabledChanged;
            this.MouseEnter += IntelButton_MouseEnter;
            this.MouseLeave += IntelButton_MouseLeave;
            this.MouseDown += IntelButton_MouseDown;
            this.MouseUp += IntelButton_MouseUp;
            this.GotFocus += IntelButton_GotFocus;
        }
        public override String Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // An empty or null assignment leaves savedCaption alone, so blanking the caption on
                // disable keeps the remembered text.
                if (!string.IsNullOrEmpty(value))
                {
                    savedCaption = value;
                }
                base.Text = value;
            }
        }

        /// <summary>
        /// Only the disabled state is painted here: the saved caption is centered in the client
        /// area in ForeColor, with '&amp;' hotkey markers hidden.
        /// </summary>
        private void IntelButton_Paint(object sender, PaintEventArgs e)
        {
            if (!this.Enabled)
            {
                SolidBrush _brush = new SolidBrush(this.ForeColor);

                StringFormat _stringFormat = new StringFormat();
                _stringFormat.Alignment = StringAlignment.Center;
                _stringFormat.LineAlignment = StringAlignment.Center;
                _stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;

                e.Graphics.DrawString(savedCaption, this.Font, _brush, this.ClientRectangle, _stringFormat);

                _stringFormat.Dispose();
                _brush.Dispose();
            }
        }

        /// <summary>
        /// Disabling blanks Text, so the base button draws no caption, and the Paint handler draws
        /// the saved one in GrayText over the gray background.
        /// </summary>
        private void IntelButton_EnabledChanged(object sender, EventArgs e)
        {
            if (!this.Enabled)
            {
                this.Text = "";
                this.ForeColor = SystemColors.GrayText;
                this.BackColor = ColorDisabled_Background;
            }
            else
            {
                // Goes through the Text setter; a null savedCaption, when no caption was ever set,
                // gives "".
                this.Text = savedCaption;
                this.ForeColor = Color.White;
                this.BackColor = ColorIntelBlue_Normal;
            }
            // Refresh repaints at once, so the new colors and caption show without waiting.
            this.Refresh();
        }
        /// <summary>
        /// Each gain of focus forces the flat, zero-border look again.
        /// </summary>
        private void IntelButton_GotFocus(object sender, EventArgs e)
        {
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = FlatStyle.Flat;
        }        
        private void IntelButton_MouseUp(object sender, MouseEventArgs e)
        {
        }
        private void IntelButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackColor = ColorIntelBlue_Pressed;
        }
        /// <summary>
        /// Restores the normal color only while enabled, so the disabled gray background is not
        /// overwritten.
        /// </summary>
        private void IntelButton_MouseLeave(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.BackColor = ColorIntelBlue_Normal;
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Sets the hover color and hand cursor; MouseLeave undoes both.
        /// </summary>
        private void IntelButton_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = ColorIntelBlue_Hover;
            this.Cursor = Cursors.Hand;
        }
    }
}
