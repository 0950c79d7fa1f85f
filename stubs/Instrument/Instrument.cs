// Stand-in for the eight-channel particle counter (a device, not rebuilt): a plain console program
// that answers Modbus RTU on a serial line, with the register map that Modbus.cs reads and writes.
//   mono Instrument.exe <serial port> <values file>
// The values file sets the first values, one "name = value [value ...]" a line ('#' starts a
// comment); the names are those of the map below, plus "rates" (counts a second per channel).
// What is written is kept and read back. Op command 1 (register 12296) starts a sample, 2 stops
// it; writing 1 to 12298 clears the EE status. A lone carriage return gets ">", a lone "X" gets ".".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Instrument
{
	class Instrument
	{
		const int HOLDING = 0, INPUT = 1;
		const int OP_CMD = 12296, CLEAR_EE_STATUS = 12298, EE_STATUS = 4137, SLAVE = 4106, SAMPLE_TIME = 4110;
		const int REMAINING = 12352, COUNTS = 12354, COUNT_STATE = 12370, FLOW = 12380, VOL = 12386;
		const int LAST_TIME = 12388, LAST_COUNTS = 12390, LAST_VOL = 12406, TIMERS = 8192, LASER_TIME = 12376;

		// name, bank, first register, kind (w word, l long, f float, t text), how many
		static readonly object[][] Map =
		{
			new object[] { "model", HOLDING, 4096, 't', 10 },
			new object[] { "slave", HOLDING, 4106, 'w', 1 },
			new object[] { "baud", HOLDING, 4107, 'w', 1 },
			new object[] { "serial", HOLDING, 4108, 'w', 1 },
			new object[] { "pwm", HOLDING, 4109, 'w', 1 },
			new object[] { "sampletime", HOLDING, 4110, 'l', 1 },
			new object[] { "iopset", HOLDING, 4112, 'w', 1 },
			new object[] { "flowmode", HOLDING, 4113, 'w', 1 },
			new object[] { "sizes", HOLDING, 4114, 'w', 8 },
			new object[] { "flowsetpt", HOLDING, 4122, 'f', 1 },
			new object[] { "igain", HOLDING, 4124, 'w', 1 },
			new object[] { "pgain", HOLDING, 4125, 'w', 1 },
			new object[] { "flowoffset", HOLDING, 4126, 'f', 1 },
			new object[] { "stdpress", HOLDING, 4128, 'f', 1 },
			new object[] { "stdtemp", HOLDING, 4130, 'f', 1 },
			new object[] { "config", HOLDING, 4132, 'w', 1 },
			new object[] { "opmode", HOLDING, 4133, 'w', 1 },
			new object[] { "commmode", HOLDING, 4134, 'w', 1 },
			new object[] { "unitid", HOLDING, 4135, 'w', 1 },
			new object[] { "rhsetpt", HOLDING, 4136, 'w', 1 },
			new object[] { "status", HOLDING, 4137, 'w', 1 },
			new object[] { "splinesizes", HOLDING, 5376, 'w', 8 },
			new object[] { "thresholds", HOLDING, 5384, 'f', 8 },
			new object[] { "splinestatus", HOLDING, 5400, 'w', 1 },
			new object[] { "timers", HOLDING, 8192, 'l', 2 },
			new object[] { "dac", HOLDING, 12288, 'w', 8 },
			new object[] { "opcmd", HOLDING, 12296, 'w', 1 },
			new object[] { "password", HOLDING, 12297, 'w', 1 },
			new object[] { "cleareestatus", HOLDING, 12298, 'w', 1 },
			new object[] { "coeff", INPUT, 12288, 'f', 32 },
			new object[] { "remaining", INPUT, 12352, 'l', 1 },
			new object[] { "counts", INPUT, 12354, 'l', 8 },
			new object[] { "countstate", INPUT, 12370, 'w', 2 },
			new object[] { "iop", INPUT, 12372, 'f', 1 },
			new object[] { "light", INPUT, 12374, 'f', 1 },
			new object[] { "lasertime", INPUT, 12376, 'l', 1 },
			new object[] { "pumptime", INPUT, 12378, 'l', 1 },
			new object[] { "flow", INPUT, 12380, 'f', 1 },
			new object[] { "temp", INPUT, 12382, 'f', 1 },
			new object[] { "pres", INPUT, 12384, 'f', 1 },
			new object[] { "vol", INPUT, 12386, 'f', 1 },
			new object[] { "lasttime", INPUT, 12388, 'l', 1 },
			new object[] { "lastcounts", INPUT, 12390, 'l', 8 },
			new object[] { "lastvol", INPUT, 12406, 'f', 1 },
			new object[] { "errors", INPUT, 12408, 'w', 2 },
			new object[] { "rh", INPUT, 12410, 'f', 1 },
		};

		Dictionary<int, ushort>[] banks = { new Dictionary<int, ushort>(), new Dictionary<int, ushort>() };
		double[] rates = new double[8];
		DateTime sampleStart;
		bool counting;

		static void Main(string[] args)
		{
			Instrument instrument = new Instrument();
			instrument.Load(args[1]);
			SerialPort port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.One);
			port.Open();
			Console.WriteLine("Instrument on " + args[0] + ", node " + instrument.banks[HOLDING][SLAVE]);
			instrument.Serve(port);
		}

		void Load(string file)
		{
			foreach (object[] field in Map)
				for (int i = 0; i < Size(field); i++)
					banks[(int)field[1]][(int)field[2] + i] = 0;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Split('#')[0];
				int eq = line.IndexOf('=');
				if (eq < 0)
					continue;
				string name = line.Substring(0, eq).Trim();
				string value = line.Substring(eq + 1).Trim();
				if (name == "rates")
				{
					string[] items = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < items.Length && i < 8; i++)
						rates[i] = double.Parse(items[i], CultureInfo.InvariantCulture);
					continue;
				}
				object[] field = Array.Find(Map, f => (string)f[0] == name);
				if (field == null)
					throw new ArgumentException("Unknown name in values file: " + name);
				Set(field, value);
			}
			for (int i = 0; i < 4; i++)
				banks[HOLDING][TIMERS + i] = banks[INPUT][LASER_TIME + i];
		}

		static int Size(object[] field)
		{
			char kind = (char)field[3];
			return (kind == 'l' || kind == 'f' ? 2 : 1) * (int)field[4];
		}

		void Set(object[] field, string value)
		{
			Dictionary<int, ushort> bank = banks[(int)field[1]];
			int reg = (int)field[2];
			if ((char)field[3] == 't')
			{
				for (int i = 0; i < 2 * (int)field[4]; i += 2)
				{
					int hi = i < value.Length ? value[i] : 0;
					int lo = i + 1 < value.Length ? value[i + 1] : 0;
					bank[reg + i / 2] = (ushort)((hi << 8) | lo);
				}
				return;
			}
			string[] items = value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < items.Length && i < (int)field[4]; i++)
			{
				switch ((char)field[3])
				{
					case 'w': bank[reg + i] = Convert.ToUInt16(items[i], items[i].StartsWith("0x") ? 16 : 10); break;
					case 'l': SetLong(bank, reg + 2 * i, uint.Parse(items[i], CultureInfo.InvariantCulture)); break;
					case 'f': SetFloat(bank, reg + 2 * i, float.Parse(items[i], CultureInfo.InvariantCulture)); break;
				}
			}
		}

		// Longs and floats: the first register holds the low word.
		static void SetLong(Dictionary<int, ushort> bank, int reg, uint value)
		{
			bank[reg] = (ushort)value;
			bank[reg + 1] = (ushort)(value >> 16);
		}

		static uint GetLong(Dictionary<int, ushort> bank, int reg)
		{
			return (uint)(bank[reg] | (bank[reg + 1] << 16));
		}

		static void SetFloat(Dictionary<int, ushort> bank, int reg, float value)
		{
			SetLong(bank, reg, BitConverter.ToUInt32(BitConverter.GetBytes(value), 0));
		}

		static float GetFloat(Dictionary<int, ushort> bank, int reg)
		{
			return BitConverter.ToSingle(BitConverter.GetBytes(GetLong(bank, reg)), 0);
		}

		void Serve(SerialPort port)
		{
			List<byte> frame = new List<byte>();
			DateTime last = DateTime.Now;
			while (true)
			{
				int n = port.BytesToRead;
				if (n > 0)
				{
					byte[] buffer = new byte[n];
					n = port.Read(buffer, 0, n);
					for (int i = 0; i < n; i++)
						frame.Add(buffer[i]);
					last = DateTime.Now;
				}
				else if (frame.Count > 0 && (DateTime.Now - last).TotalMilliseconds > 15)
				{
					// A silent gap ends the frame.
					byte[] reply = Answer(frame.ToArray());
					if (reply != null)
						port.Write(reply, 0, reply.Length);
					frame.Clear();
				}
				else
				{
					Thread.Sleep(2);
				}
			}
		}

		byte[] Answer(byte[] request)
		{
			if (request.Length == 1 && request[0] == '\r')
				return new byte[] { (byte)'>' };
			if (request.Length == 1 && request[0] == 'X')
				return new byte[] { (byte)'.' };
			if (request.Length < 8 || Crc(request, request.Length - 2) != (request[request.Length - 2] | (request[request.Length - 1] << 8)))
				return null;
			if (request[0] != banks[HOLDING][SLAVE])
				return null;

			// A running sample is brought up to date only here and on op command 1, so in this
			// stub a sample reaches its end only when a request comes in, whereas the real counter
			// ends it on its own clock.
			Tick();
			int function = request[1];
			int start = (request[2] << 8) | request[3];
			int qty = (request[4] << 8) | request[5];
			Dictionary<int, ushort> bank = function == 4 ? banks[INPUT] : banks[HOLDING];
			if (function != 3 && function != 4 && function != 16)
				return ExceptionReply(request, 1);
			for (int i = 0; i < qty; i++)
				if (!bank.ContainsKey(start + i))
					return ExceptionReply(request, 2);

			List<byte> reply = new List<byte>();
			reply.Add(request[0]);
			reply.Add(request[1]);
			if (function == 16)
			{
				if (request.Length != 9 + 2 * qty || request[6] != 2 * qty)
					return ExceptionReply(request, 3);
				for (int i = 0; i < qty; i++)
					Write(start + i, (ushort)((request[7 + 2 * i] << 8) | request[8 + 2 * i]));
				for (int i = 2; i < 6; i++)
					reply.Add(request[i]);
			}
			else
			{
				reply.Add((byte)(2 * qty));
				for (int i = 0; i < qty; i++)
				{
					reply.Add((byte)(bank[start + i] >> 8));
					reply.Add((byte)bank[start + i]);
				}
			}
			return Framed(reply);
		}

		/// <summary>
		/// The op command and clear-EE-status registers go back to 0 once they have acted.
		/// </summary>
		void Write(int reg, ushort value)
		{
			banks[HOLDING][reg] = value;
			if ((reg == OP_CMD || reg == CLEAR_EE_STATUS) && value != 0)
				banks[HOLDING][reg] = 0;
			if (reg == OP_CMD && value == 1)
			{
				Dictionary<int, ushort> x3 = banks[INPUT];
				for (int i = 0; i < 8; i++)
					SetLong(x3, COUNTS + 2 * i, 0);
				SetFloat(x3, VOL, 0);
				x3[COUNT_STATE] = 3;
				sampleStart = DateTime.Now;
				counting = true;
				Tick();
			}
			else if (reg == OP_CMD && value == 2 && counting)
			{
				Finish();
			}
			else if (reg == CLEAR_EE_STATUS && value == 1)
			{
				banks[HOLDING][EE_STATUS] = 0;
			}
			else if (reg >= TIMERS && reg < TIMERS + 4)
			{
				// The timer registers set the laser and pump times.
				banks[INPUT][LASER_TIME + reg - TIMERS] = value;
			}
		}

		/// <summary>
		/// Brings a running sample up to now: the tics run down at 40 a second while the counts
		/// and the volume rise; at zero the sample ends.
		/// </summary>
		void Tick()
		{
			if (!counting)
				return;
			Dictionary<int, ushort> x3 = banks[INPUT];
			double seconds = Math.Min((DateTime.Now - sampleStart).TotalSeconds, GetLong(banks[HOLDING], SAMPLE_TIME));
			for (int i = 0; i < 8; i++)
				SetLong(x3, COUNTS + 2 * i, (uint)(rates[i] * seconds));
			SetFloat(x3, VOL, (float)(GetFloat(x3, FLOW) * seconds / 60));
			SetLong(x3, REMAINING, (uint)Math.Ceiling(40 * (GetLong(banks[HOLDING], SAMPLE_TIME) - seconds)));
			if (GetLong(x3, REMAINING) == 0)
				Finish();
		}

		void Finish()
		{
			Dictionary<int, ushort> x3 = banks[INPUT];
			double seconds = Math.Min((DateTime.Now - sampleStart).TotalSeconds, GetLong(banks[HOLDING], SAMPLE_TIME));
			for (int i = 0; i < 8; i++)
				SetLong(x3, LAST_COUNTS + 2 * i, GetLong(x3, COUNTS + 2 * i));
			SetFloat(x3, LAST_VOL, GetFloat(x3, VOL));
			SetLong(x3, LAST_TIME, (uint)Math.Round(seconds));
			SetLong(x3, REMAINING, 0);
			x3[COUNT_STATE] = 0;
			counting = false;
		}

		static byte[] ExceptionReply(byte[] request, byte code)
		{
			return Framed(new List<byte> { request[0], (byte)(request[1] | 0x80), code });
		}

		static byte[] Framed(List<byte> reply)
		{
			ushort crc = Crc(reply.ToArray(), reply.Count);
			reply.Add((byte)crc);
			reply.Add((byte)(crc >> 8));
			return reply.ToArray();
		}

		static ushort Crc(byte[] frame, int length)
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
	}
}
