/*
 * A fixed-size alarm row: a right-aligned name label beside a bordered 48-pixel indicator box, 208
 * by 24 pixels in all. The name is set through cName and the box through cReading and cEnable. All
 * three are write-only, so the labels hold the only state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler.Controls
{
	public class CtrlRowAlarm : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblReading;
		private System.Windows.Forms.Label lblName;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtrlRowAlarm()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.lblName = new System.Windows.Forms.Label();
			this.lblReading = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(0, 0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(160, 24);
			this.lblName.TabIndex = 32;
			this.lblName.Text = "Name";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblReading
			// 
			this.lblReading.BackColor = System.Drawing.SystemColors.Control;
			this.lblReading.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblReading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblReading.Location = new System.Drawing.Point(160, 0);
			this.lblReading.Name = "lblReading";
			this.lblReading.Size = new System.Drawing.Size(48, 24);
			this.lblReading.TabIndex = 31;
			this.lblReading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CtrlRowAlarm
			// 
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblReading);
			this.Name = "CtrlRowAlarm";
			this.Size = new System.Drawing.Size(208, 24);
			this.ResumeLayout(false);

		}
		#endregion
		
		public string cName
		{
			set { lblName.Text = value; }
		}
		
		/// <summary>
		/// True marks the alarm as tripped, showing "Fail" on red; false shows "OK" on green.
		/// </summary>
		public bool cReading
		{
			set
			{
				if(value)
				{
					lblReading.Text = "Fail";
					lblReading.BackColor = Color.Red;
				}
				else
				{
					lblReading.Text = "OK";
					lblReading.BackColor = Color.FromArgb(0, 192, 0);
				}
			}
		}
		
		/// <summary>
		/// Only false has an effect, blanking the box to gray; true leaves it as is until cReading
		/// is set again.
		/// </summary>
		public bool cEnable
		{
			set
			{
				if(!value)
				{
					lblReading.Text = "";
					lblReading.BackColor = Color.Gray;
				}
			}
		}
	}
}
