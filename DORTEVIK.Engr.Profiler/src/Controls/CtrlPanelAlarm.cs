/*
 * Panel of six alarm rows, one per bit of the instrument's error word, each switched on or off
 * from Data.x3.usErrors. The rows are built once in the constructor. Refresh then sets each row's
 * state and visibility, while Disable marks the rows disabled under the same visibility rules. A
 * hidden extra row shows the raw error word as a number, and VisibleErrors shows or hides it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler.Controls
{
	public class CtrlPanelAlarm : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private DORTEVIK.Engr.Profiler.Controls.CtrlRowParameter ctrlRowParameter1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Bit masks of the error word. Their order matches AlarmName and the row order, with bit 0
		/// driving row 0.
		/// </summary>
		private const ushort OP_ERR_EE = 1;
		private const ushort OP_ERR_LASER = 2;
		private const ushort OP_ERR_PUMP = 4;
		private const ushort OP_ERR_FILTER = 8;
		private const ushort OP_ERR_TEMP = 16;
		private const ushort OP_ERR_PRES = 32;

		/// <summary>
		/// Capacity 6 sets the row count, because init_ctrlAlarm loops to Capacity before anything
		/// is added.
		/// </summary>
		private ArrayList CtrlAlarm = new ArrayList(6);

		public CtrlPanelAlarm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			init_ctrlAlarm();
		}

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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ctrlRowParameter1 = new DORTEVIK.Engr.Profiler.Controls.CtrlRowParameter();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(224, 176);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			// 
			// ctrlRowParameter1
			// 
			this.ctrlRowParameter1.Location = new System.Drawing.Point(0, 176);
			this.ctrlRowParameter1.Name = "ctrlRowParameter1";
			this.ctrlRowParameter1.Size = new System.Drawing.Size(328, 24);
			this.ctrlRowParameter1.TabIndex = 12;
			// 
			// CtrlPanelAlarm
			// 
			this.Controls.Add(this.ctrlRowParameter1);
			this.Controls.Add(this.groupBox1);
			this.Name = "CtrlPanelAlarm";
			this.Size = new System.Drawing.Size(320, 200);
			this.ResumeLayout(false);

		}
		#endregion

		private void init_ctrlAlarm()
		{
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			CtrlRowAlarm row;
			// Rows stack 24 pixels apart starting at y 24, so the six rows sit at 24 through 144.
			int j = 24;
			for (int i = 0; i < CtrlAlarm.Capacity; i++)
			{
				row = new CtrlRowAlarm();
				row.Location = new System.Drawing.Point(8, j);
				row.Size = new System.Drawing.Size(208, 24);
				row.cName = AlarmName(i);
				row.cReading = false;
				CtrlAlarm.Add(row);
				groupBox1.Controls.Add(row);
				j += 24;
			}
			ctrlRowParameter1.Visible = false;
			ctrlRowParameter1.cName = "Error Conditions";
			ctrlRowParameter1.cReading = "";
			ctrlRowParameter1.cUnits = "";
			groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public void Refresh(Data Data)
		{
			// Starts with every row shown, then clears the bits of rows that do not apply. Without
			// the PRES configuration bit, the pressure row is hidden.
			short iConfig = 0xFF;
			if ((Data.ee.usConfig & (ushort) Data.Config.PRES) == 0)
			{
				iConfig &= ~OP_ERR_PRES;
			}
			// In manual flow mode the temperature, pressure and filter rows are hidden whatever the
			// configuration says.
			if ((en.Flow)Data.ee.usFlowMode == en.Flow.MANUAL)
			{
				iConfig &= ~OP_ERR_TEMP;
				iConfig &= ~OP_ERR_PRES;
				iConfig &= ~OP_ERR_FILTER;
			}
			CtrlRowAlarm row;
			// Walks bits 0 to 5 together with rows 0 to 5. For example, usErrors 10 (bits 1 and 3)
			// turns on only Laser Calibration and Air Filter.
			ushort iBit = 0x01;
			for (int i = 0; i < 6; i++)
			{
				row = (CtrlRowAlarm) CtrlAlarm[i];
				if ((Data.x3.usErrors & iBit) == 0)
				{
					row.cReading = false;
				}
				else
				{
					row.cReading = true;
				}
				if ((iConfig & iBit) == 0)
				{
					row.Visible = false;
				}
				else
				{
					row.Visible = true;
				}
				iBit <<= 1;
			}
			// Raw error word in decimal, e.g. "10".
			ctrlRowParameter1.cReading = Data.x3.usErrors.ToString();
		}

		/// <summary>
		/// Uses the same visibility rules as Refresh but only marks each row disabled; alarm states
		/// are left as they were.
		/// </summary>
		public void Disable(Data Data)
		{
			short iConfig = 0xFF;
			if ((Data.ee.usConfig & (ushort) Data.Config.PRES) == 0)
			{
				iConfig &= ~OP_ERR_PRES;
			}
			if ((en.Flow)Data.ee.usFlowMode == en.Flow.MANUAL)
			{
				iConfig &= ~OP_ERR_TEMP;
				iConfig &= ~OP_ERR_PRES;
				iConfig &= ~OP_ERR_FILTER;
			}
			CtrlRowAlarm row;
			ushort iBit = 0x01;
			for (int i = 0; i < 6; i++)
			{
				row = (CtrlRowAlarm) CtrlAlarm[i];
				row.cEnable = false;
				if ((iConfig & iBit) == 0)
				{
					row.Visible = false;
				}
				else
				{
					row.Visible = true;
				}
				iBit <<= 1;
			}
			ctrlRowParameter1.cReading = Data.x3.usErrors.ToString();
		}

		private string AlarmName(int Chan)
		{
			switch(Chan)
			{
				case 0: 
					return "Non-Volatile Memory";
				case 1:
					return "Laser Calibration";
				case 2:
					return "Vacuum Pump";
				case 3:
					return "Air Filter";
				case 4:
					return "Temperature Sensor";
				case 5:
					return "Pressure Sensor";
				// Indexes past 5 get an empty name.
				default:
					return "";
			}

		}

		public bool VisibleErrors 
		{
			get
			{
				return ctrlRowParameter1.Visible;
			}
			set
			{
				ctrlRowParameter1.Visible = value;
			}
		}
	}
}
