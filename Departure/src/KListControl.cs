using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using KListControl;

namespace Departure
{
	/// <summary>
	/// A scrolling list of IKListItem rows of ItemHeight by ItemWidth, each drawn by its own
	/// Render. Rows are selected by tap or with Up and Down, the list scrolls by drag and flick,
	/// and a strip along the right edge jumps to the row at the same relative height.
	/// AddItem, RemoveItem and Clear may be called from worker threads.
	/// </summary>
	public class KListControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised with the list as sender when a tap or a key selects another row.
		/// </summary>
		public event EventHandler SelectedItemChanged;

		/// <summary>
		/// Raised with the list as sender when a tap hits the row that is already selected.
		/// </summary>
		public event EventHandler SelectedItemClicked;

		/// <summary>
		/// Raised on a double tap on a row or on Enter, with the list's Parent as sender.
		/// </summary>
		public event EventHandler OnItemDoubleClicked;

		/// <summary>
		/// The tick of the flick timer in ms, and how much of the speed is kept each tick.
		/// </summary>
		private const int ScrollInterval = 40;
		private const float ScrollFriction = 0.9f;

		/// <summary>
		/// All access to the rows, the selection and the scroll offset goes through this lock.
		/// </summary>
		private readonly object itemsLock = new object();
		private List<IKListItem> items = new List<IKListItem>();
		private IKListItem selectedItem = null;

		private SkinSettings skinSettings = null;
		private SortedList<string, Bitmap> trainIcons = new SortedList<string, Bitmap>();
		private bool vga = false;
		private bool isFocused = false;
		private int itemHeight = 32;
		private int itemWidth = 240;
		private int maxVelocity = 15;
		private int fastAccessWidth = 20;
		private bool wideFastAccess = false;

		/// <summary>
		/// How far the rows are scrolled up, from 0 to MaxOffset, and the flick speed in pixels
		/// per tick.
		/// </summary>
		private int scrollOffset = 0;
		private float velocity = 0;
		private Timer timerScroll;

		private bool mouseIsDown = false;
		private bool dragging = false;
		private bool fastAccessActive = false;
		private bool stoppedFlick = false;
		private bool ignoreNextUp = false;
		private int fastAccessIndex = -1;
		private Point mouseDownPoint;
		private int mouseDownOffset;
		private int sampleY;
		private int sampleTime;
		private int lastMoveY;
		private int lastMoveTime;

		private Bitmap backBufferBitmap;
		private Graphics backBuffer;

		public KListControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);

			timerScroll = new Timer();
			timerScroll.Interval = ScrollInterval;
			timerScroll.Tick += new EventHandler(timerScroll_Tick);

			CreateBackBuffer();
		}

		protected override void Dispose(bool disposing)
		{
			CleanupBackBuffer();

			if (disposing)
			{
				timerScroll.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Public Properties
		public SkinSettings SkinSettings
		{
			get { return skinSettings; }
			set
			{
				skinSettings = value;
				RefreshList();
			}
		}

		public bool VGA
		{
			get { return vga; }
			set { vga = value; }
		}

		/// <summary>The icons the departure rows draw, by icon id.</summary>
		public SortedList<string, Bitmap> TrainIcons
		{
			get { return trainIcons; }
			set { trainIcons = value; }
		}

		public int ItemHeight
		{
			get { return itemHeight; }
			set
			{
				lock (itemsLock)
				{
					itemHeight = value;
					ClampOffset();
				}
				RefreshList();
			}
		}

		public int ItemWidth
		{
			get { return itemWidth; }
			set
			{
				lock (itemsLock)
				{
					itemWidth = value;
					LayoutItems();
				}
				RefreshList();
			}
		}

		/// <summary>The highest flick speed in pixels per tick.</summary>
		public int MaxVelocity
		{
			get { return maxVelocity; }
			set { maxVelocity = value; }
		}

		/// <summary>The width of the fast-access strip along the right edge.</summary>
		public int FastAccessWidth
		{
			get { return fastAccessWidth; }
			set { fastAccessWidth = value; }
		}

		/// <summary>
		/// Shows the fast-access value on the skin's FastAccessWide image instead of FastAccess.
		/// </summary>
		public bool WideFastAccess
		{
			get { return wideFastAccess; }
			set { wideFastAccess = value; }
		}

		/// <summary>Only a focused list reacts to the keys of the hooked controls.</summary>
		public bool IsFocused
		{
			get { return isFocused; }
			set { isFocused = value; }
		}

		/// <summary>
		/// Setting it selects the row and scrolls it into view; null or a row that is not in the
		/// list clears the selection. No event is raised.
		/// </summary>
		public IKListItem SelectedItem
		{
			get { return selectedItem; }
			set
			{
				lock (itemsLock)
				{
					SetSelection(value != null && items.Contains(value) ? value : null);
					if (selectedItem != null)
					{
						EnsureVisible(selectedItem);
					}
				}
				RefreshList();
			}
		}

		/// <summary>Row index of column 0.</summary>
		public IKListItem this[int index]
		{
			get
			{
				lock (itemsLock)
				{
					IKListItem item = ItemAt(0, index);
					if (item == null)
					{
						throw new ArgumentOutOfRangeException("index");
					}
					return item;
				}
			}
		}
		#endregion

		#region Rows
		/// <summary>Appends the row at the end of its column.</summary>
		public void AddItem(IKListItem item)
		{
			if (item == null)
			{
				return;
			}
			lock (itemsLock)
			{
				items.Add(item);
				Reindex();
			}
			RefreshList();
		}

		/// <summary>A row that is not in the list, or null, is ignored; a removed row is disposed.</summary>
		public void RemoveItem(IKListItem item)
		{
			lock (itemsLock)
			{
				if (item == null || !items.Remove(item))
				{
					return;
				}
				if (item == selectedItem)
				{
					SetSelection(null);
				}
				DisposeItem(item);
				Reindex();
			}
			RefreshList();
		}

		public void Clear()
		{
			lock (itemsLock)
			{
				SetSelection(null);
				foreach (IKListItem item in items)
				{
					DisposeItem(item);
				}
				items.Clear();
				scrollOffset = 0;
			}
			RefreshList();
		}

		/// <summary>
		/// A row that the list drops frees what it holds, if it is IDisposable. Call inside the
		/// lock, so no paint is drawing it.
		/// </summary>
		private static void DisposeItem(IKListItem item)
		{
			IDisposable disposable = item as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		/// <summary>The number of rows in the column (the rows with that XIndex).</summary>
		public int Count(int column)
		{
			lock (itemsLock)
			{
				int count = 0;
				foreach (IKListItem item in items)
				{
					if (item.XIndex == column)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>The first row with that key, or null.</summary>
		public IKListItem GetItemByKey(string key)
		{
			lock (itemsLock)
			{
				foreach (IKListItem item in items)
				{
					if (item.Key == key)
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Puts the rows in alphabetical order of their Text, ignoring case; equal texts keep
		/// their order.
		/// </summary>
		public void SortItems()
		{
			lock (itemsLock)
			{
				List<IKListItem> old = new List<IKListItem>(items);
				items.Sort(delegate(IKListItem a, IKListItem b)
				{
					int result = String.Compare(a.Text ?? "", b.Text ?? "", StringComparison.CurrentCultureIgnoreCase);
					return result != 0 ? result : old.IndexOf(a).CompareTo(old.IndexOf(b));
				});
				Reindex();
			}
			RefreshList();
		}

		/// <summary>
		/// Puts the rows in the order of their keys in the list; rows whose key is not in it
		/// follow in their current order.
		/// </summary>
		public void OrderItems(List<string> keys)
		{
			lock (itemsLock)
			{
				List<IKListItem> ordered = new List<IKListItem>();
				if (keys != null)
				{
					foreach (string key in keys)
					{
						foreach (IKListItem item in items)
						{
							if (item.Key == key && !ordered.Contains(item))
							{
								ordered.Add(item);
							}
						}
					}
				}
				foreach (IKListItem item in items)
				{
					if (!ordered.Contains(item))
					{
						ordered.Add(item);
					}
				}
				items = ordered;
				Reindex();
			}
			RefreshList();
		}

		public void HookKeyDown(Control control)
		{
			control.KeyDown += new KeyEventHandler(OnHookedKeyDown);
		}
		#endregion

		#region Layout
		/// <summary>
		/// Numbers the rows of each column 0..n-1 in list order. Call inside the lock.
		/// </summary>
		private void Reindex()
		{
			Dictionary<int, int> next = new Dictionary<int, int>();
			foreach (IKListItem item in items)
			{
				int y;
				next.TryGetValue(item.XIndex, out y);
				item.YIndex = y;
				next[item.XIndex] = y + 1;
			}
			ClampOffset();
		}

		/// <summary>
		/// Keeps the offset between the first and the last row and sets the rows' Bounds. Call
		/// inside the lock.
		/// </summary>
		private void ClampOffset()
		{
			int rows = 0;
			foreach (IKListItem item in items)
			{
				rows = Math.Max(rows, item.YIndex + 1);
			}
			int maxOffset = Math.Max(0, rows * itemHeight - ClientSize.Height);
			scrollOffset = Math.Max(0, Math.Min(scrollOffset, maxOffset));
			LayoutItems();
		}

		private void LayoutItems()
		{
			foreach (IKListItem item in items)
			{
				item.Bounds = new Rectangle(Math.Max(0, item.XIndex) * itemWidth, item.YIndex * itemHeight - scrollOffset, itemWidth, itemHeight);
			}
		}

		/// <summary>The row with that XIndex and YIndex, or null. Call inside the lock.</summary>
		private IKListItem ItemAt(int column, int row)
		{
			foreach (IKListItem item in items)
			{
				if (item.XIndex == column && item.YIndex == row)
				{
					return item;
				}
			}
			return null;
		}

		private IKListItem ItemAtPoint(Point p)
		{
			if (itemHeight <= 0 || itemWidth <= 0 || p.Y < 0 || p.Y >= ClientSize.Height)
			{
				return null;
			}
			lock (itemsLock)
			{
				return ItemAt(p.X / itemWidth, (p.Y + scrollOffset) / itemHeight);
			}
		}

		/// <summary>
		/// Scrolls as little as needed to show the whole row. Call inside the lock.
		/// </summary>
		private void EnsureVisible(IKListItem item)
		{
			int top = item.YIndex * itemHeight;
			if (top < scrollOffset)
			{
				scrollOffset = top;
			}
			else if (top + itemHeight > scrollOffset + ClientSize.Height)
			{
				scrollOffset = top + itemHeight - ClientSize.Height;
			}
			velocity = 0;
			ClampOffset();
		}

		/// <summary>Call inside the lock.</summary>
		private void SetSelection(IKListItem item)
		{
			if (selectedItem != null)
			{
				selectedItem.Selected = false;
			}
			selectedItem = item;
			if (selectedItem != null)
			{
				selectedItem.Selected = true;
			}
		}

		private void SetOffset(int offset)
		{
			lock (itemsLock)
			{
				scrollOffset = offset;
				ClampOffset();
			}
			Invalidate();
		}

		/// <summary>
		/// Repaints from any thread: off the UI thread the Invalidate is posted to it.
		/// </summary>
		private void RefreshList()
		{
			if (InvokeRequired)
			{
				if (IsHandleCreated && !IsDisposed)
				{
					try
					{
						BeginInvoke(new MethodInvoker(Invalidate));
					}
					catch (InvalidOperationException)
					{
						// The handle went away in between; there is nothing left to paint.
					}
				}
			}
			else
			{
				Invalidate();
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// The owners of OnItemDoubleClicked act only when the sender is of their own type, so
		/// that event is raised with the Parent as sender.
		/// </summary>
		private void Raise(EventHandler handler, object sender)
		{
			if (handler != null)
			{
				handler(sender ?? this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Selects the row; a row that was already selected raises SelectedItemClicked instead.
		/// </summary>
		private void Tap(IKListItem item)
		{
			if (item == null)
			{
				return;
			}
			if (item == selectedItem)
			{
				Raise(SelectedItemClicked, this);
				return;
			}
			lock (itemsLock)
			{
				SetSelection(item);
				EnsureVisible(item);
			}
			Invalidate();
			Raise(SelectedItemChanged, this);
		}
		#endregion

		#region Keys
		/// <summary>
		/// Up and Down move the selection, Enter acts as a double tap; only while IsFocused.
		/// </summary>
		private void OnHookedKeyDown(object sender, KeyEventArgs e)
		{
			if (!isFocused)
			{
				return;
			}
			switch (e.KeyCode)
			{
				case Keys.Up:
					MoveSelection(-1);
					break;
				case Keys.Down:
					MoveSelection(1);
					break;
				case Keys.Enter:
					if (selectedItem != null)
					{
						Raise(OnItemDoubleClicked, Parent);
					}
					break;
			}
		}

		/// <summary>
		/// After a tap the list has the focus. The arrow keys are its input keys, so they go on
		/// to the form's KeyPreview and the hooked KeyDown instead of moving the focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Without a selection Down starts at the first row and Up at the last; both ends clamp.
		/// </summary>
		private void MoveSelection(int step)
		{
			lock (itemsLock)
			{
				int column = selectedItem != null ? selectedItem.XIndex : 0;
				int count = Count(column);
				if (count == 0)
				{
					return;
				}
				int row;
				if (selectedItem == null)
				{
					row = step > 0 ? 0 : count - 1;
				}
				else
				{
					row = Math.Max(0, Math.Min(count - 1, selectedItem.YIndex + step));
				}
				IKListItem item = ItemAt(column, row);
				if (item == null || item == selectedItem)
				{
					return;
				}
				SetSelection(item);
				EnsureVisible(item);
			}
			Invalidate();
			Raise(SelectedItemChanged, this);
		}
		#endregion

		#region Touch
		/// <summary>
		/// The movement in pixels after which a press becomes a drag instead of a tap.
		/// </summary>
		private int DragThreshold
		{
			get { return vga ? 10 : 5; }
		}

		/// <summary>
		/// A press stops a running flick (and then is no tap); in the strip it starts fast access.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			stoppedFlick = timerScroll.Enabled;
			StopScrolling();

			mouseIsDown = true;
			dragging = false;
			ignoreNextUp = false;
			mouseDownPoint = new Point(e.X, e.Y);
			mouseDownOffset = scrollOffset;
			sampleY = lastMoveY = e.Y;
			sampleTime = lastMoveTime = Environment.TickCount;

			if (e.X >= ClientSize.Width - fastAccessWidth && Count(0) > 0)
			{
				fastAccessActive = true;
				FastAccessScroll(e.Y);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!mouseIsDown)
			{
				return;
			}
			if (fastAccessActive)
			{
				FastAccessScroll(e.Y);
				return;
			}

			// The speed is measured over the last 100 ms of the drag.
			int now = Environment.TickCount;
			if (now - sampleTime > 100)
			{
				sampleY = lastMoveY;
				sampleTime = lastMoveTime;
			}
			lastMoveY = e.Y;
			lastMoveTime = now;

			if (!dragging && Math.Max(Math.Abs(e.X - mouseDownPoint.X), Math.Abs(e.Y - mouseDownPoint.Y)) > DragThreshold)
			{
				dragging = true;
			}
			if (dragging)
			{
				SetOffset(mouseDownOffset + mouseDownPoint.Y - e.Y);
			}
		}

		/// <summary>
		/// Ends fast access, lets a drag go on as a flick, or taps the row under the pointer.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!mouseIsDown)
			{
				return;
			}
			mouseIsDown = false;

			if (fastAccessActive)
			{
				fastAccessActive = false;
				fastAccessIndex = -1;
				Invalidate();
			}
			else if (dragging)
			{
				dragging = false;
				StartFlick();
			}
			else if (!ignoreNextUp && !stoppedFlick)
			{
				Tap(ItemAtPoint(new Point(e.X, e.Y)));
			}
		}

		/// <summary>
		/// Comes between the second press and its release; that release is then no tap.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			if (dragging || fastAccessActive || stoppedFlick)
			{
				return;
			}
			IKListItem item = ItemAtPoint(mouseDownPoint);
			if (item == null)
			{
				return;
			}
			ignoreNextUp = true;
			if (item != selectedItem)
			{
				Tap(item);
			}
			Raise(OnItemDoubleClicked, Parent);
		}

		/// <summary>
		/// The speed is the drag's, in pixels per tick, capped at MaxVelocity. A finger that
		/// rested for 100 ms before release gives no flick.
		/// </summary>
		private void StartFlick()
		{
			int now = Environment.TickCount;
			int distance = lastMoveY - sampleY;
			if (now - lastMoveTime > 100 || distance == 0)
			{
				return;
			}
			float speed = -distance * (float)ScrollInterval / Math.Max(lastMoveTime - sampleTime, ScrollInterval);
			velocity = Math.Max(-maxVelocity, Math.Min(maxVelocity, speed));
			if (Math.Abs(velocity) >= 1)
			{
				timerScroll.Start();
			}
		}

		private void StopScrolling()
		{
			velocity = 0;
			timerScroll.Stop();
		}

		/// <summary>
		/// Moves by the speed and slows down; stops when slow or at the first or last row.
		/// </summary>
		private void timerScroll_Tick(object sender, EventArgs e)
		{
			int before = scrollOffset;
			SetOffset(scrollOffset + (int)Math.Round(velocity));
			velocity *= ScrollFriction;
			if (Math.Abs(velocity) < 1 || scrollOffset == before)
			{
				StopScrolling();
			}
		}

		/// <summary>
		/// Scrolls the row at the same relative height as y to the top (as far as it goes).
		/// </summary>
		private void FastAccessScroll(int y)
		{
			lock (itemsLock)
			{
				int count = Count(0);
				if (count == 0)
				{
					return;
				}
				int height = Math.Max(1, ClientSize.Height);
				fastAccessIndex = Math.Max(0, Math.Min(count - 1, y * count / height));
				scrollOffset = fastAccessIndex * itemHeight;
				ClampOffset();
			}
			Invalidate();
		}
		#endregion

		#region Drawing
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			CreateBackBuffer();

			lock (itemsLock)
			{
				ClampOffset();
			}

			Invalidate();
		}

		/// <summary>
		/// Left empty: OnPaint covers the whole area from the back buffer, which avoids flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Fills the buffer with BackColor, draws the visible rows and, during fast access, the
		/// row's FastAccessValue, then copies the buffer to the screen in one call.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (backBuffer == null)
			{
				base.OnPaint(e);
				return;
			}

			backBuffer.Clear(BackColor);

			lock (itemsLock)
			{
				foreach (IKListItem item in items)
				{
					Rectangle bounds = item.Bounds;
					if (bounds.Bottom > 0 && bounds.Top < ClientSize.Height)
					{
						item.Render(backBuffer, bounds);
					}
				}

				if (fastAccessActive && skinSettings != null)
				{
					IKListItem item = ItemAt(0, fastAccessIndex);
					if (item != null)
					{
						DrawFastAccess(item.FastAccessValue);
					}
				}
			}

			e.Graphics.DrawImage(backBufferBitmap, 0, 0);
		}

		/// <summary>
		/// The skin's FastAccess (or FastAccessWide) image centred in the list, with the text
		/// centred on it.
		/// </summary>
		private void DrawFastAccess(string text)
		{
			Bitmap image = wideFastAccess ? skinSettings.FastAccessWide : skinSettings.FastAccess;
			if (image == null)
			{
				return;
			}
			Rectangle bounds = new Rectangle((ClientSize.Width - image.Width) / 2, (ClientSize.Height - image.Height) / 2, image.Width, image.Height);
			backBuffer.DrawImage(image, bounds, new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);

			using (Font font = new Font(Font.Name, Font.Size * 1.5f, FontStyle.Bold))
			using (SolidBrush brush = new SolidBrush(skinSettings.FontColor))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.FormatFlags = StringFormatFlags.NoWrap;
				backBuffer.DrawString(text ?? "", font, brush, bounds, format);
			}
		}
		#endregion

		#region Backbuffer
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

		/// <summary>
		/// The buffer matches Bounds; a zero size gets a 1 by 1 buffer, as new Bitmap throws on it.
		/// </summary>
		private void CreateBackBuffer()
		{
			CleanupBackBuffer();
			backBufferBitmap = new Bitmap(Math.Max(1, Bounds.Width), Math.Max(1, Bounds.Height));
			backBuffer = Graphics.FromImage(backBufferBitmap);
		}
		#endregion
	}
}
