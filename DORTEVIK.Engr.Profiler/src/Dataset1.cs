/*
 * A DataSet with two typed tables. Counter columns are Chan (int), Size (float) and Count (uint).
 * Operation columns are Name, Value and Units, all strings. Each table overrides GetRowType and
 * NewRowFromBuilder, so NewRow and the indexer hand back typed rows. Typed row properties cast the
 * stored column value. Reading a column that was never set therefore throws InvalidCastException,
 * because the stored value is DBNull.
 */
using System;
using System.Data;

namespace DORTEVIK.Engr.Profiler
{
	/// <summary>
	/// Typed DataSet of the main window: Counter holds one row per channel and Operation one row
	/// per reading. Counter and Operation fill them; the panels show them.
	/// </summary>
	public class Dataset1 : DataSet
	{
		private CounterDataTable tableCounter;
		private OperationDataTable tableOperation;

		/// <summary>
		/// Both tables are added here under the names "Counter" and "Operation", so lookups by name
		/// find them.
		/// </summary>
		public Dataset1()
		{
			tableCounter = new CounterDataTable();
			tableOperation = new OperationDataTable();
			Tables.Add(tableCounter);
			Tables.Add(tableOperation);
		}

		public CounterDataTable Counter
		{
			get { return tableCounter; }
		}

		public OperationDataTable Operation
		{
			get { return tableOperation; }
		}

		#region Counter
		public class CounterDataTable : DataTable
		{
			public CounterDataTable() : base("Counter")
			{
				Columns.Add("Chan", typeof(int));
				Columns.Add("Size", typeof(float));
				Columns.Add("Count", typeof(uint));
			}

			/// <summary>
			/// Casts Rows[index]; an index out of range throws IndexOutOfRangeException.
			/// </summary>
			public CounterRow this[int index]
			{
				get { return (CounterRow)Rows[index]; }
			}

			/// <summary>
			/// The row is detached until AddCounterRow adds it to the table.
			/// </summary>
			public CounterRow NewCounterRow()
			{
				return (CounterRow)NewRow();
			}

			public void AddCounterRow(CounterRow row)
			{
				Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(CounterRow);
			}

			/// <summary>
			/// This override makes NewRow create CounterRow objects, which is why the casts above
			/// hold.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CounterRow(builder);
			}
		}

		public class CounterRow : DataRow
		{
			internal CounterRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int Chan
			{
				// Values are stored boxed by column type, so an int set here unboxes back as int.
				get { return (int)this["Chan"]; }
				set { this["Chan"] = value; }
			}

			public float Size
			{
				get { return (float)this["Size"]; }
				set { this["Size"] = value; }
			}

			public uint Count
			{
				get { return (uint)this["Count"]; }
				set { this["Count"] = value; }
			}
		}
		#endregion

		#region Operation
		/// <summary>
		/// All three columns are strings; numbers reach the panels already formatted.
		/// </summary>
		public class OperationDataTable : DataTable
		{
			public OperationDataTable() : base("Operation")
			{
				Columns.Add("Name", typeof(string));
				Columns.Add("Value", typeof(string));
				Columns.Add("Units", typeof(string));
			}

			public OperationRow this[int index]
			{
				get { return (OperationRow)Rows[index]; }
			}

			public OperationRow NewOperationRow()
			{
				return (OperationRow)NewRow();
			}

			public void AddOperationRow(OperationRow row)
			{
				Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(OperationRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new OperationRow(builder);
			}
		}

		public class OperationRow : DataRow
		{
			internal OperationRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Name
			{
				get { return (string)this["Name"]; }
				set { this["Name"] = value; }
			}

			public string Value
			{
				get { return (string)this["Value"]; }
				set { this["Value"] = value; }
			}

			public string Units
			{
				get { return (string)this["Units"]; }
				set { this["Units"] = value; }
			}
		}
		#endregion
	}
}
