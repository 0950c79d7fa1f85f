/*
 * Declares the numeric codes for serial Modbus work: function codes, register addressing schemes,
 * RTU or ASCII framing, transaction results, modem results and modem line-status bits. Every
 * member has an explicit value, so the order of declaration never changes a code. Result codes and
 * modem results use separate numeric ranges, so one number names one outcome.
 */
namespace ASMBSERIALLib
{
	/// <summary>
	/// Enumeration of function codes.
	/// </summary>
	public enum enumAsmbserialFunction
	{
		FUNC_MB_READ_COIL_STATUS = 1,
		FUNC_MB_READ_INPUT_STATUS = 2,
		FUNC_MB_READ_HOLDING_REGISTERS = 3,
		FUNC_MB_READ_INPUT_REGISTERS = 4,
		FUNC_MB_FORCE_SINGLE_COIL = 5,
		FUNC_MB_PRESET_SINGLE_REGISTER = 6,
		FUNC_MB_READ_EXCEPTION_STATUS = 7,
		FUNC_MB_DIAGNOSTIC_TEST = 8,
		FUNC_MB_FORCE_MULTIPLE_COILS = 15,
		FUNC_MB_PRESET_MULTIPLE_REGISTERS = 16,
		FUNC_MB_REPORT_SLAVE_ID = 17,
		FUNC_MB_READ_GENERAL_REFERENCE = 20,
		FUNC_MB_WRITE_GENERAL_REFERENCE = 21,
		/// <summary>
		/// This member is declared out of numeric order. Because every value is explicit, it still
		/// equals 100 and does not shift the members after it.
		/// </summary>
		FUNC_MB_SCATTERED_READ = 100,
		FUNC_MB_MASK_WRITE_4X = 22,
		FUNC_MB_READ_WRITE_4X = 23,
	}
	

	
	/// <summary>
	/// Enumeration of address types.
	/// </summary>
	public enum enumAsmbserialAddressType
	{
		ADDR_TYPE_MODICON_PLC = 0,
		ADDR_TYPE_GENERIC_0_BASED = 1,
		ADDR_TYPE_GENERIC_1_BASED = 2,
		ADDR_TYPE_ENRON_MODBUS = 3,
	}
	



	
	/// <summary>
	/// Enumeration of data modes.
	/// </summary>
	public enum enumAsmbserialDataMode
	{
		DATA_MODE_MB_RTU = 0,
		DATA_MODE_MB_ASCII = 1,
	}
	

	public enum enumAsmbserialResult
	{
		/// <summary>
		/// Zero means success. Codes 1 through 8 follow the standard Modbus exception codes a slave
		/// returns, and library-side failures start at 0x100, so the two groups cannot collide.
		/// </summary>
		RES_AX_SUCCESS = 0x000,
		RES_MB_ILLEGAL_FUNCTION = 0x001,
		RES_MB_ILLEGAL_DATA_ADDRESS = 0x002,
		RES_MB_ILLEGAL_DATA_VALUE = 0x003,
		RES_MB_DEVICE_FAILURE = 0x004,
		RES_MB_ACKNOWLEDGE_ERROR = 0x005,
		RES_MB_BUSY_ERROR = 0x006,
		RES_MB_NAK_ERROR = 0x007,
		RES_MB_MEMORY_PARITY_ERROR = 0x008,
		RES_AX_COMM_TIMEOUT = 0x100,
		RES_AX_COMM_OPEN = 0x500,
		RES_AX_COMM_WRITE = 0x600,
		RES_AX_BAD_RESPONSE_FRAMING = 0x900,
		RES_AX_BAD_RESPONSE_BYTE_COUNT = 0x1000,
		RES_AX_BAD_RESPONSE_LENGTH = 0x1100,
		RES_AX_ILLEGAL_BROADCAST_FUNCTION = 0x1200,
		RES_AX_TERMINATION_REQUESTED = 0x1300,
		RES_AX_BAD_CHECKSUM = 0x1400,
		RES_AX_INVALID_FUNCTION = 0x1500,
		RES_AX_BAD_MEMSTART_FORMAT = 0x1700,
		RES_AX_COMM_THREAD_NOT_READY = 0x2000,
		RES_AX_DEMO_EXPIRED = 0x2500,
	}

	
	public enum enumAsmbserialModemResult
	{
		/// <summary>
		/// Modem results start at 0xA000, above the largest transaction result (0x2500), so the
		/// range alone shows which enum a code belongs to.
		/// </summary>
		MDM_RES_MODEM_OPERATION_CANCELLED = 0xA000,
		MDM_RES_MODEM_RESP_NO_CARRIER = 0xA100,
		MDM_RES_MODEM_RESP_ERROR = 0xA200,
		MDM_RES_MODEM_RESP_NO_DIAL_TONE = 0xA300,
		MDM_RES_MODEM_RESP_BUSY = 0xA400,
		MDM_RES_MODEM_RESP_NO_ANSWER = 0xA500,
		MDM_RES_MODEM_RESP_UNKNOWN = 0xA600,
		MDM_RES_MODEM_RESP_DIAL_CMD = 0xA700,
		MDM_RES_MODEM_RESP_INIT1_CMD = 0xA800,
		MDM_RES_MODEM_RESP_RESET_CMD = 0xA900,
		MDM_RES_MODEM_RESP_ESCAPE_CMD = 0xAA00,
		MDM_RES_MODEM_RESP_HANGUP_CMD = 0xAB00,
		MDM_RES_MODEM_RESP_ATTENTION_CMD = 0xAC00,
		MDM_RES_MODEM_RESP_INIT2_CMD = 0xAD00,
		MDM_RES_MODEM_WRITE_DIAL_CMD = 0xB000,
		MDM_RES_MODEM_WRITE_INIT1_CMD = 0xB200,
		MDM_RES_MODEM_WRITE_RESET_CMD = 0xB300,
		MDM_RES_MODEM_WRITE_ESCAPE_CMD = 0xB400,
		MDM_RES_MODEM_WRITE_HANGUP_CMD = 0xB500,
		MDM_RES_MODEM_WRITE_ATTENTION_CMD = 0xB600,
		MDM_RES_MODEM_WRITE_INIT2_CMD = 0xB700,
	}
	


	public enum enumAsmbserialModemStatus
	{
		/// <summary>
		/// Each status is one distinct bit, so lines that are on together combine without loss: CTS
		/// plus DSR reads 0x30.
		/// </summary>
		MS_CTS_ON = 0x10,
		MS_DSR_ON = 0x20,
		MS_RING_ON = 0x40,
		MS_RLSD_ON = 0x80,
	}
}
