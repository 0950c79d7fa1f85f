namespace ASMBSERIALLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///The _DASMBSERIALEvents SinkHelper.
    ///</summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DASMBSERIALEvents_SinkHelper : _DASMBSERIALEvents
    {
        /// <summary>
        ///_DASMBSERIALEvents_CompleteEventHandler delegate.
        ///</summary>
        public _DASMBSERIALEvents_CompleteEventHandler m_CompleteDelegate;
        
        /// <summary>
        ///_DASMBSERIALEvents_UnsolicitedMessageEventHandler delegate.
        ///</summary>
        public _DASMBSERIALEvents_UnsolicitedMessageEventHandler m_UnsolicitedMessageDelegate;
        
        /// <summary>
        ///_DASMBSERIALEvents_DialCompleteEventHandler delegate.
        ///</summary>
        public _DASMBSERIALEvents_DialCompleteEventHandler m_DialCompleteDelegate;
        
        /// <summary>
        ///_DASMBSERIALEvents_HangupCompleteEventHandler delegate.
        ///</summary>
        public _DASMBSERIALEvents_HangupCompleteEventHandler m_HangupCompleteDelegate;
        
        /// <summary>
        ///_DASMBSERIALEvents_ModemStatusChangeEventHandler delegate.
        ///</summary>
        public _DASMBSERIALEvents_ModemStatusChangeEventHandler m_ModemStatusChangeDelegate;
        
        /// <summary>
        ///An event cookie, for use in unadvising from the events.
        ///</summary>
        public int m_dwCookie;
        
        /// <summary>
        ///Called when the Complete event is fired.
        ///</summary>
        public void Complete(System.Int16 a)
        {
            // A null delegate means nothing is subscribed for this event, so the notification is
            // dropped rather than raising an exception back into the control that fired it.
            if ((this.m_CompleteDelegate != null))
            {
                // The handler runs synchronously on whatever thread the control fires on, and the
                // short is passed through unchanged. An exception thrown by any subscriber leaves
                // this method and returns to the firing control.
                this.m_CompleteDelegate(a);
            }
        }
        
        /// <summary>
        ///Called when the UnsolicitedMessage event is fired.
        ///</summary>
        public void UnsolicitedMessage(string a)
        {
            // With no UnsolicitedMessage subscriber, incoming messages are discarded here and
            // nothing buffers them for later.
            if ((this.m_UnsolicitedMessageDelegate != null))
            {
                // The string is handed to subscribers as received and may be null or empty.
                // Handlers must cope with both, since nothing here checks it.
                this.m_UnsolicitedMessageDelegate(a);
            }
        }
        
        /// <summary>
        ///Called when the DialComplete event is fired.
        ///</summary>
        public void DialComplete(System.Int16 a)
        {
            // A dial result that arrives before anyone subscribes is lost, so attach the handler
            // before calling ModemDial.
            if ((this.m_DialCompleteDelegate != null))
            {
                // The short result goes to every delegate combined into this field, in the order
                // they were added.
                this.m_DialCompleteDelegate(a);
            }
        }
        
        /// <summary>
        ///Called when the HangupComplete event is fired.
        ///</summary>
        public void HangupComplete(System.Int16 a)
        {
            // With no HangupComplete subscriber, the outcome of ModemHangup is silently dropped.
            if ((this.m_HangupCompleteDelegate != null))
            {
                // Each subscriber receives the same short value. If one subscriber throws, the
                // subscribers after it are skipped.
                this.m_HangupCompleteDelegate(a);
            }
        }
        
        /// <summary>
        ///Called when the ModemStatusChange event is fired.
        ///</summary>
        public void ModemStatusChange(System.Int16 a)
        {
            // Modem status changes can arrive at any time, even with no dial in progress, and they
            // are ignored while no delegate is set.
            if ((this.m_ModemStatusChangeDelegate != null))
            {
                // The status code is passed on as is; this helper does no filtering,
                // de-duplication or coalescing of repeated values.
                this.m_ModemStatusChangeDelegate(a);
            }
        }
        
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink, and each
        /// new sink starts with no subscribers.
        /// </summary>
        internal _DASMBSERIALEvents_SinkHelper()
        {
            // The cookie starts at zero and is only meaningful once it has been replaced with the
            // value returned when this sink is advised.
            this.m_dwCookie = 0;
            // The delegate fields below start null so that every event method above takes its
            // no-subscriber branch until a handler is assigned.
            this.m_CompleteDelegate = null;
            this.m_UnsolicitedMessageDelegate = null;
            this.m_DialCompleteDelegate = null;
            this.m_HangupCompleteDelegate = null;
            this.m_ModemStatusChangeDelegate = null;
        }
    }
    
    /// <summary>
    ///The coclass interface of ASMBSERIALClass: the default interface _DASMBSERIAL.
    ///</summary>
    [ComImport()]
    [Guid("DF65CC64-B7D7-11D3-BF4A-00805F9A6AD8")]
    [CoClass(typeof(ASMBSERIALClass))]
    public interface ASMBSERIAL : _DASMBSERIAL
    {
    }
    
    /// <summary>
    ///The ASMBSERIALClass coclass exposes the following interfaces:
    ///- _DASMBSERIAL
    ///- ASMBSERIAL
    ///</summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DF65CC66-B7D7-11D3-BF4A-00805F9A6AD8")]
    [ComSourceInterfaces("ASMBSERIALLib._DASMBSERIALEvents\0\0")]
    [TypeLibType(((short)(38)))]
    [ComImport()]
    public class ASMBSERIALClass : _DASMBSERIAL, ASMBSERIAL, _DASMBSERIALEvents_Event
    {
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>1
        ///</summary>
        [DispId(1)]
        public virtual extern string AdapterPrefix { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>2
        ///</summary>
        [DispId(2)]
        public virtual extern short Adapter { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>3
        ///</summary>
        [DispId(3)]
        public virtual extern string CommSettings { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>4
        ///</summary>
        [DispId(4)]
        public virtual extern string NodeAddress { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>5
        ///</summary>
        [DispId(5)]
        public virtual extern bool AutoPollEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>6
        ///</summary>
        [DispId(6)]
        public virtual extern short TimeoutTrans { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>7
        ///</summary>
        [DispId(7)]
        public virtual extern enumAsmbserialAddressType AddressType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>8
        ///</summary>
        [DispId(8)]
        public virtual extern enumAsmbserialFunction Function { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>9
        ///</summary>
        [DispId(9)]
        public virtual extern string MemStart { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>10
        ///</summary>
        [DispId(10)]
        public virtual extern short MemQty { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>11
        ///</summary>
        [DispId(11)]
        public virtual extern short Result { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>12
        ///</summary>
        [DispId(12)]
        public virtual extern bool Busy { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>43
        ///</summary>
        [DispId(43)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_DataWord(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>43
        ///</summary>
        [DispId(43)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataWord(short nIndex, short p1);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>44
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>float Get_DataFloat(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataFloat(short nIndex, float)</c>;</pre>
        ///</summary>
        [DispId(44)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_DataFloat(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>44
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>float Get_DataFloat(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataFloat(short nIndex, float)</c>;</pre>
        ///</summary>
        [DispId(44)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataFloat(short nIndex, float p1);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>45
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>long Get_DataLong(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataLong(short nIndex, long)</c>;</pre>
        ///</summary>
        [DispId(45)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_DataLong(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>45
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>long Get_DataLong(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataLong(short nIndex, long)</c>;</pre>
        ///</summary>
        [DispId(45)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataLong(short nIndex, int p1);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>46
        ///The property is a get member.
        ///</summary>
        [DispId(46)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_SlaveDataWord(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>47
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>VARIANT_BOOL Get_DataBit(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataBit(short nIndex, VARIANT_BOOL)</c>;</pre>
        ///</summary>
        [DispId(47)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool get_DataBit(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>47
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>VARIANT_BOOL Get_DataBit(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataBit(short nIndex, VARIANT_BOOL)</c>;</pre>
        ///</summary>
        [DispId(47)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataBit(short nIndex, bool p1);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>48
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>short Get_DataByte(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataByte(short nIndex, short)</c>;</pre>
        ///</summary>
        [DispId(48)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_DataByte(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>48
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>short Get_DataByte(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataByte(short nIndex, short)</c>;</pre>
        ///</summary>
        [DispId(48)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataByte(short nIndex, short p1);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>21
        ///</summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool GetDataBitM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>22
        ///</summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataBitM(short nIndex, bool bValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>23
        ///</summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float GetDataFloatM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>24
        ///</summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataFloatM(short nIndex, float fValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>25
        ///</summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short GetDataWordBCDM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>26
        ///</summary>
        [DispId(26)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataWordBCDM(short nIndex, short nValue);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>49
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>short Get_DataWordBCD(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataWordBCD(short nIndex, short)</c>;</pre>
        ///</summary>
        [DispId(49)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_DataWordBCD(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>49
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>short Get_DataWordBCD(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataWordBCD(short nIndex, short)</c>;</pre>
        ///</summary>
        [DispId(49)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataWordBCD(short nIndex, short p1);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>27
        ///</summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short GetDataByteM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>28
        ///</summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataByteM(short nIndex, short nNewValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>29
        ///</summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short GetDataWordM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>30
        ///</summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataWordM(short nIndex, short nNewValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>31
        ///</summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetDataLongM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>32
        ///</summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataLongM(short nIndex, int lNewValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>33
        ///</summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Disconnect();
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>-550
        ///</summary>
        [DispId(-550)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Refresh();
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>34
        ///</summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ModemCancel();
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>35
        ///</summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ModemHangup();
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>36
        ///</summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ModemDial([MarshalAs(UnmanagedType.BStr)] string InitString1, [MarshalAs(UnmanagedType.BStr)] string InitString2, [MarshalAs(UnmanagedType.BStr)] string PhoneSystem, [MarshalAs(UnmanagedType.BStr)] string DialString);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>50
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>float Get_DataFloatSwap(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataFloatSwap(short nIndex, float)</c>;</pre>
        ///</summary>
        [DispId(50)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_DataFloatSwap(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>50
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>float Get_DataFloatSwap(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataFloatSwap(short nIndex, float)</c>;</pre>
        ///</summary>
        [DispId(50)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataFloatSwap(short nIndex, float p1);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>37
        ///</summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataFloatSwapM(short nIndex, float fValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>38
        ///</summary>
        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float GetDataFloatSwapM(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>51
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>long Get_DataLongBCD(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataLongBCD(short nIndex, long)</c>;</pre>
        ///</summary>
        [DispId(51)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_DataLongBCD(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>51
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>long Get_DataLongBCD(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataLongBCD(short nIndex, long)</c>;</pre>
        ///</summary>
        [DispId(51)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataLongBCD(short nIndex, int p1);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>39
        ///</summary>
        [DispId(39)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetDataLongBCDM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>40
        ///</summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataLongBCDM(short nIndex, int lNewValue);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>52
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>long Get_DataLongSwap(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataLongSwap(short nIndex, long)</c>;</pre>
        ///</summary>
        [DispId(52)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_DataLongSwap(short nIndex);
        
        /// <summary>
        ///The property ID is: <p style='margin-top: 0;margin-bottom:0'>52
        ///The property is a get/set member.<p style='margin-top: 0;margin-bottom:0'> The Get member function signature is: <pre><c>long Get_DataLongSwap(short nIndex)</c>;</pre><p style='margin-top: 0;margin-bottom:0'> The Set member function signature is: <pre><c>void Set_DataLongSwap(short nIndex, long)</c>;</pre>
        ///</summary>
        [DispId(52)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_DataLongSwap(short nIndex, int p1);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>41
        ///</summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetDataLongSwapM(short nIndex);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>42
        ///</summary>
        [DispId(42)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDataLongSwapM(short nIndex, int lNewValue);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>53
        ///</summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Refresh2();
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>-552
        ///</summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020000
        ///</summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void add_Complete(_DASMBSERIALEvents_CompleteEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020000
        ///</summary>
        [DispId(0x60020000)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void remove_Complete(_DASMBSERIALEvents_CompleteEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020001
        ///</summary>
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void add_UnsolicitedMessage(_DASMBSERIALEvents_UnsolicitedMessageEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020001
        ///</summary>
        [DispId(0x60020001)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void remove_UnsolicitedMessage(_DASMBSERIALEvents_UnsolicitedMessageEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020002
        ///</summary>
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void add_DialComplete(_DASMBSERIALEvents_DialCompleteEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020002
        ///</summary>
        [DispId(0x60020002)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void remove_DialComplete(_DASMBSERIALEvents_DialCompleteEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020003
        ///</summary>
        [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void add_HangupComplete(_DASMBSERIALEvents_HangupCompleteEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020003
        ///</summary>
        [DispId(0x60020003)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void remove_HangupComplete(_DASMBSERIALEvents_HangupCompleteEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020004
        ///</summary>
        [DispId(0x60020004)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void add_ModemStatusChange(_DASMBSERIALEvents_ModemStatusChangeEventHandler pDelegate);
        
        /// <summary>
        ///The dispatch identifier is: <p style='margin-top: 0;margin-bottom:0'>0x60020004
        ///</summary>
        [DispId(0x60020004)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void remove_ModemStatusChange(_DASMBSERIALEvents_ModemStatusChangeEventHandler pDelegate);
    }
}
