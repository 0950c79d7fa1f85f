/*
 * Runs the profiler's main window as a polling loop. A 50 ms timer talks to the instrument through
 * Modbus and feeds capture on every tick, and on each Period expiry it redraws the counter,
 * operation and alarm panels and recomputes which toolbar buttons and menus are usable. One Data
 * instance and one settings profile are shared by Units, Counter, Operation, Capture and Modbus.
 * Settings dialogs edit Data and, on OK, push it out through Update calls. The count toggle button
 * follows a small state machine that is reconciled against the count state the instrument reports.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using DORTEVIK.Engr.Profiler.Controls;
using AMS.Profile;

namespace DORTEVIK.Engr.Profiler
{
	public class frmMain : System.Windows.Forms.Form
	{
		#region Data Members

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MenuItem mFile;
		private System.Windows.Forms.MenuItem mFileCapture;
		private System.Windows.Forms.MenuItem mFileCaptureStart;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mFileReport;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mFileExit;
		private System.Windows.Forms.MenuItem mSettings;
		private System.Windows.Forms.MenuItem mSettingsCounter;
		private System.Windows.Forms.MenuItem mSettingsFlow;
		private System.Windows.Forms.MenuItem mSettingsUnits;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mSettingsComm;
		private System.Windows.Forms.MenuItem mHelp;
		private System.Windows.Forms.MenuItem mHelpAbout;
		private System.Windows.Forms.MenuItem mHelpContents;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Timer timer1;
		private Dataset1 dataset1;
		private System.Windows.Forms.ToolBar tbMain;
		private System.Windows.Forms.ToolBarButton tbOpCtrl;
		private System.Windows.Forms.ToolBarButton tbOpSep;
		private System.Windows.Forms.ToolBarButton tbOpSettings;
		private System.Windows.Forms.ToolBarButton tbOpGraph;
		private System.Windows.Forms.ToolBarButton tbOpSep1;
		private System.Windows.Forms.ToolBarButton tbOpSep2;
		private System.Windows.Forms.ToolBarButton tbOpSep3;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabOperation;
		private System.Windows.Forms.TabPage tabAlarm;
		private System.Windows.Forms.Label lblModbusStatus;
		private System.Windows.Forms.Label lblCapture;
		private System.Windows.Forms.Label lblAlarm;
		private System.Windows.Forms.MenuItem mCalibration;
		private System.Windows.Forms.MenuItem mCalibrationFlow;
		/// <summary>
		/// State of the count toggle button, set to INIT in the constructor and changed only by the
		/// toolbar click and FixCountButton.
		/// </summary>
		private eCountState CountButtonState;
		#region Data
		private DORTEVIK.Engr.Profiler.Controls.CtrlPanelAlarm ctrlPanelAlarm1;
		private DORTEVIK.Engr.Profiler.Controls.CtrlPanelOperation ctrlPanelOperation1;
		private DORTEVIK.Engr.Profiler.Controls.CtrlPanelCounter ctrlPanelCounter1;
		/// <summary>
		/// Bounds the WAIT state in FixCountButton, which sets Delay to 4000 again before each
		/// Reset.
		/// </summary>
		private TimeOut TimeOut = new TimeOut(4000);
		private Period Period = new Period(1);
		private System.ComponentModel.IContainer components;
		private AMS.Profile.Profile Settings;
		/// <summary>
		/// Static fields are initialised before any instance field, so SpecialDirectory is already
		/// set when this path is built.
		/// </summary>
		private string ProfilerSettingsDirectory = SpecialDirectory+@"\Contoso Sensors\9720\Profiler";
		private static string SpecialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
		#endregion
		private System.Windows.Forms.MenuItem mSettingsConfigure;
		private System.Windows.Forms.MenuItem mSettingsReport;
		private System.Windows.Forms.MenuItem mSettingsRH;
		public Counter Counter;
		public Operation Operation;
		public Modbus Modbus;
		public Data Data;
		public Units Units;
		public Capture capture;

		private AxASMBSERIALLib.AxASMBSERIAL axModbus;
		#endregion

		#region Constructor / Destructor

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Create the profiler settings directory if it doesn't exist
			if (!System.IO.Directory.Exists(ProfilerSettingsDirectory))
				System.IO.Directory.CreateDirectory(ProfilerSettingsDirectory);

			// initialize the settings file 
			Settings = new AMS.Profile.Xml(ProfilerSettingsDirectory+ @"\Settings.xml");

			// Data must exist first because every object below holds it, and Counter and Operation
			// must exist before Modbus, which receives both.
			this.Data = new Data();
			this.Units = new Units(Settings);
			this.Counter = new Counter(dataset1, Data, Units);
			this.Operation = new Operation(dataset1, Data, Units);
			capture = new Capture(this.Data, Units,Settings);

			// The counter panel is given the same Counter instance the Modbus object updates.
			ctrlPanelCounter1.Counter = this.Counter;

			this.Modbus = new Modbus(axModbus, Data, Counter, Operation, Settings);
			CountButtonState = eCountState.INIT;
			// The timer starts last so its first tick finds every object built.
			timer1.Enabled = true;
		}

		private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If the user refuses to exit, the capture and the Modbus link both stay open.
			if (capture.On)
			{
				if (MessageBox.Show("Capture is ON!\nDo you want to exit?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					e.Cancel = true;
				}
				else
					capture.Close();
			}
			// Modbus is closed only when the close goes ahead, whether or not a capture was
			// running.
			if (!e.Cancel)
				this.Modbus.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.mFile = new System.Windows.Forms.MenuItem();
			this.mFileCapture = new System.Windows.Forms.MenuItem();
			this.mFileCaptureStart = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mFileReport = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mFileExit = new System.Windows.Forms.MenuItem();
			this.mSettings = new System.Windows.Forms.MenuItem();
			this.mSettingsCounter = new System.Windows.Forms.MenuItem();
			this.mSettingsConfigure = new System.Windows.Forms.MenuItem();
			this.mSettingsFlow = new System.Windows.Forms.MenuItem();
			this.mSettingsRH = new System.Windows.Forms.MenuItem();
			this.mSettingsUnits = new System.Windows.Forms.MenuItem();
			this.mSettingsReport = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mSettingsComm = new System.Windows.Forms.MenuItem();
			this.mCalibration = new System.Windows.Forms.MenuItem();
			this.mCalibrationFlow = new System.Windows.Forms.MenuItem();
			this.mHelp = new System.Windows.Forms.MenuItem();
			this.mHelpContents = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mHelpAbout = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tbMain = new System.Windows.Forms.ToolBar();
			this.tbOpSep = new System.Windows.Forms.ToolBarButton();
			this.tbOpCtrl = new System.Windows.Forms.ToolBarButton();
			this.tbOpSep1 = new System.Windows.Forms.ToolBarButton();
			this.tbOpSettings = new System.Windows.Forms.ToolBarButton();
			this.tbOpSep2 = new System.Windows.Forms.ToolBarButton();
			this.tbOpGraph = new System.Windows.Forms.ToolBarButton();
			this.tbOpSep3 = new System.Windows.Forms.ToolBarButton();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lblModbusStatus = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabOperation = new System.Windows.Forms.TabPage();
			this.tabAlarm = new System.Windows.Forms.TabPage();
			this.lblAlarm = new System.Windows.Forms.Label();
			this.lblCapture = new System.Windows.Forms.Label();
			this.axModbus = new AxASMBSERIALLib.AxASMBSERIAL();
			this.dataset1 = new Dataset1();
			this.ctrlPanelCounter1 = new DORTEVIK.Engr.Profiler.Controls.CtrlPanelCounter();
			this.ctrlPanelOperation1 = new DORTEVIK.Engr.Profiler.Controls.CtrlPanelOperation();
			this.ctrlPanelAlarm1 = new DORTEVIK.Engr.Profiler.Controls.CtrlPanelAlarm();
			this.tabControl1.SuspendLayout();
			this.tabOperation.SuspendLayout();
			this.tabAlarm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axModbus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataset1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mFile,
																					  this.mSettings,
																					  this.mCalibration,
																					  this.mHelp});
			// 
			// mFile
			// 
			this.mFile.Index = 0;
			this.mFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.mFileCapture,
																				  this.menuItem5,
																				  this.mFileReport,
																				  this.menuItem2,
																				  this.mFileExit});
			this.mFile.Text = "File";
			this.mFile.Select += new System.EventHandler(this.mFile_Select);
			// 
			// mFileCapture
			// 
			this.mFileCapture.Index = 0;
			this.mFileCapture.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mFileCaptureStart});
			this.mFileCapture.Text = "Capture";
			// 
			// mFileCaptureStart
			// 
			this.mFileCaptureStart.Index = 0;
			this.mFileCaptureStart.Text = "Start";
			this.mFileCaptureStart.Click += new System.EventHandler(this.mFileCaptureStart_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 1;
			this.menuItem5.Text = "-";
			// 
			// mFileReport
			// 
			this.mFileReport.Index = 2;
			this.mFileReport.Text = "Report";
			this.mFileReport.Click += new System.EventHandler(this.mFileReport_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// mFileExit
			// 
			this.mFileExit.Index = 4;
			this.mFileExit.Text = "Exit";
			this.mFileExit.Click += new System.EventHandler(this.mFileExit_Click);
			// 
			// mSettings
			// 
			this.mSettings.Index = 1;
			this.mSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mSettingsCounter,
																					  this.mSettingsConfigure,
																					  this.mSettingsFlow,
																					  this.mSettingsRH,
																					  this.mSettingsUnits,
																					  this.mSettingsReport,
																					  this.menuItem1,
																					  this.mSettingsComm});
			this.mSettings.Text = "Settings";
			this.mSettings.Select += new System.EventHandler(this.mSettings_Select);
			// 
			// mSettingsCounter
			// 
			this.mSettingsCounter.Index = 0;
			this.mSettingsCounter.Text = "Counter";
			this.mSettingsCounter.Click += new System.EventHandler(this.mSettingsCounter_Click);
			// 
			// mSettingsConfigure
			// 
			this.mSettingsConfigure.Index = 1;
			this.mSettingsConfigure.Text = "Configure";
			this.mSettingsConfigure.Click += new System.EventHandler(this.mSettingsConfigure_Click);
			// 
			// mSettingsFlow
			// 
			this.mSettingsFlow.Index = 2;
			this.mSettingsFlow.Text = "Flow";
			this.mSettingsFlow.Click += new System.EventHandler(this.mSettingsFlow_Click);
			// 
			// mSettingsRH
			// 
			this.mSettingsRH.Index = 3;
			this.mSettingsRH.Text = "RH";
			this.mSettingsRH.Click += new System.EventHandler(this.mSettingsRH_Click);
			// 
			// mSettingsUnits
			// 
			this.mSettingsUnits.Index = 4;
			this.mSettingsUnits.Text = "Units";
			this.mSettingsUnits.Click += new System.EventHandler(this.mSettingsUnits_Click);
			// 
			// mSettingsReport
			// 
			this.mSettingsReport.Index = 5;
			this.mSettingsReport.Text = "Report";
			this.mSettingsReport.Click += new System.EventHandler(this.mSettingsReport_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 6;
			this.menuItem1.Text = "-";
			// 
			// mSettingsComm
			// 
			this.mSettingsComm.Index = 7;
			this.mSettingsComm.Text = "Connection";
			this.mSettingsComm.Click += new System.EventHandler(this.mSettingsComm_Click);
			// 
			// mCalibration
			// 
			this.mCalibration.Index = 2;
			this.mCalibration.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mCalibrationFlow});
			this.mCalibration.Text = "Calibration";
			// 
			// mCalibrationFlow
			// 
			this.mCalibrationFlow.Index = 0;
			this.mCalibrationFlow.Text = "Flow";
			this.mCalibrationFlow.Click += new System.EventHandler(this.mCalibrationFlow_Click);
			// 
			// mHelp
			// 
			this.mHelp.Index = 3;
			this.mHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				  this.mHelpContents,
																				  this.menuItem4,
																				  this.mHelpAbout});
			this.mHelp.Text = "Help";
			// 
			// mHelpContents
			// 
			this.mHelpContents.Index = 0;
			this.mHelpContents.Text = "Contents...";
			this.mHelpContents.Click += new System.EventHandler(this.mHelpContents_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// mHelpAbout
			// 
			this.mHelpAbout.Index = 2;
			this.mHelpAbout.Text = "About...";
			this.mHelpAbout.Click += new System.EventHandler(this.mHelpAbout_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			// 
			// tbMain
			// 
			this.tbMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					  this.tbOpSep,
																					  this.tbOpCtrl,
																					  this.tbOpSep1,
																					  this.tbOpSettings,
																					  this.tbOpSep2,
																					  this.tbOpGraph,
																					  this.tbOpSep3});
			this.tbMain.DropDownArrows = true;
			this.tbMain.ImageList = this.imageList1;
			this.tbMain.Location = new System.Drawing.Point(0, 0);
			this.tbMain.Name = "tbMain";
			this.tbMain.ShowToolTips = true;
			this.tbMain.Size = new System.Drawing.Size(562, 28);
			this.tbMain.TabIndex = 1;
			this.tbMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbMain_ButtonClick);
			// 
			// tbOpSep
			// 
			this.tbOpSep.Name = "tbOpSep";
			this.tbOpSep.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbOpCtrl
			// 
			this.tbOpCtrl.ImageIndex = 1;
			this.tbOpCtrl.Name = "tbOpCtrl";
			this.tbOpCtrl.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbOpCtrl.ToolTipText = "Start or stop count operation.";
			// 
			// tbOpSep1
			// 
			this.tbOpSep1.Name = "tbOpSep1";
			this.tbOpSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbOpSettings
			// 
			this.tbOpSettings.ImageIndex = 0;
			this.tbOpSettings.Name = "tbOpSettings";
			this.tbOpSettings.ToolTipText = "Setup counter parameters.";
			// 
			// tbOpSep2
			// 
			this.tbOpSep2.Name = "tbOpSep2";
			this.tbOpSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbOpGraph
			// 
			this.tbOpGraph.Enabled = false;
			this.tbOpGraph.ImageIndex = 3;
			this.tbOpGraph.Name = "tbOpGraph";
			this.tbOpGraph.ToolTipText = "Show trend graph.";
			this.tbOpGraph.Visible = false;
			// 
			// tbOpSep3
			// 
			this.tbOpSep3.Name = "tbOpSep3";
			this.tbOpSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// timer1
			// 
			this.timer1.Interval = 50;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lblModbusStatus
			// 
			this.lblModbusStatus.BackColor = System.Drawing.SystemColors.Control;
			this.lblModbusStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblModbusStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblModbusStatus.Location = new System.Drawing.Point(0, 312);
			this.lblModbusStatus.Name = "lblModbusStatus";
			this.lblModbusStatus.Size = new System.Drawing.Size(416, 24);
			this.lblModbusStatus.TabIndex = 11;
			this.lblModbusStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabOperation);
			this.tabControl1.Controls.Add(this.tabAlarm);
			this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabControl1.Location = new System.Drawing.Point(208, 32);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(352, 280);
			this.tabControl1.TabIndex = 14;
			// 
			// tabOperation
			// 
			this.tabOperation.Controls.Add(this.ctrlPanelOperation1);
			this.tabOperation.Location = new System.Drawing.Point(4, 29);
			this.tabOperation.Name = "tabOperation";
			this.tabOperation.Size = new System.Drawing.Size(344, 247);
			this.tabOperation.TabIndex = 0;
			this.tabOperation.Text = "Operation";
			// 
			// tabAlarm
			// 
			this.tabAlarm.BackColor = System.Drawing.SystemColors.Control;
			this.tabAlarm.Controls.Add(this.ctrlPanelAlarm1);
			this.tabAlarm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tabAlarm.Location = new System.Drawing.Point(4, 29);
			this.tabAlarm.Name = "tabAlarm";
			this.tabAlarm.Size = new System.Drawing.Size(344, 247);
			this.tabAlarm.TabIndex = 1;
			this.tabAlarm.Text = "Alarms";
			// 
			// lblAlarm
			// 
			this.lblAlarm.BackColor = System.Drawing.SystemColors.Control;
			this.lblAlarm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblAlarm.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAlarm.Location = new System.Drawing.Point(496, 312);
			this.lblAlarm.Name = "lblAlarm";
			this.lblAlarm.Size = new System.Drawing.Size(64, 24);
			this.lblAlarm.TabIndex = 15;
			this.lblAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCapture
			// 
			this.lblCapture.BackColor = System.Drawing.SystemColors.Control;
			this.lblCapture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblCapture.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCapture.Location = new System.Drawing.Point(416, 312);
			this.lblCapture.Name = "lblCapture";
			this.lblCapture.Size = new System.Drawing.Size(80, 24);
			this.lblCapture.TabIndex = 18;
			this.lblCapture.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// axModbus
			// 
			this.axModbus.Location = new System.Drawing.Point(420, 3);
			this.axModbus.Name = "axModbus";
			this.axModbus.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axModbus.OcxState")));
			this.axModbus.Size = new System.Drawing.Size(51, 39);
			this.axModbus.TabIndex = 19;
			// 
			// dataset1
			// 
			this.dataset1.DataSetName = "Dataset1";
			this.dataset1.Locale = new System.Globalization.CultureInfo("en-US");
			this.dataset1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// ctrlPanelCounter1
			// 
			this.ctrlPanelCounter1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ctrlPanelCounter1.Location = new System.Drawing.Point(0, 32);
			this.ctrlPanelCounter1.Name = "ctrlPanelCounter1";
			this.ctrlPanelCounter1.Size = new System.Drawing.Size(208, 280);
			this.ctrlPanelCounter1.TabIndex = 16;
			// 
			// ctrlPanelOperation1
			// 
			this.ctrlPanelOperation1.Location = new System.Drawing.Point(0, 0);
			this.ctrlPanelOperation1.Name = "ctrlPanelOperation1";
			this.ctrlPanelOperation1.Size = new System.Drawing.Size(344, 248);
			this.ctrlPanelOperation1.TabIndex = 0;
			// 
			// ctrlPanelAlarm1
			// 
			this.ctrlPanelAlarm1.Location = new System.Drawing.Point(0, 0);
			this.ctrlPanelAlarm1.Name = "ctrlPanelAlarm1";
			this.ctrlPanelAlarm1.Size = new System.Drawing.Size(320, 200);
			this.ctrlPanelAlarm1.TabIndex = 0;
			this.ctrlPanelAlarm1.VisibleErrors = false;
			this.ctrlPanelAlarm1.Click += new System.EventHandler(this.ctrlPanelAlarm1_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(562, 336);
			this.Controls.Add(this.axModbus);
			this.Controls.Add(this.lblCapture);
			this.Controls.Add(this.ctrlPanelCounter1);
			this.Controls.Add(this.lblAlarm);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.lblModbusStatus);
			this.Controls.Add(this.tbMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "frmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Profiler Utility";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.tabControl1.ResumeLayout(false);
			this.tabOperation.ResumeLayout(false);
			this.tabAlarm.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axModbus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataset1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private void mFile_Select(object sender, System.EventArgs e)
		{
			// Menus are recomputed each time they are opened, so they match the connection and
			// capture state at that moment.
			FixFileMenu();
		}

		private void mSettings_Select(object sender, System.EventArgs e)
		{
			FixSettingsMenu();
		}

		// Report
		private void mFileReport_Click(object sender, System.EventArgs e)
		{
			new Report(Data);
		}
		// Exit
		private void mFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		// Counter
		private void mSettingsCounter_Click(object sender, System.EventArgs e)
		{
			// Each settings dialog follows one pattern: on OK, Operation is refreshed before
			// Modbus.Update sends the edited Data. Cancel sends nothing.
			frmSettingsCounter psCounter = new frmSettingsCounter(Data);
			DialogResult result = psCounter.ShowDialog();
			if (result == DialogResult.OK)
				Modbus.Update();
			psCounter.Close();
		}

		private void mSettingsConfigure_Click(object sender, System.EventArgs e)
		{
			frmSettingsConfig psConfig = new frmSettingsConfig(Data);
			DialogResult result = psConfig.ShowDialog();
			if (result == DialogResult.OK)
			{
				Operation.Update();
				Modbus.Update();
			}
			psConfig.Close();
		}

		private void mSettingsFlow_Click(object sender, System.EventArgs e)
		{
			frmSettingsFlow2 psFlow = new frmSettingsFlow2(Data, Units);
			DialogResult result = psFlow.ShowDialog();
			if (result == DialogResult.OK)
			{
				Operation.Update();
				Modbus.Update();
				// Flow settings can change the flow mode, so the Calibration menu is re-evaluated
				// now rather than on the next period.
				FixCalibrationMenu();
			}
			psFlow.Close();
		}
		
		private void mSettingsRH_Click(object sender, System.EventArgs e)
		{
			frmSettingsRH psRH = new frmSettingsRH(Data);
			DialogResult result = psRH.ShowDialog();
			if (result == DialogResult.OK)
			{
				Operation.Update();
				Modbus.Update();
			}
			psRH.Close();
		}

		private void mSettingsUnits_Click(object sender, System.EventArgs e)
		{
			frmSettingsUnits2 psUnits = new frmSettingsUnits2(Data, Units);
			DialogResult result = psUnits.ShowDialog();
			if (result == DialogResult.OK)
			{
				// Units affect the counter display too, so Counter is refreshed as well as
				// Operation.
				Counter.Update();
				Operation.Update();
				Modbus.Update();
			}
			psUnits.Close();
		}

		private void mSettingsReport_Click(object sender, System.EventArgs e)
		{
			frmSettingsReport psReport = new frmSettingsReport(Data, Units);
			DialogResult result = psReport.ShowDialog();
			if (result == DialogResult.OK)
			{
				Operation.Update();
				Modbus.Update();
			}
			psReport.Close();
		}

		private void mSettingsComm_Click(object sender, System.EventArgs e)
		{
			// The dialog gets this form, so it can reach the public Modbus, Data and other fields.
			// On OK, Modbus.Refresh is used instead of Update.
			frmSettingsConnect psConnect = new frmSettingsConnect(this);
			DialogResult result = psConnect.ShowDialog();
			if (result == DialogResult.OK)
				Modbus.Refresh();
			psConnect.Close();
		}

		private void mHelpAbout_Click(object sender, System.EventArgs e)
		{
			AboutBox about = new AboutBox(Data);
			about.ShowDialog();
		}

		private void mFileCaptureStart_Click(object sender, System.EventArgs e)
		{
			// Capture receives the current link state so it can react to a lost connection.
			capture.Click(Modbus.OK);
		}

		private void mCalibrationFlow_Click(object sender, System.EventArgs e)
		{
			frmCalibrateFlow f = new frmCalibrateFlow(Modbus,Data,Settings);
			f.ShowDialog();
		}

		private void mHelpContents_Click(object sender, System.EventArgs e)
		{
			// The help file is expected in the application's startup folder.
			Help.ShowHelp(this, System.Windows.Forms.Application.StartupPath+@"\Profiler Utility Help.chm");
		}

		private void ctrlPanelAlarm1_Click(object sender, System.EventArgs e)
		{
           ctrlPanelAlarm1.VisibleErrors = !ctrlPanelAlarm1.VisibleErrors;
		}

		private void tbMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			ToolBar tb = (ToolBar)sender;
			// The index counts separators too: 1 is tbOpCtrl, 3 is tbOpSettings, and 5 is the
			// hidden, disabled tbOpGraph, so cases 4 and 5 do nothing.
			switch (tb.Buttons.IndexOf(e.Button))
			{
				case 1 :
					// For a toggle button, Pushed already holds the state after this click.
					if (tb.Buttons[1].Pushed)
					{
						tb.Buttons[1].ImageIndex = 2;
						// START makes the next FixCountButton pass enter WAIT instead of reading
						// the instrument's state at once.
						CountButtonState = eCountState.START;
						// x4 is updated before Modbus.Update so the new command goes out on this
						// update.
						Data.x4.usOpCmd = (ushort)en.Command.START;
						Counter.DataType = false;
						ctrlPanelCounter1.FixDataTypeButton();
					}
					else
					{
						tb.Buttons[1].ImageIndex = 1;
						CountButtonState = eCountState.STOP;
						Data.x4.usOpCmd = (ushort)en.Command.STOP;
					}
					Data.x4.Update();
					Modbus.Update();
					break;
				case 3 :
					// The toolbar settings button reuses the menu handler; the null event args are
					// not read.
					mSettingsCounter_Click(sender, null);
					break;
				case 4 :
					break;
				case 5 :
					break;
			}
		}

		private void FixSettingsButton()
		{
			// Settings stay locked while capturing or while the instrument reports COUNT.
			if (Modbus.OK && !capture.On && (en.State)Data.x3.usCountState != en.State.COUNT)
				tbOpSettings.Enabled = true;
			else
				tbOpSettings.Enabled = false;
		}

		/// <summary>
		/// Reconciles the count button with the instrument on each period. A typical run after
		/// pressing start goes START, then WAIT with a 4000 ms timeout, then COUNT once the
		/// instrument reports COUNT or the timeout ends, then STOP when the instrument reports
		/// NONE. Losing the link resets the state to INIT, so after reconnecting the button takes
		/// on whatever state the instrument reports.
		/// </summary>
		private void FixCountButton()
		{
			if (Modbus.OK)
			{
				tbOpCtrl.Enabled = true;
				switch (CountButtonState)
				{
					// STOP holds until the user presses the button again.
					case eCountState.STOP :
						break;
					// INIT adopts the instrument's state: any of START, STARTING or COUNT shows
					// the button pushed, and anything else shows it released.
					case eCountState.INIT :
							switch ((en.State)Data.x3.usCountState)
							{
								case en.State.START :
								case en.State.STARTING :
								case en.State.COUNT :
									tbOpCtrl.Pushed = true;
									tbOpCtrl.ImageIndex = 2;
									Counter.DataType = false;
									ctrlPanelCounter1.FixDataTypeButton();
									CountButtonState = eCountState.START;
									break;
								default :
									tbOpCtrl.Pushed = false;
									tbOpCtrl.ImageIndex = 1;
									CountButtonState = eCountState.STOP;
									break;
							}
							break;
						case eCountState.START :
							// Entering WAIT bounds how long the button ignores the reported state,
							// so a count state of NONE read just after the start command does not
							// release the button at once.
							TimeOut.Delay = 4000;
							TimeOut.Reset();
							CountButtonState = eCountState.WAIT;
							break;
						case eCountState.WAIT :
							// Leaves WAIT early once the instrument reports COUNT, otherwise
							// after the timeout.
							if (TimeOut.IsOver() || (en.State)Data.x3.usCountState == en.State.COUNT)
								CountButtonState = eCountState.COUNT;
							break;
						case eCountState.COUNT :
							// A reported count state of NONE means counting ended on the
							// instrument, so the pushed button is released to match.
							if ((en.State)Data.x3.usCountState == en.State.NONE)
							{
								tbOpCtrl.Pushed = false;
								tbOpCtrl.ImageIndex = 1;
								CountButtonState = eCountState.STOP;
							}
							break;
					}
				}
			else
			{
				CountButtonState = eCountState.INIT;
				tbOpCtrl.Enabled = false;
			}
		}
		/// <summary>
		/// While a capture runs, the item reads Stop and its enabled flags are left unchanged;
		/// otherwise both capture items follow the link state.
		/// </summary>
		private void FixFileMenu()
		{
			if (capture.On)
			{
				mFileCaptureStart.Text = "Stop";
			}
			else
			{
				if (Modbus.OK)
				{
					mFileCapture.Enabled = true;
					mFileCaptureStart.Enabled = true;
				}
				else
				{
					mFileCapture.Enabled = false;
					mFileCaptureStart.Enabled = false;
				}
				mFileCaptureStart.Text = "Start";
			}
		}
		
		/// <summary>
		/// Units stays available whenever the link is up and no capture runs. The other settings
		/// also need the count button to be in STOP, so they are locked in INIT, START, WAIT and
		/// COUNT.
		/// </summary>
		private void FixSettingsMenu()
		{
			if (Data.Minor < 10)
				mSettingsRH.Visible = false;
			else
				mSettingsRH.Visible = true;
			
			if (Modbus.OK && !capture.On)
			{
				if (CountButtonState == eCountState.STOP)
				{
					mSettingsCounter.Enabled = true;
					mSettingsConfigure.Enabled = true;
					mSettingsFlow.Enabled = true;
					mSettingsRH.Enabled = true;
					mSettingsReport.Enabled = true;
				}
				else
				{
					mSettingsCounter.Enabled = false;
					mSettingsConfigure.Enabled = false;
					mSettingsFlow.Enabled = false;
					mSettingsRH.Enabled = false;
					mSettingsReport.Enabled = false;
				}
				mSettingsUnits.Enabled = true;
			}
			else
			{
				mSettingsCounter.Enabled = false;
				mSettingsConfigure.Enabled = false;
				mSettingsFlow.Enabled = false;
				mSettingsRH.Enabled = false;
				mSettingsUnits.Enabled = false;
				mSettingsReport.Enabled = false;
			}
		}
		
		private void FixCalibrationMenu()
		{
			// Manual flow mode hides the whole Calibration menu.
			if ((en.Flow)Data.ee.usFlowMode == en.Flow.MANUAL)
				mCalibration.Visible = false;
			else
				mCalibration.Visible = true;
		}

		/// <summary>
		/// Communication and capture run on every 50 ms tick, while panel redraws and button and
		/// menu states are updated only when Period is over.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Communicate
			Modbus.Do();
			capture.Do(Modbus.OK);
			Modbus.Status(lblModbusStatus);

			if (Period.IsOver())
			{
				// Counter panel
				ctrlPanelCounter1.Refresh(dataset1, Data, Units);
				ctrlPanelOperation1.Refresh(dataset1);
				if (Modbus.OK)
					ctrlPanelAlarm1.Refresh(Data);
				else
					ctrlPanelAlarm1.Disable(Data);

				// Alarm label
				if (Data.x3.usErrors > 0)
				{
					lblAlarm.Text = "Alarm";
					lblAlarm.BackColor = System.Drawing.Color.Red;
				}
				else
				{
					lblAlarm.Text = "";
					lblAlarm.BackColor = System.Drawing.SystemColors.Control;
				}
				// Capture label
				if (capture.On)
				{
					lblCapture.Text = "Capture";
					lblCapture.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
				}
				else
				{
					lblCapture.Text = "";
					lblCapture.BackColor = System.Drawing.SystemColors.Control;
				}
				FixCalibrationMenu();
				FixCountButton();
				FixSettingsButton();
			}
		}
   }
}
