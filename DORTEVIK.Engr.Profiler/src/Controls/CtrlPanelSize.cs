/*
 * Shows eight numeric entry boxes, one per channel, for editing the channel sizes held in a Data
 * object. Setting the Data property builds the boxes and labels inside the group box, and limits
 * every box to the range between the first and last spline sizes. Restore and Defaults fill the
 * boxes, and Save writes them back into data.ee. After each fill, and on each box's Validating
 * event, cValidate moves values so the sizes never decrease from channel 1 to channel 8. Restore,
 * Save and Defaults need Data to be set first, because the boxes exist only after that.
 */
namespace DORTEVIK.Engr.Profiler.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AMS.TextBox;

    public class CtrlPanelSize : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the NumericTextBox controls in channel order. Its capacity of 8 sets how many
        /// boxes init_numericTextBox creates and how many cValidate walks.
        /// </summary>
        private ArrayList                   numericTextBox      = new ArrayList(8);
        private ArrayList                   label               = new ArrayList(8);
        /// <summary>
        /// Bounds shared by init_numericTextBox and cValidate. They are taken from the first and
        /// last spline sizes with a 0.0001 margin.
        /// </summary>
        private double                      flMinSize;
        private double                      flMaxSize;

        private Data                        data;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.ComponentModel.Container components = null;

        public CtrlPanelSize()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 224);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Channel Sizes";
            // 
            // CtrlPanelSize
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "CtrlPanelSize";
            this.Size = new System.Drawing.Size(96, 224);
            this.ResumeLayout(false);

        }
        #endregion

        private void init_numericTextBox()
        {
            groupBox1.SuspendLayout();
            this.SuspendLayout();

            NumericTextBox ntb;
            Label lbl;

            // Rows start 24 pixels down and step by 24, so the eight rows sit at 24 through 192
            // inside the 224-high group box.
            int yPos = 24;

            for (int i = 0; i < numericTextBox.Capacity; i++)
            {
                ntb = new NumericTextBox();
                ntb.Location = new System.Drawing.Point(40, yPos);
                ntb.Size = new System.Drawing.Size(48, 20);
                ntb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
                ntb.MaxDecimalPlaces = 1;
                // PREC_2 turns on a second decimal place. Save passes the same usConfig to
                // Size2Short, so the two places agree.
                if ((data.ee.usConfig & (ushort) Data.Config.PREC_2) == (ushort) Data.Config.PREC_2) ntb.MaxDecimalPlaces = 2;

                ntb.MaxWholeDigits = 2;
                // The 0.0001 margin keeps a size equal to a spline endpoint inside the range; e.g.
                // endpoints 0.5 and 10.0 give 0.4999 to 10.0001.
                flMaxSize = data.spline.flSplineSize[7] + 0.0001;
                flMinSize = data.spline.flSplineSize[0] - 0.0001;
                ntb.RangeMax = flMaxSize;
                ntb.RangeMin = flMinSize;

                ntb.Flags |= 48;
                ntb.Flags |= 512;
                ntb.Flags |= 2048;     // if not readOnly - gets see through

                // Every box uses the same handler, so editing any channel rechecks the whole
                // chain.
                ntb.Validating += new CancelEventHandler(cValidate);

                numericTextBox.Add(ntb);
                groupBox1.Controls.Add(ntb);

                lbl = new Label();
                // Labels show channel numbers starting at 1, next to the box in the same row.
                lbl.Text = (i + 1).ToString();
                lbl.Location = new System.Drawing.Point(24, yPos);
                lbl.Size = new System.Drawing.Size(16, 20);
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                label.Add(lbl);
                groupBox1.Controls.Add(lbl);

                yPos += 24;
            }

            groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public void Restore()
        {   // original data
            int j = 0;
            foreach (NumericTextBox pc in numericTextBox)
            {
                // Copies the stored sizes by position: box j gets flSize[j].
                pc.Double = data.ee.flSize[j];
                j++;
            }
            // Passing null is fine because cValidate uses neither argument. This pass fixes stored
            // values that break the ascending order.
            cValidate(null, null);
        }       

        public void Save()
        {   
            int j = 0;
            foreach (NumericTextBox pc in numericTextBox)
            {
                data.ee.flSize[j] = (float)pc.Double;
                j++;
            }     
            // The short form is rebuilt only after all eight floats have been written.
            Data.Size2Short(ref data.ee.usSize, data.ee.flSize, data.ee.usConfig);
        }   

        public void Defaults()
        {   // friendly data
            // One default per channel, already ascending, so cValidate leaves them unchanged while
            // they lie inside the spline range.
            double[] flDefaultSize = new double[] {0.5, 0.7, 1.0, 2.0, 2.5, 5.0, 7.0, 10.0};
            int j = 0;
            foreach (NumericTextBox pc in numericTextBox)
            {
                pc.Double = flDefaultSize[j];
                j++;
            }
            cValidate(null, null);
        }

        private void cValidate(object sender, CancelEventArgs e)
        {   // adjust for special cases
            NumericTextBox ntB, ntA;

            // The first box is bounded only by flMinSize; a value below it is raised to it.
            ntA = (NumericTextBox)numericTextBox[0];  // first channel is automatic
            ntA.RangeMin = flMinSize;
            if (ntA.Double < ntA.RangeMin)
                ntA.Double = ntA.RangeMin;
            else if (ntA.Double > flMaxSize)
            {
                ntA.RangeMin = flMaxSize;
                ntA.Double = ntA.RangeMax;
            }
            ntA.Validate();
            ntA.Refresh();
            ntA.Update();

            // Each later box takes the previous box's value as its minimum, so the chain never
            // decreases. E.g. 1.0 then 0.7 makes the second box 1.0, and a value above RangeMax is
            // cut back to it.
            for (int j = 1; j < numericTextBox.Capacity; j++)
            {
                ntB = (NumericTextBox)numericTextBox[j];
                ntB.RangeMin = ntA.Double;
                if (ntB.Double < ntA.Double)
                    ntB.Double = ntA.Double;
                if (ntB.Double > ntB.RangeMax)
                    ntB.Double = ntB.RangeMax;

                // The current box becomes the reference for the next iteration.
                ntA = ntB;
                ntA.Validate();
                ntA.Refresh();
                ntA.Update(); 
            }
        }

        /// <summary>
        /// Writes each box's minimum, value and maximum on one console line, in 00.0 format.
        /// </summary>
        private void PrintRange()
        {
            Console.WriteLine();
            foreach (NumericTextBox ptb in numericTextBox)
            {
                Console.Write(ptb.RangeMin.ToString("00.0") + "  ");
                Console.Write(ptb.Double.ToString("00.0") + "  ");
                Console.WriteLine(ptb.RangeMax.ToString("00.0"));
            }
        }

        /// <summary>
        /// Write-only; setting it stores the Data and builds the boxes from its spline and config
        /// values.
        /// </summary>
        public Data Data
        {
            set 
            {
                data = value;
                init_numericTextBox();
            }
        }
    }
}
