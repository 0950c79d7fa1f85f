/*
 * Shows one channel as three labels side by side: number, size and a bold, sunken, right-aligned
 * count. Its three properties have setters only, each writing straight into its label. cCount
 * turns the number into text, so callers pass raw counts.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler.Controls
{
	/// <summary>
	/// Row showing a channel number, its size and its count.
	/// </summary>
	public class CtrlRowChannel : System.Windows.Forms.UserControl
	{
        #region Declarations
        private System.Windows.Forms.Label lblChan;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lblCount;
		#endregion

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CtrlRowChannel()
		{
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
            this.lblChan = new System.Windows.Forms.Label();
            this.lblSize = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblChan
            // 
            this.lblChan.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChan.Location = new System.Drawing.Point(0, 0);
            this.lblChan.Name = "lblChan";
            this.lblChan.Size = new System.Drawing.Size(24, 24);
            this.lblChan.TabIndex = 20;
            this.lblChan.Text = "Chan";
            this.lblChan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSize
            // 
            this.lblSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSize.Location = new System.Drawing.Point(24, 0);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(56, 24);
            this.lblSize.TabIndex = 21;
            this.lblSize.Text = "Size";
            this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCount
            // 
            this.lblCount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCount.Location = new System.Drawing.Point(88, 0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(96, 24);
            this.lblCount.TabIndex = 19;
            this.lblCount.Text = "Count";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CtrlRowChannel
            // 
            this.Controls.Add(this.lblChan);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.lblCount);
            this.Name = "CtrlRowChannel";
            this.Size = new System.Drawing.Size(184, 24);
            this.ResumeLayout(false);
        }
		#endregion

        #region Properties
        /// <summary>
        /// Write-only: the row keeps no value of its own, and the label text is the only copy.
        /// </summary>
        public string cChan
        {
            set
            {
                lblChan.Text = value;
            }
        }
        public string cSize
        {
            set
            {
                lblSize.Text = value;
            }
        }
        /// <summary>
        /// Default ToString with no grouping, e.g. 12345 shows as "12345".
        /// </summary>
        public uint cCount
        {
            set
            {
                lblCount.Text = value.ToString();
            }
        }
        #endregion
	}
}
