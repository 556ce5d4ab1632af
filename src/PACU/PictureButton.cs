/*
 * Picture box that works as a button by swapping its shown image for hover, press and disabled
 * states, with an optional tooltip. Setting Image records the resting image and derives a faded
 * disabled copy. The mouse and EnabledChanged handlers wired in the constructor switch base.Image
 * among the stored images and fall back to the resting one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace PACU
{
    public partial class PictureButton : PictureBox
    {
        /// <summary>
        /// Resting image that is put back after hover, press or re-enable. It stays null until
        /// Image is first set, and while it is null MouseUp does nothing.
        /// </summary>
        System.Drawing.Image baseImage;
        new public System.Drawing.Image Image
        {
            get
            {
                return base.Image;
            }
            // The value must be non-null, since its size sets the size of the copy. An identity
            // ColorMatrix with Matrix33 set to 0.3 keeps the colours and scales alpha, so an
            // opaque pixel becomes 30% opaque. Any DisabledImage set earlier is replaced, so
            // assign DisabledImage after Image.
            set
            {
                base.Image = value;
                baseImage = value;

                Bitmap bmOut = new Bitmap(baseImage.Width, baseImage.Height);
                Graphics g = Graphics.FromImage(bmOut);

                ColorMatrix ColorMatrix = new ColorMatrix();

                ColorMatrix.Matrix33 = 0.3f;
                ImageAttributes attributes = new ImageAttributes();

                attributes.SetColorMatrix(ColorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                g.DrawImage(baseImage, new Rectangle(0, 0, bmOut.Width, bmOut.Height), 0, 0, baseImage.Width, baseImage.Height, GraphicsUnit.Pixel, attributes);

                g.Dispose();
                attributes.Dispose();
                DisabledImage = bmOut;
            }
        }
        Image hoverImage;
        public System.Drawing.Image HoverImage
        {
            get
            {
                return hoverImage;
            }
            set
            {
                hoverImage = value;
            }
        }
        Image clickImage;
        public System.Drawing.Image ClickImage
        {
            get
            {
                return clickImage;
            }
            set
            {
                clickImage = value;
            }
        }
        Image disabledImage;
        public System.Drawing.Image DisabledImage
        {
            get
            {
                return disabledImage;
            }
            set
            {
                disabledImage = value;
            }
        }
        /// <summary>
        /// Each assignment calls SetToolTip on the ToolTip created in the constructor.
        /// </summary>
        string toolTipText = "";
        private ToolTip toolTip;
        public string ToolTipText
        {
            get
            {
                return toolTipText;
            }
            set
            {
                toolTipText = value;
                toolTip.SetToolTip(this, toolTipText);

            }
        }

        /// <summary>
        /// Set only by MouseHover, which fires after the pointer rests, and cleared on leave. A
        /// quick click without a rest returns MouseUp to the resting image instead of the hover
        /// image.
        /// </summary>
        bool bIsHovering;
        public PictureButton()
        {
            InitializeComponent();


            toolTip = new ToolTip();

            MouseEnter += new EventHandler(PictureButton_MouseEnter);
            MouseLeave += new EventHandler(PictureButton_MouseLeave);
            MouseDown += new MouseEventHandler(PictureButton_MouseDown);
            MouseUp += new MouseEventHandler(PictureButton_MouseUp);
            MouseHover += new EventHandler(PictureButton_MouseHover);
            EnabledChanged += new EventHandler(PictureButton_EnabledChanged);
        }

        /// <summary>
        /// Shows the disabled image when the control is disabled and such an image exists,
        /// otherwise the resting image.
        /// </summary>
        void PictureButton_EnabledChanged(object sender, EventArgs e)
        {
            if (!Enabled && disabledImage != null)
            {
                base.Image = disabledImage;
            }
            else if(baseImage != null)
            {
                base.Image = baseImage;
            }
        }

        void PictureButton_MouseHover(object sender, EventArgs e)
        {
            bIsHovering = true;
        }

        /// <summary>
        /// After a press, the hover image is preferred if the pointer has rested, then the disabled
        /// image, then the resting one.
        /// </summary>
        void PictureButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (baseImage != null)
            {
                if (hoverImage != null && bIsHovering)
                {
                    base.Image = hoverImage;
                }
                else if (!Enabled && disabledImage != null)
                {
                    base.Image = disabledImage;
                }
                else if (baseImage != null)
                {
                    base.Image = baseImage;
                }
            }
        }

        void PictureButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (clickImage != null)
            {
                base.Image = clickImage;
            }
        }

        void PictureButton_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (!Enabled && disabledImage != null)
            {
                base.Image = disabledImage;
            }
            else if (baseImage != null)
            {
                base.Image = baseImage;
            }
            bIsHovering = false;
        }

        void PictureButton_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            if (hoverImage != null)
            {
                base.Image = hoverImage;
            }
        }

    }
}
