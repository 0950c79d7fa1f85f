/*
 * Polls a particle counter over serial Modbus through the ASMBSERIAL ActiveX control, driven by
 * repeated calls to Do. Each Get method sets function, start address and quantity and calls
 * Refresh2; a later call that finds the control not Busy runs the matching Proc method, which
 * copies registers into the shared Data sections only on success. The model, 3x, EE, spline and
 * RAM blocks are read once, then the count read repeats. Public Update methods only set a trigger,
 * taken in the count loop to run a write and restart the full read.
 */
using System;
using AMS.Profile;
using ASMBSERIALLib;

namespace DORTEVIK.Engr.Profiler
{
    public class Modbus
    {
        /// <summary>
        /// Eight channels: the length of every per-channel loop here (coefficient rows, counts,
        /// sizes, splines, DAC values).
        /// </summary>
        public const ushort N_CHAN = 8;

        /// <summary>
        /// Result codes as reported by axModbus.Result and named by Status; SUCCESS is the only
        /// value that lets a Proc method copy data.
        /// </summary>
        private const short SUCCESS = 0;
        private const short PORT_CLOSED = 256;
        private const short READ_PORT_ERRORRED = 512;
        private const short OPEN_PORT_ERRORRED = 1280;
        private const short WRITE_PORT_ERRORRED = 1536;
        private const short ERROR_ILLEGAL_FUNCTION_FOR_BROADCAST_ADDRESS = 4608;
        private const short ERROR_TERMINATION = 4864;
        private const short ERROR_CHECKSUM = 5120;
        private const short ERROR_INVALID_FUNCTION = 5376;
        private const short ERROR_INVALID_ADAPTER = 5632;

        private AxASMBSERIALLib.AxASMBSERIAL axModbus;

        private Data Data;
        private Counter Counter;
        private Operation Operation;
        
        /// <summary>
        /// Constructed with 1000; Do lets a failed transaction replace the cached result only once
        /// this has run out, and resets it on every success.
        /// </summary>
        private TimeOut LinkTimeOut = new TimeOut(1000);

        private Profile pSettings;

        /// <summary>
        /// state is the next step of Do or Search, prev is the last state print_state saw, and
        /// trigger holds at most one pending write sequence, with NONE meaning none.
        /// </summary>
        eState state;
        eState prev;
        eState trigger;

        /// <summary>
        /// Cached link result reported by Result, OK and Status; Do updates it under the timeout
        /// rule, Search copies it on every call.
        /// </summary>
        private short result;

        /// <summary>
        /// Only Search uses this, as the address currently being probed.
        /// </summary>
        private short nodeAddress;

        private Terminal terminal;

        #region constructors
        /// <summary>
        /// pSettings is stored before the control is configured because the Port, Baud and
        /// NodeAddress getters read it, with defaults 1, "9600" and "1". Polling starts at
        /// GET_MODEL with no trigger pending.
        /// </summary>
        public Modbus(AxASMBSERIALLib.AxASMBSERIAL ax, Data Data, Counter Counter, Operation Operation, Profile pSettings)
        {
            this.Data = Data;
            this.Counter = Counter;
            this.Operation = Operation;

            this.pSettings = pSettings;

            state = eState.GET_MODEL;
            prev = eState.NONE;
            trigger = eState.NONE;

            axModbus = ax;

            axModbus.AdapterPrefix = "COM";
            axModbus.Adapter = (short)Port;
            // With the default baud this gives "9600,N,8,1".
            axModbus.CommSettings = Baud + ",N,8,1";
            axModbus.NodeAddress = NodeAddress;
            axModbus.AutoPollEnabled = false;
            axModbus.TimeoutTrans = 1000;
            axModbus.AddressType = enumAsmbserialAddressType.ADDR_TYPE_GENERIC_0_BASED;

            terminal = new Terminal(Port, Baud);
        }
        /// <summary>
        /// Only the terminal is closed here; the ActiveX link is left as it is.
        /// </summary>
        public void Close()
        {
            terminal.Close();
        }

        #endregion

        #region 3x Data

        /// <summary>
        /// Reads the whole 3x input block from 12288; firmware with minor 9 or later adds three
        /// words, which carry the RH float.
        /// </summary>
        private void Get3x()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_INPUT_REGISTERS;
            axModbus.MemStart = "12288";

            if (Data.Minor < 9)
            {
                axModbus.MemQty = 121;
            }
            else
            {
                axModbus.MemQty = 124;
            }

            axModbus.Refresh2();
        }

        /// <summary>
        /// Float and long indices count pairs of registers and word indices count single registers,
        /// which is how the 121 words add up: coefficients are pairs 0 to 31, remaining tics pair
        /// 32, counts pairs 33 to 40, count state and fill words 82 and 83.
        /// </summary>
        private void ProcGet3x()
        {
            int i, j;
            short reg = 0x0000;

            if (axModbus.Result == SUCCESS)
            {
                reg = 0x0000;

                // Read Calibration Coefficients
                for (i = 0; i < N_CHAN; i++)
                {
                    for (j = 0; j < 4; j++)
                    {
                        Data.x3.flCoeff[i, j] = axModbus.get_DataFloat(reg);
                        reg += 1;
                    }
                }

                Data.x3.ulRemainingTics = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                // Read Particle Counts
                for (i = 0; i < N_CHAN; i++)
                {
                    Data.x3.ulCount[i] = (uint)axModbus.get_DataLong(reg);
                    reg += 1;
                }


                // Read Count Time State & Fill 1
                reg = 0x0052;

                Data.x3.usCountState = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.x3.usFill1 = (ushort)axModbus.get_DataWord(reg);


                // Read IOP, Light, Laser Time, Pump  Time
                reg = 0x002a;

                Data.x3.flIOP = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flLight = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.ulLaserTime = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                Data.x3.ulPumpTime = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                Data.x3.flFlow = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flTemp = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flPres = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flVol = axModbus.get_DataFloat(reg); 
                reg += 1;


                Data.x3.ulLastTime = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                for (i = 0; i < N_CHAN; i++)
                {
                    Data.x3.ulLastCount[i] = (uint)axModbus.get_DataLong(reg);
                    reg += 1;
                }

                Data.x3.flLastVol = axModbus.get_DataFloat(reg);

                // Word 120 is the last of the 121 words read before minor 9.
                reg = 0x0078;

                Data.x3.usErrors = (ushort)axModbus.get_DataWord(reg);


                if (Data.Minor < 9)
                {
                    Data.x3.flRH = 0;
                }
                else
                {
                    // Pair 61 is words 122 and 123, inside the 124 words requested for minor 9 and
                    // later.
                    Data.x3.flRH = axModbus.get_DataFloat(61);
                }
            }
        }
        
        /// <summary>
        /// 12352 is 12288 plus 64, so this reads the 3x block from remaining tics onward and skips
        /// the 32 coefficient floats; 57 or 60 words against 121 or 124.
        /// </summary>
        private void GetCount()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_INPUT_REGISTERS;
            axModbus.MemStart = "12352";

            if (Data.Minor < 9)
            {
                axModbus.MemQty = 57;
            }
            else
            {
                axModbus.MemQty = 60;
            }
            

            axModbus.Refresh2();
        }

        /// <summary>
        /// The same fields as ProcGet3x with every offset moved back by the 64 skipped words: the
        /// count state word drops from 82 to 18, IOP from pair 42 to 10, usErrors from word 120 to
        /// 56, RH from pair 61 to 29.
        /// </summary>
        private void ProcGetCount()
        {
            int i;
            short reg = 0x0000;

            if (axModbus.Result == SUCCESS)
            {
                Data.x3.ulRemainingTics = (uint)axModbus.get_DataLong(0);

                // Read Particle Counts
                for (i = 0; i < N_CHAN; i++)
                {
                    // Counts follow remaining tics at pair 0, so channel i sits at pair i + 1.
                    Data.x3.ulCount[i] = (uint)axModbus.get_DataLong((short)(i + 1));
                }

                // Read Count Time State & Fill 1
                reg = 0x0012;

                Data.x3.usCountState = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.x3.usFill1 = (ushort)axModbus.get_DataWord(reg);


                // Read IOP, Light, Laser Time, Pump  Time
                reg = 0x000a;
                
                Data.x3.flIOP = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flLight = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.ulLaserTime = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                Data.x3.ulPumpTime = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                Data.x3.flFlow = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flTemp = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flPres = axModbus.get_DataFloat(reg);
                reg += 1;

                Data.x3.flVol = axModbus.get_DataFloat(reg); 
                reg += 1;


                Data.x3.ulLastTime = (uint)axModbus.get_DataLong(reg);
                reg += 1;

                for (i = 0; i < N_CHAN; i++)
                {
                    Data.x3.ulLastCount[i] = (uint)axModbus.get_DataLong(reg);
                    reg += 1;
                }

                Data.x3.flLastVol = axModbus.get_DataFloat(reg);

                reg = 0x0038;

                Data.x3.usErrors = (ushort)axModbus.get_DataWord(reg);


                if (Data.Minor < 9)
                {
                    Data.x3.flRH = 0;
                }
                else
                {
                    Data.x3.flRH = axModbus.get_DataFloat(29);
                }
            }
        }
        #endregion

        #region 4x EE

        #region Model
        /// <summary>
        /// Ten registers hold the 20 bytes read as the model string.
        /// </summary>
        private void Get4xModel()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_HOLDING_REGISTERS;
            axModbus.MemStart = "4096";
            axModbus.MemQty = 10;

            axModbus.Refresh2();
        }

        private void ProcGet4xModel()
        {
            char c;
            ushort i;
            string s = "";

            if (axModbus.Result == SUCCESS)
            {
                for (i = 0; i < 20; i++)  // Max Length MODEL
                {
                    // Byte indices 0 to 19; a zero byte ends the string early, otherwise all 20
                    // characters are kept.
                    c = Convert.ToChar(axModbus.get_DataByte((short)i));
                    if (c == 0) break;
                    s += c;
                }

                Data.Model = s;
            }
        }
        #endregion

        #region configuration EE memory
        /// <summary>
        /// Reads the first 41 holding registers, or 42 from minor 10 on; Data.Minor decides, and in
        /// Do this runs after PROC_MODEL has set Data.Model.
        /// </summary>
        private void Get4xEE()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_HOLDING_REGISTERS;
            axModbus.MemStart = "4096";

            if (Data.Minor < 10)
            {
                axModbus.MemQty = 41;
            }
            else
            {
                axModbus.MemQty = 42;
            }

            axModbus.Refresh2();
        }

        /// <summary>
        /// The first 20 bytes are the same ones ProcGet4xModel reads, stored here as Firmware. The
        /// other offsets mix units: word 10 onward for slave address to PWM, pair 7 for sample time
        /// (words 14 and 15), then words 16 to 25.
        /// </summary>
        private void ProcGet4xEE()
        {
            char c;
            ushort i;
            string s = "";

            short reg;

            if (axModbus.Result == SUCCESS)
            {

                for (i = 0; i < 20; i++)  // Max Length MODEL
                {
                    c = Convert.ToChar(axModbus.get_DataByte((short)i));
                    if (c == 0) break;
                    s += c;
                }

                Data.ee.Firmware = s;

                reg = 10;

                Data.ee.usSlaveAddr = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usBaudRate = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usSerialNum = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usPWM = (ushort)axModbus.get_DataWord(reg);


                reg = 7;

                Data.ee.ulSampleTime = (uint)axModbus.get_DataLong(reg);


                reg = 16;

                Data.ee.usIOP = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usFlowMode = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                for (i = 0; i < N_CHAN; i++)
                {
                    Data.ee.usSize[i] = (ushort)axModbus.get_DataWord(reg);
                    reg += 1;
                }


                // Pair 13 covers words 26 and 27, between the sizes ending at word 25 and IGain at
                // word 28.
                reg = 13;

                Data.ee.flFlowSetPt = axModbus.get_DataFloat(reg); 
            

                reg = 28;

                Data.ee.usIGain = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usPGain = (ushort)axModbus.get_DataWord(reg);

                
                // Pairs 15 to 17 cover words 30 to 35, so usConfig starts at word 36.
                reg = 15;

                Data.ee.flFlowOffset = axModbus.get_DataFloat(reg); 
                reg += 1;

                Data.ee.flStdPress = axModbus.get_DataFloat(reg); 
                reg += 1;

                Data.ee.flStdTemp = axModbus.get_DataFloat(reg); 


                reg = 36;

                Data.ee.usConfig = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usOpMode = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usCommMode = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                Data.ee.usUnitId = (ushort)axModbus.get_DataWord(reg);
                reg += 1;

                // Before minor 10 the RH set point is not part of the device layout, so it is
                // forced to 0 and usStatus is the word at this index, the last of the 41 read.
                if (Data.Minor < 10)
                {
                    Data.ee.usRHSetPt = 0;
                }
                else
                {
                    Data.ee.usRHSetPt = (ushort)axModbus.get_DataWord(reg);
                    reg += 1;
                }

                Data.ee.usStatus = (ushort)axModbus.get_DataWord(reg);

                // Set only when the read succeeded; a failed read leaves it unchanged.
                Data.ee.bUpdate = true;
            }
        }

        /// <summary>
        /// Writes from 4106, ten words past the read start, so the 20 firmware bytes are never
        /// written and each read offset appears here minus ten. 31 words end with usStatus at word
        /// 30; from minor 10 the RH set point takes word 30 and usStatus word 31.
        /// </summary>
        private void ProcSet4xEE()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;
            axModbus.MemStart = "4106";

            if (Data.Minor < 10)
            {
                axModbus.MemQty = 31;
            }
            else
            {
                axModbus.MemQty = 32;
            }
            

            short reg;

            reg = 0;

            axModbus.set_DataWord(reg, (short)Data.ee.usSlaveAddr);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usBaudRate);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usSerialNum);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usPWM);


            // Pair 2 is words 4 and 5, which are read words 14 and 15.
            reg = 2;

            axModbus.set_DataLong(reg, (int)Data.ee.ulSampleTime);


            reg = 6;

            axModbus.set_DataWord(reg, (short)Data.ee.usIOP);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usFlowMode);
            reg += 1;

            for (ushort i = 0; i < N_CHAN; i++)
            {
                axModbus.set_DataWord(reg, (short)Data.ee.usSize[i]);
                reg += 1;
            }


            // Pair 8 is words 16 and 17, straight after the sizes at words 8 to 15.
            reg = 8;

            axModbus.set_DataFloat(reg, Data.ee.flFlowSetPt); 
        

            reg = 18;

            axModbus.set_DataWord(reg, (short)Data.ee.usIGain);

            reg = 19;
            
            axModbus.set_DataWord(reg, (short)Data.ee.usPGain);

            
            reg = 10;

            axModbus.set_DataFloat(reg, Data.ee.flFlowOffset); 
            reg += 1;

            axModbus.set_DataFloat(reg, Data.ee.flStdPress); 
            reg += 1;

            axModbus.set_DataFloat(reg, Data.ee.flStdTemp); 


            reg = 26;

            axModbus.set_DataWord(reg, (short)Data.ee.usConfig);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usOpMode);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usCommMode);
            reg += 1;

            axModbus.set_DataWord(reg, (short)Data.ee.usUnitId);
            reg += 1;

            // Older firmware has no RH set point slot, so usStatus is the last of its 31 registers.
            if (Data.Minor >= 10)
            {
                axModbus.set_DataWord(reg, (short)Data.ee.usRHSetPt);
                reg += 1;
            }

            axModbus.set_DataWord(reg, (short)Data.ee.usStatus);
            

            axModbus.Refresh2();
        }

        #endregion

        #region FFT Spline Coefficients

        private void Get4xSpline()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_HOLDING_REGISTERS;
            axModbus.MemStart = "5376";
            axModbus.MemQty = 25;

            axModbus.Refresh2();
        }

        /// <summary>
        /// Sizes are words 0 to 7 and thresholds pairs 4 to 11, which are words 8 to 23; the status
        /// word 24 is the last of the 25 read.
        /// </summary>
        private void ProcGet4xSpline()
        {
            int i;
            short addr;

            if (axModbus.Result == SUCCESS)
            {
                addr = 0;
                for (i = 0; i < N_CHAN; i++)
                {
                    Data.spline.usSplineSize[i] = (ushort)axModbus.get_DataWord(addr);
                    addr += 1;
                }

                addr = 4;
                for (i = 0; i < N_CHAN; i++)
                {
                    Data.spline.flSplineThres[i] = axModbus.get_DataFloat(addr);
                    addr += 1;
                }

                Data.spline.usStatus = (ushort)axModbus.get_DataWord(24);
            }
        }

        /// <summary>
        /// Writes 24 words, the sizes and thresholds only; the spline status word is read but never
        /// written.
        /// </summary>
        private void ProcSet4xSpline()
        {
            int i;
            short addr;

            axModbus.Function = enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;
            axModbus.MemStart = "5376";
            axModbus.MemQty = 24;

            addr = 0;
            for (i = 0; i < N_CHAN; i++)
            {
                axModbus.set_DataWord(addr, (short)Data.spline.usSplineSize[i]);
                addr += 1;
            }

            addr = 4;
            for (i = 0; i < N_CHAN; i++)
            {
                axModbus.set_DataFloat(addr, Data.spline.flSplineThres[i]);
                addr += 1;
            }

            axModbus.Refresh2();
        }
        #endregion
        
        #endregion

        #region 4x RAM

        /// <summary>
        /// Eleven words: eight DAC values at 0 to 7, then op command, password and clear-EE-status
        /// at words 8, 9 and 10.
        /// </summary>
        private void Get4xRam()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_HOLDING_REGISTERS;
            axModbus.MemStart = "12288";
            axModbus.MemQty = 11;

            axModbus.Refresh2();
        }
        
        private void ProcGet4xRam()
        {
            short index = 0;

            if (axModbus.Result == SUCCESS)
            {
                for (int i = 0; i < N_CHAN; i++)
                {
                    Data.x4.usDAC[i] = (ushort)axModbus.get_DataWord(index);
                    index += 1;
                }

                Data.x4.usOpCmd = (ushort)axModbus.get_DataWord(index);
                index += 1;

                Data.x4.usPassword = (ushort)axModbus.get_DataWord(index);
                index += 1;

                Data.x4.usClearEEStatus = (ushort)axModbus.get_DataWord(index);
                index += 1;
            }
        }
        
        /// <summary>
        /// Writes the whole RAM block back from the values last read or edited in Data.x4.
        /// </summary>
        private void ProcSet4xRam()
        {
            short index = 0;

            axModbus.Function = enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;
            axModbus.MemStart = "12288";
            axModbus.MemQty = 11;

            for (int i = 0; i < N_CHAN; i++)
            {
                axModbus.set_DataWord(index, (short)Data.x4.usDAC[i]);
                index += 1;
            }

            axModbus.set_DataWord(index, (short)Data.x4.usOpCmd);
            index += 1;

            axModbus.set_DataWord(index, (short)Data.x4.usPassword);
            index += 1;

            axModbus.set_DataWord(index, (short)Data.x4.usClearEEStatus);
            index += 1;

            axModbus.Refresh2();
        }

        /// <summary>
        /// Writes only word 9 of the RAM block (12288 + 9) with a fixed value, storing it in
        /// Data.x4 too.
        /// </summary>
        private void ProcSetPassword()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;
            axModbus.MemStart = "12297";
            axModbus.MemQty = 1;

            Data.x4.usPassword = 7111;
            axModbus.set_DataWord(0, (short)Data.x4.usPassword);
            axModbus.Refresh2();
        }

        /// <summary>
        /// Writes only word 10 of the RAM block (12288 + 10), setting clear-EE-status to 1.
        /// </summary>
        private void ProcReset4xAlarm()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;
            axModbus.MemStart = "12298";
            axModbus.MemQty = 1;

            Data.x4.usClearEEStatus = 1;
            axModbus.set_DataWord(0, (short)Data.x4.usClearEEStatus);
            axModbus.Refresh2();
        }
        #endregion

        #region 4x Timers

        /// <summary>
        /// Two longs: laser time at pair 0 and pump time at pair 1, words 0 to 3.
        /// </summary>
        private void Get4xTimers()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_READ_HOLDING_REGISTERS;
            axModbus.MemStart = "8192";
            axModbus.MemQty = 4;

            axModbus.Refresh2();
        }
        
        private void ProcGet4xTimers()
        {
            short index = 0;

            if (axModbus.Result == SUCCESS)
            {
                Data.timers.ulLaserTime = (uint)axModbus.get_DataLong(index);
                index += 1;

                Data.timers.ulPumpTime = (uint)axModbus.get_DataLong(index);
                index += 1;
            }
        }
        
        private void ProcSet4xTimers()
        {
            axModbus.Function = enumAsmbserialFunction.FUNC_MB_PRESET_MULTIPLE_REGISTERS;
            axModbus.MemStart = "8192";
            axModbus.MemQty = 4;

            axModbus.set_DataLong(0, (int)Data.timers.ulLaserTime);
            axModbus.set_DataLong(1, (int)Data.timers.ulPumpTime);

            axModbus.Refresh2();
        }
        #endregion

        #region public interface

        /// <summary>
        /// These methods only queue a request; it is taken the next time Do reaches GET_COUNT, and
        /// a second call before then replaces the first.
        /// </summary>
        public void Update()
        {
            trigger = eState.PROC_SET_4xRAM;
        }
        
        public void UpdateTimers()
        {
            trigger = eState.PROC_SET_4xTIMERS;
        }
        
        /// <summary>
        /// Starts with the password write, which Do follows with the spline write.
        /// </summary>
        public void UpdateSplines()
        {
            trigger = eState.PROC_SET_PASSWORD;
        }

        public void ResetEEAlarm()
        {
            trigger = eState.PROC_RESET_4xALARM;
        }

        /// <summary>
        /// Queues GET_MODEL so the count loop restarts the full read cycle.
        /// </summary>
        public void Refresh()
        {
            trigger = eState.GET_MODEL;
        }

        /// <summary>
        /// Must be called repeatedly; each call that finds the control idle performs one step, so a
        /// Get and its Proc always fall in different calls.
        /// </summary>
        public void Do()
        {
            // A failure shorter than the link timeout keeps the cached result as it was, so single
            // missed replies do not drop the link.
            if (axModbus.Result == SUCCESS)
            {
                result = axModbus.Result;
                LinkTimeOut.Reset();
            }
            else
            {
                if (LinkTimeOut.IsOver())
                {
                    result = axModbus.Result;
                }
            }

            if (!axModbus.Busy)
            {
                // A lasting failure in any state but TERMINAL or GET_MODEL disconnects, blocks the
                // caller for a second and drops any pending write. GET_MODEL is skipped so a
                // reconnect attempt can issue its first read.
                if (result != SUCCESS)
                {
                    if ((state != eState.TERMINAL) && (state != eState.GET_MODEL))
                    {
                        axModbus.Disconnect();
                        System.Threading.Thread.Sleep(1000);
                        state = eState.TERMINAL;
                        trigger = eState.NONE;
                    }
                }

                print_state();

                switch (state)
                {
                    case eState.TERMINAL:
                        // Terminal owns the port until its Do returns 0; polling then restarts
                        // from the model read.
                        if (terminal.Do() == 0)
                        {
                            state = eState.GET_MODEL;
                            trigger = eState.NONE;
                        }
                        break;

                    case eState.GET_MODEL:
                        Get4xModel();
                        state = eState.PROC_MODEL;
                        break;

                    case eState.PROC_MODEL:
                        ProcGet4xModel();
                        state = eState.GET_3x;
                        break;

                    case eState.GET_3x:
                        Get3x();
                        state = eState.PROC_GET_3x;
                        break;

                    case eState.PROC_GET_3x:
                        ProcGet3x();
                        // These Update calls run even when ProcGet3x copied nothing because the
                        // read failed.
                        Data.x3.Update();
                        Counter.Update();
                        Operation.Update();
                        state = eState.GET_4xEE;
                        break;
                        
                    case eState.GET_4xEE:
                        Get4xEE();
                        state = eState.PROC_GET_4xEE;
                        break;

                    case eState.PROC_GET_4xEE:
                        ProcGet4xEE();
                        Data.ee.Update();
                        Operation.Update();
                        state = eState.GET_4xSPLINE;
                        break;

                    case eState.GET_4xSPLINE:
                        Get4xSpline();
                        state = eState.PROC_GET_4xSPLINE;
                        break;

                    case eState.PROC_GET_4xSPLINE:
                        ProcGet4xSpline();
                        Data.spline.Update();
                        state = eState.GET_4xRAM;
                        break;

                    case eState.GET_4xRAM:

                        Get4xRam();
                        state = eState.PROC_GET_4xRAM;

                        break;
                        
                    case eState.PROC_GET_4xRAM:
                        ProcGet4xRam();
                        Data.x4.Update();
                        state = eState.GET_COUNT;
                        break;

                    case eState.GET_COUNT:
                        GetCount();

                        // With a trigger pending, the count request just issued is never
                        // processed: the next idle call starts the write sequence instead. For
                        // example, UpdateTimers leads to GetCount, then PROC_SET_4xTIMERS, then
                        // GET_MODEL.
                        if (trigger == eState.NONE)
                        {
                            state = eState.PROC_GET_COUNT;
                        }
                        else
                        {
                            state = trigger;
                            trigger = eState.NONE;
                        }
                        break;

                    case eState.PROC_GET_COUNT:
                        ProcGetCount();
                        Data.x3.Update();
                        Counter.Update();
                        Operation.Update();
                        // Loops back so counts are re-read on every other idle call until a
                        // trigger or failure breaks the loop.
                        state = eState.GET_COUNT;
                        break;

                    case eState.PROC_SET_4xRAM:
                        ProcSet4xRam();
                        state = eState.PROC_SET_4xEE;
                        break;

                    case eState.PROC_SET_4xEE:
                        ProcSet4xEE();
                        // A 200 ms pause on the calling thread after the EE write, before the full
                        // re-read that picks up the new values.
                        System.Threading.Thread.Sleep(200);
                        state = eState.GET_MODEL;
                        break;

                    // The password unlocks the spline write that follows it.
                    case eState.PROC_SET_PASSWORD:
                        ProcSetPassword();
                        state = eState.PROC_SET_4xSPLINE;
                        break;

                    case eState.PROC_SET_4xSPLINE:
                        ProcSet4xSpline();
                        state = eState.GET_MODEL;
                        break;

                    case eState.PROC_SET_4xTIMERS:
                        ProcSet4xTimers();
                        state = eState.GET_MODEL;
                        break;

                    case eState.PROC_RESET_4xALARM:
                        ProcReset4xAlarm();
                        state = eState.GET_MODEL;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Logs each state change to the console, except changes in the count loop, which would log
        /// on every call.
        /// </summary>
        private void print_state()
        {
            if (state != prev)
            {
                if ((state != eState.GET_COUNT) && (state != eState.PROC_GET_COUNT))
                    Console.WriteLine(state.ToString());
            }

            prev = state;
        }

        /// <summary>
        /// Colours the label red on any failure and shows the text for the cached result.
        /// </summary>
        public void Status(System.Windows.Forms.Label lblModbusStatus)
        {
            if (Result == SUCCESS)
            {
                lblModbusStatus.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                lblModbusStatus.BackColor = System.Drawing.Color.Red;
            }

            string sStatus;

            switch (result)
            {
                case SUCCESS:
                    sStatus = "Connected";
                    break;

                case PORT_CLOSED:
                    sStatus = "Disconnected";
                    break;

                case READ_PORT_ERRORRED:
                    sStatus = "Error reading COM port.";
                    break;

                case OPEN_PORT_ERRORRED:
                    sStatus = "Error opening COM port.";
                    break;

                case WRITE_PORT_ERRORRED:
                    sStatus = "Error writing to COM port.";
                    break;

                case ERROR_ILLEGAL_FUNCTION_FOR_BROADCAST_ADDRESS:
                    sStatus = "Illegal function for broadcast address.";
                    break;

                case ERROR_TERMINATION:
                    sStatus = "Termination error.";
                    break;

                case ERROR_CHECKSUM:
                    sStatus = "Checksum error detected.";
                    break;

                case ERROR_INVALID_FUNCTION:
                    sStatus = "Invalid function specified.";
                    break;

                case ERROR_INVALID_ADAPTER:
                    sStatus = "Invalid adapter specified.";
                    break;

                default:
                    // Codes not listed above show their number, for example "Unknown (42)".
                    sStatus = "Unknown (" + result.ToString() + ")";
                    break;
            }

            lblModbusStatus.Text = sStatus;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Saves the port under the "Modbus" section, points the control at it, disconnects, and
        /// gives Terminal the matching "COM" name.
        /// </summary>
        public int Port
        {
            get 
            {
                return pSettings.GetValue("Modbus", "Port", 1);
            }
            set  
            {
                pSettings.SetValue("Modbus", "Port", value);
                axModbus.Adapter = (short)value;
                axModbus.Disconnect();

                terminal.Port = "COM" + value.ToString();
            }
        }

        /// <summary>
        /// Applied as "&lt;baud&gt;,N,8,1"; a non-numeric value is saved and sent to the control
        /// before Convert.ToInt32 throws on it.
        /// </summary>
        public string Baud
        {
            get 
            {
                return pSettings.GetValue("Modbus", "Baud", "9600");
            }
            set  
            {
                pSettings.SetValue("Modbus", "Baud", value);
                axModbus.CommSettings = value + ",N,8,1";
                axModbus.Disconnect();

                terminal.Baud = Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Unlike Port and Baud, changing the address saves and applies it without disconnecting.
        /// </summary>
        public string NodeAddress
        {
            get 
            {
                return pSettings.GetValue("Modbus", "NodeAddress", "1");
            }
            set  
            {
                pSettings.SetValue("Modbus", "NodeAddress", value);
                axModbus.NodeAddress = value;
            }
        }

        public short Result
        {
            get { return result; }
            set { ;}
        }

        public eState State
        {
            get { return state; }
            set { ; }
        }

        /// <summary>
        /// True only when the cached result is SUCCESS and polling has reached the 3x processing
        /// step or the count loop, so data from a full read is in place.
        /// </summary>
        public bool OK
        {
            get
            {
                if (result == SUCCESS)
                {
                    switch (state)
                    {
                        case eState.PROC_GET_3x:
                        case eState.GET_COUNT:
                        case eState.PROC_GET_COUNT:
                            return true;

                        default:
                            return false;
                    }
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Probes node addresses 1 to 255 by issuing a 3x read at each, one step per idle call. It
        /// ends in SEARCH_FOUND, with the address left in axModbus and nodeAddress but not saved,
        /// or in SEARCH_FAIL.
        /// </summary>
        public void Search()
        {
            // Unlike Do, this copies the control's result at once, with no link timeout, so one
            // failed reply moves on to the next address.
            result = axModbus.Result;
            if (!axModbus.Busy)
            {
                print_state();

                switch (state)
                {
                    case eState.SEARCH_INIT:
                        nodeAddress = 1;
                        state = eState.SEARCH_TX;
                        break;

                    case eState.SEARCH_TX:
                        axModbus.NodeAddress = nodeAddress.ToString();
                        Get3x();
                        state = eState.SEARCH_RX;
                        break;

                    case eState.SEARCH_RX:
                        Console.WriteLine(nodeAddress.ToString());

                        if (result == SUCCESS)
                        {
                            state = eState.SEARCH_FOUND;
                        }
                        else
                        {
                            nodeAddress += 1;
                            // nodeAddress is a short, so reaching 256 ends the search instead of
                            // wrapping.
                            if (nodeAddress > 255)
                            {
                                state = eState.SEARCH_FAIL;
                            }
                            else
                            {
                                state = eState.SEARCH_TX;
                            }
                        }
                        break;
                }
            }
        }
    }
}
