 /*
  * Lets managed code attach delegates to the five outgoing events of a COM object through that
  * object's connection point. The provider holds the object as an IConnectionPointContainer and
  * finds one connection point on the first add. Each added handler gets its own sink helper, which
  * is advised on that connection point and kept in a list together with its cookie. Removing a
  * handler finds a matching sink, unadvises it, and releases the connection point once the last
  * sink is gone, so the next add starts again through Init. Dispose withdraws every remaining sink
  * at once, and every add, remove and Dispose runs under a lock on the provider instance.
  */
 namespace ASMBSERIALLib
{
using System.Runtime.InteropServices;

/// <summary>
/// Numbers the five event kinds 0 to 4 in the same order as the DispIds of the add_/remove_ pairs
/// below, from 0x60020000 for Complete up to 0x60020004 for ModemStatusChange.
/// </summary>
[Guid("65CC65E0-D7B7-11D3-BF4A-00805F9A6AD8")]
public enum TEventTypes : int
{

    Complete = 0,

    UnsolicitedMessage = 1,

    DialComplete = 2,

    HangupComplete = 3,

    ModemStatusChange = 4,
}

    /// <summary>
    /// Dispatch interface imported from COM and implemented by the provider below; each event has
    /// an add_ and a remove_ method that share one DispId, and ComVisible(false) keeps these
    /// methods out of what COM sees.
    /// </summary>
    [ComImport()]
    [Guid("65CC65E1-D7B7-11D3-BF4A-00805F9A6AD8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    internal interface _DASMBSERIALEvents_Event
    {
        [DispId(0x60020000)]
        [ComVisible(false)]
        void add_Complete(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_CompleteEventHandler pDelegate);

        [DispId(0x60020000)]
        [ComVisible(false)]
        void remove_Complete(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_CompleteEventHandler pDelegate);

        [DispId(0x60020001)]
        [ComVisible(false)]
        void add_UnsolicitedMessage(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_UnsolicitedMessageEventHandler pDelegate);

        [DispId(0x60020001)]
        [ComVisible(false)]
        void remove_UnsolicitedMessage(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_UnsolicitedMessageEventHandler pDelegate);

        [DispId(0x60020002)]
        [ComVisible(false)]
        void add_DialComplete(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_DialCompleteEventHandler pDelegate);

        [DispId(0x60020002)]
        [ComVisible(false)]
        void remove_DialComplete(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_DialCompleteEventHandler pDelegate);

        [DispId(0x60020003)]
        [ComVisible(false)]
        void add_HangupComplete(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_HangupCompleteEventHandler pDelegate);

        [DispId(0x60020003)]
        [ComVisible(false)]
        void remove_HangupComplete(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_HangupCompleteEventHandler pDelegate);

        [DispId(0x60020004)]
        [ComVisible(false)]
        void add_ModemStatusChange(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_ModemStatusChangeEventHandler pDelegate);

        [DispId(0x60020004)]
        [ComVisible(false)]
        void remove_ModemStatusChange(
            [In()] ASMBSERIALLib._DASMBSERIALEvents_ModemStatusChangeEventHandler pDelegate);
    }

    internal sealed class _DASMBSERIALEvents_EventProvider : _DASMBSERIALEvents_Event, System.IDisposable
    {

        /// <summary>
        /// The COM object passed to the constructor, viewed as its connection-point container; it
        /// is set once and read only by Init to look up the event connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per handler currently added, in the order they were added; it is
        /// null before the first add and again after the last handler is removed or Dispose runs.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not initialised: each add checks it and calls Init, while removing the last
        /// sink and Dispose release it and set it back to null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the event connection point and starts a fresh, empty sink list; callers run it
        /// only under the lock and only while m_ConnectionPoint is null, so a list that still holds
        /// sinks is never replaced.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint oConnectionPoint = null;
            // The interface ID of the event interface, given as sixteen raw bytes in the order the
            // Guid(byte[]) constructor reads them.
            System.Guid oIID = new System.Guid(new byte[] {
                    ((byte)(101)), ((byte)(204)), ((byte)(101)), ((byte)(223)), ((byte)(215)), 
                    ((byte)(183)), ((byte)(211)), ((byte)(17)), ((byte)(191)), ((byte)(74)), ((byte)(0)), 
                    ((byte)(128)), ((byte)(95)), ((byte)(154)), ((byte)(106)), ((byte)(216))});
            // If this lookup throws, the calling add leaves through its finally, the lock is
            // released and m_ConnectionPoint stays null, so a later add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref oIID, out oConnectionPoint);
            m_ConnectionPoint = oConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Ensures the connection point exists, advises a new sink helper on it, records the cookie
        /// and delegate on that sink and keeps the sink in the list; adding the same delegate twice
        /// makes two sinks and two separate advises.
        /// </summary>
        public void add_Complete(ASMBSERIALLib._DASMBSERIALEvents_CompleteEventHandler value)
        {
            // Locks on the provider instance; add, remove and Dispose all take this same lock, so
            // the lazy Init and the list changes never interleave between threads.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = new ASMBSERIALLib._DASMBSERIALEvents_SinkHelper();
                int cookie = 0;
                // Advise connects the sink to the COM object and returns a cookie; it is stored on
                // the sink because Unadvise needs exactly that cookie later. If Advise throws,
                // nothing has been added to the list.
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                // Only the Complete field of this sink is set here, which is what the remove
                // methods test to find the sinks of this event.
                oSink.m_CompleteDelegate = value;
                m_aEventSinkHelpers.Add(oSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink, in list order, whose Complete delegate equals value, so a
        /// handler added twice needs two removes. Nothing happens if no handler was ever added, the
        /// list was released, or no delegate matches, which includes a null value.
        /// </summary>
        public void remove_Complete(ASMBSERIALLib._DASMBSERIALEvents_CompleteEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // cnt is the count before the removal, so cnt > 1 below means other sinks
                    // remain afterwards. Example: with two sinks, removing one sees cnt 2 and
                    // keeps the connection point; removing the other then sees cnt 1 and releases
                    // it.
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt))
                    {
                        do
                        {
                            ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = ((ASMBSERIALLib._DASMBSERIALEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            // The null check skips sinks whose Complete field was never set;
                            // delegate Equals compares target and method, so a new delegate made
                            // from the same method on the same object also matches.
                            if (((oSink.m_CompleteDelegate != null)
                                        && (oSink.m_CompleteDelegate.Equals(value) == true)))
                            {
                                // The entry leaves the list before Unadvise, and the loop breaks
                                // right after in either branch, so the index shift caused by
                                // RemoveAt is never walked over.
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                                if ((cnt > 1))
                                {
                                    break;
                                }
                                // Reached only when the removed sink was the only one of any
                                // event: the connection point is released and both fields return
                                // to null, so the next add runs Init and builds a new list.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_Complete, but the delegate goes into the sink's UnsolicitedMessage
        /// field, so only remove_UnsolicitedMessage can find it.
        /// </summary>
        public void add_UnsolicitedMessage(ASMBSERIALLib._DASMBSERIALEvents_UnsolicitedMessageEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = new ASMBSERIALLib._DASMBSERIALEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                oSink.m_UnsolicitedMessageDelegate = value;
                m_aEventSinkHelpers.Add(oSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_Complete, matching on the UnsolicitedMessage field and removing
        /// only the first equal delegate.
        /// </summary>
        public void remove_UnsolicitedMessage(ASMBSERIALLib._DASMBSERIALEvents_UnsolicitedMessageEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt))
                    {
                        do
                        {
                            ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = ((ASMBSERIALLib._DASMBSERIALEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((oSink.m_UnsolicitedMessageDelegate != null)
                                        && (oSink.m_UnsolicitedMessageDelegate.Equals(value) == true)))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                                // As in remove_Complete, cnt was read before RemoveAt, so breaking
                                // here leaves cnt - 1 sinks still advised on the shared connection
                                // point.
                                if ((cnt > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_Complete, with the delegate stored in the sink's DialComplete field.
        /// </summary>
        public void add_DialComplete(ASMBSERIALLib._DASMBSERIALEvents_DialCompleteEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = new ASMBSERIALLib._DASMBSERIALEvents_SinkHelper();
                int cookie = 0;
                // Every handler gets its own Advise call, so one connection per listed sink stays
                // open until it is removed or Dispose runs.
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                oSink.m_DialCompleteDelegate = value;
                m_aEventSinkHelpers.Add(oSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_Complete, matching on the DialComplete field; sinks of other
        /// events in the list are stepped over.
        /// </summary>
        public void remove_DialComplete(ASMBSERIALLib._DASMBSERIALEvents_DialCompleteEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt))
                    {
                        do
                        {
                            ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = ((ASMBSERIALLib._DASMBSERIALEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((oSink.m_DialCompleteDelegate != null)
                                        && (oSink.m_DialCompleteDelegate.Equals(value) == true)))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                                if ((cnt > 1))
                                {
                                    break;
                                }
                                // The connection point is shared by the sinks of all five events,
                                // and this release happens only when cnt was 1, so no sink of any
                                // event is left advised on it.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_Complete, with the delegate stored in the sink's HangupComplete field.
        /// </summary>
        public void add_HangupComplete(ASMBSERIALLib._DASMBSERIALEvents_HangupCompleteEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = new ASMBSERIALLib._DASMBSERIALEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                oSink.m_HangupCompleteDelegate = value;
                m_aEventSinkHelpers.Add(oSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_Complete, matching on the HangupComplete field and removing at
        /// most one sink per call.
        /// </summary>
        public void remove_HangupComplete(ASMBSERIALLib._DASMBSERIALEvents_HangupCompleteEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt))
                    {
                        do
                        {
                            ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = ((ASMBSERIALLib._DASMBSERIALEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((oSink.m_HangupCompleteDelegate != null)
                                        && (oSink.m_HangupCompleteDelegate.Equals(value) == true)))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                                if ((cnt > 1))
                                {
                                    break;
                                }
                                // Reached only when the list held this single sink; the next add
                                // of any event triggers Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_Complete, with the delegate stored in the sink's ModemStatusChange
        /// field.
        /// </summary>
        public void add_ModemStatusChange(ASMBSERIALLib._DASMBSERIALEvents_ModemStatusChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = new ASMBSERIALLib._DASMBSERIALEvents_SinkHelper();
                int cookie = 0;
                // The cookie is copied onto the sink before the sink is listed, so every listed
                // sink can later be unadvised by remove or Dispose.
                m_ConnectionPoint.Advise(oSink, out cookie);
                oSink.m_dwCookie = cookie;
                oSink.m_ModemStatusChangeDelegate = value;
                m_aEventSinkHelpers.Add(oSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_Complete, matching on the ModemStatusChange field; an unmatched or
        /// null value leaves the list unchanged.
        /// </summary>
        public void remove_ModemStatusChange(ASMBSERIALLib._DASMBSERIALEvents_ModemStatusChangeEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
                {
                    int cnt = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < cnt))
                    {
                        do
                        {
                            ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink = ((ASMBSERIALLib._DASMBSERIALEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((oSink.m_ModemStatusChangeDelegate != null)
                                        && (oSink.m_ModemStatusChangeDelegate.Equals(value) == true)))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                                if ((cnt > 1))
                                {
                                    break;
                                }
                                // Clearing both fields together keeps the rule that
                                // m_aEventSinkHelpers is non-null exactly while a connection point
                                // is held.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only stores the container, and no connection-point lookup happens until the first add;
        /// the cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public _DASMBSERIALEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        /// <summary>
        /// Withdraws the sinks still advised and releases the connection point, as removing the
        /// last handler does, then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // When no connection point is held, Dispose changes nothing, so calling it again
                // after a dispose or after the last remove does nothing.
                if ((m_ConnectionPoint != null))
                {
                    // Unadvises each remaining sink of every event with its own cookie before the
                    // single release below; the list is dropped rather than cleared.
                    foreach (ASMBSERIALLib._DASMBSERIALEvents_SinkHelper oSink in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
            // Runs outside the lock and also when nothing was advised.
            System.GC.SuppressFinalize(this);
        }
    }
}
