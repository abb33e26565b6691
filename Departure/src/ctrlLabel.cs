/*
 * A single-line label control that paints its text over a background image stretched to fill the
 * control, drawing into an off-screen bitmap that is then copied to the screen in one call.
 * Resizing rebuilds both the source rectangle of the image and the back buffer. Setting the text,
 * skin or image invalidates the control, so OnPaint redraws the image, gets a fitted font from a
 * helper, places the text left, centered or right with margins that depend on the VGA flag, and
 * copies the buffer. Skin settings supply the text color by replacing the brush.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Departure
{
	/// <summary>
	/// Label, mit der Möglichkeit ein Bild im Hintergrund anzuzeigen. Der Text kann horizontal anders ausgerichtet werden.
	/// </summary>
	public class ctrlLabel : System.Windows.Forms.UserControl
	{
		#region Members
		/// <summary>
		/// Nothing shown here ever assigns this, which is why Dispose checks it for null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private StringFormat m_stringFormat;
		/// <summary>
		/// Blank placeholder, so that OnResize, raised while the default constructor runs
		/// InitializeComponent, has an image size to read.
		/// </summary>
		private Image imageBG = new Bitmap(240,16);
		private SkinSettings skinSettings;
		/// <summary>
		/// Chooses the VGA layout in OnPaint: 2 px side margins and a fitting width of the client
		/// width minus 4, instead of 1 px on the left only and a fitting width of the client width
		/// minus 2.
		/// </summary>
		private bool vga;
		private Bitmap backBufferBitmap;
		private Graphics backBuffer;
        /// <summary>
        /// Source rectangle covering the whole background image; OnResize and the ImageBG setter
        /// keep it in step with imageBG.
        /// </summary>
        private Rectangle rectangleImageBG;
		/// <summary>
		/// Filled through the helper's out parameter on every paint and used as the text's extent
		/// when placing it.
		/// </summary>
		private SizeF sizeFont;
		private SolidBrush drawStringBrush;
		private string text;
		public enum TextHAlignment
		{
			Left,
			Right,
			Center
		}
		/// <summary>
		/// Starts as Left, the enum's first value.
		/// </summary>
		private TextHAlignment textHorizontalAlignment;
		#endregion Members
		#region Public Methods
		/// <summary>
		/// Standard-Konstruktor
		/// </summary>
		public ctrlLabel()
		{
			InitializeComponent();
			// OnResize already built a buffer during InitializeComponent; this rebuilds it at the
			// control's current bounds.
			this.CreateBackBuffer();
			m_stringFormat = new StringFormat();
			m_stringFormat.Alignment = StringAlignment.Near;
			m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			// Uses the default ForeColor until the SkinSettings setter replaces the brush.
			drawStringBrush= new SolidBrush(this.ForeColor);
		}
		/// <summary>
		/// Konstruktor, der Werte zuweist.
		/// </summary>
		/// <param name="text">Anzuzeigender Text</param>
		/// <param name="vga">VGA Auflösung</param>
		/// <param name="Background">Hintergrundbild</param>
		public ctrlLabel(string text, bool vga, System.Drawing.Image Background)
		{
			this.text = text;
			this.vga = vga;
			// Assigned before InitializeComponent, because setting Size there raises OnResize,
			// which reads imageBG's size and builds the back buffer. It replaces the label's own
			// blank bitmap, which is freed.
			this.imageBG.Dispose();
			this.imageBG = Background;
			InitializeComponent();
			this.CreateBackBuffer();
			m_stringFormat = new StringFormat();
			m_stringFormat.Alignment = StringAlignment.Near;
			m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			drawStringBrush= new SolidBrush(this.ForeColor);
		}
		#endregion Public Methods
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The back buffer, brush and string format are the label's own; the background
				// image is the skin's.
				CleanupBackBuffer();
				drawStringBrush.Dispose();
				m_stringFormat.Dispose();
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ctrlLabel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ctrlLabel";
			this.Size = new System.Drawing.Size(240, 24);
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		#region Overrides
		/// <summary>
		/// Überschriebener Paint-Backround-Handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		/// <summary>
		/// Überschribener Paint-Handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The buffer is null only after CleanupBackBuffer; in that case the base painting runs
			// instead.
			if(this.backBuffer != null)
			{
				if (this.vga)
				{
					// Redrawing the stretched background first wipes the previous frame's text
					// from the buffer, since OnPaintBackground draws nothing.
					this.backBuffer.DrawImage(imageBG,
						this.ClientRectangle,
						rectangleImageBG,
						GraphicsUnit.Pixel);
					// The font is disposed in the finally block below, so each call's result
					// belongs to this paint alone.
					Font f = GarnoRen.Utils.Utilities.AppropriateFont(this.backBuffer,5,14,new Size(this.ClientRectangle.Width-4,this.ClientRectangle.Height),this.Text,this.Font,out sizeFont);
					try
					{						
						// Worked example for a 240x24 control with text measured at 100x14: y =
						// (24-14)/2 = 5, Center x = (240-100)/2 = 70, Right x = 240-100-2 = 138.
						switch(this.textHorizontalAlignment )
						{
							case TextHAlignment.Left:
								this.backBuffer.DrawString( this.text,
									f,
									drawStringBrush,
									2,
									(this.ClientRectangle.Height-sizeFont.Height)/2);
								break;
							case TextHAlignment.Center:
								this.backBuffer.DrawString( this.text,
									f,
									drawStringBrush,
									(this.ClientRectangle.Width-sizeFont.Width)/2,
									(this.ClientRectangle.Height-sizeFont.Height)/2);
								break;
							case TextHAlignment.Right:
								this.backBuffer.DrawString( this.text,
									f,
									drawStringBrush,
									this.ClientRectangle.Width-sizeFont.Width-2,
									(this.ClientRectangle.Height-sizeFont.Height)/2);
								break;
						}
					}
					finally
					{
						if( f != null )
						{
							f.Dispose();
						}
					}
					// Copying the finished frame in one draw means the background and the text
					// never reach the screen separately.
					e.Graphics.DrawImage(this.backBufferBitmap, 0, 0);
					return;
				}
				this.backBuffer.DrawImage(imageBG,
					this.ClientRectangle,
					rectangleImageBG,
					GraphicsUnit.Pixel);
				// Same steps as the VGA branch, but with a 1 px left margin and no right margin,
				// so Right puts the text flush with the edge (x = 140 in the example above).
				Font font = GarnoRen.Utils.Utilities.AppropriateFont(this.backBuffer,5,14,new Size(this.ClientRectangle.Width-2,this.ClientRectangle.Height),this.Text,this.Font,out sizeFont);
				try
				{						
					switch(this.textHorizontalAlignment )
					{
						case TextHAlignment.Left:
							this.backBuffer.DrawString( this.text,
								font,
								drawStringBrush,
								1,
								(this.ClientRectangle.Height-sizeFont.Height)/2);
							break;
						case TextHAlignment.Center:
							this.backBuffer.DrawString( this.text,
								font,
								drawStringBrush,
								(this.ClientRectangle.Width-sizeFont.Width)/2,
								(this.ClientRectangle.Height-sizeFont.Height)/2);
							break;
						case TextHAlignment.Right:
							this.backBuffer.DrawString( this.text,
								font,
								drawStringBrush,
								this.ClientRectangle.Width-sizeFont.Width,
								(this.ClientRectangle.Height-sizeFont.Height)/2);
							break;
					}
				}
				finally
				{
					if( font != null )
					{
						font.Dispose();
					}
				}
				e.Graphics.DrawImage(this.backBufferBitmap, 0, 0);
				return;
			}
			// Standard Zeichenroutine
			base.OnPaint(e);
		}
		/// <summary>
		/// Überschriebener OnResize-Handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// The whole image is always the source; DrawImage stretches it to whatever size the
			// control has.
			rectangleImageBG = new System.Drawing.Rectangle(0, 0, imageBG.Width, imageBG.Height);
			
			// The buffer must match the new bounds, or the copy in OnPaint would leave parts of
			// the control undrawn or clip the frame.
			this.CreateBackBuffer();
			this.Invalidate();
		}
		#endregion Overrides
		#region Public Properties
		/// <summary>
		/// Skin-Einstellungen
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
				// A null value keeps the current brush and color and only repaints.
				if(skinSettings != null)
				{
					this.ForeColor = skinSettings.FontColor;
					// The old brush is freed before it is replaced, so repeated skin changes don't
					// accumulate brushes.
					drawStringBrush.Dispose();
					drawStringBrush  = new SolidBrush(skinSettings.FontColor);
				}
				this.Invalidate();
			}
		}
		/// <summary>
		/// VGA-Auflösung
		/// </summary>
		public bool VGA
		{
			get
			{
				return vga;
			}
			set
			{
				// Does not invalidate; the new margins appear at the next repaint.
				vga = value;
			}
		}
		/// <summary>
		/// Hintergrundbild
		/// </summary>
		public Image ImageBG
		{
			get
			{
				return imageBG;
			}
			set
			{
				// The value must not be null, because its size is read at once; the previous image
				// is not disposed.
				imageBG = value;
                rectangleImageBG = new System.Drawing.Rectangle(0, 0, imageBG.Width, imageBG.Height);
				this.Invalidate();
			}
		}
		/// <summary>
		/// anzuzeigender Text
		/// </summary>
		public override string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				// Only the empty string hides the label; any other value, whitespace included,
				// shows it.
				if( text == "" )
				{
					this.Visible = false;
				}
				else
				{
					this.Visible = true;
				}
				this.Invalidate();
			}
		}
		/// <summary>
		/// Horizontale Textausrichtung
		/// </summary>
		public TextHAlignment TextHorizontalAlignment
		{
			get
			{
				return textHorizontalAlignment;
			}
			set
			{
				// Does not invalidate; the new alignment appears at the next repaint.
				textHorizontalAlignment = value;
			}
		}
		#endregion Public Properties
		#region Helper methods
		private void CleanupBackBuffer()
		{
			// CreateBackBuffer creates the bitmap and its Graphics together and this method nulls
			// them together, so checking the bitmap also covers backBuffer.
			if(this.backBufferBitmap != null)
			{
				this.backBufferBitmap.Dispose();
				this.backBufferBitmap = null;
				this.backBuffer.Dispose();
				this.backBuffer = null;
			}
		}
		private void CreateBackBuffer()
		{
			CleanupBackBuffer();
			// Bitmap rejects a zero width or height, so a collapsed control still gets a 1x1
			// buffer.
			this.backBufferBitmap = new Bitmap(Math.Max(1, this.Bounds.Width), 
				Math.Max(1, this.Bounds.Height));
			this.backBuffer = Graphics.FromImage(this.backBufferBitmap);
		}
		#endregion Helper methods
	}
}
