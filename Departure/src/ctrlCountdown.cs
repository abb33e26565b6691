/*
 * Shows a countdown to a stored departure time, with the train name, the current date and time,
 * and an optional delay note. Start stores the target time and texts. Each tmrCountdown tick turns
 * the remaining time into alarmText and invalidates the control. OnPaint draws everything into the
 * backBuffer bitmap, then copies it to the screen in one call. When less than a second remains,
 * the tick disables the timer and raises OnCountdownFinished. OnPaint reads skinSettings whenever
 * a back buffer exists, and the constructor already creates one, so SkinSettings must be assigned
 * before the control is first painted.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using GarnoRen.Utils;

namespace Departure
{
    /// <summary>
    /// Countdown display: the train, the current time, the remaining time and a delay note, redrawn
    /// on every timer tick.
    /// </summary>
    public class ctrlCountdown : System.Windows.Forms.UserControl
    {
        public delegate void CountdownFinishedEventHandler();
        /// <summary>
        /// The event's add and remove accessors combine handlers into this field, and the tick
        /// invokes it only after a null check.
        /// </summary>
        private CountdownFinishedEventHandler countdownFinishedHandler;
        public event CountdownFinishedEventHandler OnCountdownFinished
        {
            add { countdownFinishedHandler += value; }
            remove { countdownFinishedHandler -= value; }
        }

        /// <summary>
        /// This is the last computed target minus now, so it goes negative once the target has
        /// passed.
        /// </summary>
        private TimeSpan countDown;
        private DateTime alarmDate;
        /// <summary>
        /// Chooses between countdown text and "Stopped", and also decides whether the train line is
        /// painted.
        /// </summary>
        private bool running = false;

        private SkinSettings skinSettings = null;
        /// <summary>
        /// The source rectangle covers the whole background image, so the VGA path stretches the
        /// full image over the client area.
        /// </summary>
        private Rectangle rectangleImageBG;

        private string alarmText = string.Empty;
        private string trainText = string.Empty;
        private string laterText = string.Empty;

        /// <summary>
        /// Selects 32 px text bands and a stretched background when true, and 16 px bands with a
        /// clip-only background copy when false.
        /// </summary>
        private bool vga = false;

        private Bitmap backBufferBitmap;
        private Graphics backBuffer;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer tmrCountdown;

        /// <summary>
        /// The timer is enabled straight away, so "Stopped" shows until Start is called.
        /// </summary>
        public ctrlCountdown()
        {
            // InitializeComponent creates tmrCountdown, so it has to run before the timer is
            // enabled. It also sets the 240x268 size that CreateBackBuffer reads from Bounds.
            InitializeComponent();
            CreateBackBuffer();
            tmrCountdown.Enabled = true;
        }

        /// <summary>
        /// Start only stores the data; the display changes on the next tick. A non-empty later text
        /// switches the countdown to LaterColor.
        /// </summary>
        public void Start(DateTime alarmTime, string train, string later)
        {
            alarmDate = alarmTime;
            trainText = train;
            laterText = later;
            // The timer is not touched here. After an earlier finish has disabled it, StartTimer
            // is also needed or the display stays frozen.
            running = true;
        }

        public void Stop()
        {
            // The alarm data is kept, and the next tick replaces the countdown with "Stopped"
            // while the timer keeps running.
            running = false;
        }

        public void StartTimer()
        {
            tmrCountdown.Enabled = true;
        }

        public void StopTimer()
        {
            tmrCountdown.Enabled = false;
        }

        /// <summary>
        /// Reports only the running flag, not whether the timer is enabled. It stays true after the
        /// countdown finishes.
        /// </summary>
        public bool isRunning
        {
            get { return running; }
        }

        public SkinSettings SkinSettings
        {
            get { return skinSettings; }
            set
            {
                skinSettings = value;
                // Dereferences value.BackGround, so both the value and its image must be non-null.
                rectangleImageBG = new Rectangle(0, 0, skinSettings.BackGround.Width, skinSettings.BackGround.Height);
                this.Invalidate();
            }
        }

        public bool VGA
        {
            get { return vga; }
            set
            {
                // No repaint is requested here, so the new layout first appears at the next tick's
                // Invalidate.
                vga = value;
            }
        }

        private void tmrCountdown_Tick(object sender, EventArgs e)
        {
            // The empty catch below discards any exception from the calculation or from a finished
            // handler. When that happens, the Invalidate for that tick is skipped.
            try
            {
                if (running)
                {
                    // Only Hours, Minutes and Seconds are shown, so whole days are dropped: 1 day
                    // 2:03:04 shows as 02:03:04.
                    countDown = alarmDate - DateTime.Now;
                    // Example: 0.6 s remaining gives Seconds 0, and TotalSeconds 0.6 < 1 takes the
                    // finished branch. Negative values are therefore always replaced by "00:00:00"
                    // before painting.
                    alarmText = countDown.Hours.ToString("00") + ":" + countDown.Minutes.ToString("00") + ":" + countDown.Seconds.ToString("00");
                    // A gap under one second counts as finished. The timer stops so the event
                    // fires only once, and StartTimer has to re-enable it.
                    if (countDown.TotalSeconds < 1)
                    {
                        tmrCountdown.Enabled = false;
                        alarmText = "00:00:00";

                        if (countdownFinishedHandler != null)
                        {
                            // Handlers run on the UI thread inside the tick, before the final
                            // Invalidate, so a long handler delays the 00:00:00 frame.
                            countdownFinishedHandler();
                        }
                    }
                }
                else
                {
                    alarmText = "Stopped";
                }

                this.Invalidate();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // backBuffer is null only after CleanupBackBuffer, for example during Dispose.
            if (backBuffer != null)
            {
                SizeF textSize;
                // One brush a colour for this paint, freed at its end.
                SolidBrush fontBrush = new SolidBrush(skinSettings.FontColor);
                SolidBrush laterBrush = new SolidBrush(skinSettings.LaterColor);

                if (vga)
                {
                    // The whole background is redrawn before the texts, so text from the previous
                    // frame is covered.
                    backBuffer.DrawImage(skinSettings.BackGround, this.ClientRectangle, rectangleImageBG, GraphicsUnit.Pixel);
                    
                    if (running)
                    {
                        // In VGA every text band is 32 px high and 16 px otherwise: train on row
                        // 0, current time on row 1, countdown in the middle, delay text at the
                        // bottom.
                        using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Bounds.Width, 32), this.trainText, this.Font, out textSize))
                        {
                            // Centres the text horizontally and inside the first band. Example: a
                            // 240 px wide control and 100 px of text give x = 70.
                            backBuffer.DrawString(this.trainText, FitFont, fontBrush, (this.Bounds.Width - textSize.Width) / 2, (32 - textSize.Height) / 2);
                        }
                    }

                    string datestr = DateTime.Now.ToString();
                    // The font comes back disposable and is released by the using block. textSize
                    // is used as the measured size of the text in that font.
                    using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Bounds.Width, 32), datestr, this.Font, out textSize))
                    {
                        // Adding 32 moves the current time into the second band.
                        backBuffer.DrawString(datestr, FitFont, fontBrush, (this.Bounds.Width - textSize.Width) / 2, (32 - textSize.Height) / 2 + 32);
                    }

                    // The countdown gets the height left over after three bands, e.g. 268 - 96 =
                    // 172 px in VGA.
                    using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Size.Width, this.Bounds.Height-96), this.alarmText, this.Font, out textSize))
                    {
                        if (laterText == "")
                        {
                            // The font is fitted to the leftover height, but the text is centred
                            // on the full control height.
                            backBuffer.DrawString(this.alarmText, FitFont, fontBrush, (this.Bounds.Width - textSize.Width) / 2, (this.Bounds.Height - textSize.Height) / 2);
                        }
                        else
                        {
                            backBuffer.DrawString(this.alarmText, FitFont, laterBrush, (this.Bounds.Width - textSize.Width) / 2, (this.Bounds.Height - textSize.Height) / 2);
                        }
                    }

                    using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Bounds.Width, 32), this.laterText, this.Font, out textSize))
                    {
                        // Bottom-aligned: y = Height - textHeight. An empty laterText is still
                        // drawn, and it paints nothing visible.
                        backBuffer.DrawString(this.laterText, FitFont, laterBrush, (this.Bounds.Width - textSize.Width) / 2, this.Bounds.Height - textSize.Height);
                    }

                    // Copying the finished bitmap in one call avoids showing partly drawn frames.
                    e.Graphics.DrawImage(backBufferBitmap, 0, 0);
                }
                else
                {
                    // The non-VGA path copies only the clip rectangle of the background, without
                    // scaling, while the VGA path stretches the whole image.
                    backBuffer.DrawImage(skinSettings.BackGround, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);

                    if (running)
                    {
                        using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Bounds.Width, 16), this.trainText, this.Font, out textSize))
                        {
                            backBuffer.DrawString(this.trainText, FitFont, fontBrush, (this.Bounds.Width - textSize.Width) / 2, (16 - textSize.Height) / 2);
                        }
                    }

                    string datestr = DateTime.Now.ToString();
                    using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Bounds.Width, 16), datestr, this.Font, out textSize))
                    {
                        // Adding 16 moves the current time into the second 16 px band.
                        backBuffer.DrawString(datestr, FitFont, fontBrush, (this.Bounds.Width - textSize.Width) / 2, (16 - textSize.Height) / 2 + 16);
                    }

                    // Three 16 px bands are reserved, e.g. 268 - 48 = 220 px at the default size.
                    using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Size.Width, this.Bounds.Height - 48), this.alarmText, this.Font, out textSize))
                    {
                        if (laterText == "")
                        {
                            backBuffer.DrawString(this.alarmText, FitFont, fontBrush, (this.Bounds.Width - textSize.Width) / 2, (this.Bounds.Height - textSize.Height) / 2);
                        }
                        else
                        {
                            backBuffer.DrawString(this.alarmText, FitFont, laterBrush, (this.Bounds.Width - textSize.Width) / 2, (this.Bounds.Height - textSize.Height) / 2);
                        }
                    }

                    using (Font FitFont = Utilities.AppropriateFont(backBuffer, 5, 200, new Size(this.Bounds.Width, 16), this.laterText, this.Font, out textSize))
                    {
                        backBuffer.DrawString(this.laterText, FitFont, laterBrush, (this.Bounds.Width - textSize.Width) / 2, this.Bounds.Height - textSize.Height);
                    }

                    e.Graphics.DrawImage(backBufferBitmap, 0, 0);
                }

                // Freed manually rather than with using, after both layout paths have finished
                // with them.
                fontBrush.Dispose();
                laterBrush.Dispose();
            }
            else
            {
                // Falls back to the default paint when no back buffer exists.
                base.OnPaint(e);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Recalculate the layout and redraw the control.
            base.OnResize(e);


            // skinSettings is null until the setter runs, and a resize can come before that.
            if (skinSettings != null)
            {
                rectangleImageBG = new Rectangle(0, 0, skinSettings.BackGround.Width, skinSettings.BackGround.Height);
            }

            // The old bitmap is disposed first, and the new one matches the new Bounds, e.g.
            // 240x268 at the designer size.
            CreateBackBuffer();

            this.Invalidate();
        }

        #region Backbuffer
        /// <summary>
        /// Bitmap and Graphics are created and disposed as a pair, so checking the bitmap alone is
        /// enough.
        /// </summary>
        private void CleanupBackBuffer()
        {
            if (backBufferBitmap != null)
            {
                backBufferBitmap.Dispose();
                backBufferBitmap = null;
                backBuffer.Dispose();
                backBuffer = null;
            }
        }

        private void CreateBackBuffer()
        {
            CleanupBackBuffer();
            // Math.Max keeps each dimension at least 1, so a 240x0 size yields a 240x1 bitmap.
            backBufferBitmap = new Bitmap(Math.Max(1, this.Bounds.Width), Math.Max(1, this.Bounds.Height));
            backBuffer = Graphics.FromImage(backBufferBitmap);
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // The buffer is released on both the disposing and finalizer paths, before
            // base.Dispose runs.
            CleanupBackBuffer();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tmrCountdown = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // tmrCountdown
            // 
            this.tmrCountdown.Tick += new System.EventHandler(this.tmrCountdown_Tick);
            // 
            // ctrlCountdown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "ctrlCountdown";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
