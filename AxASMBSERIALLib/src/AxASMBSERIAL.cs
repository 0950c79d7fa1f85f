/*
 * Puts a serial Modbus control behind a Windows Forms control with the same public members:
 * EndInit builds the event multicaster first and then the control object that receives it. Each
 * property and method after that forwards straight to that object. Any access before EndInit, or
 * after Dispose, throws InvalidOperationException from the private Ocx accessor. The five event
 * argument classes each carry one field, set by their constructor. The internal Raise methods fire
 * the matching public events for code in the same assembly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxASMBSERIALLib
{
    /// <summary>
    /// Each event has a handler delegate with the usual sender-plus-argument shape, paired with one
    /// of the argument classes below.
    /// </summary>
    public delegate void _DASMBSERIALEvents_CompleteEventHandler(object sender, _DASMBSERIALEvents_CompleteEvent e);
    public delegate void _DASMBSERIALEvents_UnsolicitedMessageEventHandler(object sender, _DASMBSERIALEvents_UnsolicitedMessageEvent e);
    public delegate void _DASMBSERIALEvents_DialCompleteEventHandler(object sender, _DASMBSERIALEvents_DialCompleteEvent e);
    public delegate void _DASMBSERIALEvents_HangupCompleteEventHandler(object sender, _DASMBSERIALEvents_HangupCompleteEvent e);
    public delegate void _DASMBSERIALEvents_ModemStatusChangeEventHandler(object sender, _DASMBSERIALEvents_ModemStatusChangeEvent e);

    /// <summary>
    /// Argument of OnComplete; nResult is stored exactly as the constructor receives it, with no
    /// check or conversion.
    /// </summary>
    public class _DASMBSERIALEvents_CompleteEvent
    {
        public short nResult;

        public _DASMBSERIALEvents_CompleteEvent(short nResult)
        {
            this.nResult = nResult;
        }
    }

    /// <summary>
    /// Argument of OnUnsolicitedMessage; the sender's node address is kept as the given string,
    /// which may be null or empty.
    /// </summary>
    public class _DASMBSERIALEvents_UnsolicitedMessageEvent
    {
        public string szSenderNodeAddress;

        public _DASMBSERIALEvents_UnsolicitedMessageEvent(string szSenderNodeAddress)
        {
            this.szSenderNodeAddress = szSenderNodeAddress;
        }
    }

    /// <summary>
    /// The dial, hangup and modem-status arguments share one shape: a single short modem result
    /// passed through unchanged.
    /// </summary>
    public class _DASMBSERIALEvents_DialCompleteEvent
    {
        public short nModemResult;

        public _DASMBSERIALEvents_DialCompleteEvent(short nModemResult)
        {
            this.nModemResult = nModemResult;
        }
    }

    public class _DASMBSERIALEvents_HangupCompleteEvent
    {
        public short nModemResult;

        public _DASMBSERIALEvents_HangupCompleteEvent(short nModemResult)
        {
            this.nModemResult = nModemResult;
        }
    }

    public class _DASMBSERIALEvents_ModemStatusChangeEvent
    {
        public short nModemResult;

        public _DASMBSERIALEvents_ModemStatusChangeEvent(short nModemResult)
        {
            this.nModemResult = nModemResult;
        }
    }

    /// <summary>
    /// Windows Forms wrapper of the serial Modbus control. Under Mono an AxHost cannot create its
    /// window (there is no ActiveX), so this is a plain Control with the wrapper's public surface;
    /// every member is forwarded to the control object made in EndInit.
    /// </summary>
    [DesignTimeVisible(true)]
    [DefaultEvent("OnComplete")]
    public class AxASMBSERIAL : Control, ISupportInitialize
    {
        /// <summary>
        /// Null until EndInit and again after Dispose; members read it only through Ocx, so a null
        /// value becomes an InvalidOperationException with a clear message.
        /// </summary>
        private ASMBSERIALLib._DASMBSERIAL ocx;

        /// <summary>
        /// Must exist before the control object is built, because AttachInterfaces passes it to
        /// that object's constructor.
        /// </summary>
        private AxASMBSERIALEventMulticaster eventMulticaster;

        /// <summary>
        /// Only stored and returned here; nothing in this class hands it to the control object.
        /// </summary>
        private AxHost.State ocxState;

        /// <summary>
        /// Like the ActiveX, the control has no face at run time.
        /// </summary>
        public AxASMBSERIAL()
        {
            Visible = false;
        }

        public event _DASMBSERIALEvents_CompleteEventHandler OnComplete;
        public event _DASMBSERIALEvents_UnsolicitedMessageEventHandler OnUnsolicitedMessage;
        public event _DASMBSERIALEvents_DialCompleteEventHandler OnDialComplete;
        public event _DASMBSERIALEvents_HangupCompleteEventHandler OnHangupComplete;
        public event _DASMBSERIALEvents_ModemStatusChangeEventHandler OnModemStatusChange;

        /// <summary>
        /// The control's saved state from the form's resources; it may be null.
        /// </summary>
        public AxHost.State OcxState
        {
            get { return ocxState; }
            set { ocxState = value; }
        }

        /// <summary>
        /// Deliberately empty: all creation waits for EndInit, so any property set between
        /// BeginInit and EndInit throws.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Creates the control object and hands it the event sink, where AxHost would create the
        /// ActiveX.
        /// </summary>
        public void EndInit()
        {
            // The null check makes repeated EndInit calls harmless: the first sink and control
            // object are kept.
            if (ocx == null)
            {
                // Order matters: CreateSink sets eventMulticaster, and AttachInterfaces reads it;
                // swapped, the control object would get null.
                CreateSink();
                AttachInterfaces();
            }
        }

        /// <summary>
        /// Virtual so a derived class can supply its own sink; an override must still set
        /// eventMulticaster before AttachInterfaces runs.
        /// </summary>
        protected virtual void CreateSink()
        {
            eventMulticaster = new AxASMBSERIALEventMulticaster(this);
        }

        protected virtual void AttachInterfaces()
        {
            ocx = new ASMBSERIALLib.AsmbSerialControl(eventMulticaster);
        }

        /// <summary>
        /// Releases the control object, which closes its port.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on an explicit dispose; setting ocx to null also keeps a second Dispose from
            // calling Disconnect again.
            if (disposing && ocx != null)
            {
                ocx.Disconnect();
                ocx = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The single gate for every forwarding member below.
        /// </summary>
        private ASMBSERIALLib._DASMBSERIAL Ocx
        {
            get
            {
                if (ocx == null)
                {
                    throw new InvalidOperationException("The control is not initialized: call EndInit first.");
                }
                return ocx;
            }
        }

        #region Properties
        /// <summary>
        /// Every property below is a plain pass-through with no caching, so each read asks the
        /// control object afresh; Result and Busy have no setter.
        /// </summary>
        public virtual string AdapterPrefix
        {
            get { return Ocx.AdapterPrefix; }
            set { Ocx.AdapterPrefix = value; }
        }

        public virtual short Adapter
        {
            get { return Ocx.Adapter; }
            set { Ocx.Adapter = value; }
        }

        public virtual string CommSettings
        {
            get { return Ocx.CommSettings; }
            set { Ocx.CommSettings = value; }
        }

        public virtual string NodeAddress
        {
            get { return Ocx.NodeAddress; }
            set { Ocx.NodeAddress = value; }
        }

        public virtual bool AutoPollEnabled
        {
            get { return Ocx.AutoPollEnabled; }
            set { Ocx.AutoPollEnabled = value; }
        }

        public virtual short TimeoutTrans
        {
            get { return Ocx.TimeoutTrans; }
            set { Ocx.TimeoutTrans = value; }
        }

        public virtual ASMBSERIALLib.enumAsmbserialAddressType AddressType
        {
            get { return Ocx.AddressType; }
            set { Ocx.AddressType = value; }
        }

        public virtual ASMBSERIALLib.enumAsmbserialFunction Function
        {
            get { return Ocx.Function; }
            set { Ocx.Function = value; }
        }

        public virtual string MemStart
        {
            get { return Ocx.MemStart; }
            set { Ocx.MemStart = value; }
        }

        public virtual short MemQty
        {
            get { return Ocx.MemQty; }
            set { Ocx.MemQty = value; }
        }

        public virtual short Result
        {
            get { return Ocx.Result; }
        }

        public virtual bool Busy
        {
            get { return Ocx.Busy; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Indexed data comes as get_/set_ pairs with a short index; any range checking on nIndex
        /// is left to the control object.
        /// </summary>
        public virtual short get_DataWord(short nIndex)
        {
            return Ocx.get_DataWord(nIndex);
        }

        public virtual void set_DataWord(short nIndex, short p1)
        {
            Ocx.set_DataWord(nIndex, p1);
        }

        public virtual int get_DataLong(short nIndex)
        {
            return Ocx.get_DataLong(nIndex);
        }

        public virtual void set_DataLong(short nIndex, int p1)
        {
            Ocx.set_DataLong(nIndex, p1);
        }

        public virtual float get_DataFloat(short nIndex)
        {
            return Ocx.get_DataFloat(nIndex);
        }

        public virtual void set_DataFloat(short nIndex, float p1)
        {
            Ocx.set_DataFloat(nIndex, p1);
        }

        /// <summary>
        /// Bytes are read-only: there is no set_DataByte.
        /// </summary>
        public virtual short get_DataByte(short nIndex)
        {
            return Ocx.get_DataByte(nIndex);
        }

        public virtual void Refresh2()
        {
            Ocx.Refresh2();
        }

        /// <summary>
        /// Unlike Dispose, this leaves ocx in place, so the wrapper stays usable afterward.
        /// </summary>
        public virtual void Disconnect()
        {
            Ocx.Disconnect();
        }
        #endregion

        #region Events
        /// <summary>
        /// Each Raise method skips the call when no handler is attached, and passes the given
        /// sender on rather than substituting this wrapper.
        /// </summary>
        internal void RaiseOnComplete(object sender, _DASMBSERIALEvents_CompleteEvent e)
        {
            if (OnComplete != null)
            {
                OnComplete(sender, e);
            }
        }

        internal void RaiseOnUnsolicitedMessage(object sender, _DASMBSERIALEvents_UnsolicitedMessageEvent e)
        {
            if (OnUnsolicitedMessage != null)
            {
                OnUnsolicitedMessage(sender, e);
            }
        }

        internal void RaiseOnDialComplete(object sender, _DASMBSERIALEvents_DialCompleteEvent e)
        {
            if (OnDialComplete != null)
            {
                OnDialComplete(sender, e);
            }
        }

        internal void RaiseOnHangupComplete(object sender, _DASMBSERIALEvents_HangupCompleteEvent e)
        {
            if (OnHangupComplete != null)
            {
                OnHangupComplete(sender, e);
            }
        }

        internal void RaiseOnModemStatusChange(object sender, _DASMBSERIALEvents_ModemStatusChangeEvent e)
        {
            if (OnModemStatusChange != null)
            {
                OnModemStatusChange(sender, e);
            }
        }
        #endregion
    }
}
