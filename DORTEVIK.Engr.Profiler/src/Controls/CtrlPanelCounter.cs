/*
 * Shows one particle counter's per-channel sizes and counts in a fixed panel. The constructor
 * builds the designer controls and then eight CtrlRowChannel rows inside the group box. Refresh
 * copies sizes and counts from a Dataset1 into those rows, and the button flips the Counter's
 * DataType flag. The counter field starts null, so it must be set before Refresh or a button
 * click, since both read it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler.Controls
{
	public class CtrlPanelCounter : System.Windows.Forms.UserControl
	{
        public Counter counter;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblCountVol;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Button buttonDataType;
        
        /// <summary>
        /// Its capacity of 8 fixes how many channel rows init_ctrlChannel creates; index i holds
        /// the row for channel i + 1.
        /// </summary>
        private ArrayList ctrlChannel = new ArrayList(8);

		private System.ComponentModel.Container components = null;

		public CtrlPanelCounter()
		{
			InitializeComponent();

			init_ctrlChannel();

            counter = null;
		}

		/// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
            this.lblSize = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonDataType = new System.Windows.Forms.Button();
            this.lblCountVol = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSize
            // 
            this.lblSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSize.Location = new System.Drawing.Point(40, 24);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(40, 24);
            this.lblSize.TabIndex = 9;
            this.lblSize.Text = "Size";
            this.lblSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonDataType);
            this.groupBox1.Controls.Add(this.lblCountVol);
            this.groupBox1.Controls.Add(this.lblSize);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 280);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Particle Counter 12";
            // 
            // buttonDataType
            // 
            this.buttonDataType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDataType.Location = new System.Drawing.Point(16, 248);
            this.buttonDataType.Name = "buttonDataType";
            this.buttonDataType.Size = new System.Drawing.Size(168, 24);
            this.buttonDataType.TabIndex = 11;
            this.buttonDataType.Text = "Real Time Data";
            this.buttonDataType.Click += new System.EventHandler(this.buttonDataType_Click);
            // 
            // lblCountVol
            // 
            this.lblCountVol.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountVol.Location = new System.Drawing.Point(96, 24);
            this.lblCountVol.Name = "lblCountVol";
            this.lblCountVol.Size = new System.Drawing.Size(96, 24);
            this.lblCountVol.TabIndex = 10;
            this.lblCountVol.Text = "Counts/ft3";
            this.lblCountVol.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CtrlPanelCounter
            // 
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CtrlPanelCounter";
            this.Size = new System.Drawing.Size(208, 280);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void init_ctrlChannel()
        {
            groupBox1.SuspendLayout();
            this.SuspendLayout();

            CtrlRowChannel ctrl;
            // Rows start below the header labels at y 24 and sit 24 pixels apart, so the eighth
            // row spans 216 to 240, just above the button at 248.
            int y = 48;

            // Capacity bounds the loop because the list is still empty; it runs eight times.
            for (int i = 0; i < ctrlChannel.Capacity; i++)
            {
                ctrl = new CtrlRowChannel();
                ctrl.Location = new Point(8, y);
                ctrl.Size = new Size(184, 24);
                ctrl.cChan = (i + 1).ToString();
                ctrl.cSize = "";
                ctrl.cCount = 0;

                ctrlChannel.Add(ctrl);
                this.groupBox1.Controls.Add(ctrl);
                y += 24;
            }

            groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Row i of ds.Counter fills channel row i, so the table may hold at most eight rows; rows
        /// past its count keep their old values.
        /// </summary>
        public void Refresh(Dataset1 ds, Data Data, Units units)
        {
            groupBox1.Text = "Particle Counter " + Data.ee.usUnitId.ToString();
            lblCountVol.Text = units.Concentration;
            

            for (int i = 0; i < ds.Counter.Rows.Count; i++)
            {
                CtrlRowChannel ctrl = (CtrlRowChannel)ctrlChannel[i];
                // PREC_2 in usConfig selects two decimals for the size, otherwise one, e.g.
                // 0.3 is shown as "0.30" or "0.3". This reads counter.data, not the Data argument.
                ctrl.cSize = (counter.data.ee.usConfig & (ushort) Data.Config.PREC_2) == (ushort) Data.Config.PREC_2 ? ds.Counter[i].Size.ToString("0.00") : ds.Counter[i].Size.ToString("0.0");
                ctrl.cCount = ds.Counter[i].Count;
            }
        }

        private void buttonDataType_Click(object sender, System.EventArgs e)
        {
            counter.DataType = !counter.DataType;
            FixDataTypeButton();
        }

        public void FixDataTypeButton()
        {
            // The label follows the current counter.DataType; it is public so a caller can
            // resynchronise it after assigning a counter.
            buttonDataType.Text = (counter.DataType ? "Previous Data" : "Real Time Data");
        }
        
        public Counter Counter
        {
            set { counter = value; }
        }
	}
}
