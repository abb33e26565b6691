/*
 * Shows one station's departure board as a scrollable list with a header and a status line,
 * painted over a skin background through an off-screen buffer. A refresh hides and clears the
 * list, then either a web service call or an HTTP request followed by a parse thread produces
 * rows. Worker threads hand each row to AddStationItem and status text to OnUpdateStatus, and both
 * marshal onto the UI thread. The paths that end a load or refresh show the list again and clear
 * isUpdating, and all of them except StopRefresh raise OnSetRefreshButton with true. The shared
 * DataTable dt carries rows to and from one XML file per station.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using GarnoRen.Utils;

namespace Departure
{
	public class ctrlStation : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// Raised with this control's Name: with false when a refresh starts, and with true when a
		/// load or refresh ends.
		/// </summary>
		public delegate void SetRefreshButtonEventDelegate(string internalName, bool enabled);
		/// <summary>
		/// countdownTime receives the item's FullDateTime string, train receives the text built
		/// from CountdownTrainFormat, and later receives the item's Later text.
		/// </summary>
		public delegate void SetCountdownEventDelegate(string countdownTime, string train, string later);
		
		public event SetRefreshButtonEventDelegate OnSetRefreshButton;
		public event SetCountdownEventDelegate OnSetCountdown;

		private delegate void OnUpdateStatusCallback(string status);

		System.ComponentModel.IContainer components;
		private System.ComponentModel.BackgroundWorker backgroundWorkerLoad;

		StationSettings stationSettings;
		GeneralSettings generalSettings;
		SkinSettings skinSettings;
		bool isUpdating = false;
		private KListControl kListControlStation;
		private ctrlLabel ctrlLabelStatus;
		private ctrlLabel ctrlLabelHeader;
		private string status = "";
		/// <summary>
		/// Shared by LoadDeparturesThread, GetDeparturesThread and SaveDepartures, and each of them
		/// clears its rows first. Its column names, set in the constructor, must match the XML
		/// files and the web service reply.
		/// </summary>
		private System.Data.DataTable dt;
		private bool vga;
		
		/// <summary>
		/// Source rectangle covering the whole skin background image, so OnPaint stretches the full
		/// image over the client area.
		/// </summary>
		Rectangle rectangleImageBG = new Rectangle();

		public Webservice.WebserviceWrapper ws;

		public StationSettings StationSettings
		{
			get { return stationSettings; }
			set { stationSettings = value; }
		}

		public GeneralSettings GeneralSettings 
		{
			set { generalSettings = value; }
		}

		public SkinSettings SkinSettings
		{
			// Pushes the skin to both labels and the list and recomputes the background source
			// rectangle, so the setter can be used again to swap skins at run time.
			set 
			{
				skinSettings = value;

				ForeColor = skinSettings.FontColor;
				
				kListControlStation.SkinSettings = skinSettings;

				ctrlLabelHeader.SkinSettings = skinSettings;
				ctrlLabelHeader.ImageBG = skinSettings.BackGroundHeader;

				ctrlLabelStatus.SkinSettings = skinSettings;
				ctrlLabelStatus.ImageBG = skinSettings.BackGroundStatus;

				rectangleImageBG = new Rectangle(0, 0, skinSettings.BackGround.Width, skinSettings.BackGround.Height);

				Invalidate();
			}
		}

		public bool IsUpdating
		{
			get { return isUpdating; }
		}

		public bool VGA
		{
			get { return vga; } 
			// Passes only the flag on to the children. Item heights and icon sizes follow vga only
			// when SetScaleDimensions runs again.
			set
			{
				vga = value;

				kListControlStation.VGA = vga;

				ctrlLabelHeader.VGA = vga;
				ctrlLabelStatus.VGA = vga;
			}
		}

		public string Status
		{
			get { return ctrlLabelStatus.Text; }
			set { ctrlLabelStatus.Text = value; }
		}

		public bool IsFocused
		{
			get { return kListControlStation.IsFocused; }
			set { kListControlStation.IsFocused = value; }
		}

		public string Header
		{
			get { return ctrlLabelHeader.Text; }
			set { ctrlLabelHeader.Text = value; }
		}

		/// <summary>
		/// The order matters: InitializeComponent must create the child controls before any setter
		/// touches them, and stationSettings must be loaded before SetScaleDimensions reads
		/// UseShowPlatform.
		/// </summary>
		public ctrlStation(string internalName, GeneralSettings generalSettings, Settings settings, SkinSettings skinSettings, bool vga)
		{

			InitializeComponent();

			stationSettings = new StationSettings(internalName, settings);
			stationSettings.getSettings();

			Name = internalName;

			this.generalSettings = generalSettings;
			
			// Goes through the property rather than the field, so the skin also reaches the list
			// and both labels.
			this.SkinSettings = skinSettings;

			this.vga = vga;

			kListControlStation.VGA = vga;
			kListControlStation.HookKeyDown(this);

			// The list scrolls at twice the velocity on VGA, matching the doubled item heights set
			// in SetScaleDimensions.
			if(vga)
			{
				kListControlStation.MaxVelocity = 30;
			}
			else
			{
				kListControlStation.MaxVelocity = 15;
			}

			ctrlLabelHeader.SkinSettings = skinSettings;
			ctrlLabelHeader.VGA = vga;
			ctrlLabelHeader.ImageBG = skinSettings.BackGroundHeader;
			ctrlLabelHeader.TextHorizontalAlignment = ctrlLabel.TextHAlignment.Center;

			ctrlLabelStatus.SkinSettings = skinSettings;
			ctrlLabelStatus.VGA = vga;
			ctrlLabelStatus.ImageBG = skinSettings.BackGroundStatus;
			ctrlLabelStatus.TextHorizontalAlignment = ctrlLabel.TextHAlignment.Left;

			ctrlLabelHeader.Text = stationSettings.Abbreviation;

			ws = new Webservice.WebserviceWrapper();

			dt = new System.Data.DataTable("Departure");
			dt.Columns.Add("Time", typeof(string));
			dt.Columns.Add("Train", typeof(string));
			dt.Columns.Add("Icon", typeof(string));
			dt.Columns.Add("Direction", typeof(string));
			dt.Columns.Add("Platform", typeof(string));
			dt.Columns.Add("Later", typeof(string));
			dt.Columns.Add("Full_DateTime", typeof(string));
			
			SetScaleDimensions();

			// At this point Bounds still has the designer size of 240 by 268. OnResize builds the
			// buffer again once the real size is known.
			CreateBackBuffer();

		}

		/// <summary>
		/// The back buffer is released whether or not disposing is true, because it holds GDI
		/// resources of its own.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			CleanupBackBuffer();

			if (disposing && components != null) 
			{
				components.Dispose();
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
			this.kListControlStation = new KListControl();
			this.backgroundWorkerLoad = new System.ComponentModel.BackgroundWorker();
			this.ctrlLabelStatus = new ctrlLabel();
			this.ctrlLabelHeader = new ctrlLabel();
			this.SuspendLayout();
			// 
			// kListControlStation
			// 
			this.kListControlStation.BackColor = System.Drawing.Color.WhiteSmoke;
			this.kListControlStation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kListControlStation.ItemHeight = 45;
			this.kListControlStation.ItemWidth = 240;
			this.kListControlStation.Location = new System.Drawing.Point(0, 16);
			this.kListControlStation.Name = "kListControlStation";
			this.kListControlStation.Size = new System.Drawing.Size(240, 236);
			this.kListControlStation.TabIndex = 2;
			this.kListControlStation.OnItemDoubleClicked += new System.EventHandler(this.kListControlStation_OnItemDoubleClicked);
			// 
			// backgroundWorkerLoad
			// 
			this.backgroundWorkerLoad.WorkerReportsProgress = false;
			this.backgroundWorkerLoad.WorkerSupportsCancellation = false;
			this.backgroundWorkerLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoad_DoWork);
			// 
			// ctrlLabelStatus
			// 
			this.ctrlLabelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ctrlLabelStatus.Location = new System.Drawing.Point(0, 252);
			this.ctrlLabelStatus.Name = "ctrlLabelStatus";
			this.ctrlLabelStatus.Size = new System.Drawing.Size(240, 16);
			this.ctrlLabelStatus.TabIndex = 6;
			this.ctrlLabelStatus.Visible = false;
			// 
			// ctrlLabelHeader
			// 
			this.ctrlLabelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.ctrlLabelHeader.Location = new System.Drawing.Point(0, 0);
			this.ctrlLabelHeader.Name = "ctrlLabelHeader";
			this.ctrlLabelHeader.Size = new System.Drawing.Size(240, 16);
			this.ctrlLabelHeader.TabIndex = 5;
			// 
			// ctrlStation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this.kListControlStation);
			this.Controls.Add(this.ctrlLabelStatus);
			this.Controls.Add(this.ctrlLabelHeader);
			this.Name = "ctrlStation";
			this.Size = new System.Drawing.Size(240, 268);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Restores the UI state that RefreshDepartures changed, but does not raise
		/// OnSetRefreshButton. If no refresh has started, refreshThread is null and the exception
		/// this causes is swallowed.
		/// </summary>
		public void StopRefresh()
		{
			isUpdating = false;

			OnUpdateStatus("");

			kListControlStation.ResumeLayout(true);
			kListControlStation.Visible = true;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			try
			{
				refreshThread.Abort();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Does nothing unless the device is connected or AutoConnect is set. The list stays hidden
		/// and its layout suspended until one of the finishing paths undoes both.
		/// </summary>
		public void RefreshDepartures()
		{
			if (GarnoRen.Utils.Utilities.Connected() || generalSettings.AutoConnect) 
			{
				isUpdating = true;

				kListControlStation.Visible = false;
				kListControlStation.SuspendLayout();

				if (OnSetRefreshButton != null)
				{
					OnSetRefreshButton.Invoke(Name, false);
				}

				OnUpdateStatus("Retrieving Data...");

				// The clear is locked on the list object itself, so any other code that locks the
				// same object is kept out while it runs.
				lock(kListControlStation)
				{
					kListControlStation.Clear();
				}

				GetData();

			}
		}

		/// <summary>
		/// Walks from the last item to the first, so removing an item does not move one that has
		/// not been visited yet. Later text such as "approx. 5 minutes later" becomes 5, and the
		/// departure counts as past only 5 minutes after its scheduled time. Any parse failure ends
		/// the whole pass, leaving the lower indices unchecked.
		/// </summary>
		public void RemovePastDepartures() 
		{
			try 
			{
				for (int i = kListControlStation.Count(0) - 1 ; i >= 0 ; i--)
				{
					double later = 0;

					string s = ((ctrlStationItem)kListControlStation[i]).Later;
					if (s != "" && s.IndexOf("approx. ") >= 0)
					{
						later = Double.Parse(s.Replace("approx. ", "").Replace(" minutes later", ""));
					}


					// FullDateTime holds a Windows file time, stored as a decimal string.
					DateTime dep = DateTime.FromFileTimeUtc(Int64.Parse(((ctrlStationItem)kListControlStation[i]).FullDateTime)).AddMinutes(later);

					if (dep < DateTime.Now)
					{
						kListControlStation.RemoveItem(kListControlStation[i]);
					}
				}
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Copies the list back into dt and writes it to stations\&lt;Name&gt;.xml under the
		/// application path, the same file LoadDeparturesThread reads. A failure, such as a missing
		/// stations folder, is dropped silently.
		/// </summary>
		public void SaveDepartures() 
		{
			try
			{
				dt.Rows.Clear();

				for (int i = 0 ; i < kListControlStation.Count(0) ; i++)
				{
					System.Data.DataRow dr = dt.NewRow();

					dr["Time"] = ((ctrlStationItem)kListControlStation[i]).Time;
					dr["Train"] = ((ctrlStationItem)kListControlStation[i]).Train;
					dr["Icon"] = ((ctrlStationItem)kListControlStation[i]).Icon;
					dr["Direction"] = ((ctrlStationItem)kListControlStation[i]).Direction;
					dr["Platform"] = ((ctrlStationItem)kListControlStation[i]).Platform;
					dr["Later"] = ((ctrlStationItem)kListControlStation[i]).Later;
					dr["Full_DateTime"] = ((ctrlStationItem)kListControlStation[i]).FullDateTime;

					dt.Rows.Add(dr);
				}

				dt.WriteXml(GarnoRen.Utils.Utilities.AppPath() + "\\stations\\" + Name + ".xml");
			}
			catch 
			{
				// IGNORE
			}
		}

		/// <summary>
		/// IsBusy guards the call because BackgroundWorker throws if RunWorkerAsync is called while
		/// it is already running, so a second load request during a load is simply skipped.
		/// </summary>
		public void LoadDepartures() 
		{
			if (!backgroundWorkerLoad.IsBusy)
			{
				backgroundWorkerLoad.RunWorkerAsync();
			}			
		}

		/// <summary>
		/// Replaces the icon list with a new SortedList on each call, so calling it again does not
		/// make Add throw on duplicate keys. VGA doubles every size: item height 92 or 64 instead
		/// of 46 or 32 depending on UseShowPlatform, fast access width 40 instead of 20, and icons
		/// of 48x48 instead of 24x24.
		/// </summary>
		public void SetScaleDimensions()
		{
			kListControlStation.TrainIcons = new SortedList<string, Bitmap>();

			if (vga)
			{

				if (stationSettings.UseShowPlatform)
				{
					kListControlStation.ItemHeight = 92;
				}
				else
				{
					kListControlStation.ItemHeight = 64;
				}

				kListControlStation.FastAccessWidth = 40;

				kListControlStation.TrainIcons.Add("ice", (Bitmap)Properties.Resources.ResourceManager.GetObject("ice_48x48"));
				kListControlStation.TrainIcons.Add("ec_ic", (Bitmap)Properties.Resources.ResourceManager.GetObject("ec_ic_48x48"));
				kListControlStation.TrainIcons.Add("ir", (Bitmap)Properties.Resources.ResourceManager.GetObject("ir_48x48"));
				kListControlStation.TrainIcons.Add("re", (Bitmap)Properties.Resources.ResourceManager.GetObject("re_48x48"));
				kListControlStation.TrainIcons.Add("sbahn", (Bitmap)Properties.Resources.ResourceManager.GetObject("sbahn_48x48"));
				kListControlStation.TrainIcons.Add("bus", (Bitmap)Properties.Resources.ResourceManager.GetObject("bus_48x48"));
				kListControlStation.TrainIcons.Add("faehre", (Bitmap)Properties.Resources.ResourceManager.GetObject("faehre_48x48"));
				kListControlStation.TrainIcons.Add("ubahn", (Bitmap)Properties.Resources.ResourceManager.GetObject("ubahn_48x48"));
				kListControlStation.TrainIcons.Add("tram", (Bitmap)Properties.Resources.ResourceManager.GetObject("tram_48x48"));
			}
			else
			{
				if (stationSettings.UseShowPlatform)
				{
					kListControlStation.ItemHeight = 46;
				}
				else
				{
					kListControlStation.ItemHeight = 32;
				}

				kListControlStation.FastAccessWidth = 20;

				kListControlStation.TrainIcons.Add("ice", (Bitmap)Properties.Resources.ResourceManager.GetObject("ice_24x24"));
				kListControlStation.TrainIcons.Add("ec_ic", (Bitmap)Properties.Resources.ResourceManager.GetObject("ec_ic_24x24"));
				kListControlStation.TrainIcons.Add("ir", (Bitmap)Properties.Resources.ResourceManager.GetObject("ir_24x24"));
				kListControlStation.TrainIcons.Add("re", (Bitmap)Properties.Resources.ResourceManager.GetObject("re_24x24"));
				kListControlStation.TrainIcons.Add("sbahn", (Bitmap)Properties.Resources.ResourceManager.GetObject("sbahn_24x24"));
				kListControlStation.TrainIcons.Add("bus", (Bitmap)Properties.Resources.ResourceManager.GetObject("bus_24x24"));
				kListControlStation.TrainIcons.Add("faehre", (Bitmap)Properties.Resources.ResourceManager.GetObject("faehre_24x24"));
				kListControlStation.TrainIcons.Add("ubahn", (Bitmap)Properties.Resources.ResourceManager.GetObject("ubahn_24x24"));
				kListControlStation.TrainIcons.Add("tram", (Bitmap)Properties.Resources.ResourceManager.GetObject("tram_24x24"));
			}
		}
		
		/// <summary>
		/// Worker threads call this, so it re-enters itself through Invoke on the UI thread before
		/// touching the label.
		/// </summary>
		public void OnUpdateStatus(string status)
		{
			if (this.InvokeRequired) 
			{
				this.Invoke(new OnUpdateStatusCallback(this.OnUpdateStatus), new object[]{status});
			} 
			else 
			{
				Status = status;
				Invalidate();
			}
		}

		public void HookKeyDown(Control control)
		{
			control.KeyDown  += new KeyEventHandler(OnKeyDown);
		}

		/// <summary>
		/// Removal works because a new delegate for the same method and target compares equal to
		/// the one added in HookKeyDown.
		/// </summary>
		public void UnhookKeyDown(Control control)
		{
			control.KeyDown -= new KeyEventHandler(OnKeyDown);
		}

		/// <summary>
		/// Runs on the background worker. Rows read from the file are appended to whatever the list
		/// already holds, since the list is not cleared here. If the file is absent, the method
		/// only restores the UI and re-enables the refresh button.
		/// </summary>
		private void LoadDeparturesThread()
		{
			isUpdating = true;

			OnUpdateStatus("Loading Departures...");

			Invoking.SetCursor(this, Cursors.WaitCursor);

			Invoking.SetControlVisible(kListControlStation, false);
			Invoking.SetControlLayoutMode(kListControlStation, true);

			if (File.Exists(GarnoRen.Utils.Utilities.AppPath() + "\\stations\\" + Name + ".xml")) 
			{
				// Cleared before reading because ReadXml adds rows to those already present.
				dt.Rows.Clear();

				dt.ReadXml(GarnoRen.Utils.Utilities.AppPath() + "\\stations\\" + Name + ".xml");

				foreach (System.Data.DataRow dr in dt.Rows)
				{
					AddStationItem(dr["Time"].ToString(), dr["Train"].ToString(), dr["Icon"].ToString(), dr["Direction"].ToString(), dr["Platform"].ToString(), dr["Later"].ToString(), dr["Full_DateTime"].ToString());
				}
			}

			Invoking.SetControlLayoutMode(kListControlStation, false);
			Invoking.SetControlVisible(kListControlStation, true);

			Invoking.SetCursor(this, Cursors.Default);

			OnUpdateStatus("");

			isUpdating = false;

			if (OnSetRefreshButton != null)
			{
				OnSetRefreshButton.Invoke(Name, true);
			}
		}

		private delegate void RequestDelegate(String Source, bool Error);
		private delegate void BuildDataDelegate(String Time, String Train, String Icon, String Direction, String Platform, String Later, String FullDateTime, String Error, bool isError, bool done, bool update, int currentitem, int allitems);

        /// <summary>
        /// Holds only the thread started by the latest GetData, which StopRefresh aborts. The parse
        /// thread started in BuildData is not stored, so StopRefresh cannot stop it.
        /// </summary>
        Thread refreshThread;

		/// <summary>
		/// Picks one of two paths. The web service path does fetching and filtering in
		/// GetDeparturesThread. The HTTP path fetches the page in RequestThread, reports back
		/// through RequestCallback, and then BuildData parses the page on a further thread.
		/// </summary>
		private void GetData()
		{
			if (generalSettings.UseWebService) 
			{
				refreshThread = new Thread(new ThreadStart(GetDeparturesThread));
                refreshThread.IsBackground = true;
				refreshThread.Start();
			} 
			else 
			{
				String Url = "";
			
				// If there is no StationID, the station name is used as the board input, escaped as
				// the search escapes it.
				if (stationSettings.StationID == "") 
				{
					Url = "http://mobile.bahn.de/bin/mobil/bhftafel.exe/en?input=" + Uri.EscapeDataString(stationSettings.Station) + "&time=actual&boardType=dep" + stationSettings.Transfers + "&start=Suchen&ao=yes";
				}
				else
				{
					// Transfers is appended to the query as it stands, so it must already be a
					// complete query fragment or be empty.
					Url = "http://mobile.bahn.de/bin/mobil/bhftafel.exe/en?input=" + stationSettings.StationID + "&time=actual&boardType=dep" + stationSettings.Transfers + "&start=Suchen&ao=yes";
				}


				RequestDelegate callback = new RequestDelegate(RequestCallback);

				RequestThread request = new RequestThread(this, callback, Url, generalSettings.UserAgent, generalSettings.HTTPHeader);
                ThreadStart ts = new ThreadStart(request.RunProcess);
                refreshThread = new Thread(ts);
                refreshThread.IsBackground = true;
				refreshThread.Start();
			}
		}
		
		/// <summary>
		/// Runs on refreshThread. All filtering settings travel in the input to the service, and
		/// the reply is an XML table that ReadXml loads into dt.
		/// </summary>
		private void GetDeparturesThread() 
		{
			Webservice.Methods.Input input = new Webservice.Methods.Input();
			input.Station = stationSettings.Station;
			input.StationID = stationSettings.StationID;
			input.Transfers = stationSettings.Transfers;
			input.TransfersSelected = stationSettings.TransfersSelected;
			input.UseTrainsFilter = stationSettings.UseTrainsFilter;
			input.TrainsFilter = stationSettings.TrainsFilter;
			input.UseDirectionsFilter = stationSettings.UseDirectionsFilter;
			input.DirectionsFilter = stationSettings.DirectionsFilter;
			input.UsePlatformsFilter = stationSettings.UsePlatformsFilter;
			input.PlatformsFilter = stationSettings.PlatformsFilter;
			input.UseAndFilter = stationSettings.UseAndFilter;

			ws.setURL(generalSettings.WebServiceURL);

			try 
			{
				OnUpdateStatus("Retrieving Departures...");

				String xmldata = ws.GetDepartures(generalSettings.DeviceID, input);

				StringReader SR = new StringReader(xmldata);

				dt.Rows.Clear();

				dt.ReadXml(SR);

				int iCount = 0;

				foreach (System.Data.DataRow dr in dt.Rows)
				{
					// The counter is read before it is incremented, so three rows show 0/3, 1/3
					// and 2/3.
					OnUpdateStatus(String.Format("Retrieving Departures ({0}/{1})", iCount++, dt.Rows.Count));
					AddStationItem(dr["Time"].ToString(), dr["Train"].ToString(), dr["Icon"].ToString(), dr["Direction"].ToString(), dr["Platform"].ToString(), dr["Later"].ToString(), dr["Full_DateTime"].ToString());
				}

				// Writes the received rows to the station file, so that LoadDepartures can show
				// them later without a network call.
				SaveDepartures();		
			}
			catch (WebException ex)
			{
				Invoking.SetCursor(this, Cursors.Default);

				MessageBox.Show(ex.Message);
			}
			catch (Exception ex) 
			{
				Invoking.SetCursor(this, Cursors.Default);

				// Any other failure, such as a reply that is no departure list, is shown the same
				// way; thrown on, it would end the program from this worker thread. The abort
				// from StopRefresh is no failure, and the thread still ends with it.
				if (!(ex is ThreadAbortException))
				{
					MessageBox.Show(ex.Message);
				}
			}

			// Reached after both success and a caught failure, so the list is shown again and the
			// refresh button re-enabled in every case that does not abort the thread.
			OnUpdateStatus("");

			Invoking.SetControlLayoutMode(kListControlStation, false);
			Invoking.SetControlVisible(kListControlStation, true);

			isUpdating = false;

			Invoking.SetCursor(this, Cursors.Default);

			if (OnSetRefreshButton != null)
			{
				OnSetRefreshButton.Invoke(Name, true);
			}

		}
		
		/// <summary>
		/// When Error is true, Source carries the message to show. The status is cleared and then
		/// set to that message, so the message is what remains visible.
		/// </summary>
		private void RequestCallback(string Source, bool Error) 
		{
			if (!Error)
			{
		
				BuildData(Source);
			
			}
			else 
			{

				OnUpdateStatus("");

				isUpdating = false;

				kListControlStation.ResumeLayout(true);
				kListControlStation.Visible = true;

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				
				OnUpdateStatus(Source);

				if (OnSetRefreshButton != null)
				{
					OnSetRefreshButton.Invoke(Name, true);
				}
			}

		}

		/// <summary>
		/// Parsing and filtering run on their own background thread, which reports each row,
		/// progress and the end through BuildDataCallback.
		/// </summary>
		private void BuildData(string source) 
		{
			OnUpdateStatus("Filtering Data...");

			BuildDataDelegate callback = new BuildDataDelegate(BuildDataCallback);

			BuildDataThread parser = new BuildDataThread(this, callback, source, stationSettings);
            ThreadStart ts = new ThreadStart(parser.RunProcess);
            Thread buildThread = new Thread(ts);
            buildThread.IsBackground = true;
			buildThread.Start();
		}

		/// <summary>
		/// The flags are checked in a fixed order: isError first, then done, then update. Only a
		/// call with all three false adds a row, so a call that both reports progress and carries a
		/// row is treated as progress only.
		/// </summary>
		private void BuildDataCallback(String Time, String Train, String Icon, String Direction, String Platform, String Later, String FullDateTime, String Error, bool isError, bool done, bool update, int currentitem, int allitems) 
		{
			if (isError) 
			{
				OnUpdateStatus("");

				isUpdating = false;

				kListControlStation.ResumeLayout(true);
				kListControlStation.Visible = true;

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				if (OnSetRefreshButton != null)
				{
					OnSetRefreshButton.Invoke(Name, true);
				}

				MessageBox.Show(Error, "An error occured");

			}
			else 
			{
				if (done) 
				{
					OnUpdateStatus("");

					isUpdating = false;

					kListControlStation.ResumeLayout(true);
					kListControlStation.Visible = true;

					// The list is saved only after done arrives, so the file on disk holds the
					// complete filtered result.
					SaveDepartures();

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

					if (OnSetRefreshButton != null)
					{
						OnSetRefreshButton.Invoke(Name, true);
					}

				}
				else if (update) 
				{
					OnUpdateStatus(String.Format("Filtering Trains ({0}/{1})",currentitem,allitems));

				}
				else 
				{
					AddStationItem(Time, Train, Icon, Direction, Platform, Later, FullDateTime);					
				}
			}

		}

		/// <summary>
		/// Carries the target control as the first argument, so the re-entered AddStationItem finds
		/// co on the UI thread.
		/// </summary>
		private delegate void AddStationItemCallback(Control co, String Time, String Train, String Icon, String Direction, String Platform, String Later, String FullDateTime);

		private void AddStationItem(String Time, String Train, String Icon, String Direction, String Platform, String Later, String FullDateTime)
		{

			AddStationItem(kListControlStation, Time, Train, Icon, Direction, Platform, Later, FullDateTime);

		}

		/// <summary>
		/// Marshals onto co's thread when needed, but always builds the item for
		/// kListControlStation, whatever control co is. YIndex is the current count in column 0, so
		/// each new item goes below the last one, e.g. the fourth item gets YIndex 3.
		/// </summary>
		public void AddStationItem(Control co, String Time, String Train, String Icon, String Direction, String Platform, String Later, String FullDateTime)
		{

			if (co.InvokeRequired) 
			{
				AddStationItemCallback callback = new AddStationItemCallback(AddStationItem);
				co.Invoke(callback, new object[]{co, Time, Train, Icon, Direction, Platform, Later, FullDateTime});
			} 
			else 
			{
				ctrlStationItem mli = new ctrlStationItem(kListControlStation, Time, Train, Icon, Direction, Platform, Later, FullDateTime, vga);
				mli.XIndex = 0;
				mli.YIndex = kListControlStation.Count(0);

				// Sets the departure time as the fast access key for the item.
				mli.FastAccessValue = mli.Time;
				kListControlStation.AddItem(mli);
				// Called after AddItem, once the item belongs to the list.
				mli.SetFontStyle();

			}
		}
		
		/// <summary>
		/// Acts only when the sender is of this control's exact type, so the list must raise the
		/// event with its owning ctrlStation as the sender. With the format "%TR% to %DI%", Train
		/// "RE 5" and Direction "Airport", the text becomes "RE 5 to Airport".
		/// </summary>
		private void kListControlStation_OnItemDoubleClicked(object sender, EventArgs e)
		{
			if (sender.GetType() == this.GetType()) 
			{

				string s = "";

				ctrlStationItem ci = (ctrlStationItem)kListControlStation.SelectedItem;

				if (ci != null) 
				{
					s = generalSettings.CountdownTrainFormat.Replace("%TI%", ci.Time).Replace("%TR%", ci.Train).Replace("%DI%", ci.Direction).Replace("%PL%", ci.Platform);

					if (OnSetCountdown != null)
					{
						OnSetCountdown.Invoke(ci.FullDateTime, s, ci.Later);
					}
				}
			}
		}

		private void backgroundWorkerLoad_DoWork(object sender, DoWorkEventArgs e)
		{
			LoadDeparturesThread();
		}

		/// <summary>
		/// Items are stretched to the new width, and the back buffer is rebuilt to match the new
		/// bounds before the repaint.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			kListControlStation.ItemWidth = ClientSize.Width;

			if (skinSettings != null) 
			{
				rectangleImageBG = new Rectangle(0, 0, skinSettings.BackGround.Width, skinSettings.BackGround.Height);
			}

			CreateBackBuffer();

			Invalidate();

		}

		/// <summary>
		/// Left empty because OnPaint covers the whole area from the back buffer, and a separate
		/// background fill would only cause flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		Bitmap backBufferBitmap;
		Graphics backBuffer;

		/// <summary>
		/// Composes the background and the status text in the buffer, then copies it to the screen
		/// in one call. On VGA the text sits 32 pixels above the bottom edge instead of 16.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{

			if ( backBuffer != null )
			{
				backBuffer.DrawImage(skinSettings.BackGround, ClientRectangle, rectangleImageBG, GraphicsUnit.Pixel);

				using (SolidBrush brush = new SolidBrush(skinSettings.FontColor))
				{
					if (vga)
					{
						backBuffer.DrawString(status, Font, brush, 1, Bounds.Height - 32);
					}
					else
					{
						backBuffer.DrawString(status, Font, brush, 1, Bounds.Height - 16);
					}
				}

				e.Graphics.DrawImage(backBufferBitmap, 0, 0);
			}
			else
			{
				base.OnPaint (e);
			}
		}

		/// <summary>
		/// The bitmap and its Graphics are always created together, so checking the bitmap alone is
		/// enough to guard both.
		/// </summary>
		private void CleanupBackBuffer()
		{
			if ( backBufferBitmap != null )
			{
				backBufferBitmap.Dispose();
				backBufferBitmap = null;

				backBuffer.Dispose();
				backBuffer  = null;
			}
		}
		
		private void CreateBackBuffer() 
		{
			CleanupBackBuffer();
			// The buffer matches Bounds, so it has to be recreated on every resize. A zero size
			// gets a 1 by 1 buffer, as new Bitmap throws on it.
			backBufferBitmap = new Bitmap( Math.Max(1, Bounds.Width), Math.Max(1, Bounds.Height) );
			backBuffer  = Graphics.FromImage( backBufferBitmap );
		}

		/// <summary>
		/// Calling base.OnKeyDown raises this control's KeyDown event, so keys pressed in any
		/// control hooked through HookKeyDown reach this control's subscribers.
		/// </summary>
		protected void OnKeyDown(object sender, KeyEventArgs e)
		{
			base.OnKeyDown(e);
		}



	}
}
