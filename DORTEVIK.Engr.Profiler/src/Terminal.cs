/*
 * Runs a serial handshake one step per call to Do, which the caller must call repeatedly. The port
 * is opened, and a carriage return is sent until a reply containing ">" arrives. Then "X" is sent
 * until a reply containing "." arrives, after which the port is closed and the cycle starts over.
 * The timeout restarts after each send; when it expires with no input, the carriage return is sent
 * again. The Port and Baud setters share the same SerialPort with Do and Close, and each setter
 * closes it.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace DORTEVIK.Engr.Profiler
{
    class Terminal
    {
        /// <summary>
        /// Properties apply their settings to this object, so the next Open in Do uses the current
        /// name and baud.
        /// </summary>
        SerialPort SerialComm;

        //Using this as a Timer. Call TimeOut.Reset() to start 
        //ticking.
        private TimeOut timeout;

        //Used to test over all operation of class
        private enum eState
        {
            NONE,
            OPEN,
            SEND_CR, READ_CR,
            SEND_X, READ_X,
            N_STATE
        }
        /// <summary>
        /// prev holds the state from the previous print_state call, so each state name is printed
        /// once when it is entered.
        /// </summary>
        private eState state, prev;

        /// <summary>
        /// A port of 3 becomes "COM3". The baud string is parsed with Convert.ToInt32, which throws
        /// on non-numeric text.
        /// </summary>
        public Terminal(int port, string baud)
        {
            SerialComm = new SerialPort();
            Baud = Convert.ToInt32(baud);
            Port = "COM" + port.ToString();
            timeout = new TimeOut(100);
            prev = eState.NONE;
            state = eState.NONE;
        }

        /// <summary>
        /// Each call makes at most one transition and returns the new state as its number: NONE 0,
        /// OPEN 1, SEND_CR 2, READ_CR 3, SEND_X 4, READ_X 5.
        /// </summary>
        public int Do()
        {
            print_state();
            switch (state)
            {
                case eState.NONE:
                    state = eState.OPEN;
                    break;

                case eState.OPEN:
                    try
                    {
                        // If Open throws, state stays OPEN, so the next call tries again.
                        SerialComm.Open();
                        state = eState.SEND_CR;
                    }
                    catch
                    {}
                    break;

                case eState.SEND_CR:
                    try
                    {
                        // A failed write is ignored, and the timeout later causes a resend.
                        SerialComm.Write("\r");
                    }
                    catch
                    { }
                    timeout.Reset();
                    state = eState.READ_CR;
                    break;

                case eState.READ_CR:
                    try
                    {
                    if (SerialComm.BytesToRead > 0)
                    {
                        string rx;
                        rx = SerialComm.ReadExisting();
                        Console.WriteLine(rx);
                        // ReadExisting returns only the bytes that have arrived so far, so chunks
                        // without ">" are printed and dropped, and a later call checks the next
                        // chunk.
                        if (rx.IndexOf(">") != -1)
                        {
                           state = eState.SEND_X;
                        }
                    }
                    else if (timeout.IsOver())
                    {
                        state = eState.SEND_CR;
                    }
                    }
                    catch
                    {
                        // Any read error closes the port and restarts from OPEN, which reopens it
                        // rather than resending on the old handle.
                        Close(); state = eState.OPEN;
                    }

                    break;

                case eState.SEND_X:
                    try
                    {
                        SerialComm.Write("X");
                    }
                    catch
                    { }
                    timeout.Reset();
                    state = eState.READ_X;
                    break;

                case eState.READ_X:
                        try
                        {
                            if (SerialComm.BytesToRead > 0)
                            {
                                string rx;
                                rx = SerialComm.ReadExisting();
                                Console.WriteLine(rx);
                                // A "." ends the exchange, and from NONE the next calls reopen the
                                // port and repeat it.
                                if (rx.IndexOf(".") != -1)
                                {
                                    Close(); state = eState.NONE;
                                }
                            }
                            else if (timeout.IsOver())
                            {
                                // On silence, the machine goes back to SEND_CR, not SEND_X, so the
                                // ">" prompt must be seen again.
                                state = eState.SEND_CR;
                            }
                        }
                        catch
                        {
                            Close(); state = eState.OPEN;
                        }

                    break;
            }
            return (int)state;
        }

        private void print_state()
        {
            if (state != prev)
            {
                Console.WriteLine(state.ToString());
            }
            prev = state;
        }

        public void Close()
        {
            if (SerialComm.IsOpen)
            {
                SerialComm.Close();
                // Blocks the calling thread for one second, but only when the port was open.
                System.Threading.Thread.Sleep(1000);
            }
        }

        #region Properties

        [DefaultValue("COM1"),
        Description("Comm port name."),
        Category("Misc"),
        Bindable(true)]
        public string Port
        {
            get { return SerialComm.PortName; }
            set
            {
                SerialComm.PortName = value;
                // Both setters force 8 data bits, no parity and one stop bit.
                SerialComm.Parity = Parity.None;
                SerialComm.StopBits = StopBits.One;
                SerialComm.DataBits = 8;
                Close();
            }
        }


        [DefaultValue(9600),
        Description("Baud rate."),
        Category("Misc"),
        Bindable(true)]
        public int Baud
        {
            get { return SerialComm.BaudRate; }
            set
            {
                SerialComm.BaudRate = value;
                SerialComm.Parity = Parity.None;
                SerialComm.StopBits = StopBits.One;
                SerialComm.DataBits = 8;
                Close();
            }
        }

       #endregion

       
    }

}
