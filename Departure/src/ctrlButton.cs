/*
 * A picture button control that loads an image file through an imaging factory, centers it in the
 * control, and paints the skin background and the image into an off-screen bitmap that is then
 * copied to the screen in one step. The back buffer is rebuilt whenever the control is resized.
 * The image rectangle is recomputed on resize and whenever ImagePath changes, so painting always
 * uses the current size. Until both SkinSettings and an image are set, the base painting runs
 * instead. Clicks raise OnButtonClicked, and Selected and Toggled are set from outside, each
 * change forcing a repaint.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


#endregion

namespace Departure
{
    public class ctrlButton : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Handlers receive the button itself, so one handler can serve several buttons and tell
        /// them apart by the sender.
        /// </summary>
        public delegate void ButtonClickedEventHandler(ctrlButton sender);

        public enum ButtonType
        {
            Normal = 0,
            Toggle = 1
        }


        private System.ComponentModel.IContainer components;

		#region Members

		StringFormat m_stringFormat;

        /// <summary>
        /// Supplies the background images and the underline colour; OnPaint draws nothing of its
        /// own while this is null.
        /// </summary>
        private SkinSettings skinSettings;
        /// <summary>
        /// Chooses between the two OnPaint branches; only the VGA branch shows the Toggled and
        /// Selected states.
        /// </summary>
        private bool vga;

		/// <summary>
		/// This holds the text of the button
		/// </summary>
		private string caption = String.Empty;

		private bool selected = false;
		private bool toggled = false;

		// Note that "using System.Runtime.InteropServices" is required for these to compile
		private GarnoRen.Utils.IImagingFactory iImagingFactory;
		/// <summary>
		/// The loaded image and its size info; info feeds every rectButton calculation.
		/// </summary>
		private GarnoRen.Utils.IImage imageButton;
		private GarnoRen.Utils.ImageInfo info;
		private IntPtr hdcDest = IntPtr.Zero;
		private string imagePath = null;
		/// <summary>
		/// Target area for the image in back buffer pixels. Its last two values are built as right
		/// and bottom edges, not as width and height.
		/// </summary>
		private Rectangle rectButton;

		/// <summary>
		/// Off-screen bitmap sized to the control, and the Graphics drawing into it.
		/// CreateBackBuffer and CleanupBackBuffer always set and clear the two together.
		/// </summary>
		Bitmap backBufferBitmap = null;
		Graphics backBuffer = null;

		#endregion

		protected override void Dispose( bool disposing )
		{
			// The back buffer holds GDI resources of its own, so it is freed on both dispose
			// paths, not only when disposing is true.
			CleanupBackBuffer();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ctrlButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Name = "ctrlButton";
			this.Size = new System.Drawing.Size(64, 64);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

        #region Events

        public event ButtonClickedEventHandler OnButtonClicked;
        #endregion

        /// <summary>
        /// This is the constructor of the button
        /// </summary>
        public ctrlButton()
        {
            // This call should always stay here!
            InitializeComponent();

			// Runs after InitializeComponent so the buffer is created at the designer size of
			// 64x64 rather than at an empty size.
			CreateBackBuffer();
            // Note that "using System.Runtime.InteropServices" is required for these to compile
            iImagingFactory = new Imaging.ImagingFactory();

			m_stringFormat = new StringFormat();
			m_stringFormat.Alignment = StringAlignment.Near;
			m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
        }
        public ctrlButton(string caption, bool vga, string ImagePath)
        {
			// caption and vga are stored before InitializeComponent; the designer code does not
			// touch them.
			this.caption = caption;
            this.vga = vga;
			// This call should always stay here!
            InitializeComponent();
			
			CreateBackBuffer();
            // Note that "using System.Runtime.InteropServices" is required for these to compile
            iImagingFactory = new Imaging.ImagingFactory();

			m_stringFormat = new StringFormat();
			m_stringFormat.Alignment = StringAlignment.Near;
			m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
        	// The setter already loads the image through SetImage, which swallows failures. The
        	// explicit load below has no try, so an exception from it leaves the constructor.
        	this.ImagePath = ImagePath;
			iImagingFactory.CreateImageFromFile(ImagePath, out imageButton);
			imageButton.GetImageInfo(out info);

            // Centers the image. For a 64x64 control and a 48x32 image the offsets are 8 and 16,
            // giving (8, 16, 56, 48), where 56 and 48 are the right and bottom edges. Integer
            // division truncates, and an image larger than the control gives a negative offset.
            rectButton = new Rectangle((Width - (int)info.Width) / 2, (Height - (int)info.Height) / 2,
                (int)info.Width + (Width - (int)info.Width) / 2, (int)info.Height + (Height - (int)info.Height) / 2);
    	}

        /// <summary>
        /// This overrides the background painting to stop the flicker
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
		
		/// <summary>
        /// This overrides some Paint stuff. Our own is done here!
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        	// If there is no back buffer, or no skin or image yet, the default painting runs
        	// instead.
        	if (backBuffer != null)
        	{
        		if (skinSettings != null && imageButton!= null)
        		{
                    if (vga)
                    {
                        // A toggled button uses the selected background. The source rectangle
                        // covers the whole skin image, so it is stretched to the control's size.
                        if (toggled)
                        {
                            backBuffer.DrawImage(skinSettings.BackGroundButtonSelected,
                                new Rectangle(0,
                                    0,
                                    Width,
                                    Height),
                                new Rectangle(0,
                                    0,
                                    skinSettings.BackGroundButtonSelected.Width,
                                    skinSettings.BackGroundButtonSelected.Height),
                                GraphicsUnit.Pixel);
                        }
                        else
                        {
                            backBuffer.DrawImage(skinSettings.BackGroundButton,
                                new Rectangle(0,
                                    0,
                                    Width,
                                    Height),
                                new Rectangle(0,
                                    0,
                                    skinSettings.BackGroundButton.Width,
                                    skinSettings.BackGroundButton.Height),
                                GraphicsUnit.Pixel);
                        }
                        // Selected adds a one pixel line in the font colour along row Height - 1,
                        // the last row inside the buffer.
                        if (selected)
                        {
                            using (Pen pen = new Pen(skinSettings.FontColor))
                            {
                                backBuffer.DrawLine(pen,
                                    0,
                                    Height - 1,
                                    Width,
                                    Height - 1);
                            }
                        }
						// The image is drawn through a device context taken from the back buffer.
						// While the HDC is held the Graphics object cannot be used, so it is
						// released in finally even when Draw fails, and only after that is the
						// buffer copied.
						hdcDest = IntPtr.Zero;
						hdcDest = backBuffer.GetHdc();
                        try
                        {
	                        // Failures while drawing the image are swallowed, so the button still
	                        // shows its background.
	                        imageButton.Draw(hdcDest, ref rectButton, IntPtr.Zero);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // NOTE:  Need to carefully call Release() to avoid keeping the Graphics device locked
                            if (hdcDest != IntPtr.Zero)
                                backBuffer.ReleaseHdc(hdcDest);
                        }
						
						// A single copy of the finished buffer to the screen, so no intermediate
						// drawing stage becomes visible.
						e.Graphics.DrawImage(backBufferBitmap, 0, 0);
					}
					else
					{
						
                        // Without VGA the plain background is always drawn, whatever Toggled and
                        // Selected hold, and no underline is added.
                        backBuffer.DrawImage(skinSettings.BackGroundButton,
                            new Rectangle(0,
                                0,
                                Width,
                                Height),
                            new Rectangle(0,
                                0,
                                skinSettings.BackGroundButton.Width,
                                skinSettings.BackGroundButton.Height),
                            GraphicsUnit.Pixel);
                        
						hdcDest = IntPtr.Zero;
						hdcDest = backBuffer.GetHdc();
                        try
                        {
							imageButton.Draw(hdcDest, ref rectButton, IntPtr.Zero);
                        }
                        catch
                        {
                        }
						finally
						{
							// NOTE:  Need to carefully call Release() to avoid keeping the Graphics device locked
							if (hdcDest != IntPtr.Zero)
								backBuffer.ReleaseHdc(hdcDest);
						}
						e.Graphics.DrawImage(backBufferBitmap, 0, 0);
					}
        		}
                else
                    base.OnPaint(e);
        	}
            else
                base.OnPaint(e);
        }
		
		#region CleanupBackBuffer
		private void CleanupBackBuffer()
		{
			// The bitmap serves as the marker: backBuffer is expected to exist whenever
			// backBufferBitmap does, which CreateBackBuffer ensures by creating both.
			if(backBufferBitmap != null)
			{
				backBufferBitmap.Dispose();
				backBufferBitmap = null;

				backBuffer.Dispose();
				backBuffer = null;
			}
		}
		#endregion CleanupBackBuffer
		#region CreateBackBuffer
		private void CreateBackBuffer()
		{
			// Frees the previous buffer, so each resize replaces it instead of leaving it behind.
			CleanupBackBuffer();
			// A Bitmap cannot have a zero dimension, so each side is at least 1; a 0x30 control
			// gets a 1x30 buffer.
			backBufferBitmap = new Bitmap(Math.Max(1, Bounds.Width), Math.Max(1, Bounds.Height));
			backBuffer = Graphics.FromImage(backBufferBitmap);
		}
		#endregion CreateBackBuffer
        /// <summary>
        /// This method is called when the item is resized
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // After the base call, the centered rectangle is recomputed from the last loaded image
            // info, the buffer is rebuilt at the new size, and a repaint is requested.
            base.OnResize(e);
            //Resize backbufferspace
            rectButton = new Rectangle((Width - (int)info.Width) / 2, (Height - (int)info.Height) / 2,
                (int)info.Width + (Width - (int)info.Width) / 2, (int)info.Height + (Height - (int)info.Height) / 2);
			CreateBackBuffer();
            Invalidate();
        }

        /// <summary>
        /// Raises OnButtonClicked before the base Click event, so these handlers run first.
        /// Clicking itself changes neither Toggled nor Selected; any change to them comes from
        /// outside, for example from a handler.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            //Fire button_clicked event
            if (OnButtonClicked != null)
                OnButtonClicked(this);
            Invalidate();

            base.OnClick(e);
        }
        #region properties

		/// <summary>
		/// Setting the skin triggers a repaint, which lets the button start drawing after
		/// construction.
		/// </summary>
		public SkinSettings SkinSettings
		{
			get
			{
					return skinSettings;
			}
			set
			{
				skinSettings = value;
                Invalidate();
			}
		}
        public bool VGA
        {
            get
            {
                return vga;
            }
            set
            {
                vga = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Like SkinSettings and VGA, Selected and Toggled repaint on change; in OnPaint they only
        /// matter when VGA is true.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
                Invalidate();
            }
        }
        public bool Toggled
        {
            get
            {
                return toggled;
            }
            set
            {
                toggled = value;
                Invalidate();
            }
        }
		/// <summary>
		/// Caption is only stored. Changing it does not repaint, and OnPaint does not draw it.
		/// </summary>
		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}
		/// <summary>
		/// Setting the path reloads and re-centers the image at once.
		/// </summary>
		public string ImagePath
		{
			get
			{
				return imagePath;
			}
			set
			{
				imagePath = value;
                SetImage(this);
			}
		}

        /// <summary>
        /// Used to re-enter SetImage on the control's own thread.
        /// </summary>
        delegate void SetImageCallback(Control co);

        /// <summary>
        /// When called from another thread, Invoke runs SetImage again on the thread that owns co
        /// and waits for it; that second call takes the else branch. The load works on this
        /// control's fields, and ImagePath passes this as co.
        /// </summary>
        public void SetImage(Control co)
		{
			if (co.InvokeRequired)
			{
                SetImageCallback d = new SetImageCallback(SetImage);
                co.Invoke(d, new object[] {co});

			}
			else
			{
				// Any failure in loading, measuring or centering is swallowed, and no repaint is
				// requested for it.
				try
				{
					iImagingFactory.CreateImageFromFile(imagePath, out imageButton);
					imageButton.GetImageInfo(out info);

					rectButton = new Rectangle((Width - (int)info.Width) / 2, (Height - (int)info.Height) / 2,
						(int)info.Width + (Width - (int)info.Width) / 2, (int)info.Height + (Height - (int)info.Height) / 2);

				    Invalidate();
				}
				catch
				{
				}
			}
		}
		#endregion
    }
}
