/*
 * Edits the report flags held in the usConfig bit field of Data.ee, with one check box per flag.
 * When the form loads, each box is set from whether its bit is present. OK sets or clears each of
 * the four bits to match its box, leaves every other bit untouched, and calls Data.ee.Update once
 * after all four are settled. Cancel closes without changing usConfig. The Pressure box is hidden
 * and forced unchecked at load, so every OK clears REPORT_PRES.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace DORTEVIK.Engr.Profiler
{
	public class frmSettingsReport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
 		private System.Windows.Forms.CheckBox checkBoxFlow;
		private System.Windows.Forms.CheckBox checkBoxTemp;
		private System.Windows.Forms.CheckBox checkBoxPres;
		private System.Windows.Forms.CheckBox checkBoxRH;
		
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Must not be null, because both the Load handler and the OK handler dereference Data.ee
		/// without a check.
		/// </summary>
		private Data Data;
		private Units Units;

		public frmSettingsReport (Data Data, Units Units)
		{
			InitializeComponent ();

			this.Units = Units;
			this.Data = Data;
		}
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}
		
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxFlow = new System.Windows.Forms.CheckBox ();
			this.checkBoxTemp = new System.Windows.Forms.CheckBox ();
			this.checkBoxPres = new System.Windows.Forms.CheckBox();
			this.checkBoxRH = new System.Windows.Forms.CheckBox ();
			this.SuspendLayout();
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point (96, 8);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size (72, 24);
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler (this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point (96, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size (72, 24);
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler (this.buttonCancel_Click);
			this.checkBoxFlow.Location = new System.Drawing.Point (8, 8);
			this.checkBoxFlow.Name = "checkBoxFlow";
			this.checkBoxFlow.Size = new System.Drawing.Size (80, 24);
			this.checkBoxFlow.TabIndex = 11;
			this.checkBoxFlow.Text = "Flow";
			this.checkBoxTemp.Location = new System.Drawing.Point (8, 32);
			this.checkBoxTemp.Name = "checkBoxTemp";
			this.checkBoxTemp.Size = new System.Drawing.Size (88, 24);
			this.checkBoxTemp.TabIndex = 12;
			this.checkBoxTemp.Text = "Temperature";
			this.checkBoxPres.Location = new System.Drawing.Point (8, 56);
			this.checkBoxPres.Name = "checkBoxPres";
			this.checkBoxPres.Size = new System.Drawing.Size (80, 24);
			this.checkBoxPres.TabIndex = 13;
			this.checkBoxPres.Text = "Pressure";
			// Hidden, so the user cannot change it; its state is decided entirely by the Load
			// handler.
			this.checkBoxPres.Visible = false;
			this.checkBoxRH.Location = new System.Drawing.Point(8, 80);
			this.checkBoxRH.Name = "checkBoxRH";
			this.checkBoxRH.Size = new System.Drawing.Size(80, 24);
			this.checkBoxRH.TabIndex = 14;
			this.checkBoxRH.Text = "RH";
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size (178, 111);
			this.ControlBox = false;
			this.Controls.Add (this.checkBoxRH);
			this.Controls.Add(this.checkBoxPres);
			this.Controls.Add (this.checkBoxTemp);
			this.Controls.Add (this.checkBoxFlow);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add (this.buttonOK);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettingsReport";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Report Settings";
			// Load fires when the form is first shown, after the constructor has assigned Data, so
			// the check boxes reflect usConfig as it is at that moment rather than when the form
			// was created.
			this.Load += new System.EventHandler (this.frmSettingsReport_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each line handles one flag on its own, so the order of the four lines does not matter
		/// and bits that belong to no check box keep their values. Setting a bit that is already
		/// set, or clearing one that is already clear, leaves usConfig as it was, so pressing OK
		/// without changes still calls Update with the same value.
		/// </summary>
		private void buttonOK_Click (object sender, System.EventArgs e)
		{
			// The complement of a bit is a negative constant, so unchecked is needed to cast it
			// to ushort. ~REPORT_FLOW (0x0100) becomes 0xFEFF, which clears only that bit. For
			// example, 0x0F04 with Flow unchecked becomes 0x0E04.
			if (checkBoxFlow.Checked) Data.ee.usConfig |= (ushort)Data.Config.REPORT_FLOW; else Data.ee.usConfig &= unchecked ((ushort)~Data.Config.REPORT_FLOW);
			if (checkBoxTemp.Checked) Data.ee.usConfig |= (ushort)Data.Config.REPORT_TEMP; else Data.ee.usConfig &= unchecked ((ushort)~Data.Config.REPORT_TEMP);
			if (checkBoxPres.Checked) Data.ee.usConfig |= (ushort)Data.Config.REPORT_PRES; else Data.ee.usConfig &= unchecked ((ushort)~Data.Config.REPORT_PRES);
			if (checkBoxRH.Checked) Data.ee.usConfig |= (ushort)Data.Config.REPORT_RH; else Data.ee.usConfig &= unchecked ((ushort)~Data.Config.REPORT_RH);

      // Called only after all four bits are final, so Update sees one complete configuration
      // rather than a partly edited one.
      Data.ee.Update ();
      Close ();
		}

		/// <summary>
		/// Closes without touching usConfig; any check box changes made since Load are discarded
		/// with the form.
		/// </summary>
		private void buttonCancel_Click (object sender, System.EventArgs e)
		{
			Close ();
		}

		private void frmSettingsReport_Load (object sender, System.EventArgs e)
		{
			// Masking keeps only the flag's bits, and comparing with the mask requires all of them
			// to be set. With a mask of 0x0100, a config of 0x0105 gives 0x0100 and checks the
			// box, while 0x0005 gives 0 and leaves it clear.
			checkBoxFlow.Checked = (Data.ee.usConfig & (ushort)Data.Config.REPORT_FLOW) == (ushort)Data.Config.REPORT_FLOW;
			checkBoxTemp.Checked = (Data.ee.usConfig & (ushort)Data.Config.REPORT_TEMP) == (ushort)Data.Config.REPORT_TEMP;
			checkBoxPres.Checked = (Data.ee.usConfig & (ushort)Data.Config.REPORT_PRES) == (ushort)Data.Config.REPORT_PRES;
			checkBoxRH.Checked = (Data.ee.usConfig & (ushort)Data.Config.REPORT_RH) == (ushort)Data.Config.REPORT_RH;
			
			// Overrides the value just read, so the hidden Pressure box always starts unchecked
			// and the OK handler then clears REPORT_PRES whatever its earlier state.
			checkBoxPres.Checked = false;
		}
	}
}
