/*
 * Keeps a per-channel counter table in the dataset in step with the instrument data. The
 * constructor calls Init, which builds one row per channel. Update then fills Size and Count for
 * each row, using concentrations from either the last or the current count and volume, as DataType
 * selects.
 */
using System;

namespace DORTEVIK.Engr.Profiler
{
    public class Counter
    {
        private Dataset1 ds;
        public Data data;
        private Units units;

        public Counter(Dataset1 ds, Data data, Units units)
        {
            this.ds = ds;
            this.data = data;
            this.units = units;
            DataType = false;
            Init();
        }

        public void Init()
        {
            // Clearing before adding leaves exactly N_CHAN rows in channel order, which Update's
            // positional indexing relies on.
            ds.Counter.Clear();
            for (byte i = 0; i < Data.N_CHAN; i++)
            {
                Dataset1.CounterRow row = ds.Counter.NewCounterRow();
                // Channels are 1-based, so i = 0 gives channel 1.
                row.Chan = i + 1;
                row.Size = 0;
                row.Count = 0;
                ds.Counter.AddCounterRow(row);
            }
            ds.Counter.AcceptChanges();
        }

        public void Update()
        {
            uint[] n = new uint[Data.N_CHAN];
            // True uses the last count and volume; false uses the current ones.
            if (DataType)
            {
                Data.Concentration(ref n, data.x3.ulLastCount, data.x3.flLastVol, (Units.eCountVol)units.CountVol);
            }
            else
            {
                Data.Concentration(ref n, data.x3.ulCount, data.x3.flVol, (Units.eCountVol)units.CountVol);
            }
            Int16 c = 0;
            foreach (uint i in n)
            {
                // Row c holds channel c + 1, as laid out by Init.
                ds.Counter[c].Size = data.ee.flSize[c];
                ds.Counter[c].Count = i;
                c++;
            }
            ds.Counter.AcceptChanges();
        }

        public bool DataType 
        {   get 
            {   
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }
        private bool dataType;
    }
}
