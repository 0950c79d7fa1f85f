/*
 * Three labels sit side by side in a fixed 328 by 24 pixel row. The name is right-aligned at the
 * left, the value is bold in a sunken box in the middle, and the units are left-aligned on the
 * right. Callers fill the row only through write-only properties, which copy their text straight
 * into the labels.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DORTEVIK.Engr.Profiler;
using AMS.TextBox;

namespace DORTEVIK.Engr.Profiler.Controls
{
	/// <summary>
	/// Row showing a parameter name, its reading and its units.
	/// </summary>
	public class CtrlRowParameter : System.Windows.Forms.UserControl
	{
        #region Declarations
        private System.Windows.Forms.Label lblUnits;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblReading;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtrlRowParameter()
		{
			// Creates the labels; the properties below dereference them, so they can be set only
			// after construction.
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
            this.lblUnits = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblReading = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblUnits
            // 
            this.lblUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnits.Location = new System.Drawing.Point(256, 0);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(72, 24);
            this.lblUnits.TabIndex = 21;
            this.lblUnits.Text = "Units";
            this.lblUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(144, 24);
            this.lblName.TabIndex = 20;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblReading
            // 
            this.lblReading.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblReading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReading.Location = new System.Drawing.Point(152, 0);
            this.lblReading.Name = "lblReading";
            this.lblReading.Size = new System.Drawing.Size(96, 24);
            this.lblReading.TabIndex = 19;
            this.lblReading.Text = "Reading";
            this.lblReading.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CtrlRowParameter
            // 
            this.Controls.Add(this.lblUnits);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblReading);
            this.Name = "CtrlRowParameter";
            this.Size = new System.Drawing.Size(328, 24);
            this.ResumeLayout(false);
        }
		#endregion

        #region Properties
        public string cName
        {
            set
            {
                lblName.Text = value;
            }
        }
        public string cReading
        {
            set
            {
                lblReading.Text = value;
            }
        }
        public string cUnits
        {
            set
            {
                lblUnits.Text = value;
            }
        }
        /// <summary>
        /// Hiding the reading leaves its 96-pixel slot empty, and the name and units labels keep
        /// their positions.
        /// </summary>
        public bool VisibleReading
        {
            set
            {
                lblReading.Visible = value;
            }
        }
        #endregion
	}
}
