/*
 * Dialog that names the selected port, shows its PCI location, and lets the user start and stop
 * blinking its indicator lights. The blink button's click hands the work to a new thread, which
 * serializes on BlinkTimer as a lock, calls BlinkLED and then flips the button text, the only
 * record of whether blinking is on. While blinking, the one-second timer flashes the button's
 * colour from a timer thread. Closing the form stops the lights if the text still says they are
 * blinking, then stops the timer.
 */
using Intel.PROSet.CommonInterface;
using Intel.PowerShell.Network;
using Microsoft.Management.Infrastructure;
using Release_Manager;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace PACU
{
    public class IdentifyAdapter : Form
    {
        /// <summary>
        /// Lets ButtonTextChange re-invoke itself on the button's UI thread.
        /// </summary>
        public delegate void ButtonTextChangeDelegate(Button button, String text);
        private PROSet m_PROSet;
        private IContainer components;
        private IntelButton IABlinkButton;
        private IntelButton IACloseButton;
        private Label IALabelDescription;
        public Label IAAdapterName;
        public Label IALocationValues;
        public Panel IABodyPanel;
        /// <summary>
        /// Fires every 1000 ms and also serves as the lock object in IdentifyAdapterBlink. Elapsed
        /// is raised on a thread-pool thread, since no synchronizing object is set.
        /// </summary>
        private System.Timers.Timer BlinkTimer = new System.Timers.Timer(1000);

        public IdentifyAdapter(PROSet proset)
        {
            InitializeComponent();
            m_PROSet = proset;
            BlinkTimer.Elapsed += new ElapsedEventHandler(BlinkingButtonEventHandler);
            // Stays off until the first successful start of blinking.
            BlinkTimer.Enabled = false;
            // Called from the constructor, so the m_PROSet assignment must come before it.
            AdapterInfo();
        }

        public void AdapterInfo()
        {
            TraceObj traceObj = new TraceObj();
            // Set main form title
            IAAdapterName.Text = m_PROSet.m_strSelectedMiniport;

            //incase the adapter name is long, make sure the form is wide enough
            if (this.Width < IAAdapterName.DisplayRectangle.Right + 36)
            {
                // Grows the form to 36 pixels past the name label's right edge: a label ending at
                // 400 gives a width of 436, while MaximumSize caps growth at 800.
                this.Width = IAAdapterName.DisplayRectangle.Right + 36;
            }

            // Set form location info
            string tempLocation = (string) m_PROSet.m_SelectedMiniport.CimInstanceProperties["SlotID"].Value;
            char[] delimiterLocation = { ':' };
            
            string[] locationValues = tempLocation.Split(delimiterLocation);
            // Expects SlotID with at least three colon-separated fields; for example "2:0:1" shows
            // as "PCI Bus 2, device 0, function 1".
            IALocationValues.Text = "PCI Bus " + locationValues[0] + ", device " + locationValues[1] + ", function " + locationValues[2];
        }

        /// <summary>
        /// Called from the worker thread. Invoke blocks until the UI thread has run this same
        /// method, where InvokeRequired is false and the text is set directly.
        /// </summary>
        public void ButtonTextChange(Button button, string text)
        {
            if (button.InvokeRequired)
            {
                button.Invoke(new ButtonTextChangeDelegate(this.ButtonTextChange), new object[] { button, text });
            }
            else
            {
                button.Text = text;
            }
        }

        private void IABlinkButton_Click(object sender, EventArgs e)
        {
            // Runs on a separate thread so the UI stays responsive during the adapter queries.
            // Each click starts a new thread; the threads take their turns on BlinkTimer's lock.
            Thread startblink = new Thread(new ThreadStart(IdentifyAdapterBlink));
            startblink.Start();
        }

        private void IdentifyAdapterBlink()
        {
            TraceObj traceObj = new TraceObj();
            // Taken before the try so the finally only releases a lock this thread holds. A second
            // click's thread waits here and then sees the text the first one left.
            Monitor.Enter(BlinkTimer);
            try
            {
                // Returns without a message when the state value has bit 1 or bit 4 set; the
                // finally still cleans up and releases the lock.
                if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 1L) == 1L)
                {
                    return;
                }

                if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 4L) == 4L)
                {
                    return;
                }
                if (CommonCode.IsLowPower(m_PROSet.m_SelectedMiniport.CimInstanceProperties["DeviceID"].Value.ToString(), m_PROSet.m_IntelNetQueryObject))
                {
                    PROSet.ShowMessageBox(this, "This feature is blocked because the device is in low power mode. This may be caused by a disconnected or bad cable.", "Identify Adapter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // A debugging setting forces the failure path so the catch's message can be
                    // exercised.
                    if (CommonCode.IsDebuggingEnabled("ACUIdentifyAdapterFail", 1))
                    {
                        throw new Exception();
                    }

                    // The button text serves as the blink state. These strings must match exactly
                    // here, in the timer handler and in FormIsClosed. It changes only after
                    // BlinkLED has returned, so a failed call leaves the state as it was.
                    if (this.IABlinkButton.Text == "Start Blinking")
                    {
                        // Called with 600 to start; the stop branch and FormIsClosed pass 0.
                        m_PROSet.m_IntelNetQueryObject.BlinkLED(m_PROSet.m_SelectedMiniport, 600);
                        ButtonTextChange(IABlinkButton, "Stop Blinking");
                        BlinkTimer.Start();
                        BlinkTimer.Enabled = true;
                    }
                    else if (this.IABlinkButton.Text == "Stop Blinking")
                    {
                        m_PROSet.m_IntelNetQueryObject.BlinkLED(m_PROSet.m_SelectedMiniport, 0);
                        ButtonTextChange(IABlinkButton, "Start Blinking");
                        BlinkTimer.Stop();
                    }
                }
            }
            catch
            {
                // Any exception in the attempt, including the debugging one, is logged and shown,
                // and the button text is left unchanged.
                traceObj.Error("Unable to blink indicator lights for this port");
                PROSet.ShowMessageBox(this, "Unable to blink the indicator lights for this port.\n\nPlease try again or run adapter diagnostics.", "Identify Adapter", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // Runs after every attempt, including the early returns, before the lock is
                // released.
                m_PROSet.m_IntelNetQueryObject.CleanUp();
                Monitor.Exit(BlinkTimer);
            }
        }

        private void IACloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BlinkingButtonEventHandler(Object eventObject, ElapsedEventArgs eventArgs)
        {
            // Each tick shows the lighter blue for 500 ms, then restores the button's designer
            // blue (0, 113, 197), so the button flashes once per second. Because of the text
            // check, a tick after stopping changes nothing.
            if (IABlinkButton.Text == "Stop Blinking")
            {
                PROSet.SetControlBackColor(IABlinkButton, Color.FromArgb(0xff, 0x00, 0xae, 0xef));
                Thread.Sleep(500);
                PROSet.SetControlBackColor(IABlinkButton, Color.FromArgb(0xff, 0x00, 0x71, 0xc5));
            }
        }

        private void IdentifyAdapter_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormIsClosed();
        }

        /// <summary>
        /// Runs on the UI thread after the form closes. Errors from BlinkLED are only logged,
        /// CleanUp runs only when a stop was attempted, and the timer is stopped in every case.
        /// </summary>
        private void FormIsClosed()
        {
            TraceObj traceObj = new TraceObj();
            
            try
            {
                if (IABlinkButton.Text == "Stop Blinking")
                {
                    m_PROSet.m_IntelNetQueryObject.BlinkLED(m_PROSet.m_SelectedMiniport, 0);
                }
            }
            catch
            {
                traceObj.Error("Blink LED failed to stop blinking");
            }
            finally
            {
                if (IABlinkButton.Text == "Stop Blinking")
                {
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
                BlinkTimer.Stop();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The blink button, description and labels are added to the form itself, over the body
        /// panel that fills it and holds only the Close button. Equal minimum and maximum heights
        /// of 197 let the form change width only.
        /// </summary>
        private void InitializeComponent()
        {
            this.IAAdapterName = new Label();
            this.IALocationValues = new Label();
            this.IALabelDescription = new Label();
            this.IABodyPanel = new Panel();
            this.IABlinkButton = new IntelButton();
            this.IACloseButton = new IntelButton();
            this.IABodyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // IAAdapterName
            // 
            this.IAAdapterName.AutoSize = true;
            this.IAAdapterName.Font = new Font("Intel Clear", 10F);
            this.IAAdapterName.Location = new Point(16, 13);
            this.IAAdapterName.Name = "IAAdapterName";
            this.IAAdapterName.Size = new Size(0, 21);
            this.IAAdapterName.TabIndex = 0;
            // 
            // IALocationValues
            // 
            this.IALocationValues.AutoSize = true;
            this.IALocationValues.Font = new Font("Intel Clear", 8F);
            this.IALocationValues.Location = new Point(16, 40);
            this.IALocationValues.Name = "IALocationValues";
            this.IALocationValues.Size = new Size(0, 19);
            this.IALocationValues.TabIndex = 1;
            // 
            // IALabelDescription
            // 
            this.IALabelDescription.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.IALabelDescription.Font = new Font("Intel Clear", 9F);
            this.IALabelDescription.Location = new Point(128, 70);
            this.IALabelDescription.Name = "IALabelDescription";
            this.IALabelDescription.Size = new Size(243, 30);
            this.IALabelDescription.TabIndex = 4;
            this.IALabelDescription.Text = "Identify this port by blinking the indicator lights on the adapter backplate";
            // 
            // IABodyPanel
            // 
            this.IABodyPanel.Controls.Add(this.IACloseButton);
            this.IABodyPanel.Dock = DockStyle.Fill;
            this.IABodyPanel.Location = new Point(0, 0);
            this.IABodyPanel.Name = "IABodyPanel";
            this.IABodyPanel.Size = new Size(383, 158);
            this.IABodyPanel.TabIndex = 6;
            // 
            // IABlinkButton
            // 
            this.IABlinkButton.BackColor = Color.FromArgb(0, 113, 197);
            this.IABlinkButton.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            this.IABlinkButton.FlatAppearance.BorderSize = 0;
            this.IABlinkButton.FlatStyle = FlatStyle.Flat;
            this.IABlinkButton.Font = new Font("Intel Clear", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.IABlinkButton.ForeColor = Color.White;
            this.IABlinkButton.Location = new Point(19, 70);
            this.IABlinkButton.Name = "IABlinkButton";
            this.IABlinkButton.Size = new Size(103, 30);
            this.IABlinkButton.TabIndex = 2;
            this.IABlinkButton.Text = "Start Blinking";
            this.IABlinkButton.UseVisualStyleBackColor = false;
            this.IABlinkButton.Click += new EventHandler(this.IABlinkButton_Click);
            // 
            // IACloseButton
            // 
            this.IACloseButton.Anchor = AnchorStyles.Right;
            this.IACloseButton.BackColor = Color.FromArgb(0, 113, 197);
            this.IACloseButton.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            this.IACloseButton.FlatAppearance.BorderSize = 0;
            this.IACloseButton.FlatStyle = FlatStyle.Flat;
            this.IACloseButton.Font = new Font("Intel Clear", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.IACloseButton.ForeColor = Color.White;
            this.IACloseButton.Location = new Point(296, 116);
            this.IACloseButton.Name = "IACloseButton";
            this.IACloseButton.Size = new Size(75, 30);
            this.IACloseButton.TabIndex = 3;
            this.IACloseButton.Text = "Close";
            this.IACloseButton.UseVisualStyleBackColor = false;
            this.IACloseButton.Click += new EventHandler(this.IACloseButton_Click);
            // 
            // IdentifyAdapter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(383, 158);
            this.Controls.Add(this.IABlinkButton);
            this.Controls.Add(this.IALabelDescription);
            this.Controls.Add(this.IALocationValues);
            this.Controls.Add(this.IAAdapterName);
            this.Controls.Add(this.IABodyPanel);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(800, 197);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(16, 197);
            this.Name = "IdentifyAdapter";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Identify Adapter";
            this.FormClosed += new FormClosedEventHandler(this.IdentifyAdapter_FormClosed);
            this.IABodyPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
