namespace ASMBSERIALLib
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A delegate type for hooking up change notifications.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DASMBSERIALEvents_UnsolicitedMessageEventHandler([MarshalAs(UnmanagedType.BStr)] string  szSenderNodeAddress);

	/// <summary>
	/// A delegate type for hooking up change notifications.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DASMBSERIALEvents_CompleteEventHandler(short  nResult);

	/// <summary>
	/// A delegate type for hooking up change notifications.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DASMBSERIALEvents_DialCompleteEventHandler(short  nModemResult);

	/// <summary>
	/// A delegate type for hooking up change notifications.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DASMBSERIALEvents_HangupCompleteEventHandler(short  nModemResult);

	/// <summary>
	/// A delegate type for hooking up change notifications.
	/// </summary>
	[ComVisible(false)]
	public delegate void _DASMBSERIALEvents_ModemStatusChangeEventHandler(short  nModemResult);


	/// <summary>
	/// Represents the [default] interface of DAsmbSerial.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("DF65CC64-B7D7-11D3-BF4A-00805F9A6AD8"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DASMBSERIAL
	{
		#region _DASMBSERIAL Methods

        /// <summary>
        /// Gets or sets AdapterPrefix, the port name without its number.
        /// </summary>
		[DispId(1)]
		string AdapterPrefix { get; set; }

        /// <summary>
        /// Gets or sets Adapter, the port number.
        /// </summary>
		[DispId(2)]
		short Adapter { get; set; }

        /// <summary>
        /// Gets or sets CommSettings, as "baud,parity,data bits,stop bits".
        /// </summary>
		[DispId(3)]
		string CommSettings { get; set; }

        /// <summary>
        /// Gets or sets NodeAddress, the slave address.
        /// </summary>
		[DispId(4)]
		string NodeAddress { get; set; }

        /// <summary>
        /// Gets or sets AutoPollEnabled.
        /// </summary>
		[DispId(5)]
		bool AutoPollEnabled { get; set; }

        /// <summary>
        /// Gets or sets TimeoutTrans, the reply timeout in ms.
        /// </summary>
		[DispId(6)]
		short TimeoutTrans { get; set; }

        /// <summary>
        /// Gets or sets AddressType.
        /// </summary>
		[DispId(7)]
		enumAsmbserialAddressType AddressType { get; set; }

        /// <summary>
        /// Gets or sets Function.
        /// </summary>
		[DispId(8)]
		enumAsmbserialFunction Function { get; set; }

        /// <summary>
        /// Gets or sets MemStart, the first register.
        /// </summary>
		[DispId(9)]
		string MemStart { get; set; }

        /// <summary>
        /// Gets or sets MemQty, the number of registers.
        /// </summary>
		[DispId(10)]
		short MemQty { get; set; }

        /// <summary>
        /// Gets Result, an enumAsmbserialResult value for the last transaction.
        /// </summary>
		[DispId(11)]
		short Result { get; }

        /// <summary>
        /// Gets Busy, true while a transaction runs.
        /// </summary>
		[DispId(12)]
		bool Busy { get; }

        /// <summary>
        /// Gets DataWord.
        /// </summary>
		[DispId(43)]
		short get_DataWord([In] short nIndex);

        /// <summary>
        /// Sets DataWord.
        /// </summary>
		[DispId(43)]
		void set_DataWord([In] short nIndex, [In] short p1);

        /// <summary>
        /// Gets DataFloat.
        /// </summary>
		[DispId(44)]
		float get_DataFloat([In] short nIndex);

        /// <summary>
        /// Sets DataFloat.
        /// </summary>
		[DispId(44)]
		void set_DataFloat([In] short nIndex, [In] float p1);

        /// <summary>
        /// Gets DataLong.
        /// </summary>
		[DispId(45)]
		int get_DataLong([In] short nIndex);

        /// <summary>
        /// Sets DataLong.
        /// </summary>
		[DispId(45)]
		void set_DataLong([In] short nIndex, [In] int p1);

        /// <summary>
        /// Gets SlaveDataWord.
        /// </summary>
		[DispId(46)]
		short get_SlaveDataWord([In] short nIndex);

        /// <summary>
        /// Gets DataBit.
        /// </summary>
		[DispId(47)]
		bool get_DataBit([In] short nIndex);

        /// <summary>
        /// Sets DataBit.
        /// </summary>
		[DispId(47)]
		void set_DataBit([In] short nIndex, [In] bool p1);

        /// <summary>
        /// Gets DataByte.
        /// </summary>
		[DispId(48)]
		short get_DataByte([In] short nIndex);

        /// <summary>
        /// Sets DataByte.
        /// </summary>
		[DispId(48)]
		void set_DataByte([In] short nIndex, [In] short p1);
		/// <summary>
		/// Bit access by index, as a method pair; it shares the buffer index space with the DataBit
		/// property, though the property uses a different dispatch id.
		/// </summary>
		[DispId(21)]
		bool GetDataBitM(short nIndex);
		[DispId(22)]
		void SetDataBitM([In] short nIndex, [In] bool bValue);
		/// <summary>
		/// Float read through a method; the float and long forms occupy more than one register per
		/// value, so the index step per value depends on the component's own packing.
		/// </summary>
		[DispId(23)]
		float GetDataFloatM(short nIndex);
		[DispId(24)]
		void SetDataFloatM([In] short nIndex, [In] float fValue);
		/// <summary>
		/// BCD word read; the result comes back as a plain short, so the decimal digits sit in its
		/// nibbles.
		/// </summary>
		[DispId(25)]
		short GetDataWordBCDM(short nIndex);
		[DispId(26)]
		void SetDataWordBCDM([In] short nIndex, [In] short nValue);

        /// <summary>
        /// Gets DataWordBCD.
        /// </summary>
		[DispId(49)]
		short get_DataWordBCD([In] short nIndex);

        /// <summary>
        /// Sets DataWordBCD.
        /// </summary>
		[DispId(49)]
		void set_DataWordBCD([In] short nIndex, [In] short p1);
		/// <summary>
		/// Byte values travel as short across the interop boundary, so callers should keep them
		/// within byte range.
		/// </summary>
		[DispId(27)]
		short GetDataByteM(short nIndex);
		[DispId(28)]
		void SetDataByteM([In] short nIndex, [In] short nNewValue);
		[DispId(29)]
		short GetDataWordM(short nIndex);
		[DispId(30)]
		void SetDataWordM([In] short nIndex, [In] short nNewValue);
		[DispId(31)]
		int GetDataLongM(short nIndex);
		[DispId(32)]
		void SetDataLongM([In] short nIndex, [In] int lNewValue);
		/// <summary>
		/// Ends the link held by the component; calls that need the port after this are expected to
		/// reopen it.
		/// </summary>
		[DispId(33)]
		void Disconnect();
		/// <summary>
		/// Dispatch id -550 is the standard OLE refresh id, so containers may call this themselves;
		/// it is hidden from browsing.
		/// </summary>
		[DispId(-550), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		void Refresh();
		/// <summary>
		/// Aborts a modem dial or hang-up in progress; completion is reported through the modem
		/// result codes rather than a return value.
		/// </summary>
		[DispId(34)]
		void ModemCancel();
		[DispId(35)]
		void ModemHangup();
		/// <summary>
		/// Both init strings are passed as BSTRs; the dial and hang-up results arrive later through
		/// DialComplete and HangupComplete, not from this call.
		/// </summary>
		[DispId(36)]
		void ModemDial([In, MarshalAs(UnmanagedType.BStr)] string InitString1, [In, MarshalAs(UnmanagedType.BStr)] string InitString2, [In, MarshalAs(UnmanagedType.BStr)] string PhoneSystem, [In, MarshalAs(UnmanagedType.BStr)] string DialString);

        /// <summary>
        /// Gets DataFloatSwap.
        /// </summary>
		[DispId(50)]
		float get_DataFloatSwap([In] short nIndex);

        /// <summary>
        /// Sets DataFloatSwap.
        /// </summary>
		[DispId(50)]
		void set_DataFloatSwap([In] short nIndex, [In] float p1);
		/// <summary>
		/// The Swap forms take the same index as the plain float forms but read the two registers
		/// in the other word order.
		/// </summary>
		[DispId(37)]
		void SetDataFloatSwapM([In] short nIndex, [In] float fValue);
		[DispId(38)]
		float GetDataFloatSwapM(short nIndex);

        /// <summary>
        /// Gets DataLongBCD.
        /// </summary>
		[DispId(51)]
		int get_DataLongBCD([In] short nIndex);

        /// <summary>
        /// Sets DataLongBCD.
        /// </summary>
		[DispId(51)]
		void set_DataLongBCD([In] short nIndex, [In] int p1);
		[DispId(39)]
		int GetDataLongBCDM(short nIndex);
		[DispId(40)]
		void SetDataLongBCDM([In] short nIndex, [In] int lNewValue);

        /// <summary>
        /// Gets DataLongSwap.
        /// </summary>
		[DispId(52)]
		int get_DataLongSwap([In] short nIndex);

        /// <summary>
        /// Sets DataLongSwap.
        /// </summary>
		[DispId(52)]
		void set_DataLongSwap([In] short nIndex, [In] int p1);
		[DispId(41)]
		int GetDataLongSwapM(short nIndex);
		[DispId(42)]
		void SetDataLongSwapM([In] short nIndex, [In] int lNewValue);
		/// <summary>
		/// A separate refresh entry with its own dispatch id, so it does not collide with the
		/// standard -550 id above.
		/// </summary>
		[DispId(53)]
		void Refresh2();
		/// <summary>
		/// Dispatch id -552 is the standard OLE about-box id.
		/// </summary>
		[DispId(-552)]
		void AboutBox();
		#endregion
	}

	/// <summary>
	/// Represents the source interface of DAsmbSerial that sinks events.
	/// </summary>
	[ComImport, Guid("DF65CC65-B7D7-11D3-BF4A-00805F9A6AD8"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DASMBSERIALEvents
	{
		#region _DASMBSERIALEvents Methods
		/// <summary>
		/// Raised once per request; nResult carries an enumAsmbserialResult value, zero on success.
		/// </summary>
		[DispId(1)]
		void Complete([In] short nResult);

		/// <summary>
		/// Raised for messages not tied to a pending request; the sender is given as a string
		/// address.
		/// </summary>
		[DispId(2)]
		void UnsolicitedMessage([In, MarshalAs(UnmanagedType.BStr)] string szSenderNodeAddress);

		/// <summary>
		/// The modem events carry enumAsmbserialModemResult codes.
		/// </summary>
		[DispId(3)]
		void DialComplete([In] short nModemResult);

		[DispId(4)]
		void HangupComplete([In] short nModemResult);

		/// <summary>
		/// nModemResult here carries enumAsmbserialModemStatus bits, so test each flag with a mask.
		/// </summary>
		[DispId(5)]
		void ModemStatusChange([In] short nModemResult);
		#endregion


	}
}
