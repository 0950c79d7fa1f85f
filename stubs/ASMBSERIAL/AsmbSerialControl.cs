// Stand-in for the serial Modbus ActiveX control (outside code; there is no COM here). A small
// working Modbus RTU master on System.IO.Ports.SerialPort with only the members that the program
// calls. The data buffer is one fixed array shared by all transactions: DataWord counts 16-bit
// registers, DataLong and DataFloat count register pairs (the first register holds the low word),
// DataByte counts bytes in wire order.
using System;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace ASMBSERIALLib
{
	public class AsmbSerialControl : _DASMBSERIAL
	{
		private ushort[] data = new ushort[2048];
		private SerialPort port;
		private _DASMBSERIALEvents sink;
		private volatile bool busy;
		private volatile short result;

		/// <summary>
		/// The sink gets Complete after every transaction.
		/// </summary>
		public AsmbSerialControl(_DASMBSERIALEvents sink)
		{
			this.sink = sink;
			AdapterPrefix = "COM";
			Adapter = 1;
			CommSettings = "9600,N,8,1";
			NodeAddress = "1";
			TimeoutTrans = 1000;
		}

		public string AdapterPrefix { get; set; }
		public short Adapter { get; set; }
		public string CommSettings { get; set; }
		public string NodeAddress { get; set; }
		public bool AutoPollEnabled { get; set; }
		public short TimeoutTrans { get; set; }
		public enumAsmbserialAddressType AddressType { get; set; }
		public enumAsmbserialFunction Function { get; set; }
		public string MemStart { get; set; }
		public short MemQty { get; set; }
		public short Result { get { return result; } }
		public bool Busy { get { return busy; } }

		public short get_DataWord(short nIndex) { return (short)data[nIndex]; }
		public void set_DataWord(short nIndex, short p1) { data[nIndex] = (ushort)p1; }

		public int get_DataLong(short nIndex) { return data[2 * nIndex] | (data[2 * nIndex + 1] << 16); }
		public void set_DataLong(short nIndex, int p1)
		{
			data[2 * nIndex] = (ushort)p1;
			data[2 * nIndex + 1] = (ushort)(p1 >> 16);
		}

		public float get_DataFloat(short nIndex) { return BitConverter.ToSingle(BitConverter.GetBytes(get_DataLong(nIndex)), 0); }
		public void set_DataFloat(short nIndex, float p1) { set_DataLong(nIndex, BitConverter.ToInt32(BitConverter.GetBytes(p1), 0)); }

		public short get_DataByte(short nIndex)
		{
			ushort word = data[nIndex / 2];
			return (short)(nIndex % 2 == 0 ? word >> 8 : word & 0xFF);
		}

		/// <summary>
		/// Closes the port; the next Refresh2 opens it again.
		/// </summary>
		public void Disconnect()
		{
			while (busy)
				Thread.Sleep(1);
			if (port != null)
			{
				port.Close();
				port = null;
			}
		}

		/// <summary>
		/// Runs one transaction in the background; Busy is true until it ends.
		/// </summary>
		public void Refresh2()
		{
			busy = true;
			Thread thread = new Thread(Transaction);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Transaction()
		{
			short code;
			try
			{
				code = Open() ? Exchange() : (short)enumAsmbserialResult.RES_AX_COMM_OPEN;
			}
			catch (Exception)
			{
				code = (short)enumAsmbserialResult.RES_AX_COMM_WRITE;
			}
			result = code;
			busy = false;
			sink.Complete(code);
		}

		private bool Open()
		{
			if (port != null && port.IsOpen)
				return true;
			string[] settings = CommSettings.Split(',');
			port = new SerialPort(AdapterPrefix + Adapter.ToString(), int.Parse(settings[0], CultureInfo.InvariantCulture));
			switch (settings[1].ToUpperInvariant())
			{
				case "E": port.Parity = Parity.Even; break;
				case "O": port.Parity = Parity.Odd; break;
				default: port.Parity = Parity.None; break;
			}
			port.DataBits = int.Parse(settings[2], CultureInfo.InvariantCulture);
			port.StopBits = settings[3] == "2" ? StopBits.Two : StopBits.One;
			try
			{
				port.Open();
				return true;
			}
			catch (Exception)
			{
				port = null;
				return false;
			}
		}

		private short Exchange()
		{
			byte node = byte.Parse(NodeAddress, CultureInfo.InvariantCulture);
			byte function = (byte)Function;
			ushort start = ushort.Parse(MemStart, CultureInfo.InvariantCulture);
			int qty = MemQty;
			bool write = Function == enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;

			byte[] request = new byte[write ? 9 + 2 * qty : 8];
			request[0] = node;
			request[1] = function;
			request[2] = (byte)(start >> 8);
			request[3] = (byte)start;
			request[4] = (byte)(qty >> 8);
			request[5] = (byte)qty;
			if (write)
			{
				request[6] = (byte)(2 * qty);
				for (int i = 0; i < qty; i++)
				{
					request[7 + 2 * i] = (byte)(data[i] >> 8);
					request[8 + 2 * i] = (byte)data[i];
				}
			}
			ushort crc = Crc(request, request.Length - 2);
			request[request.Length - 2] = (byte)crc;
			request[request.Length - 1] = (byte)(crc >> 8);
			port.DiscardInBuffer();
			port.Write(request, 0, request.Length);

			DateTime deadline = DateTime.Now.AddMilliseconds(TimeoutTrans);
			byte[] reply = new byte[5 + 2 * Math.Max(qty, 2)];
			int expected = 5;
			int got = 0;
			while (got < expected)
			{
				if (DateTime.Now > deadline)
					return (short)enumAsmbserialResult.RES_AX_COMM_TIMEOUT;
				if (port.BytesToRead == 0)
				{
					Thread.Sleep(2);
					continue;
				}
				got += port.Read(reply, got, Math.Min(port.BytesToRead, reply.Length - got));
				if (got >= 3 && (reply[1] & 0x80) == 0)
					expected = write ? 8 : 5 + reply[2];
				if (expected > reply.Length)
					return (short)enumAsmbserialResult.RES_AX_BAD_RESPONSE_LENGTH;
			}
			crc = Crc(reply, expected - 2);
			if (reply[expected - 2] != (byte)crc || reply[expected - 1] != (byte)(crc >> 8))
				return (short)enumAsmbserialResult.RES_AX_BAD_CHECKSUM;
			if ((reply[1] & 0x80) != 0)
				return reply[2];
			if (!write)
			{
				if (reply[2] != 2 * qty)
					return (short)enumAsmbserialResult.RES_AX_BAD_RESPONSE_LENGTH;
				for (int i = 0; i < qty; i++)
					data[i] = (ushort)((reply[3 + 2 * i] << 8) | reply[4 + 2 * i]);
			}
			return (short)enumAsmbserialResult.RES_AX_SUCCESS;
		}

		/// <summary>
		/// Modbus CRC-16 of the first length bytes; the low byte goes first on the wire.
		/// </summary>
		private static ushort Crc(byte[] frame, int length)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < length; i++)
			{
				crc ^= frame[i];
				for (int bit = 0; bit < 8; bit++)
					crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
			}
			return crc;
		}

		#region Members the program does not call
		/// <summary>
		/// Each member in this region only throws NotSupportedException in this stub, unlike the
		/// control it imitates, which carries them out, for example AboutBox showing its about
		/// dialog.
		/// </summary>
		public float get_DataFloatSwap(short nIndex) { throw new NotSupportedException(); }
		public void set_DataFloatSwap(short nIndex, float p1) { throw new NotSupportedException(); }
		public short get_SlaveDataWord(short nIndex) { throw new NotSupportedException(); }
		public bool get_DataBit(short nIndex) { throw new NotSupportedException(); }
		public void set_DataBit(short nIndex, bool p1) { throw new NotSupportedException(); }
		public void set_DataByte(short nIndex, short p1) { throw new NotSupportedException(); }
		public bool GetDataBitM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataBitM(short nIndex, bool bValue) { throw new NotSupportedException(); }
		public float GetDataFloatM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataFloatM(short nIndex, float fValue) { throw new NotSupportedException(); }
		public short GetDataWordBCDM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataWordBCDM(short nIndex, short nValue) { throw new NotSupportedException(); }
		public short get_DataWordBCD(short nIndex) { throw new NotSupportedException(); }
		public void set_DataWordBCD(short nIndex, short p1) { throw new NotSupportedException(); }
		public short GetDataByteM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataByteM(short nIndex, short nNewValue) { throw new NotSupportedException(); }
		public short GetDataWordM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataWordM(short nIndex, short nNewValue) { throw new NotSupportedException(); }
		public int GetDataLongM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataLongM(short nIndex, int lNewValue) { throw new NotSupportedException(); }
		public void Refresh() { throw new NotSupportedException(); }
		public void ModemCancel() { throw new NotSupportedException(); }
		public void ModemHangup() { throw new NotSupportedException(); }
		public void ModemDial(string InitString1, string InitString2, string PhoneSystem, string DialString) { throw new NotSupportedException(); }
		public void SetDataFloatSwapM(short nIndex, float fValue) { throw new NotSupportedException(); }
		public float GetDataFloatSwapM(short nIndex) { throw new NotSupportedException(); }
		public int get_DataLongBCD(short nIndex) { throw new NotSupportedException(); }
		public void set_DataLongBCD(short nIndex, int p1) { throw new NotSupportedException(); }
		public int GetDataLongBCDM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataLongBCDM(short nIndex, int lNewValue) { throw new NotSupportedException(); }
		public int get_DataLongSwap(short nIndex) { throw new NotSupportedException(); }
		public void set_DataLongSwap(short nIndex, int p1) { throw new NotSupportedException(); }
		public int GetDataLongSwapM(short nIndex) { throw new NotSupportedException(); }
		public void SetDataLongSwapM(short nIndex, int lNewValue) { throw new NotSupportedException(); }
		public void AboutBox() { throw new NotSupportedException(); }
		#endregion
	}
}
