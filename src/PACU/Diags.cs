/*
 * Builds a collapsible diagnostics panel that runs three groups of adapter tests (cable,
 * connection and hardware) and writes their results into a rich text box. Each test button starts
 * a worker thread. The worker checks the adapter state through the shared PROSet object, drives
 * PROSet's progress bar, runs each test definition from one of PROSet's collections through its
 * query object, and appends a status icon plus formatted text for each result. All text box
 * changes from the workers go through the RichTextBox* helpers, which hop to the UI thread with
 * Invoke when needed. SetPROSet has to be called before any button is clicked, since every worker
 * dereferences m_PROSet.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PACU.Properties;
using System.ComponentModel;
using Intel.PROSet.CommonInterface;
using Microsoft.Management.Infrastructure;


namespace PACU
{
    /// <summary>
    /// The header strip stays visible at all times, and the body below it is shown or hidden by
    /// changing the control's own Height.
    /// </summary>
    public class Diags : UserControl
    {
        /// <summary>
        /// Supplies the adapter state check, the selected miniport, the three test collections, the
        /// progress bar calls and the cleared-box flag; it stays null until SetPROSet runs.
        /// </summary>
        private PROSet m_PROSet;
        /// <summary>
        /// The expanded height, restored by DiagArrow_Click when the panel is reopened.
        /// </summary>
        private int fullHeight;

        private IContainer components;
        private Panel DiagHeader;
        private PictureBox DiagArrow;
        private Label DiagLabel;
        private Label CableDesc;
        private Label ConnectionDesc;
        private Label HardwareDesc;
        private Label AvailableTestsLabel;
        private Label TestResultsLabel;
        public Button CableTestsButton;
        public Panel DiagBody;
        public Button HWTestButton;
        public Button ConnectionTestsButton;
        public RichTextBox DiagResultTextBox;

        public Diags()
        {
            InitializeComponent();

            // Read right after InitializeComponent, before anything can collapse the panel, so it
            // holds the expanded size (34 header + 355 body = 389 in the designer).
            fullHeight = Height;
            // The designer makes this box read-only, and a read-only text box otherwise shows the
            // default control background instead of white.
            DiagResultTextBox.BackColor = Color.White;
        }

        /// <summary>
        /// Only stores the reference; it must be set before any test button is clicked.
        /// </summary>
        public void SetPROSet(PROSet proset)
        {
            m_PROSet = proset;
        }

        /// <summary>
        /// These delegate types match the helper methods below so each helper can pass itself to
        /// Invoke; only the text length one returns a value.
        /// </summary>
        public delegate void RichTextBoxAutoScrollDelegate(RichTextBox RichTextbox);

        public delegate void RichTextBoxAppendTextDelegate(RichTextBox RichTextbox, string text);

        public delegate void RichTextBoxPasteImageDelegate(RichTextBox RichTextbox, Image bitmap);

        public delegate void RichTextBoxReadOnlyDelegate(RichTextBox RichTextbox, bool isReadOnly);

        public delegate void RichTextBoxSelectionIndentDelegate(RichTextBox RichTextbox, int StartingPoint);

        public delegate void RichTextBoxSelectionFontDelegate(RichTextBox RichTextbox, System.Drawing.Font font);

        public delegate void RichTextBoxSelectionStartDelegate(RichTextBox RichTextbox, int StartingPoint);

        public delegate int RichTextBoxTextLengthDelegate(RichTextBox RichTextbox);


        /// <summary>
        /// Height equal to the header height (34) means collapsed, so the panel expands to
        /// fullHeight and shows the up arrow. Any other height, including one a parent has changed,
        /// collapses the panel to the header alone.
        /// </summary>
        private void DiagArrow_Click(object sender, EventArgs e)
        {
            if (Height == DiagHeader.Height)
            {
                Height = fullHeight;
                DiagArrow.Image = Resources._076_up;
            }

            else
            {
                Height = DiagHeader.Height;
                DiagArrow.Image = Resources._078_down;
            }
        }

        /// <summary>
        /// The hand cursor is set on the whole control, not just the arrow, and MouseLeave puts the
        /// default back.
        /// </summary>
        private void DiagArrow_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void DiagArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs the cable tests on a new thread so the UI keeps pumping while the tests run. The
        /// apartment state must be set before Start. The thread is not marked as background, so a
        /// running test keeps the process alive.
        /// </summary>
        private void CableTestsButton_Click(object sender, EventArgs e)
        {
            Thread testThread = new System.Threading.Thread(new ThreadStart(this.CableTestFunction));
            testThread.SetApartmentState(System.Threading.ApartmentState.STA);
            testThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread and runs every cable test definition in turn. A failed
        /// definition is reported and skipped, and the loop goes on to the next one.
        /// </summary>
        private void CableTestFunction()
        {
            TraceObj tracer = new TraceObj();
            // The result of AdapterStateCheck is tested for two separate bits, 1 and 4, and either
            // one ends the run silently before anything is written. The check is queried once for
            // each bit.
            if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 1L) == 1L)
            {
                return;
            }
            if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 4L) == 4L)
            {
                return;
            }
            // When PROSet has flagged the box as cleared, old text is wiped first. The flag is
            // then reset, so later runs append below the previous separator line instead of
            // clearing.
            if (m_PROSet.m_bRichTextboxCleared)
            {
                m_PROSet.ClearRichTextbox(DiagResultTextBox);
            }
            m_PROSet.m_bRichTextboxCleared = false;
            m_PROSet.RichTextBoxForeColor(DiagResultTextBox, SystemColors.WindowText);
            // The bar is sized to the number of definitions, and ProgressBarRunning below advances
            // it once per definition that finishes without an exception.
            m_PROSet.ProgressBarStart(m_PROSet.m_CableDiag.Count);
            RichTextBoxAppendText(DiagResultTextBox, "Cable Test Results ");
            // The heading above was appended in whatever font was current; this selection font
            // applies to the timestamp and the text after it.
            RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 10f));
            RichTextBoxAppendText(DiagResultTextBox, "[" + DateTime.Now + "] :\n");
            // Moving the caret to the end before ScrollToCaret keeps the newest output in view.
            RichTextBoxSelectionStart(DiagResultTextBox, RichTextBoxTextLength(DiagResultTextBox));
            RichTextBoxAutoScroll(DiagResultTextBox);
            // One definition can yield several result instances, and each one gets its own icon
            // and lines.
            foreach (CimInstance instance in m_PROSet.m_CableDiag)
            {
                m_PROSet.ProgressUpdate("Running: " + instance.CimInstanceProperties["TestName"].Value.ToString());

                try
                {
                    foreach (CimInstance TestInstance in m_PROSet.m_IntelNetQueryObject.RunDiagnosticTest(m_PROSet.m_SelectedMiniport, instance))
                    {
                        // The cast unboxes, so ResultType must arrive as a UInt16 or the cast
                        // throws and the catch below reports the whole definition as failed. A
                        // value of 1 gets the OK icon, and any other value gets the warning icon.
                        if ((UInt16)TestInstance.CimInstanceProperties["ResultType"].Value == 1)
                        {
                            // Paste does not insert into a read-only box, so read-only is lifted
                            // just for the paste and then put back.
                            RichTextBoxReadOnly(DiagResultTextBox,false);
                            RichTextBoxPasteImage(DiagResultTextBox, Resources.OK);
                            RichTextBoxReadOnly(DiagResultTextBox, true);
                        }
                        else
                        {
                            RichTextBoxReadOnly(DiagResultTextBox, false);
                            RichTextBoxPasteImage(DiagResultTextBox, Resources.Warning);
                            RichTextBoxReadOnly(DiagResultTextBox, true);
                        }
                        // Writes a bold "name : result" line, then the extended result in a
                        // smaller regular font indented 20 pixels. The indent is reset to 0
                        // afterwards so the next icon and heading start at the margin.
                        RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 10f, FontStyle.Bold));
                        RichTextBoxAppendText(DiagResultTextBox, " " + TestInstance.CimInstanceProperties["TestName"].Value.ToString() + " : " + TestInstance.CimInstanceProperties["Result"].Value.ToString() + Environment.NewLine);
                        RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 9f, FontStyle.Regular));
                        RichTextBoxSelectionIndent(DiagResultTextBox, 20);
                        RichTextBoxAppendText(DiagResultTextBox, TestInstance.CimInstanceProperties["ExtendedResult"].Value.ToString() + Environment.NewLine);
                        RichTextBoxSelectionStart(DiagResultTextBox, RichTextBoxTextLength(DiagResultTextBox));
                        RichTextBoxAutoScroll(DiagResultTextBox);
                        RichTextBoxSelectionIndent(DiagResultTextBox, 0);               
                    }
                    // Reached only if every result of this definition was written, so a failed
                    // definition does not advance the bar.
                    m_PROSet.ProgressBarRunning();
                }
                catch
                {
                    // Any exception is logged and shown in a message box raised from this worker
                    // thread with the control as owner. The run then moves on to the next
                    // definition.
                    tracer.Error("Error occurred while running " + instance.CimInstanceProperties["TestName"].Value.ToString());
                    MessageBox.Show(this, "An error occurred while running the " + instance.CimInstanceProperties["TestName"].Value.ToString() + ".", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    // Runs after every definition, whether it passed or threw, before the next one
                    // starts.
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
            }
            // The separator is appended even if every definition failed, which marks the end of
            // this run in the box.
            m_PROSet.ProgressBarFinished();
            RichTextBoxAppendText(DiagResultTextBox, "_________________________________________\n");
        }

        /// <summary>
        /// Same threading setup as the cable button, but for the connection tests.
        /// </summary>
        private void ConnectionTestsButton_Click(object sender, EventArgs e)
        {
            Thread testThread = new System.Threading.Thread(new ThreadStart(this.ConnectionTestFunction));
            testThread.SetApartmentState(System.Threading.ApartmentState.STA);
            testThread.Start();            
        }

        /// <summary>
        /// Same flow as CableTestFunction, with the heading changed and m_ConnectionDiag used as
        /// the source of definitions and the progress count.
        /// </summary>
        private void ConnectionTestFunction()
        {
            TraceObj tracer = new TraceObj();
            if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 1L) == 1L)
            {
                return;
            }
            if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 4L) == 4L)
            {
                return;
            }
            if (m_PROSet.m_bRichTextboxCleared)
            {
                m_PROSet.ClearRichTextbox(DiagResultTextBox);
            }
            m_PROSet.m_bRichTextboxCleared = false;
            m_PROSet.RichTextBoxForeColor(DiagResultTextBox, SystemColors.WindowText);
            m_PROSet.ProgressBarStart(m_PROSet.m_ConnectionDiag.Count);
            RichTextBoxAppendText(DiagResultTextBox, "Connection Test Results " );
            RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 10f));
            RichTextBoxAppendText(DiagResultTextBox,"[" + DateTime.Now + "] :\n");
            RichTextBoxSelectionStart(DiagResultTextBox, RichTextBoxTextLength(DiagResultTextBox));
            RichTextBoxAutoScroll(DiagResultTextBox);
            
            

            foreach (CimInstance instance in m_PROSet.m_ConnectionDiag)
            {
                m_PROSet.ProgressUpdate("Running: " + instance.CimInstanceProperties["TestName"].Value.ToString());
                                            
                try
                {
                    
                    foreach (CimInstance TestInstance in m_PROSet.m_IntelNetQueryObject.RunDiagnosticTest(m_PROSet.m_SelectedMiniport, instance))
                    {
                        if ((UInt16)TestInstance.CimInstanceProperties["ResultType"].Value == 1)
                        {
            
                            RichTextBoxReadOnly(DiagResultTextBox, false);
                            RichTextBoxPasteImage(DiagResultTextBox, Resources.OK);
                            RichTextBoxReadOnly(DiagResultTextBox, true);       
                        }
                        else
                        {
                            RichTextBoxReadOnly(DiagResultTextBox, false);
                            RichTextBoxPasteImage(DiagResultTextBox, Resources.Warning);
                            RichTextBoxReadOnly(DiagResultTextBox, true); 
                        }
                        RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 10f, FontStyle.Bold));
                        RichTextBoxAppendText(DiagResultTextBox, " " + TestInstance.CimInstanceProperties["TestName"].Value.ToString() + " : " + TestInstance.CimInstanceProperties["Result"].Value.ToString() + Environment.NewLine);
                        RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 9f, FontStyle.Regular));
                        RichTextBoxSelectionIndent(DiagResultTextBox, 20);
                        RichTextBoxAppendText(DiagResultTextBox, TestInstance.CimInstanceProperties["ExtendedResult"].Value.ToString() + Environment.NewLine);
                        RichTextBoxSelectionStart(DiagResultTextBox, RichTextBoxTextLength(DiagResultTextBox));
                        RichTextBoxAutoScroll(DiagResultTextBox);
                        RichTextBoxSelectionIndent(DiagResultTextBox, 0);
                    }
                    m_PROSet.ProgressBarRunning();
                }
                catch
                {
                    tracer.Error("Error occurred while running " + instance.CimInstanceProperties["TestName"].Value.ToString());
                    MessageBox.Show(this, "An error occurred while running the " + instance.CimInstanceProperties["TestName"].Value.ToString() + ".", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
            }
            m_PROSet.ProgressBarFinished();           
            RichTextBoxAppendText(DiagResultTextBox, "_________________________________________\n");
        }

        /// <summary>
        /// Same threading setup as the other buttons, but for the hardware tests.
        /// </summary>
        private void HWTestButton_Click(object sender, EventArgs e)
        {
            Thread testThread = new System.Threading.Thread(new ThreadStart(this.HWTestFunction));
            testThread.SetApartmentState(System.Threading.ApartmentState.STA);
            testThread.Start();
        }

        /// <summary>
        /// Differs from the other two runs: results are laid out as an aligned table in a monospace
        /// font. The label comes from the definition's TestName rather than the result's, and no
        /// extended result or indent is written.
        /// </summary>
        private void HWTestFunction()
        {
            TraceObj tracer = new TraceObj();
            if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 1L) == 1L)
            {
                return;
            }
            if ((m_PROSet.AdapterStateCheck(m_PROSet.m_SelectedMiniport) & 4L) == 4L)
            {
                return;
            }
            if (m_PROSet.m_bRichTextboxCleared)
            {
                m_PROSet.ClearRichTextbox(DiagResultTextBox);
            }
            m_PROSet.m_bRichTextboxCleared = false;
            m_PROSet.RichTextBoxForeColor(DiagResultTextBox, SystemColors.WindowText);
            m_PROSet.ProgressBarStart(m_PROSet.m_HWDiag.Count);
            RichTextBoxAppendText(DiagResultTextBox, "Hardware Test Results ");
            RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font("Intel Clear", 10f));
            RichTextBoxAppendText(DiagResultTextBox, "[" + DateTime.Now + "] :\n");
            RichTextBoxSelectionStart(DiagResultTextBox, RichTextBoxTextLength(DiagResultTextBox));
            RichTextBoxAutoScroll(DiagResultTextBox);

            // The longest definition name sets the column width. For example, names of 8 and 6
            // characters give maxLength 8. An empty collection leaves it at 0, and the result loop
            // then does nothing.
            int maxLength = 0;

            foreach (CimInstance instance in m_PROSet.m_HWDiag)
            {
                int length = 0;
                length = instance.CimInstanceProperties["TestName"].Value.ToString().Length;
                if (maxLength < length)
                {
                    maxLength = length;
                }
            }



            // This is the second pass over the same collection; the first only measured the names.
            foreach (CimInstance instance in m_PROSet.m_HWDiag)
            {
                m_PROSet.ProgressUpdate("Running: " + instance.CimInstanceProperties["TestName"].Value.ToString());

                try
                {
                    foreach (CimInstance TestInstance in m_PROSet.m_IntelNetQueryObject.RunDiagnosticTest(m_PROSet.m_SelectedMiniport, instance))
                    {

                        if ((UInt16)TestInstance.CimInstanceProperties["ResultType"].Value == 1)
                        {
                            RichTextBoxReadOnly(DiagResultTextBox, false);
                            RichTextBoxPasteImage(DiagResultTextBox, Resources.OK);
                            RichTextBoxReadOnly(DiagResultTextBox, true);
                        }
                        else
                        {
                            RichTextBoxReadOnly(DiagResultTextBox, false);
                            RichTextBoxPasteImage(DiagResultTextBox, Resources.Warning);
                            RichTextBoxReadOnly(DiagResultTextBox, true);
                        }
                        // A monospace font is what makes the space padding line the colons up.
                        RichTextBoxSelectionFont(DiagResultTextBox, new System.Drawing.Font(FontFamily.GenericMonospace, 10f, FontStyle.Bold));
                        string stringToAppend = instance.CimInstanceProperties["TestName"].Value.ToString();
                        // Padding to maxLength+1 puts the colon one column after the longest name.
                        // With maxLength 8, a 6-character name gets 3 spaces, then ":".
                        stringToAppend = stringToAppend.PadRight(maxLength+1, ' ');
                        stringToAppend = stringToAppend + ":";
                        // This line ends with "\n", while the other two runs use
                        // Environment.NewLine.
                        RichTextBoxAppendText(DiagResultTextBox, " " + stringToAppend + TestInstance.CimInstanceProperties["Result"].Value.ToString() + "\n");
                        RichTextBoxSelectionStart(DiagResultTextBox, RichTextBoxTextLength(DiagResultTextBox));
                        RichTextBoxAutoScroll(DiagResultTextBox);
                    }
                    m_PROSet.ProgressBarRunning();
                }
                catch
                {
                    tracer.Error("Error occurred while running " + instance.CimInstanceProperties["TestName"].Value.ToString());
                    MessageBox.Show(this, "An error occurred while running the " + instance.CimInstanceProperties["TestName"].Value.ToString() + ".", "Intel® PROSet Adapter Configuration Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    m_PROSet.m_IntelNetQueryObject.CleanUp();
                }
            }
            m_PROSet.ProgressBarFinished();
            RichTextBoxAppendText(DiagResultTextBox, "_________________________________________\n");
        }

        /// <summary>
        /// Each helper follows the same pattern: off the UI thread it calls itself again through
        /// Invoke, which blocks the worker until the UI thread has done the work. On the UI thread
        /// it acts on the box directly. This keeps the appends and font changes of one run in
        /// order.
        /// </summary>
        public void RichTextBoxAppendText(RichTextBox RichTextbox, string text)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxAppendTextDelegate(this.RichTextBoxAppendText), new object[] { RichTextbox, text });
            }
            else
            {
                RichTextbox.AppendText(text);
            }
        }

        /// <summary>
        /// Sets the font for the selection at the caret, so it affects text appended after this
        /// call.
        /// </summary>
        public void RichTextBoxSelectionFont(RichTextBox RichTextbox, System.Drawing.Font font)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxSelectionFontDelegate(this.RichTextBoxSelectionFont), new object[] { RichTextbox, font });
            }
            else
            {
                RichTextbox.SelectionFont = font;
            }
        }

        public void RichTextBoxReadOnly(RichTextBox RichTextbox, bool isReadOnly)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxReadOnlyDelegate(this.RichTextBoxReadOnly), new object[] { RichTextbox, isReadOnly });
            }
            else
            {
                RichTextbox.ReadOnly = isReadOnly;
            }
        }

        /// <summary>
        /// Callers pass the current text length here to put the caret at the end.
        /// </summary>
        public void RichTextBoxSelectionStart(RichTextBox RichTextbox, int StartingPoint)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxSelectionStartDelegate(this.RichTextBoxSelectionStart), new object[] { RichTextbox, StartingPoint });
            }
            else
            {
                RichTextbox.SelectionStart = StartingPoint;
            }
        }

        /// <summary>
        /// Invoke returns the nested call's int boxed as object, and it is unboxed here.
        /// </summary>
        public int RichTextBoxTextLength(RichTextBox RichTextbox)
        {
            if (RichTextbox.InvokeRequired)
            {
                return (int)RichTextbox.Invoke(new RichTextBoxTextLengthDelegate(this.RichTextBoxTextLength), new object[] { RichTextbox });
            }
            return RichTextbox.TextLength;
        }

        /// <summary>
        /// Scrolls so the caret is visible; it only shows the newest text when the caret was first
        /// moved to the end.
        /// </summary>
        public void RichTextBoxAutoScroll(RichTextBox RichTextbox)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxAutoScrollDelegate(this.RichTextBoxAutoScroll), new object[] { RichTextbox });
            }
            else
            {
                RichTextbox.ScrollToCaret();
            }
        }

        /// <summary>
        /// Applies to the paragraph at the caret and to text appended after it, until it is set
        /// again.
        /// </summary>
        public void RichTextBoxSelectionIndent(RichTextBox RichTextbox, int index)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxSelectionIndentDelegate(this.RichTextBoxSelectionIndent), new object[] { RichTextbox, index });
            }
            else
            {
                RichTextbox.SelectionIndent = index;
            }
        }

        /// <summary>
        /// Inserts the image by putting it on the clipboard and pasting at the caret, which
        /// replaces whatever the user had on the clipboard. If the first set does not show an
        /// image, it is set once more, and the paste goes ahead either way. Clipboard calls need an
        /// STA thread; here they run on the UI thread after the Invoke hop.
        /// </summary>
        public void RichTextBoxPasteImage(RichTextBox RichTextbox, System.Drawing.Image bitmap)
        {
            if (RichTextbox.InvokeRequired)
            {
                RichTextbox.Invoke(new RichTextBoxPasteImageDelegate(this.RichTextBoxPasteImage), new object[] { RichTextbox, bitmap });
            }
            else
            {
                Clipboard.SetImage(bitmap);
                if (!Clipboard.ContainsImage())
                {
                    Clipboard.SetImage(bitmap);
                }
                RichTextbox.Paste();
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then hands over to the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 34-pixel header with the arrow and title, and the body at y=34 with
        /// 355 pixels, for 389 in all. The three test buttons and the arrow's click and hover
        /// events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.DiagHeader = new Panel();
            this.DiagArrow = new PictureBox();
            this.DiagLabel = new Label();
            this.DiagBody = new Panel();
            this.DiagResultTextBox = new RichTextBox();
            this.TestResultsLabel = new Label();
            this.CableDesc = new Label();
            this.ConnectionDesc = new Label();
            this.HardwareDesc = new Label();
            this.HWTestButton = new Button();
            this.ConnectionTestsButton = new Button();
            this.AvailableTestsLabel = new Label();
            this.CableTestsButton = new Button();
            this.DiagHeader.SuspendLayout();
            ((ISupportInitialize)(this.DiagArrow)).BeginInit();
            this.DiagBody.SuspendLayout();
            this.SuspendLayout();

            this.DiagHeader.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.DiagHeader.BackColor = Color.LightGray;
            this.DiagHeader.Controls.Add(this.DiagArrow);
            this.DiagHeader.Controls.Add(this.DiagLabel);
            this.DiagHeader.Location = new Point(0, 0);
            this.DiagHeader.Margin = new Padding(0);
            this.DiagHeader.Name = "DiagHeader";
            this.DiagHeader.Size = new Size(375, 34);
            this.DiagHeader.TabIndex = 2;

            this.DiagArrow.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.DiagArrow.Image = Resources._076_up;
            this.DiagArrow.Location = new Point(349, 9);
            this.DiagArrow.Name = "DiagArrow";
            this.DiagArrow.Size = new Size(20, 12);
            this.DiagArrow.SizeMode = PictureBoxSizeMode.StretchImage;
            this.DiagArrow.TabIndex = 1;
            this.DiagArrow.TabStop = false;
            this.DiagArrow.Click += new EventHandler(this.DiagArrow_Click);
            this.DiagArrow.MouseEnter += new EventHandler(this.DiagArrow_MouseEnter);
            this.DiagArrow.MouseLeave += new EventHandler(this.DiagArrow_MouseLeave);

            this.DiagLabel.AutoSize = true;
            this.DiagLabel.Font = new System.Drawing.Font("Intel Clear", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.DiagLabel.Location = new Point(4, 4);
            this.DiagLabel.Name = "DiagLabel";
            this.DiagLabel.Size = new Size(92, 23);
            this.DiagLabel.TabIndex = 0;
            this.DiagLabel.Text = "Diagnostics";

            this.DiagBody.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.DiagBody.BackColor = Color.WhiteSmoke;
            this.DiagBody.Controls.Add(this.DiagResultTextBox);
            this.DiagBody.Controls.Add(this.TestResultsLabel);
            this.DiagBody.Controls.Add(this.CableDesc);
            this.DiagBody.Controls.Add(this.ConnectionDesc);
            this.DiagBody.Controls.Add(this.HardwareDesc);
            this.DiagBody.Controls.Add(this.HWTestButton);
            this.DiagBody.Controls.Add(this.ConnectionTestsButton);
            this.DiagBody.Controls.Add(this.AvailableTestsLabel);
            this.DiagBody.Controls.Add(this.CableTestsButton);
            this.DiagBody.Location = new Point(0, 34);
            this.DiagBody.Margin = new Padding(0);
            this.DiagBody.Name = "DiagBody";
            this.DiagBody.Size = new Size(375, 355);
            this.DiagBody.TabIndex = 3;

            this.DiagResultTextBox.Font = new System.Drawing.Font("Intel Clear", 12F);
            this.DiagResultTextBox.ForeColor = SystemColors.WindowText;
            this.DiagResultTextBox.Location = new Point(8, 195);
            this.DiagResultTextBox.Name = "DiagResultTextBox";
            this.DiagResultTextBox.ReadOnly = true;
            this.DiagResultTextBox.Size = new Size(400, 145);
            this.DiagResultTextBox.TabIndex = 9;
            this.DiagResultTextBox.Text = "";

            this.TestResultsLabel.AutoSize = true;
            this.TestResultsLabel.Font = new System.Drawing.Font("Intel Clear", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.TestResultsLabel.Location = new Point(4, 170);
            this.TestResultsLabel.Name = "TestResultsLabel";
            this.TestResultsLabel.Size = new Size(94, 21);
            this.TestResultsLabel.TabIndex = 8;
            this.TestResultsLabel.Text = "Test Results:";

            this.CableDesc.AutoSize = true;
            this.CableDesc.Font = new System.Drawing.Font("Intel Clear", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CableDesc.Location = new Point(142, 36);
            this.CableDesc.Name = "CableDesc";
            this.CableDesc.Size = new Size(205, 20);
            this.CableDesc.TabIndex = 6;
            this.CableDesc.Text = "Detects network cable problems.";

            this.ConnectionDesc.AutoSize = true;
            this.ConnectionDesc.Font = new System.Drawing.Font("Intel Clear", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionDesc.Location = new Point(142, 76);
            this.ConnectionDesc.Name = "ConnectionDesc";
            this.ConnectionDesc.Size = new Size(188, 20);
            this.ConnectionDesc.TabIndex = 5;
            this.ConnectionDesc.Text = "Determines basic connectivity.";

            this.HardwareDesc.AutoSize = true;
            this.HardwareDesc.Font = new System.Drawing.Font("Intel Clear", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.HardwareDesc.Location = new Point(142, 116);
            this.HardwareDesc.Name = "HardwareDesc";
            this.HardwareDesc.Size = new Size(167, 20);
            this.HardwareDesc.TabIndex = 4;
            this.HardwareDesc.Text = "Retrieves hardware status.";

            this.HWTestButton.Cursor = Cursors.Hand;
            this.HWTestButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.HWTestButton.Location = new Point(8, 110);
            this.HWTestButton.Name = "HWTestButton";
            this.HWTestButton.Size = new Size(126, 32);
            this.HWTestButton.TabIndex = 3;
            this.HWTestButton.Text = "Hardware Tests";
            this.HWTestButton.UseVisualStyleBackColor = true;
            this.HWTestButton.Click += new EventHandler(this.HWTestButton_Click);

            this.ConnectionTestsButton.Cursor = Cursors.Hand;
            this.ConnectionTestsButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ConnectionTestsButton.Location = new Point(8, 70);
            this.ConnectionTestsButton.Name = "ConnectionTestsButton";
            this.ConnectionTestsButton.Size = new Size(126, 32);
            this.ConnectionTestsButton.TabIndex = 2;
            this.ConnectionTestsButton.Text = "Connection Tests";
            this.ConnectionTestsButton.UseVisualStyleBackColor = true;
            this.ConnectionTestsButton.Click += new EventHandler(this.ConnectionTestsButton_Click);

            this.AvailableTestsLabel.AutoSize = true;
            this.AvailableTestsLabel.Font = new System.Drawing.Font("Intel Clear", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.AvailableTestsLabel.Location = new Point(4, 3);
            this.AvailableTestsLabel.Name = "AvailableTestsLabel";
            this.AvailableTestsLabel.Size = new Size(114, 21);
            this.AvailableTestsLabel.TabIndex = 1;
            this.AvailableTestsLabel.Text = "Available Tests:";

            this.CableTestsButton.Cursor = Cursors.Hand;
            this.CableTestsButton.Font = new System.Drawing.Font("Intel Clear", 9.749999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CableTestsButton.Location = new Point(8, 30);
            this.CableTestsButton.Name = "CableTestsButton";
            this.CableTestsButton.Size = new Size(126, 32);
            this.CableTestsButton.TabIndex = 0;
            this.CableTestsButton.Text = "Cable Tests";
            this.CableTestsButton.UseVisualStyleBackColor = true;
            this.CableTestsButton.Click += new EventHandler(this.CableTestsButton_Click);

            this.AutoScaleDimensions = new SizeF(6F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.DiagBody);
            this.Controls.Add(this.DiagHeader);
            this.Font = new System.Drawing.Font("Intel Clear", 8.249999F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Diags";
            this.Size = new Size(375, 389);
            this.DiagHeader.ResumeLayout(false);
            this.DiagHeader.PerformLayout();
            ((ISupportInitialize)(this.DiagArrow)).EndInit();
            this.DiagBody.ResumeLayout(false);
            this.DiagBody.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
