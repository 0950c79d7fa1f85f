/*
 * Holds two wall-clock timers and a builder that turns device readings into the rows of the
 * Operation table. TimeOut is a one-shot deadline in milliseconds, and Period is a self-rearming
 * interval in seconds. Operation keeps the dataset, device data and display units passed to its
 * constructor. Each Update first calls Init to clear and rebuild the rows for the current flow
 * mode and configuration bits, then fills those rows by position in the same order. Init and
 * Update must test the same conditions in the same sequence, or values land in the wrong row or
 * the index runs past the table.
 */
using System;

namespace DORTEVIK.Engr.Profiler
{
    /// <summary>
    /// A one-shot deadline set Delay milliseconds after construction or after Reset; it does not
    /// rearm by itself.
    /// </summary>
    public class TimeOut
    {
        #region Declarations
        DateTime timeOut;
        double delay;

        #endregion
        #region Public Methods

        /// <summary>
        /// The deadline starts counting at once, so a TimeOut of 500 created now reports over once
        /// half a second has passed.
        /// </summary>
        public TimeOut(double Delay)
        {
            delay = Delay;
            timeOut = System.DateTime.Now.AddMilliseconds(delay);
        }

        public void Reset()
        {
            timeOut = System.DateTime.Now.AddMilliseconds(delay);
        }

        /// <summary>
        /// Sets the deadline to the present moment, so the next IsOver returns true right away.
        /// </summary>
        public void Clear()
        {
            timeOut = System.DateTime.Now;
        }

        /// <summary>
        /// Over once the deadline is reached or passed; with a deadline equal to now, d is zero or
        /// negative and the result is true.
        /// </summary>
        public bool IsOver()
        {
            TimeSpan ts = timeOut - System.DateTime.Now;
            double d = ts.TotalMilliseconds;

            if (d > 0)
                return false;

            return true;
        }

        #endregion
        #region Properties
        public double Delay
        {
            get { return delay; }
            // Only stores the new delay; the running deadline stays unchanged until Reset is
            // called.
            set { delay = value; }
        }
        #endregion
    }


    /// <summary>
    /// Repeating interval in seconds.
    /// </summary>
    public class Period
    {
        #region Declarations

        DateTime timeOut;
        double interval;

        #endregion

        #region Public Methods

        public Period(double interval)
        {
            this.interval = interval;
            Reset();
        }

        public void Reset()
        {
            // Rearms from the current time, not from the previous deadline, so late polling pushes
            // every later period back.
            timeOut = System.DateTime.Now.AddSeconds(interval);
        }

        /// <summary>
        /// Returns true at most once per expiry, because an expired check rearms the period. With
        /// interval 2, calls at 1 s and 2.5 s give false then true, and the next true comes about
        /// 4.5 s after start.
        /// </summary>
        public bool IsOver()
        {
            TimeSpan ts = timeOut - System.DateTime.Now;
            double d = ts.TotalSeconds;

            if (d > 0)
                return false;

            Reset();
            return true;
        }

        #endregion

        #region Properties
        public double Interval
        {
            get { return interval; }
            // Changing the interval also restarts the period from now.
            set { interval = value;
            Reset();}
        }
        #endregion
    }

    public class Operation
    {
        #region Declarations

        Dataset1 ds;
        Data data;
        Units units;
        /// <summary>
        /// These converters are reused on every Update; each call sets their display unit and base
        /// reading before reading back the formatted value and unit.
        /// </summary>
        tSensor tPres, tTemp;
        /// <summary>
        /// Becomes true when Init adds the RH row, which is then the last row in the table.
        /// </summary>
        bool bIsRH = false;
        #endregion
        #region Public Methods
        public Operation(Dataset1 ds,Data data,Units units)
        {
            this.ds = ds;
            this.data = data;
            this.units = units;
            
            tTemp = new tSensor("Temp", tSensor.measure_e.TEMP, 0, this.units.Temp, 0);
            tPres = new tSensor("Pres", tSensor.measure_e.PRES, 2, this.units.Pres, 0);
            // Fills the table immediately, so the rows exist as soon as the object is built.
            Update();

            
        }

        /// <summary>
        /// Rebuilds the table from scratch. The remaining-time row always comes first, then the
        /// rows chosen by flow mode and configuration bits, then the optional RH row. Values are
        /// left empty for Update to fill.
        /// </summary>
        public void Init()
        {
            ds.Operation.Clear();
            Dataset1.OperationRow row;

            row = ds.Operation.NewOperationRow();
            row.Name = "Remaining Time";
            row.Value = "";
            row.Units = "Sec";
            ds.Operation.AddOperationRow(row);
            // A flow mode matching none of the cases adds no measurement rows, leaving only the
            // remaining-time row and possibly RH.
            switch ((en.Flow)data.ee.usFlowMode)
            {
                case en.Flow.MANUAL:
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_TEMP) == (ushort) Data.Config.REPORT_TEMP)
                	{
	                    row = ds.Operation.NewOperationRow();
    	                row.Name = "Temperature";
        	            row.Value = "";
            	        row.Units  = "";
                	    ds.Operation.AddOperationRow(row);
                	}
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_PRES) == (ushort) Data.Config.REPORT_PRES)
                	{
	                    row = ds.Operation.NewOperationRow();
    	                row.Name = "Pressure";
        	            row.Value = "";
            	        row.Units  = "";
                	    ds.Operation.AddOperationRow(row);
                	}
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_FLOW) == (ushort) Data.Config.REPORT_FLOW)
                	{
	                    row = ds.Operation.NewOperationRow();
    	                row.Name = "Flow Rate";
        	            row.Value = "";
            	        row.Units = "lpm";
                	    ds.Operation.AddOperationRow(row);
                	}
                    break;
                case en.Flow.STANDARD:
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_TEMP) == (ushort) Data.Config.REPORT_TEMP)
                	{
	                    row = ds.Operation.NewOperationRow();
    	                row.Name = "Temperature";
        	            row.Value = "";
            	        row.Units  = "";
                	    ds.Operation.AddOperationRow(row);
                	}
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_PRES) == (ushort) Data.Config.REPORT_PRES)
                	{
	                    row = ds.Operation.NewOperationRow();
    	                row.Name = "Pressure";
        	            row.Value = "";
            	        row.Units  = "";
                	    ds.Operation.AddOperationRow(row);
                	}
	                // Standard mode always shows flow rate, in slpm, regardless of REPORT_FLOW.
	                row = ds.Operation.NewOperationRow();
    	            row.Name = "Flow Rate";
        	        row.Value = "";
            	    row.Units = "slpm";
                	ds.Operation.AddOperationRow(row);
                    break;
                case en.Flow.ACTUAL:
                    row = ds.Operation.NewOperationRow();
                    row.Name = "Temperature";
                    row.Value = "";
                    row.Units = "";
                    ds.Operation.AddOperationRow(row);
                	// In actual mode pressure is shown when either PRES or REPORT_PRES is set; the
                	// non-short-circuit | evaluates both tests, which is harmless here.
                	if (( (data.ee.usConfig & (ushort) Data.Config.PRES) == (ushort) Data.Config.PRES) 
                	    | ( (data.ee.usConfig & (ushort) Data.Config.REPORT_PRES) == (ushort) Data.Config.REPORT_PRES) )
                	{
	                    row = ds.Operation.NewOperationRow();
    	                row.Name = "Pressure";
        	            row.Value = "";
            	        row.Units  = "";
                	    ds.Operation.AddOperationRow(row);
                	}
	                row = ds.Operation.NewOperationRow();
    	            row.Name = "Flow Rate";
        	        row.Value = "";
            	    row.Units = "lpm";
                	ds.Operation.AddOperationRow(row);
                    break;
             }
            // The RH row exists only when Minor is 9 or more and REPORT_RH is set; bIsRH records
            // that so Update knows the row is there.
            if(data.Minor < 9)
            {
                bIsRH = false;
            }
            else
            {
  	            
  		        if ((data.ee.usConfig & (ushort) Data.Config.REPORT_RH) == (ushort) Data.Config.REPORT_RH)
    	        {
                    row = ds.Operation.NewOperationRow();
    	            row.Name = "RH";
        	        row.Value = "";
            	    row.Units = "%";
                    ds.Operation.AddOperationRow(row);

                    bIsRH = true;
                }
	        }
            // Committing leaves every new row in the unchanged state of the table's change
            // tracking.
            ds.Operation.AcceptChanges();

            
        }

        /// <summary>
        /// Because Init runs first, the table always follows the current mode and configuration, at
        /// the cost of recreating every row on each call.
        /// </summary>
        public void Update()
        {
            // Points at the next row to write; it starts at zero, the remaining-time row.
            UInt16 index = 0;
            Init();

            // Integer division truncates, so 130 remaining tics shows as 3.
            UInt32 dur = data.x3.ulRemainingTics / 40;
            ds.Operation[index].Value = dur.ToString();
            index++;

            switch ((en.Flow)data.ee.usFlowMode)
            {
               case en.Flow.MANUAL:
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_TEMP) == (ushort) Data.Config.REPORT_TEMP)
                	{
                        // The display unit is set again on every call, so a change to units.Temp
                        // takes effect on the next Update.
                        tTemp.DisplayUnit = units.Temp;
                        tTemp.BaseReading = data.x3.flTemp;
                        ds.Operation[index].Value = tTemp.Reading;
                	    ds.Operation[index].Units = tTemp.Unit;
                		index++;
                	}
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_PRES) == (ushort) Data.Config.REPORT_PRES)
                	{
                       
                        tPres.DisplayUnit = units.Pres;
                        tPres.BaseReading = data.x3.flPres;
                        ds.Operation[index].Value = tPres.Reading;
                	    ds.Operation[index].Units = tPres.Unit;
                		index++;
                	}
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_FLOW) == (ushort) Data.Config.REPORT_FLOW)
                	{
                        // Flow is formatted to one decimal, so 12.345 becomes 12.3; its units stay
                        // as Init set them.
                        ds.Operation[index].Value = data.x3.flFlow.ToString("0.0");
             	        index++;
                	}
                    break;
                case en.Flow.STANDARD:
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_TEMP) == (ushort) Data.Config.REPORT_TEMP)
                	{
                        tTemp.DisplayUnit = units.Temp;
                        tTemp.BaseReading = data.x3.flTemp;
                        ds.Operation[index].Value = tTemp.Reading;
                	    ds.Operation[index].Units = tTemp.Unit;
                	    index++;
                	}
                	if ((data.ee.usConfig & (ushort) Data.Config.REPORT_PRES) == (ushort) Data.Config.REPORT_PRES)
                	{
                        tPres.DisplayUnit = units.Pres;
                        tPres.BaseReading = data.x3.flPres;
                        ds.Operation[index].Value = tPres.Reading;
                	    ds.Operation[index].Units = tPres.Unit;
                	    index++;
                	}
                    // Written without a bit test, matching the flow row that Init always adds in
                    // standard mode.
                    ds.Operation[index].Value = data.x3.flFlow.ToString("0.0");
                    index++;
                    break;
                case en.Flow.ACTUAL:
                    tTemp.DisplayUnit = units.Temp;
                    tTemp.BaseReading = data.x3.flTemp;
                    ds.Operation[index].Value = tTemp.Reading;
                    ds.Operation[index].Units = tTemp.Unit;
                    index++;
	                // This is the same test as in Init, so the pressure row is filled exactly when
	                // it was created.
	                if (( (data.ee.usConfig & (ushort) Data.Config.PRES) == (ushort) Data.Config.PRES) 
	                	| ( (data.ee.usConfig & (ushort) Data.Config.REPORT_PRES) == (ushort) Data.Config.REPORT_PRES) )
                	{
                        tPres.DisplayUnit = units.Pres;
                        tPres.BaseReading = data.x3.flPres;
                        ds.Operation[index].Value = tPres.Reading;
                	    ds.Operation[index].Units = tPres.Unit;
                		index++;
                	}
                    ds.Operation[index].Value = data.x3.flFlow.ToString("0.0");
                    index++;
                    break;
            }

            // Here index points just past the last measurement row, which is where Init placed the
            // RH row.
            if (bIsRH)
            {
                if ((data.ee.usConfig & (ushort) Data.Config.REPORT_RH) == (ushort) Data.Config.REPORT_RH)
                {
                    // Rounded to a whole percent, so 45.6 shows as 46.
                    ds.Operation[index].Value = data.x3.flRH.ToString("0");
                }
            } 

            // Clears the modified state left by the value writes above.
            ds.Operation.AcceptChanges();
        }
        #endregion
    }
}
