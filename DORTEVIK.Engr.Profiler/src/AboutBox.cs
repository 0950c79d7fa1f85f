/*
 * Builds a borderless, centered form that shows the program version and, when device data is
 * given, a product line. Both constructors run InitializeComponent first, then overwrite the
 * designer's placeholder label text with the assembly's major and minor version. The Data
 * constructor fills the product line through Firmware, which reads the firmware text and
 * configuration word from Data.ee.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Display About form, SplashScreen
	/// </summary>
    public class AboutBox : Form
	{
		private IContainer components = null;
    private Label lblFirmware;
    private Button buttonAboutClose;
    private Label lblSoftware;

    /// <summary>
    /// Splash form: there is no device data, so the product line is empty and the Close button is
    /// hidden.
    /// </summary>
    public AboutBox()
    {
      InitializeComponent();

      Assembly assemblyInfo = Assembly.GetExecutingAssembly();
      AssemblyName assemblyName = assemblyInfo.GetName();
      lblSoftware.Text = "Profiler Utility " + assemblyName.Version.Major.ToString() + "." + assemblyName.Version.Minor.ToString();
      lblFirmware.Text = "";
      buttonAboutClose.Visible = false;
    }
    public AboutBox (Data Data)
		{
      InitializeComponent();

      Assembly assemblyInfo = Assembly.GetExecutingAssembly();
      AssemblyName assemblyName = assemblyInfo.GetName();
      lblSoftware.Text = "Profiler Utility " + assemblyName.Version.Major.ToString() + "." + assemblyName.Version.Minor.ToString();
      // The Close button keeps the visibility set in InitializeComponent, so the user can close
      // this form; an empty firmware text leaves just "Product: ".
      lblFirmware.Text = "Product: " + Firmware(Data);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
      lblSoftware = new System.Windows.Forms.Label();
      lblFirmware = new System.Windows.Forms.Label();
      buttonAboutClose = new System.Windows.Forms.Button();
      SuspendLayout();
      // 
      // lblSoftware
      // 
      lblSoftware.BackColor = System.Drawing.Color.Transparent;
      lblSoftware.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblSoftware.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(0)))), ((int)(((byte)(10)))));
      lblSoftware.Location = new System.Drawing.Point(40, 56);
      lblSoftware.Name = "lblSoftware";
      lblSoftware.Size = new System.Drawing.Size(296, 32);
      lblSoftware.TabIndex = 0;
      lblSoftware.Text = "Profiler Utility";
      lblSoftware.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblFirmware
      // 
      lblFirmware.BackColor = System.Drawing.Color.Transparent;
      lblFirmware.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblFirmware.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(0)))), ((int)(((byte)(10)))));
      lblFirmware.Location = new System.Drawing.Point(40, 96);
      lblFirmware.Name = "lblFirmware";
      lblFirmware.Size = new System.Drawing.Size(296, 16);
      lblFirmware.TabIndex = 1;
      lblFirmware.Text = "Product:";
      lblFirmware.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // buttonAboutClose
      // 
      buttonAboutClose.BackColor = System.Drawing.Color.Maroon;
      buttonAboutClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      buttonAboutClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      buttonAboutClose.ForeColor = System.Drawing.Color.White;
      buttonAboutClose.Location = new System.Drawing.Point(307, 91);
      buttonAboutClose.Name = "buttonAboutClose";
      buttonAboutClose.Size = new System.Drawing.Size(75, 23);
      buttonAboutClose.TabIndex = 3;
      buttonAboutClose.Text = "Close";
      buttonAboutClose.UseVisualStyleBackColor = false;
      buttonAboutClose.Click += new System.EventHandler(buttonAboutClose_Click);
      // 
      // AboutBox
      // 
      AutoScaleBaseSize = new System.Drawing.Size(6, 13);
      BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      ClientSize = new System.Drawing.Size(394, 120);
      ControlBox = false;
      Controls.Add(buttonAboutClose);
      Controls.Add(lblFirmware);
      Controls.Add(lblSoftware);
      Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      Name = "AboutBox";
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = "SplashScreen";
      TransparencyKey = System.Drawing.Color.Black;
      ResumeLayout(false);
		}
		#endregion

    private void pbClose_Click (object sender, System.EventArgs e)
    {
      Close ();
    }

		/// <summary>
		/// Returns an empty string when ee.Firmware is empty. Otherwise the SHEATH bit of usConfig
		/// picks "9722" over "9720", giving for example "9722, " followed by the firmware text.
		/// </summary>
		private string Firmware (Data Data)
		{
			string Return = "";

			if (Data.ee.Firmware != "")
			{
				if ((Data.ee.usConfig & (ushort)Data.Config.SHEATH) == (ushort)Data.Config.SHEATH) Return = "9722";
				else Return += "9720";

				Return += ", ";
				Return += Data.ee.Firmware;
			}

			return Return;
		}

    /// <summary>
    /// InitializeComponent wires this handler to the Close button.
    /// </summary>
    private void buttonAboutClose_Click (object sender, System.EventArgs e)
    {
      Close ();
    }
	}
}
