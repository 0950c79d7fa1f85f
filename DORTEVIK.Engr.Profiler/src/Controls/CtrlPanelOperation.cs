/*
 * Panel of eight name, reading and units rows filled from the Operation table of a Dataset1. The
 * rows are made once in the constructor and reused: Refresh copies one table row into each panel
 * row in order and blanks the rest.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler.Controls
{
	public class CtrlPanelOperation : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Capacity 8 sets how many rows init_ctrlParameter builds.
		/// </summary>
		private ArrayList ctrlParameter = new ArrayList(8);

		public CtrlPanelOperation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			init_ctrlParameter();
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
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(344, 248);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			// 
			// CtrlPanelOperation
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "CtrlPanelOperation";
			this.Size = new System.Drawing.Size(344, 248);
			this.ResumeLayout(false);

		}
		#endregion

		private void init_ctrlParameter()
		{
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			CtrlRowParameter row;
			// Rows stack 24 pixels apart starting at y 24.
			int j = 24;
			for (int i = 0; i < ctrlParameter.Capacity; i++)
			{
				row = new CtrlRowParameter();
				row.Location = new System.Drawing.Point(8, j);
				row.Size = new System.Drawing.Size(328, 24);
				row.cName = "";
				row.cReading = "";
				row.cUnits = "";
				ctrlParameter.Add(row);
				groupBox1.Controls.Add(row);
				j += 24;
			}
			groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public void Refresh(Dataset1 ds)
		{
			// Both loops share i, so clearing starts just after the last filled row. More than
			// eight table rows makes the ArrayList index throw.
			int i;

			// Show each operation parameter.
			for (i = 0; i < ds.Operation.Rows.Count; i++)
			{
				CtrlRowParameter ctrl = (CtrlRowParameter) ctrlParameter[i];
				ctrl.cName = ds.Operation[i].Name;
				ctrl.cReading = ds.Operation[i].Value;
				ctrl.cUnits = ds.Operation[i].Units;
				ctrl.VisibleReading = true;
			}
			// Clear out unused rows.
			for (; i < ctrlParameter.Count; i++)
			{
				CtrlRowParameter ctrl = (CtrlRowParameter) ctrlParameter[i];
				ctrl.cName = "";
				// The reading is hidden rather than cleared, so its old text stays until the row
				// is used again.
				ctrl.VisibleReading = false;
				ctrl.cUnits = "";
			}
		}
	}
}
