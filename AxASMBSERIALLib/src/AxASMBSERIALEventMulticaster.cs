/*
 * Forwards events from the COM serial control, received through its _DASMBSERIALEvents interface,
 * to the owning AxASMBSERIAL wrapper. Each handler wraps its arguments in the matching event-args
 * object and calls the parent's Raise method with the parent as sender, so subscribers see the
 * wrapper rather than this sink. ClassInterfaceType.None exposes no class interface to COM, only
 * the implemented event interface.
 */
using System.Runtime.InteropServices;

namespace AxASMBSERIALLib
{
    [
        ClassInterface(ClassInterfaceType.None)
    ]
    public class AxASMBSERIALEventMulticaster : ASMBSERIALLib._DASMBSERIALEvents
    {

        /// <summary>
        /// Set once in the constructor; every handler dereferences it, so it must be non-null
        /// before COM fires any event.
        /// </summary>
        private AxASMBSERIAL parent;

        public AxASMBSERIALEventMulticaster(AxASMBSERIAL parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// nResult passes through unchanged; its meaning is left to the parent's subscribers.
        /// </summary>
        public virtual void Complete(short nResult)
        {
            _DASMBSERIALEvents_CompleteEvent e = new _DASMBSERIALEvents_CompleteEvent(nResult);
            parent.RaiseOnComplete(parent, e);
        }

        public virtual void UnsolicitedMessage(string szSenderNodeAddress)
        {
            _DASMBSERIALEvents_UnsolicitedMessageEvent e = new _DASMBSERIALEvents_UnsolicitedMessageEvent(szSenderNodeAddress);
            parent.RaiseOnUnsolicitedMessage(parent, e);
        }

        /// <summary>
        /// The three modem handlers below share this pattern, forwarding nModemResult as given.
        /// </summary>
        public virtual void DialComplete(short nModemResult)
        {
            _DASMBSERIALEvents_DialCompleteEvent e = new _DASMBSERIALEvents_DialCompleteEvent(nModemResult);
            parent.RaiseOnDialComplete(parent, e);
        }

        public virtual void HangupComplete(short nModemResult)
        {
            _DASMBSERIALEvents_HangupCompleteEvent e = new _DASMBSERIALEvents_HangupCompleteEvent(nModemResult);
            parent.RaiseOnHangupComplete(parent, e);
        }

        public virtual void ModemStatusChange(short nModemResult)
        {
            _DASMBSERIALEvents_ModemStatusChangeEvent e = new _DASMBSERIALEvents_ModemStatusChangeEvent(nModemResult);
            parent.RaiseOnModemStatusChange(parent, e);
        }
    }
}
