/*
 * Lets the user pick a serial port for the Modbus connection from the port names the system
 * reports, and shows the baud rate, using the Port and Baud members of the Modbus instance taken
 * from the main form. The constructor fills the port list, preselects the entry that matches the
 * current port number and copies the current baud text. OK writes both values back and closes;
 * Cancel closes without writing. Port is kept as a number while the list holds names such as
 * "COM4", so the constructor and the OK handler convert in opposite directions.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace DORTEVIK.Engr.Profiler
{
	public class frmSettingsConnect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.ComboBox cboBoxBaud;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Assigned from frmMain.Modbus before the port list is matched against it; the OK handler
		/// writes Port and Baud through this same member.
		/// </summary>
		private Modbus Modbus;

		private System.ComponentModel.IContainer components = null;
		private frmMain frmMain;
    private ComboBox comboBoxCOMPort;

		public frmSettingsConnect (frmMain frmMain)
		{
			InitializeComponent ();
      this.frmMain = frmMain;
			Modbus = frmMain.Modbus;

      GetCOMPorts();
      // Compares each listed name with "COM" plus the stored number, so Port 4 selects "COM4". If
      // no name matches, for example when that port is not currently reported, nothing is selected
      // and OK leaves Port unchanged.
      for (int I = 0; I < comboBoxCOMPort.Items.Count; I++)
      {
        if (comboBoxCOMPort.Items[I].ToString() == "COM" + Modbus.Port)
        {
          comboBoxCOMPort.SelectedItem = comboBoxCOMPort.Items[I];
        }
      }
      // The baud box is disabled in InitializeComponent, so this text is only shown, and OK writes
      // the same text back to Modbus.Baud.
      cboBoxBaud.Text = Modbus.Baud;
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
		
		private void InitializeComponent ()
		{
      buttonSave = new Button();
      buttonCancel = new Button();
      groupBox10 = new GroupBox();
      cboBoxBaud = new ComboBox();
      groupBox1 = new GroupBox();
      comboBoxCOMPort = new ComboBox();
      groupBox10.SuspendLayout();
      groupBox1.SuspendLayout();
      SuspendLayout();
      // 
      // buttonSave
      // 
      buttonSave.DialogResult = DialogResult.OK;
      buttonSave.Location = new Point(8, 72);
      buttonSave.Name = "buttonSave";
      buttonSave.Size = new Size(56, 24);
      buttonSave.TabIndex = 7;
      buttonSave.Text = "OK";
      buttonSave.Click += new EventHandler(buttonSave_Click);
      // 
      // buttonCancel
      // 
      buttonCancel.DialogResult = DialogResult.Cancel;
      buttonCancel.Location = new Point(160, 72);
      buttonCancel.Name = "buttonCancel";
      buttonCancel.Size = new Size(56, 24);
      buttonCancel.TabIndex = 8;
      buttonCancel.Text = "Cancel";
      buttonCancel.Click += new EventHandler(buttonCancel_Click);
      // 
      // groupBox10
      // 
      groupBox10.Controls.Add(comboBoxCOMPort);
      groupBox10.Location = new Point(8, 8);
      groupBox10.Name = "groupBox10";
      groupBox10.Size = new Size(88, 56);
      groupBox10.TabIndex = 9;
      groupBox10.TabStop = false;
      groupBox10.Text = "Port Number";
      // 
      // cboBoxBaud
      // 
      cboBoxBaud.Enabled = false;
      cboBoxBaud.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600"});
      cboBoxBaud.Location = new Point(16, 24);
      cboBoxBaud.Name = "cboBoxBaud";
      cboBoxBaud.Size = new Size(80, 21);
      cboBoxBaud.TabIndex = 0;
      cboBoxBaud.Text = "9600";
      // 
      // groupBox1
      // 
      groupBox1.Controls.Add(cboBoxBaud);
      groupBox1.Location = new Point(104, 8);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new Size(112, 56);
      groupBox1.TabIndex = 10;
      groupBox1.TabStop = false;
      groupBox1.Text = "Port Speed";
      // 
      // comboBoxCOMPort
      // 
      comboBoxCOMPort.FormattingEnabled = true;
      comboBoxCOMPort.Location = new Point(9, 24);
      comboBoxCOMPort.Name = "comboBoxCOMPort";
      comboBoxCOMPort.Size = new Size(70, 21);
      comboBoxCOMPort.TabIndex = 11;
      // 
      // frmSettingsConnect
      // 
      AcceptButton = buttonSave;
      AutoScaleBaseSize = new Size(5, 13);
      CancelButton = buttonCancel;
      ClientSize = new Size(226, 106);
      // Without a control box there is no title-bar close button; Enter and Escape reach OK and
      // Cancel through AcceptButton and CancelButton.
      ControlBox = false;
      Controls.Add(groupBox1);
      Controls.Add(groupBox10);
      Controls.Add(buttonCancel);
      Controls.Add(buttonSave);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "frmSettingsConnect";
      StartPosition = FormStartPosition.CenterParent;
      Text = "Connection Settings";
      groupBox10.ResumeLayout(false);
      groupBox1.ResumeLayout(false);
      ResumeLayout(false);

		}


		private void buttonCancel_Click (object sender, System.EventArgs e)
		{
			Close ();
		}

		/// <summary>
		/// Removes the first three characters of the selected name and parses the rest, so "COM12"
		/// becomes 12. This expects names made of three characters followed by digits, because
		/// int.Parse throws on anything else.
		/// </summary>
		private void buttonSave_Click (object sender, System.EventArgs e)
		{
			Modbus.Baud = cboBoxBaud.Text;
      if (comboBoxCOMPort.SelectedItem != null)
        Modbus.Port = int.Parse ( comboBoxCOMPort.SelectedItem.ToString().Remove(0, 3));
      Close ();
		}

    private void GetCOMPorts()
    {      
      // Clearing first keeps a repeated call from listing ports twice; if the system reports no
      // ports, the list stays empty and no selection is made.
      comboBoxCOMPort.Items.Clear();

      string[] comPortArr = System.IO.Ports.SerialPort.GetPortNames();

      foreach (string comPort in comPortArr)
      {
          comboBoxCOMPort.Items.Add(comPort);
      }
    }

	}
}
