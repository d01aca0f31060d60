/*
 * Decodes a binary status reply from a device into read-only values for callers and COM clients.
 * The internal constructor walks the buffer one record at a time. Each record is a code, a size
 * and a value. A switch on the code decodes the value, as BCD, raw bytes or per-byte text, into
 * one private field, and codes with no case are skipped. Fields whose record never arrives keep
 * their type default or the initializer on their declaration. The protocol type is stored before
 * parsing because the width of one record depends on it. The message can only be read: GetData
 * throws, and ToString lists every property through reflection.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	/// <summary>
	/// AutoDual makes COM generate a dual class interface from the public members, and the fixed
	/// Guid keeps the COM class identity the same across builds. Changing the Guid, or adding,
	/// removing or reordering public members, changes what early-bound COM clients see.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("016E643A-D99A-4864-80A2-BB07EE8EDD5F")]
	public class PrintPointStatusMessage : AbstractMessage
	{
		/// <summary>
		/// Stays at default(DateTime), year 1, when the message has no DST record. That lets a
		/// caller tell an absent record apart from the 2000-01-01 fallback the parser writes for an
		/// unusable date.
		/// </summary>
		private DateTime _dstStart;
		private DateTime _dstEnd;
		/// <summary>
		/// The reader flags default to false, so a missing record and a record holding any value
		/// other than 1 look the same to callers.
		/// </summary>
		private bool _enabled_2Of5Intercalary;
		private bool _enabled_2of5Brivevan;
		private bool _enabled_3Of9;
		private bool _enabled_MagneticBRIVEVAN;
		private bool _enabled_ABA;
		private bool _enabled_Wiegand26Bits;
		private bool _enabled_Wiegand34Bits;
		private bool _enabled_Ean13;
		private bool _enabled_Wiegand35Bits;
		private bool _enabled_SpecialWiegand32Bits;
		private bool _enabled_SpecialWiegand44Bits;
		private bool _enabledWiegandParityRead;
		/// <summary>
		/// The enum fields in this class are filled by casting the decoded number with no range
		/// check, so a value can be one that has no named member. Only MRPState maps such values to
		/// a named fallback.
		/// </summary>
		private EPrintPointSmartCardUseType _smartCardUseType;
		private EPrintPointWiegand37BitsUseType _wiegand37BitsUseType;
		/// <summary>
		/// Each of these four values comes from a single BCD byte, which gives 0 to 99 for
		/// well-formed digits. Short is wider than that needs.
		/// </summary>
		private short _smartCardSector;
		private short _smartCardBlock;
		private short _smartCardOffSet;
		private short _smartCardDigitsNumber;

		/// <summary>
		/// These strings are null until their record appears. They are built one character per byte
		/// with no trimming, so any padding bytes the device sends stay part of the value.
		/// </summary>
		private string _format_2Of5Intercalary;
		private string _format_2of5Brivevan;
		private string _format_3Of9;
		private string _format_MagneticBRIVEVAN;
		private string _format_ABA;
		private string _format_Wiegand26Bits;
		private string _format_Wiegand34Bits;
		private string _format_Ean13;
		private string _format_Wiegand35Bits;
		private string _format_Wiegand37Bits;
		private string _format_SmartCard;
		/// <summary>
		/// Filled together with the two vectors and two checkers from a single EncryptionType
		/// record. The five values are never set separately.
		/// </summary>
		private EPrintPointEncryptionType _encryptionType;
		/// <summary>
		/// The vectors and checkers hold the decoded BCD number as decimal text, not the raw bytes,
		/// and stay null when no EncryptionType record arrives.
		/// </summary>
		private string _vector1;
		private string _vector2;
		private string _checker1;
		private string _checker2;
		private bool _specialFormatMagneticBrivevan1;
		private bool _specialFormatABA1;
		/// <summary>
		/// These three values are the only card-reader settings with public setters, so code
		/// outside the parser can overwrite what the device reported.
		/// </summary>
		private EPrintPointPersonalizationType _personalizationType;
		private int _personalizationDigitsNumber;
		private int _personalizationCode;
		private bool _card_Enabled;
		private EPrintPointAccessType _card_AccessType;
		private EPrintPointAuthenticationType _card_AuthenticationType;
		/// <summary>
		/// Set from one BCD byte by the ShowCredentialInDisplay record. Its name differs from that
		/// record's code name.
		/// </summary>
		private short _showCredentialDigitsInDisplay;
		private bool _keyBoard_Enabled;
		private EPrintPointAccessType _keyBoard_AccessType;
		private EPrintPointAuthenticationType _keyBoard_AuthenticationType;
		private bool _identification_Enabled;
		private EPrintPointAuthenticationTypeIdentification _identification_AuthenticationTypeIdentification;
		private EPrintPointBiometricAuthenticationType _authentication;
		/// <summary>
		/// Each capacity and occupation value comes from three BCD bytes, so it lies between 0 and
		/// 999999 and fits an int without overflow.
		/// </summary>
		private int _employeesCapacity;
		private int _employeesOccupation;
		private int _credentialsCapacity;
		private int _credentialsOccupation;
		private int _fingerPrintCapacity;
		private int _fingerPrintOccupation;
		private int _biometricModuleCapacity;
		private int _faceCapacity;
		private int _faceOccupation;
		private int _faceModuleCapacity;
		/// <summary>
		/// These initializers are the values callers see when the matching record is missing. They
		/// are not type defaults.
		/// </summary>
		private EBiometricSensorType _biometricSensor = EBiometricSensorType.Undefined;
		private EFacialSensorType _facialSensor = EFacialSensorType.None;
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value when its record is absent.
        /// </summary>
        private EFacialSensorFormatTemplateType _facialSensorFormatTemplate;
		/// <summary>
		/// Decoded from three BCD bytes like the counts, so the value is a number up to 999999 and
		/// not limited to 0 to 100.
		/// </summary>
		private int _mrpOccupationInClustersPercentage;
		/// <summary>
		/// These record counters are stored as decimal strings from five BCD bytes. They are null
		/// when their record is absent and show no leading zeros when present.
		/// </summary>
		private string _finallyNSR;
		private string _totalRecordsPoint;
		private string _recordsPointToCollect;
		/// <summary>
		/// The master slots use the same three-byte BCD layout as the employee and credential
		/// counts.
		/// </summary>
		private int _masterCapacity;
		private int _masterOccupation;
		/// <summary>
		/// The serial numbers are decimal text without leading zeros. Only the firmware version
		/// strings are padded.
		/// </summary>
		private string _serialNumber;
		private string _serialNumberPlate;
		private string _mrpSerialNumber;
		private string _mrpSealNumber;
		/// <summary>
		/// The three firmware versions decoded from BCD are padded to eight characters. The
		/// biometric and facial versions below are raw text taken byte by byte.
		/// </summary>
		private string _firmwareVersion;
		/// <summary>
		/// Null when absent. Otherwise it is six hex pairs separated by single spaces, 17
		/// characters in all.
		/// </summary>
		private string _macAddress;
		private string _mrpFirmwareVersion;
		private string _bootLoaderFirmwareVersion;
		private string _biometricSensorFirmwareVersion;
        private string _facialSensorFirmwareVersion;
		/// <summary>
		/// The printer enums below are decoded from one BCD byte each, so the wire value is read as
		/// decimal digits before the cast.
		/// </summary>
		private EPrintPointAdvanceSizeType _printerAdvanceSize;
		private EPrintPointCutType _printerCutType;
		/// <summary>
		/// Suprema and Sagem default to 0. Virdi, Secukey and Visica use the initializers below,
		/// which is what callers get when those records are missing.
		/// </summary>
		private byte _securityLevelSuprema;
		private byte _securityLevelSagem;
		private byte _securityLevelVirdi = 1;
		private byte _securityLevelSecukey = 3;
		private byte _securityLevelVisica = 8;
		/// <summary>
		/// Defaults to true, so a device that never sends this record reports the feature on. A
		/// device that sends any value other than 1 reports it off.
		/// </summary>
		private bool _biometricRecognition180 = true;
		/// <summary>
		/// Returned by FirmwareType when the FirmwareModel record is absent.
		/// </summary>
		private EFirmwareType _firmwareType = EFirmwareType.MiniREPSuprema;
		private EPrintPointEnergyPrinter _energyPrinter;
		/// <summary>
		/// Its width on the wire depends on _protocolType, which is why that field is set before
		/// the loop starts.
		/// </summary>
		private short _lenghtBobbin;
		/// <summary>
		/// The device clock as decoded, with DateTimeKind.Unspecified. No time zone or DST
		/// adjustment is applied to it.
		/// </summary>
		private DateTime _dataAndTime;
		private BobbinStateType _bobbinState;
		private bool _hasNewFingerprints;
		private bool _hasMarkingPoints;
		/// <summary>
		/// Unlike the other status enums, this one is replaced with Unknown when the device value
		/// matches no declared member.
		/// </summary>
		private MRPStateType _mrpState;
		private REPStateType _repState;
		private AFDGenerationType _afdGeneration;
		private RIMGenerationType _rimGeneration;
		private AlimentationType _alimentationType;
		/// <summary>
		/// No record fills this byte. Battery data from the device goes into _batteryLevel and
		/// _timeUtilyBattery.
		/// </summary>
		private byte _levelBattery;
		/// <summary>
		/// Decoded from four BCD bytes, so up to 99999999, which fits an int.
		/// </summary>
		private int _timeUtilyBattery;
		private BatteryLevel _batteryLevel;
		/// <summary>
		/// The six AFD timestamps come from a single LastAFD record and are assigned in pairs:
		/// start then end for the first, second and third entry.
		/// </summary>
		private DateTime _lastAFDStart1;
		private DateTime _lastAFDEnd1;
		private DateTime _lastAFDStart2;
		private DateTime _lastAFDEnd2;
		private DateTime _lastAFDStart3;
		private DateTime _lastAFDEnd3;
		/// <summary>
		/// These are filled from one LastRIM record in the same start and end pattern as the AFD
		/// timestamps.
		/// </summary>
		private DateTime _lastRIMStart1;
		private DateTime _lastRIMEnd1;
		private DateTime _lastRIMStart2;
		private DateTime _lastRIMEnd2;
		private DateTime _lastRIMStart3;
		private DateTime _lastRIMEnd3;
		/// <summary>
		/// Both sequence numbers are decimal strings from five BCD bytes. They are null when the
		/// device omits them.
		/// </summary>
		private string _currentSystemEventSequentialNumber;
		private string _lastSystemEventSequentialNumberCollected;

		/// <summary>
		/// Humidity has no offset. The two temperatures are stored after subtracting 400, and the
		/// accelerations are signed through a dedicated helper.
		/// </summary>
		private int _paperCompartmentHumidity;
		private int _paperCompartmentTemperature;
		private int _boardTemperature;
		private int _xAxisAcceleration;
		private int _yAxisAcceleration;
		private int _zAxisAcceleration;
		/// <summary>
		/// These sensor states are cast straight from the raw byte, so a byte of 0x10 means 16
		/// here, not 10.
		/// </summary>
		private EEnabledSensorType _statusPaperCompartmentHumidityTemperatureSensor;
		private EEnabledSensorType _statusBoardTemperatureSensor;
		private EEnabledSensorType _statusAccelerationSensor;

		/// <summary>
		/// Voltage and percentage come from two BCD bytes each, 0 to 9999, with no scaling applied.
		/// </summary>
		private int _powerSupplyVoltage;
		private EPowerSupplyType _powerSupplyType;
		private int _noBreakBatteryVoltage;
		private int _noBreakBatteryPercentage;
		/// <summary>
		/// Kept as text even though eight digits would fit an int.
		/// </summary>
		private string _rtcBatteryMinutesUsage;

		/// <summary>
		/// Starts false and is only ever switched to true, by a non-zero ViolationStatus byte.
		/// </summary>
		private bool _inMaintenance;
		/// <summary>
		/// These seven flags map to bits 0 through 6 of the ViolationStatus byte in declaration
		/// order: power outage is bit 0, and lost communication is bit 6.
		/// </summary>
		private bool _violationPowerOutageSensorCaseMicrocontroller;
		private bool _violationResetSWIMPin;
		private bool _violationForcedMainMicrocontroller;
		private bool _violationSensor1;
		private bool _violationSensor2;
		private bool _violationFirstExecutionSensorCaseMicrocontroller;
		private bool _violationLostCommunicationMainMicrocontrollerSensorCaseMicrocontroller;
		/// <summary>
		/// Derived from the hex nibbles of the ViolationSensorStatus byte. They are separate from
		/// _violationSensor1 and _violationSensor2, which come from bits 3 and 4 of
		/// ViolationStatus.
		/// </summary>
		private bool _sensor1Violated;
		private bool _sensor2Violated;

		/// <summary>
		/// Signed whole units taken from the raw byte, with bit 7 giving the sign.
		/// </summary>
		private int _timeZoneGmt;
        /// <summary>
        /// Read during parsing by the LenghtBobbin case. It has no public getter.
        /// </summary>
        private WatchProtocolType _protocolType;

		/// <summary>
		/// Internal, so only code in this assembly can build a status message. A null data array
		/// throws at the first length check. An empty array produces an instance with every field
		/// at its default or initializer.
		/// </summary>
		internal PrintPointStatusMessage(WatchProtocolType protocolType, byte[] data)
		{
			// This has to be assigned before the loop. The LenghtBobbin case picks its width from
			// it while parsing.
			_protocolType = protocolType;
			// The single cursor through the whole buffer. At the top of every loop pass it must
			// point at the first byte of a record header.
			int index = 0;
			// Holds the current record's declared size. Both the rewind inside each case and the
			// shared advance after the switch use this same value, so it must not be reassigned
			// inside a case.
			int length;
			// The payload is a sequence of records: a two-byte BCD field code, a one-byte BCD
			// size, then size bytes of value. The loop ends only when index reaches the end of the
			// buffer, so a short or truncated record throws IndexOutOfRangeException.
			while (index < data.Length)
			{
				// The two code bytes are copied into a fresh array so that reversing them does not
				// change the input buffer.
				byte[] fieldType = new byte[2];
				fieldType[0] = data[index++];
				fieldType[1] = data[index++];
				// The two code bytes are reversed before BCD decoding, the same way as every
				// multi-byte number in this message. The decoded digits are then matched against
				// StatusFieldType, so bytes that decode to 1001 select DataAndTime.
				Array.Reverse(fieldType);
				// Two BCD bytes give at most 9999, so the later int.Parse of this text cannot
				// overflow. Nibbles above 9 depend on Util's handling and may not parse as a known
				// code.
				string strTemp = Util.BCDtoInt64(fieldType).ToString();

				// The header is three bytes: two for the code and this one for the size. A value
				// starts three bytes after its record begins.
				byte[] fieldSize = new byte[1];
				fieldSize[0] = data[index++];
				// The size is BCD too, so a size byte of 0x12 means 12 bytes, not 18.
				length = int.Parse(Util.BCDtoInt64(fieldSize).ToString());

				// A code with no matching case falls through the switch, and the index += length
				// at the bottom skips its value. Unknown fields are therefore ignored without
				// losing the record alignment.
				StatusFieldType type = (StatusFieldType) int.Parse(strTemp);


				// Every case ends with index -= length, which pairs with index += length after the
				// switch. Each record advances the cursor by exactly its declared size, however
				// many bytes the case actually read. Removing either half misaligns every record
				// that follows.
				switch (type)
				{
					// Reads two four-byte dates, start then end, each as day, month and a two-byte
					// year. That is eight bytes. Decoded digits 31, 3 and 2024 give a start of
					// 2024-03-31 at midnight.
					case StatusFieldType.DST:
						byte[] iniDay = new byte[1];
						iniDay[0] = data[index++];
						int _dstStartDay = int.Parse(Util.BCDtoInt64(iniDay).ToString());
						byte[] iniMonth = new byte[1];
						iniMonth[0] = data[index++];
						int _dstStartMonth = int.Parse(Util.BCDtoInt64(iniMonth).ToString());
						byte[] iniYear = new byte[2];
						iniYear[0] = data[index++];
						iniYear[1] = data[index++];
						// The year bytes are reversed like the field code, so multi-byte BCD
						// numbers in this message share one byte order.
						Array.Reverse(iniYear);
						int _dstStartYear = int.Parse(Util.BCDtoInt64(iniYear).ToString());
						
						// An impossible date such as day 00 or month 13 makes the constructor
						// throw. It is replaced by 2000-01-01, so callers cannot tell a bad date
						// from that real date.
						try
						{
							_dstStart = new DateTime(_dstStartYear, _dstStartMonth, _dstStartDay);
						}
						catch
						{
							_dstStart = new DateTime(2000,01,01);
						}

						// The end date starts right after the start date's four bytes, at value
						// offset 4.
						byte[] endDay = new byte[1];
						endDay[0] = data[index++];
						int _dstEndDay = int.Parse(Util.BCDtoInt64(endDay).ToString());
						byte[] endMonth = new byte[1];
						endMonth[0] = data[index++];
						int _dstEndMonth = int.Parse(Util.BCDtoInt64(endMonth).ToString());
						byte[] endYear = new byte[2];
						endYear[0] = data[index++];
						endYear[1] = data[index++];
						Array.Reverse(endYear);
						int _dstEndYear = int.Parse(Util.BCDtoInt64(endYear).ToString());

						try
						{
							// Like the start date, the end date has no time of day, so it is
							// midnight of that day.
							_dstEnd = new DateTime(_dstEndYear, _dstEndMonth, _dstEndDay);
						}
						catch
						{
							_dstEnd = new DateTime(2000,01,01);
						}

						// Rewinds by the declared size, so the shared advance after the switch
						// lands on the next record. The same applies to every case below.
						index -= length;

						break;
					// The layout is day, month, two-byte year, hour, minute, second: seven bytes
					// in all.
					case StatusFieldType.DataAndTime:
						// The cursor enters this case at the first value byte. The seven reads
						// below leave it seven bytes further on before the rewind.
						byte[] dayBytes = new byte[1];
						dayBytes[0] = data[index++];
						int _dayNumber = int.Parse(Util.BCDtoInt64(dayBytes).ToString());

						byte[] monthBytes = new byte[1];
						monthBytes[0] = data[index++];
						int _monthNumber = int.Parse(Util.BCDtoInt64(monthBytes).ToString());

						byte[] yearBytes = new byte[2];
						yearBytes[0] = data[index++];
						yearBytes[1] = data[index++];
						Array.Reverse(yearBytes);

						int _year = int.Parse(Util.BCDtoInt64(yearBytes).ToString());

						byte[] hourBytes = new byte[1];
						hourBytes[0] = data[index++];
						int _hour = int.Parse(Util.BCDtoInt64(hourBytes).ToString());

						byte[] minuteBytes = new byte[1];
						minuteBytes[0] = data[index++];
						int _minute = int.Parse(Util.BCDtoInt64(minuteBytes).ToString());

						byte[] secondBytes = new byte[1];
						secondBytes[0] = data[index++];
						int _second = int.Parse(Util.BCDtoInt64(secondBytes).ToString());

						try
						{
							// Decoded digits 15, 8, 2023, 14, 30 and 5 give 2023-08-15 14:30:05.
							// Any part out of range, such as hour 24, sends the whole value to the
							// fallback.
							_dataAndTime = new DateTime(_year, _monthNumber, _dayNumber, _hour, _minute, _second);
						}
						catch
						{
							// The fallback also drops the time, so it reads as exactly midnight.
							_dataAndTime = new DateTime(2000, 01, 01);
						}

						index -= length;
						break;
					// This byte is used raw, not BCD. For example, 0x12 is taken as 18.
					case StatusFieldType.TimezoneGMT:
						// Bit 7 of this byte is treated as a flag. Only the remaining seven bits
						// are kept as the magnitude before the multiplication below.
						byte timeZonebyte = data[index++];
						uint _timeZone = timeZonebyte;
						if (Util.BitMask(timeZonebyte, 7))
						{
							// In C#'s default unchecked context, multiplying an unsigned value by
							// UInt32.MaxValue wraps around to its two's-complement negation. For
							// example, 0x83 clears to 3, 3 times 4294967295 wraps to 4294967293,
							// and the int cast at the assignment below gives -3.
							_timeZone = Util.UnsetBit(timeZonebyte, 7) * UInt32.MaxValue;
						}
						// Without bit 7 the byte passes through unchanged. For example, 0x03 gives
						// +3.
						_timeZoneGmt = (int) _timeZone;

						index -= length;
						break;
					// Like the rest of the reader flags, this case reads only the first value
					// byte. Any extra bytes the record declares are skipped by the rewind and
					// advance.
					case StatusFieldType.Enabled2Of5Intercalary:
						byte[] enabled_2of5Int = new byte[1];
						enabled_2of5Int[0] = data[index++];
						// Only a BCD value of exactly 1 enables the reader. Any other value,
						// including 2, reads as false. The same rule applies to every "== 1" flag
						// in this method.
						_enabled_2Of5Intercalary = Util.BCDtoInt64(enabled_2of5Int) == 1;
						index -= length;
						break;
					case StatusFieldType.Enabled2of5Brivevan:
						byte[] enabled_2of5Dim = new byte[1];
						enabled_2of5Dim[0] = data[index++];
						_enabled_2of5Brivevan = Util.BCDtoInt64(enabled_2of5Dim) == 1;
						index -= length;
						break;
					case StatusFieldType.Enabled3Of9:
						byte[] enabled_3Of9 = new byte[1];
						enabled_3Of9[0] = data[index++];
						_enabled_3Of9 = Util.BCDtoInt64(enabled_3Of9) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledMagneticBRIVEVAN:
						byte[] enabled_MagneticBRIVEVAN = new byte[1];
						enabled_MagneticBRIVEVAN[0] = data[index++];
						_enabled_MagneticBRIVEVAN = Util.BCDtoInt64(enabled_MagneticBRIVEVAN) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledABA:
						byte[] enabled_ABA = new byte[1];
						enabled_ABA[0] = data[index++];
						_enabled_ABA = Util.BCDtoInt64(enabled_ABA) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledWiegand26Bits:
						byte[] enabled_Wiegand26Bits = new byte[1];
						enabled_Wiegand26Bits[0] = data[index++];
						_enabled_Wiegand26Bits = Util.BCDtoInt64(enabled_Wiegand26Bits) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledWiegand34Bits:
						byte[] enabled_Wiegand34Bits = new byte[1];
						enabled_Wiegand34Bits[0] = data[index++];
						_enabled_Wiegand34Bits = Util.BCDtoInt64(enabled_Wiegand34Bits) == 1;
						index -= length;
						break;
					case StatusFieldType.EnableEan13:
						byte[] enabled_Ean13 = new byte[1];
						enabled_Ean13[0] = data[index++];
						_enabled_Ean13 = Util.BCDtoInt64(enabled_Ean13) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledWiegand35Bits:
						byte[] enabled_Wiegand35Bits = new byte[1];
						enabled_Wiegand35Bits[0] = data[index++];
						_enabled_Wiegand35Bits = Util.BCDtoInt64(enabled_Wiegand35Bits) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledSpecialWiegand32Bits:
						byte[] enabled_SpecialWiegand32Bits = new byte[1];
						enabled_SpecialWiegand32Bits[0] = data[index++];
						_enabled_SpecialWiegand32Bits = Util.BCDtoInt64(enabled_SpecialWiegand32Bits) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledSpecialWiegand44Bits:
						byte[] enabled_SpecialWiegand44Bits = new byte[1];
						enabled_SpecialWiegand44Bits[0] = data[index++];
						_enabled_SpecialWiegand44Bits = Util.BCDtoInt64(enabled_SpecialWiegand44Bits) == 1;
						index -= length;
						break;
					case StatusFieldType.EnabledWiegandParityRead:
						byte[] enabledWiegandParityRead = new byte[1];
						enabledWiegandParityRead[0] = data[index++];
						_enabledWiegandParityRead = Util.BCDtoInt64(enabledWiegandParityRead) == 1;
						index -= length;
						break;
					// Decoded as a BCD number before the cast, so a wire byte of 0x12 maps to enum
					// value 12, not 18.
					case StatusFieldType.SmartCardUseType:
						byte[] smartCardUseType = new byte[1];
						smartCardUseType[0] = data[index++];
						_smartCardUseType = (EPrintPointSmartCardUseType) Util.BCDtoInt64(smartCardUseType);
						index -= length;
						break;
					case StatusFieldType.Wiegand37BitsUseType:
						byte[] wiegand37BitsUseType = new byte[1];
						wiegand37BitsUseType[0] = data[index++];
						_wiegand37BitsUseType = (EPrintPointWiegand37BitsUseType) Util.BCDtoInt64(wiegand37BitsUseType);
						index -= length;
						break;
					// The sector, block, offset and digit count are each a single BCD byte, and
					// each becomes a short from 0 to 99.
					case StatusFieldType.SmartCardSector:
						byte[] smartCardSector = new byte[1];
						smartCardSector[0] = data[index++];
						_smartCardSector = (short) Util.BCDtoInt64(smartCardSector);
						index -= length;
						break;
					case StatusFieldType.SmartCardBlock:
						byte[] smartCardBlock = new byte[1];
						smartCardBlock[0] = data[index++];
						_smartCardBlock = (short) Util.BCDtoInt64(smartCardBlock);
						index -= length;
						break;
					case StatusFieldType.SmartCardOffSet:
						byte[] smartCardOffSet = new byte[1];
						smartCardOffSet[0] = data[index++];
						_smartCardOffSet = (short) Util.BCDtoInt64(smartCardOffSet);
						index -= length;
						break;
					case StatusFieldType.SmartCardDigitsNumber:
						byte[] smartCardDigitsNumber = new byte[1];
						smartCardDigitsNumber[0] = data[index++];
						_smartCardDigitsNumber = (short) Util.BCDtoInt64(smartCardDigitsNumber);
						index -= length;
						break;
					case StatusFieldType.Format2Of5Intercalary:
						// Format strings always take 20 bytes, whatever the record size. Each byte
						// is converted on its own with the machine's ANSI code page, so multi-byte
						// characters are not supported.
						int formatSize = index + 20;
						while (index < formatSize)
						{
							// The field starts out null and is appended to. If the same code
							// appears twice in one message, the two values are concatenated.
							_format_2Of5Intercalary += Encoding.Default.GetChars(new[] {data[index++]})[0];
						}
						index -= length;
						break;
					// formatSize is the local declared in the Format2Of5Intercalary case. All
					// cases of one switch share a single scope, so this case only reassigns it.
					case StatusFieldType.Format2of5Brivevan:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_2of5Brivevan += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.Format3Of9:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_3Of9 += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatMagneticBRIVEVAN:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_MagneticBRIVEVAN += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatABA:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_ABA += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatWiegand26Bits:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_Wiegand26Bits += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatWiegand34Bits:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_Wiegand34Bits += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatEan13:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_Ean13 += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatWiegand35Bits:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_Wiegand35Bits += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatWiegand37Bits:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_Wiegand37Bits += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.FormatSmartCard:
						formatSize = index + 20;
						while (index < formatSize)
						{
							_format_SmartCard += Encoding.Default.GetChars(new[] { data[index++] })[0];
						}
						index -= length;
						break;
					case StatusFieldType.EncryptionType:
						byte[] encryptionType = new byte[1];
						encryptionType[0] = data[index++];
						_encryptionType = (EPrintPointEncryptionType) Util.BCDtoInt64(encryptionType);
						// This record packs, in order: type (1 byte), vector1 (5 bytes), vector2
						// (7 bytes), checker1 (1 byte) and checker2 (1 byte), which is 15 bytes.
						// Its declared size still controls how far the cursor moves.
						byte[] vector1 = new byte[5];
						vector1[0] = data[index++];
						vector1[1] = data[index++];
						vector1[2] = data[index++];
						vector1[3] = data[index++];
						vector1[4] = data[index++];
						// These five bytes hold at most ten BCD digits. For example, digits
						// 0000012345 become the string "12345".
						Array.Reverse(vector1);
						// The string holds the BCD value as a decimal number, so leading zero
						// digits are dropped.
						_vector1 = Util.BCDtoInt64(vector1).ToString();
						byte[] vector2 = new byte[7];
						vector2[0] = data[index++];
						vector2[1] = data[index++];
						vector2[2] = data[index++];
						vector2[3] = data[index++];
						vector2[4] = data[index++];
						vector2[5] = data[index++];
						vector2[6] = data[index++];
						Array.Reverse(vector2);
						// Seven BCD bytes give at most 14 digits, which fits within Int64.
						_vector2 = Util.BCDtoInt64(vector2).ToString();
						byte[] checker1 = new byte[1];
						checker1[0] = data[index++];
						// Each checker is one BCD byte turned into text, "0" to "99", with no
						// padding, so "7" is not "07".
						_checker1 = Util.BCDtoInt64(checker1).ToString();
						byte[] checker2 = new byte[1];
						checker2[0] = data[index++];
						_checker2 = Util.BCDtoInt64(checker2).ToString();
						index -= length;
						break;
					case StatusFieldType.SpecialFormatMagneticBRIVEVAN1:
						byte[] specialFormatMagneticBrivevan1 = new byte[1];
						specialFormatMagneticBrivevan1[0] = data[index++];
						_specialFormatMagneticBrivevan1 = Util.BCDtoInt64(specialFormatMagneticBrivevan1) == 1;
						index -= length;
						break;
					case StatusFieldType.SpecialFormatABA1:
						byte[] specialFormatABA1 = new byte[1];
						specialFormatABA1[0] = data[index++];
						_specialFormatABA1 = Util.BCDtoInt64(specialFormatABA1) == 1;
						index -= length;
						break;
					// This case packs three values into one record: type (1 byte), digit count (1
					// byte) and code (2 bytes), four bytes in all.
					case StatusFieldType.PersonalizationType:
						byte[] personalizationType = new byte[1];
						personalizationType[0] = data[index++];
						_personalizationType = (EPrintPointPersonalizationType)Util.BCDtoInt64(personalizationType);
						byte[] personalizationDigitsNumber = new byte[1];
						personalizationDigitsNumber[0] = data[index++];
						_personalizationDigitsNumber = (int) Util.BCDtoInt64(personalizationDigitsNumber);
						// The code is a two-byte BCD value, so it ranges from 0 to 9999.
						byte[] personalizationCode = new byte[2];
						personalizationCode[0] = data[index++];
						personalizationCode[1] = data[index++];
						Array.Reverse(personalizationCode);
						// This is the only field in the record that needs a reversed byte order,
						// because it spans two bytes.
						_personalizationCode = (int) Util.BCDtoInt64(personalizationCode);
						index -= length;
						break;
					// The card and keyboard cases each read one BCD byte. Enabled needs exactly 1,
					// and the access and authentication types are cast without checks.
					case StatusFieldType.CardEnabled:
						byte[] _card_enabled = new byte[1];
						_card_enabled[0] = data[index++];
						_card_Enabled = Util.BCDtoInt64(_card_enabled) == 1;
						index -= length;
						break;
					case StatusFieldType.CardAccessType:
						byte[] _card_accessType = new byte[1];
						_card_accessType[0] = data[index++];
						_card_AccessType = (EPrintPointAccessType)Util.BCDtoInt64(_card_accessType);
						index -= length;
						break;
					case StatusFieldType.CardAuthenticationType:
						byte[] _card_authenticationType = new byte[1];
						_card_authenticationType[0] = data[index++];
						_card_AuthenticationType = (EPrintPointAuthenticationType)Util.BCDtoInt64(_card_authenticationType);
						index -= length;
						break;
					// Stored as a short from one BCD byte. Its name does not say whether it is a
					// count of digits or a mode.
					case StatusFieldType.ShowCredentialInDisplay:
						byte[] _card_showCredentialDigitsInDisplay = new byte[1];
						_card_showCredentialDigitsInDisplay[0] = data[index++];
						_showCredentialDigitsInDisplay = (short)Util.BCDtoInt64(_card_showCredentialDigitsInDisplay);
						index -= length;
						break;
					case StatusFieldType.KeyBoardEnabled:
						byte[] _keyBoard_enabled = new byte[1];
						_keyBoard_enabled[0] = data[index++];
						_keyBoard_Enabled = Util.BCDtoInt64(_keyBoard_enabled) == 1;
						index -= length;
						break;
					case StatusFieldType.keyBoardAccessType:
						byte[] _keyBoard_accessType = new byte[1];
						_keyBoard_accessType[0] = data[index++];
						_keyBoard_AccessType = (EPrintPointAccessType)Util.BCDtoInt64(_keyBoard_accessType);
						index -= length;
						break;
					case StatusFieldType.keyBoardAuthenticationType:
						byte[] _keyBoard_authenticationType = new byte[1];
						_keyBoard_authenticationType[0] = data[index++];
						_keyBoard_AuthenticationType = (EPrintPointAuthenticationType)Util.BCDtoInt64(_keyBoard_authenticationType);
						index -= length;
						break;
					case StatusFieldType.IdentificationEnabled:
						byte[] _identification_enabled = new byte[1];
						_identification_enabled[0] = data[index++];
						_identification_Enabled = Util.BCDtoInt64(_identification_enabled) == 1;
						index -= length;
						break;
					case StatusFieldType.IdentificationAuthenticationTypeIdentification:
						byte[] _identification_authenticationTypeIdentification = new byte[1];
						_identification_authenticationTypeIdentification[0] = data[index++];
						_identification_AuthenticationTypeIdentification = (EPrintPointAuthenticationTypeIdentification)Util.BCDtoInt64(_identification_authenticationTypeIdentification);
						index -= length;
						break;
					case StatusFieldType.Authentication:
						byte[] authentication = new byte[1];
						authentication[0] = data[index++];
						_authentication = (EPrintPointBiometricAuthenticationType) Util.BCDtoInt64(authentication);
						index -= length;
						break;
					// The three bytes are reversed before decoding, the same way as every other
					// multi-byte count.
					case StatusFieldType.EmployeesCapacity:
						// Counts use three BCD bytes, so the largest value is 999999.
						byte[] employeesCapacity = new byte[3];
						employeesCapacity[0] = data[index++];
						employeesCapacity[1] = data[index++];
						employeesCapacity[2] = data[index++];
						Array.Reverse(employeesCapacity);
						_employeesCapacity = (int) Util.BCDtoInt64(employeesCapacity);
						index -= length;
						break;
					case StatusFieldType.EmployeesOccupation:
						byte[] employeesOccupation = new byte[3];
						employeesOccupation[0] = data[index++];
						employeesOccupation[1] = data[index++];
						employeesOccupation[2] = data[index++];
						Array.Reverse(employeesOccupation);
						_employeesOccupation = (int) Util.BCDtoInt64(employeesOccupation);
						index -= length;
						break;
					case StatusFieldType.CredentialsCapacity:
						byte[] credentialsCapacity = new byte[3];
						credentialsCapacity[0] = data[index++];
						credentialsCapacity[1] = data[index++];
						credentialsCapacity[2] = data[index++];
						Array.Reverse(credentialsCapacity);
						_credentialsCapacity = (int) Util.BCDtoInt64(credentialsCapacity);
						index -= length;
						break;
					case StatusFieldType.CredentialsOccupation:
						byte[] credentialsOccupation = new byte[3];
						credentialsOccupation[0] = data[index++];
						credentialsOccupation[1] = data[index++];
						credentialsOccupation[2] = data[index++];
						Array.Reverse(credentialsOccupation);
						_credentialsOccupation = (int) Util.BCDtoInt64(credentialsOccupation);
						index -= length;
						break;
					case StatusFieldType.FingerPrintCapacity:
						byte[] fingerPrintCapacity = new byte[3];
						fingerPrintCapacity[0] = data[index++];
						fingerPrintCapacity[1] = data[index++];
						fingerPrintCapacity[2] = data[index++];
						Array.Reverse(fingerPrintCapacity);
						_fingerPrintCapacity = (int) Util.BCDtoInt64(fingerPrintCapacity);
						index -= length;
						break;
					case StatusFieldType.FingerPrintOccupation:
						byte[] fingerPrintOccupation = new byte[3];
						fingerPrintOccupation[0] = data[index++];
						fingerPrintOccupation[1] = data[index++];
						fingerPrintOccupation[2] = data[index++];
						Array.Reverse(fingerPrintOccupation);
						_fingerPrintOccupation = (int) Util.BCDtoInt64(fingerPrintOccupation);
						index -= length;
						break;
					case StatusFieldType.BiometricModuleCapacity:
						byte[] biometricModuleCapacity = new byte[3];
						biometricModuleCapacity[0] = data[index++];
						biometricModuleCapacity[1] = data[index++];
						biometricModuleCapacity[2] = data[index++];
						Array.Reverse(biometricModuleCapacity);
						_biometricModuleCapacity = (int) Util.BCDtoInt64(biometricModuleCapacity);
						index -= length;
						break;
					case StatusFieldType.FaceCapacity:
						byte[] faceCapacity = new byte[3];
						faceCapacity[0] = data[index++];
						faceCapacity[1] = data[index++];
						faceCapacity[2] = data[index++];
						Array.Reverse(faceCapacity);
						_faceCapacity = (int) Util.BCDtoInt64(faceCapacity);
						index -= length;
						break;
					case StatusFieldType.FaceOccupation:
						byte[] faceOccupation = new byte[3];
						faceOccupation[0] = data[index++];
						faceOccupation[1] = data[index++];
						faceOccupation[2] = data[index++];
						Array.Reverse(faceOccupation);
						_faceOccupation = (int) Util.BCDtoInt64(faceOccupation);
						index -= length;
						break;
					case StatusFieldType.FaceModuleCapacity:
						byte[] faceModuleCapacity = new byte[3];
						faceModuleCapacity[0] = data[index++];
						faceModuleCapacity[1] = data[index++];
						faceModuleCapacity[2] = data[index++];
						Array.Reverse(faceModuleCapacity);
						_faceModuleCapacity = (int) Util.BCDtoInt64(faceModuleCapacity);
						index -= length;
						break;
					// This uses the same three-byte layout as the counts, so the result is not
					// limited to 100.
					case StatusFieldType.MRPOccupationInClustersPercentage:
						byte[] mrpOccupationInClustersPercentage = new byte[3];
						mrpOccupationInClustersPercentage[0] = data[index++];
						mrpOccupationInClustersPercentage[1] = data[index++];
						mrpOccupationInClustersPercentage[2] = data[index++];
						Array.Reverse(mrpOccupationInClustersPercentage);
						_mrpOccupationInClustersPercentage = (int) Util.BCDtoInt64(mrpOccupationInClustersPercentage);
						index -= length;
						break;
					case StatusFieldType.FinallyNSR:
						// Five BCD bytes give up to 10 digits. The result is kept as a string to
						// hold the full range without narrowing.
						byte[] finallyNSR = new byte[5];
						finallyNSR[0] = data[index++];
						finallyNSR[1] = data[index++];
						finallyNSR[2] = data[index++];
						finallyNSR[3] = data[index++];
						finallyNSR[4] = data[index++];
						Array.Reverse(finallyNSR);
						_finallyNSR = Util.BCDtoInt64(finallyNSR).ToString();
						index -= length;
						break;
					// Five bytes, up to ten digits, kept as text like FinallyNSR.
					case StatusFieldType.TotalRecordsPoint:
						byte[] totalRecordsPoint = new byte[5];
						totalRecordsPoint[0] = data[index++];
						totalRecordsPoint[1] = data[index++];
						totalRecordsPoint[2] = data[index++];
						totalRecordsPoint[3] = data[index++];
						totalRecordsPoint[4] = data[index++];
						Array.Reverse(totalRecordsPoint);
						_totalRecordsPoint = Util.BCDtoInt64(totalRecordsPoint).ToString();
						index -= length;
						break;
					case StatusFieldType.RecordsPointToCollect:
						byte[] recordsPointToCollect = new byte[5];
						recordsPointToCollect[0] = data[index++];
						recordsPointToCollect[1] = data[index++];
						recordsPointToCollect[2] = data[index++];
						recordsPointToCollect[3] = data[index++];
						recordsPointToCollect[4] = data[index++];
						Array.Reverse(recordsPointToCollect);
						_recordsPointToCollect = Util.BCDtoInt64(recordsPointToCollect).ToString();
						index -= length;
						break;
					// The two event sequence numbers use the same five-byte BCD layout as the
					// record counters above.
					case StatusFieldType.CurrentSystemEventSequentialNumber:
						byte[] currentSystemEventSequentialNumber = new byte[5];
						currentSystemEventSequentialNumber[0] = data[index++];
						currentSystemEventSequentialNumber[1] = data[index++];
						currentSystemEventSequentialNumber[2] = data[index++];
						currentSystemEventSequentialNumber[3] = data[index++];
						currentSystemEventSequentialNumber[4] = data[index++];
						Array.Reverse(currentSystemEventSequentialNumber);
						_currentSystemEventSequentialNumber = Util.BCDtoInt64(currentSystemEventSequentialNumber).ToString();
						index -= length;
						break;
					case StatusFieldType.LastSystemEventSequentialNumberCollected:
						byte[] lastSystemEventSequentialNumberCollected = new byte[5];
						lastSystemEventSequentialNumberCollected[0] = data[index++];
						lastSystemEventSequentialNumberCollected[1] = data[index++];
						lastSystemEventSequentialNumberCollected[2] = data[index++];
						lastSystemEventSequentialNumberCollected[3] = data[index++];
						lastSystemEventSequentialNumberCollected[4] = data[index++];
						Array.Reverse(lastSystemEventSequentialNumberCollected);
						_lastSystemEventSequentialNumberCollected = Util.BCDtoInt64(lastSystemEventSequentialNumberCollected).ToString();
						index -= length;
						break;
					// Master capacity and occupation follow the three-byte count layout.
					case StatusFieldType.MasterCapacity:
						byte[] masterCapacity = new byte[3];
						masterCapacity[0] = data[index++];
						masterCapacity[1] = data[index++];
						masterCapacity[2] = data[index++];
						Array.Reverse(masterCapacity);
						_masterCapacity = (int) Util.BCDtoInt64(masterCapacity);
						index -= length;
						break;
					case StatusFieldType.MasterOccupation:
						byte[] masterOccupation = new byte[3];
						masterOccupation[0] = data[index++];
						masterOccupation[1] = data[index++];
						masterOccupation[2] = data[index++];
						Array.Reverse(masterOccupation);
						_masterOccupation = (int) Util.BCDtoInt64(masterOccupation);
						index -= length;
						break;
					case StatusFieldType.PaperCompartmentHumidity:
						byte[] paperCompartmentHumidity = new byte[2];
						paperCompartmentHumidity[0] = data[index++];
						paperCompartmentHumidity[1] = data[index++];
						Array.Reverse(paperCompartmentHumidity);
						// No offset is applied. BCD 0x0450 gives 450.
						_paperCompartmentHumidity = (int) Util.BCDtoInt32(paperCompartmentHumidity);
						index -= length;
						break;
					case StatusFieldType.PaperCompartmentTemperature:
						byte[] paperCompartmentTemperature = new byte[2];
						paperCompartmentTemperature[0] = data[index++];
						paperCompartmentTemperature[1] = data[index++];
						Array.Reverse(paperCompartmentTemperature);
						// The raw BCD value carries an offset of 400, so that values below zero
						// can be sent. For example, 0425 gives 25 and 0350 gives -50.
						_paperCompartmentTemperature = (int) Util.BCDtoInt32(paperCompartmentTemperature) - 400;
						index -= length;
						break;
					case StatusFieldType.BoardTemperature:
						byte[] boardTemperature = new byte[2];
						boardTemperature[0] = data[index++];
						boardTemperature[1] = data[index++];
						Array.Reverse(boardTemperature);
						// The same 400 offset as the paper compartment applies here. BCD 0385
						// gives -15.
						_boardTemperature = (int) Util.BCDtoInt32(boardTemperature) - 400;
						index -= length;
						break;
					case StatusFieldType.XAxisAcceleration:
						byte[] xAxisAcceleration = new byte[2];
						xAxisAcceleration[0] = data[index++];
						xAxisAcceleration[1] = data[index++];
						Array.Reverse(xAxisAcceleration);
						// Unlike the temperatures, the sign comes from
						// Util.BCDToInt32NegativeValues rather than from an offset.
						_xAxisAcceleration = Util.BCDToInt32NegativeValues(xAxisAcceleration);
						index -= length;
						break;
					case StatusFieldType.YAxisAcceleration:
						byte[] yAxisAcceleration = new byte[2];
						yAxisAcceleration[0] = data[index++];
						yAxisAcceleration[1] = data[index++];
						Array.Reverse(yAxisAcceleration);
						// The Y and Z axes use the same two-byte signed decoding as X.
						_yAxisAcceleration = Util.BCDToInt32NegativeValues(yAxisAcceleration);
						index -= length;
						break;
					case StatusFieldType.ZAxisAcceleration:
						byte[] zAxisAcceleration = new byte[2];
						zAxisAcceleration[0] = data[index++];
						zAxisAcceleration[1] = data[index++];
						Array.Reverse(zAxisAcceleration);
						_zAxisAcceleration = Util.BCDToInt32NegativeValues(zAxisAcceleration);
						index -= length;
						break;
					case StatusFieldType.StatusPaperCompartmentHumidityTemperatureSensor:
						// This raw byte is cast straight to the enum without BCD decoding, unlike
						// most fields.
						_statusPaperCompartmentHumidityTemperatureSensor = (EEnabledSensorType)data[index++];
						index -= length;
						break;
					case StatusFieldType.StatusBoardTemperatureSensor:
						// The board and acceleration sensor states are also raw-byte casts with no
						// BCD step.
						_statusBoardTemperatureSensor = (EEnabledSensorType)data[index++];
						index -= length;
						break;
					case StatusFieldType.StatusAccelerationSensor:
						_statusAccelerationSensor = (EEnabledSensorType)data[index++];
						index -= length;
						break;
					case StatusFieldType.SerialNumber:
						// Nine BCD bytes hold up to 18 digits, which is within the range of Int64.
						byte[] serialNumber = new byte[9];
						serialNumber[0] = data[index++];
						serialNumber[1] = data[index++];
						serialNumber[2] = data[index++];
						serialNumber[3] = data[index++];
						serialNumber[4] = data[index++];
						serialNumber[5] = data[index++];
						serialNumber[6] = data[index++];
						serialNumber[7] = data[index++];
						serialNumber[8] = data[index++];
						Array.Reverse(serialNumber);
						_serialNumber = Util.BCDtoInt64(serialNumber).ToString();
						index -= length;
						break;
					// Six bytes give up to twelve digits. This value is not padded, so leading
					// zeros are lost.
					case StatusFieldType.SerialNumberPlate:
						byte[] serialNumberPlate = new byte[6];
						serialNumberPlate[0] = data[index++];
						serialNumberPlate[1] = data[index++];
						serialNumberPlate[2] = data[index++];
						serialNumberPlate[3] = data[index++];
						serialNumberPlate[4] = data[index++];
						serialNumberPlate[5] = data[index++];
						Array.Reverse(serialNumberPlate);
						_serialNumberPlate = Util.BCDtoInt64(serialNumberPlate).ToString();
						index -= length;
						break;
					// Three bytes for the MRP serial and four for the seal, both as unpadded
					// decimal text.
					case StatusFieldType.MRPSerialNumber:
						byte[] mrpSerialNumber = new byte[3];
						mrpSerialNumber[0] = data[index++];
						mrpSerialNumber[1] = data[index++];
						mrpSerialNumber[2] = data[index++];
						Array.Reverse(mrpSerialNumber);
						_mrpSerialNumber = Util.BCDtoInt64(mrpSerialNumber).ToString();
						index -= length;
						break;
					case StatusFieldType.MRPSealNumber:
						byte[] mrpSealNumber = new byte[4];
						mrpSealNumber[0] = data[index++];
						mrpSealNumber[1] = data[index++];
						mrpSealNumber[2] = data[index++];
						mrpSealNumber[3] = data[index++];
						Array.Reverse(mrpSealNumber);
						_mrpSealNumber = Util.BCDtoInt64(mrpSealNumber).ToString();
						index -= length;
						break;
					case StatusFieldType.FirmwareVersion:
						byte[] firmwareVersion = new byte[4];
						firmwareVersion[0] = data[index++];
						firmwareVersion[1] = data[index++];
						firmwareVersion[2] = data[index++];
						firmwareVersion[3] = data[index++];
						Array.Reverse(firmwareVersion);
						// Padded to eight digits, so leading zeros lost in the numeric conversion
						// come back. For example, 1020304 becomes "01020304".
						_firmwareVersion = Util.BCDtoInt64(firmwareVersion).ToString().PadLeft(8, char.Parse("0"));
						index -= length;
						break;
					case StatusFieldType.MACAddress:
						// Each byte is written as two uppercase hex digits with a space between
						// bytes, for example "00 1A 2B 3C 4D 5E". These bytes are not BCD.
						_macAddress = data[index++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[index++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[index++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[index++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[index++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
						_macAddress += data[index++].ToString("X").PadLeft(2, char.Parse("0"));
						index -= length;
						break;
					// Padded to eight digits like the main firmware version, so each value has a
					// fixed width.
					case StatusFieldType.MRPFirmwareVersion:
						byte[] mrpFirmwareVersion = new byte[4];
						mrpFirmwareVersion[0] = data[index++];
						mrpFirmwareVersion[1] = data[index++];
						mrpFirmwareVersion[2] = data[index++];
						mrpFirmwareVersion[3] = data[index++];
						Array.Reverse(mrpFirmwareVersion);
						_mrpFirmwareVersion = Util.BCDtoInt64(mrpFirmwareVersion).ToString().PadLeft(8, char.Parse("0"));
						index -= length;
						break;
					// The boot loader version uses the same four-byte, eight-digit padded layout.
					case StatusFieldType.BootLoaderFirmwareVersion:
						byte[] bootLoaderFirmwareVersion = new byte[4];
						bootLoaderFirmwareVersion[0] = data[index++];
						bootLoaderFirmwareVersion[1] = data[index++];
						bootLoaderFirmwareVersion[2] = data[index++];
						bootLoaderFirmwareVersion[3] = data[index++];
						Array.Reverse(bootLoaderFirmwareVersion);
						_bootLoaderFirmwareVersion = Util.BCDtoInt64(bootLoaderFirmwareVersion).ToString().PadLeft(8, char.Parse("0"));
						index -= length;
						break;
					case StatusFieldType.BiometricSensor:
						// This raw byte is cast straight to the enum. If this field is absent, the
						// initializer keeps Undefined.
						_biometricSensor = (EBiometricSensorType)data[index++];
						index -= length;
						break;
					// This is a raw-byte cast. When the record is absent, the initializer keeps
					// None.
					case StatusFieldType.FacialSensor:
						_facialSensor = (EFacialSensorType)data[index++];
						index -= length;
						break;
                    // This is a raw-byte cast. With no initializer, an absent record leaves the
                    // enum's zero value.
                    case StatusFieldType.FacialTemplateFormat:
                        _facialSensorFormatTemplate = (EFacialSensorFormatTemplateType)data[index++];
				        index -= length;
				        break;
					case StatusFieldType.BiometricSensorFirmwareVersion:
						// This string always takes 20 bytes and uses the same per-byte ANSI
						// conversion as the format strings.
						int biometricSensorFirmwareVersionSize = index + 20;
						while (index < biometricSensorFirmwareVersionSize)
						{
							// ToString on the char produces the same text as appending the char
							// directly, as the format cases do.
							_biometricSensorFirmwareVersion += Encoding.Default.GetChars(new[] { data[index++] })[0].ToString();
						}
						index -= length;
						break;
                    case StatusFieldType.FacialSensorFirmwareVersion:
				        // This is a fixed 20-byte text read like the biometric sensor version. If
				        // the code repeats, the text is appended again.
				        int _facialSensorFirmwareVersionSize = index + 20;
				        while (index < _facialSensorFirmwareVersionSize)
				        {
				            _facialSensorFirmwareVersion += Encoding.Default.GetChars(new[] {data[index++]})[0].ToString();
				        }
				        index -= length;
				        break;
                    // Advance size and cut type are each one BCD byte cast to their enum.
                    case StatusFieldType.PrinterAdvanceSize:
						byte[] printerAdvanceSize = new byte[1];
						printerAdvanceSize[0] = data[index++];
						_printerAdvanceSize = (EPrintPointAdvanceSizeType) Util.BCDtoInt64(printerAdvanceSize);
						index -= length;
						break;
					case StatusFieldType.PrinterCutType:
						byte[] printerCutType = new byte[1];
						printerCutType[0] = data[index++];
						_printerCutType = (EPrintPointCutType) Util.BCDtoInt64(printerCutType);
						index -= length;
						break;
					case StatusFieldType.SecurityLevelSagem:
						byte[] securityLevelSagem = new byte[1];
						securityLevelSagem[0] = data[index++];
						// Parsing the decoded number into a byte throws OverflowException when it
						// is above 255. That cannot happen with a single valid BCD byte.
						_securityLevelSagem = byte.Parse(Util.BCDtoInt64(securityLevelSagem).ToString());
						index -= length;
						break;
					case StatusFieldType.SecurityLevelSuprema:
						byte[] securityLevelSuprema = new byte[1];
						securityLevelSuprema[0] = data[index++];
						// The Suprema, Virdi, Secukey and Visica levels are decoded the same way.
						// Receiving a record replaces the field's initializer.
						_securityLevelSuprema = byte.Parse(Util.BCDtoInt64(securityLevelSuprema).ToString());
						index -= length;
						break;
					case StatusFieldType.SecurityLevelVirdi:
						byte[] securityLevelVirdi = new byte[1];
						securityLevelVirdi[0] = data[index++];
						_securityLevelVirdi = byte.Parse(Util.BCDtoInt64(securityLevelVirdi).ToString());
						index -= length;
						break;
					case StatusFieldType.SecurityLevelSecukey:
						byte[] securityLevelSecukey = new byte[1];
						securityLevelSecukey[0] = data[index++];
						_securityLevelSecukey = byte.Parse(Util.BCDtoInt64(securityLevelSecukey).ToString());
						index -= length;
						break;
					case StatusFieldType.SecurityLevelVisica:
						byte[] securityLevelVisica = new byte[1];
						securityLevelVisica[0] = data[index++];
						_securityLevelVisica = byte.Parse(Util.BCDtoInt64(securityLevelVisica).ToString());
						index -= length;
						break;
					case StatusFieldType.BiometricRecognition180:
						byte[] biometricRecognition180 = new byte[1];
						biometricRecognition180[0] = data[index++];
						// When this record is present, any value other than 1 turns the true
						// default into false.
						_biometricRecognition180 = (Util.BCDtoInt64(biometricRecognition180) == 1);
						index -= length;
						break;
					case StatusFieldType.EnergyPrinter:
						byte[] energyPrinter = new byte[1];
						energyPrinter[0] = data[index++];
						_energyPrinter = (EPrintPointEnergyPrinter) Util.BCDtoInt64(energyPrinter);
						index -= length;
						break;
					case StatusFieldType.LenghtBobbin:
						// This field is two bytes wide only for the PrintPointIII and REPC
						// protocols. Every other protocol sends a single byte.
						if ((_protocolType == WatchProtocolType.PrintPointIII)  || (_protocolType == WatchProtocolType.REPC))
						{
							byte[] lenghtBobbin = new byte[2];
						    lenghtBobbin[0] = data[index++];
						    lenghtBobbin[1] = data[index++];
						    Array.Reverse(lenghtBobbin);

						    // Two BCD bytes go up to 9999, which fits a short.
						    _lenghtBobbin = (short) Util.BCDtoInt64(lenghtBobbin);
						}
						else
						{
						    byte[] lenghtBobbin = new byte[1];
						    lenghtBobbin[0] = data[index++];

						    // A single BCD byte limits this value to 0 to 99.
						    _lenghtBobbin = (short) Util.BCDtoInt64(lenghtBobbin);
						}
						index -= length;
						break;
					case StatusFieldType.BatteryLevel:
						byte[] batteryLevel = new byte[1];
						batteryLevel[0] = data[index++];
						// The battery enum is cast from the decoded BCD number.
						_batteryLevel = (BatteryLevel) Util.BCDtoInt64(batteryLevel);
						index -= length;
						break;
					case StatusFieldType.FirmwareModel:
						byte[] firmwareModel = new byte[2];
						firmwareModel[0] = data[index++];
						firmwareModel[1] = data[index++];
						Array.Reverse(firmwareModel);
						// If this field is absent, the initializer keeps MiniREPSuprema.
						_firmwareType = (EFirmwareType) int.Parse(Util.BCDtoInt64(firmwareModel).ToString());
						index -= length;
						break;
					case StatusFieldType.LastAFD:
						// The field holds six timestamps: start and end for three entries. Each
						// timestamp has seven bytes in the order month, day, two-byte year, hour,
						// minute, second. That is 42 bytes in all.
						byte[] temp = new byte[1];
						temp[0] = data[index++];
						int month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						int day = int.Parse(Util.BCDtoInt64(temp).ToString());
						byte[] temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						// The two year bytes are reversed before decoding, as in the DST and clock
						// records.
						int year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						int hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						int minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						int second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        // A timestamp that cannot be built falls back to 2000-01-01. This happens
                        // independently for each of the six values.
                        try
                        {
                            _lastAFDStart1 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastAFDStart1 = new DateTime(2000, 1, 1);
                        }
						// This is the second timestamp, which starts seven bytes into the value.
						// It reuses the locals from the first one.
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastAFDEnd1 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastAFDEnd1 = new DateTime(2000, 1, 1);
                        }
                        // This is the third timestamp, at value offset 14.
                        temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastAFDStart2 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastAFDStart2 = new DateTime(2000, 1, 1);
                        }
						// This is the fourth timestamp, at value offset 21.
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastAFDEnd2 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastAFDEnd2 = new DateTime(2000, 1, 1);
                        }
                        // This is the fifth timestamp, at value offset 28.
                        temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastAFDStart3 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastAFDStart3 = new DateTime(2000, 1, 1);
                        }
						// This is the sixth and last timestamp, at value offset 35. After it the
						// cursor sits 42 bytes past the value start.
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastAFDEnd3 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastAFDEnd3 = new DateTime(2000, 1, 1);
                        }
						index -= length;
						break;
					// This has the same 42-byte layout as LastAFD. The month, day, year and time
					// variables are reused from that case.
					case StatusFieldType.LastRIM:
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastRIMStart1 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastRIMStart1 = new DateTime(2000, 1, 1);
                        }
						// This is the second RIM timestamp, starting seven bytes into the value.
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastRIMEnd1 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastRIMEnd1 = new DateTime(2000, 1, 1);
                        }
                        // This is the third RIM timestamp, at value offset 14.
                        temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastRIMStart2 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastRIMStart2 = new DateTime(2000, 1, 1);
                        }
						// This is the fourth RIM timestamp, at value offset 21.
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastRIMEnd2 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastRIMEnd2 = new DateTime(2000, 1, 1);
                        }
                        // This is the fifth RIM timestamp, at value offset 28.
                        temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastRIMStart3 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastRIMStart3 = new DateTime(2000, 1, 1);
                        }
						// This is the sixth RIM timestamp, at value offset 35.
						temp = new byte[1];
						temp[0] = data[index++];
						month = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						day = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp1 = new byte[2];
						temp1[0] = data[index++];
						temp1[1] = data[index++];
						Array.Reverse(temp1);
						year = int.Parse(Util.BCDtoInt64(temp1).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						hour = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						minute = int.Parse(Util.BCDtoInt64(temp).ToString());
						temp = new byte[1];
						temp[0] = data[index++];
						second = int.Parse(Util.BCDtoInt64(temp).ToString());
                        try
                        {
                            _lastRIMEnd3 = new DateTime(year, day, month, hour, minute, second);
                        }
                        catch
                        {
                            _lastRIMEnd3 = new DateTime(2000, 1, 1);
                        }
						index -= length;
						break;
					case StatusFieldType.TimeUtilyBattery:
						// Four bytes hold up to eight BCD digits, which stays well within int
						// range.
						byte[] timeUtilyBattery = new byte[4];
						timeUtilyBattery[0] = data[index++];
						timeUtilyBattery[1] = data[index++];
						timeUtilyBattery[2] = data[index++];
						timeUtilyBattery[3] = data[index++];
						Array.Reverse(timeUtilyBattery);
						_timeUtilyBattery = (int) Util.BCDtoInt64(timeUtilyBattery);
						index -= length;
						break;
                    case StatusFieldType.BobbinState:
						byte[] bobbinState = new byte[1];
						bobbinState[0] = data[index++];
						// Like the other state enums except MRPState, this cast keeps values that
						// have no named member.
						_bobbinState = (BobbinStateType) Util.BCDtoInt64(bobbinState);
						index -= length;
						break;
					case StatusFieldType.MRPState:
						// Becomes true only when the decoded value matches the name of a declared
						// member.
						bool isHave = false;
						byte[] mrpState = new byte[1];
						mrpState[0] = data[index++];
						// Any BCD value is accepted by the cast. The loop below maps values with
						// no named member to Unknown.
						_mrpState = (MRPStateType) Util.BCDtoInt64(mrpState);

						// The names are compared, not the numbers. A value of 99 with no member
						// prints as "99", matches nothing and is replaced with Unknown.
						foreach (MRPStateType state in Enum.GetValues(typeof (MRPStateType)))
						{
							// An undefined enum value prints as its digits, which never match a
							// member name. That is how a missing match is detected.
							if (state.ToString() == _mrpState.ToString())
							{
								isHave = true;
								break;
							}
						}

						if (isHave == false)
						{
							_mrpState = MRPStateType.Unknown;
						}

						index -= length;
						break;
					case StatusFieldType.REPState:
						byte[] repState = new byte[1];
						repState[0] = data[index++];
						// Unlike MRPState, an undefined value here is kept as a bare number.
						_repState = (REPStateType) Util.BCDtoInt64(repState);
						index -= length;
						break;
					case StatusFieldType.AFDGeneration:
						byte[] afdGeneration = new byte[1];
						afdGeneration[0] = data[index++];
						_afdGeneration = (AFDGenerationType) Util.BCDtoInt64(afdGeneration);
						index -= length;
						break;
					case StatusFieldType.RIMGeneration:
						byte[] rimGeneration = new byte[1];
						rimGeneration[0] = data[index++];
						_rimGeneration = (RIMGenerationType) Util.BCDtoInt64(rimGeneration);
						index -= length;
						break;
					case StatusFieldType.AlimentationType:
						byte[] alimentationType = new byte[1];
						alimentationType[0] = data[index++];
						_alimentationType = (AlimentationType) Util.BCDtoInt64(alimentationType);
						index -= length;
						break;
					case StatusFieldType.HasNewFingerprints:
						byte[] hasNewFingerprints = new byte[1];
						hasNewFingerprints[0] = data[index++];
						// Both of these flags need exactly BCD 1. Any other value reads as false.
						_hasNewFingerprints = (Util.BCDtoInt64(hasNewFingerprints) == 1);
						index -= length;
						break;
					case StatusFieldType.HasMarkingPoints:
						byte[] hasMarkingPoints = new byte[1];
						hasMarkingPoints[0] = data[index++];
						_hasMarkingPoints = (Util.BCDtoInt64(hasMarkingPoints) == 1);
						index -= length;
						break;
					case StatusFieldType.PowerSupplyVoltage:
						byte[] powerSupplyVoltage = new byte[2];
						powerSupplyVoltage[0] = data[index++];
						powerSupplyVoltage[1] = data[index++];
						Array.Reverse(powerSupplyVoltage);
						// This value has no offset or scaling. BCD 1250 gives 1250.
						_powerSupplyVoltage = (int) Util.BCDtoInt32(powerSupplyVoltage);
						index -= length;
						break;
					case StatusFieldType.PowerSupplyType:
						// This raw byte is cast straight to the enum without BCD decoding.
						byte internalPowerSupplyType = data[index++];
						_powerSupplyType = (EPowerSupplyType) internalPowerSupplyType;
						index -= length;
						break;
					case StatusFieldType.NoBreakBatteryVoltage:
						byte[] noBreakBatteryVoltage = new byte[2];
						noBreakBatteryVoltage[0] = data[index++];
						noBreakBatteryVoltage[1] = data[index++];
						Array.Reverse(noBreakBatteryVoltage);
						// The no-break battery voltage and percentage use the same unscaled
						// two-byte BCD layout as the supply voltage.
						_noBreakBatteryVoltage = (int) Util.BCDtoInt32(noBreakBatteryVoltage);
						index -= length;
						break;
					case StatusFieldType.NoBreakBatteryPercentage:
						byte[] noBreakBatteryPercentage = new byte[2];
						noBreakBatteryPercentage[0] = data[index++];
						noBreakBatteryPercentage[1] = data[index++];
						Array.Reverse(noBreakBatteryPercentage);
						_noBreakBatteryPercentage = (int) Util.BCDtoInt32(noBreakBatteryPercentage);
						index -= length;
						break;
					case StatusFieldType.RtcBatteryMinutesUsage:
						byte[] rtcBatteryMinutesUsage = new byte[4];
						rtcBatteryMinutesUsage[0] = data[index++];
						rtcBatteryMinutesUsage[1] = data[index++];
						rtcBatteryMinutesUsage[2] = data[index++];
						rtcBatteryMinutesUsage[3] = data[index++];
						Array.Reverse(rtcBatteryMinutesUsage);
						// Eight BCD digits are kept as a string.
						_rtcBatteryMinutesUsage = Util.BCDtoInt64(rtcBatteryMinutesUsage).ToString();
						index -= length;
						break;
					case StatusFieldType.ViolationStatus:
						byte violationStatusByte = data[index++];
						// Any non-zero byte sets InMaintenance. Nothing in this class clears it
						// again.
						if (violationStatusByte != 0) _inMaintenance = true;
						// Bits 0 to 6 are mapped one-to-one to flags. Bit 7 does not set any of
						// them, but it still sets InMaintenance.
						_violationPowerOutageSensorCaseMicrocontroller = Util.BitMask(violationStatusByte, 0);
						// Each flag is set from its own bit, so several flags can be true at once.
						_violationResetSWIMPin = Util.BitMask(violationStatusByte, 1);
						_violationForcedMainMicrocontroller = Util.BitMask(violationStatusByte, 2);
						_violationSensor1 = Util.BitMask(violationStatusByte, 3);
						_violationSensor2 = Util.BitMask(violationStatusByte, 4);
						_violationFirstExecutionSensorCaseMicrocontroller = Util.BitMask(violationStatusByte, 5);
						_violationLostCommunicationMainMicrocontrollerSensorCaseMicrocontroller = Util.BitMask(violationStatusByte, 6);
						index -= length;
						break;
					case StatusFieldType.ViolationSensorStatus:
						byte violationSensorStatusByte = data[index++];
						// Each hex nibble belongs to one sensor, and F means not violated. For
						// example, 0xF3 gives sensor1 not violated and sensor2 violated.
						_sensor1Violated = (!violationSensorStatusByte.ToString("X2").ToUpper()[0].Equals('F'));
						// "X2" always yields two hex digits, so indexes 0 and 1 exist. Sensor 1
						// uses the high nibble and sensor 2 the low one.
						_sensor2Violated = (!violationSensorStatusByte.ToString("X2").ToUpper()[1].Equals('F'));
						index -= length;
						break;
				}

				// For a known code, the cursor is at the value start when it gets here, so this
				// moves it to the next header. For an unknown code it skips the whole value.
				index += length;
			}
		}

		/// <summary>
		/// The values are the decimal field codes decoded from the wire. They must match the
		/// device's codes exactly, because their declaration order does not matter.
		/// </summary>
		private enum StatusFieldType
		{
			/// <summary>
			/// The 1000 block covers the clock settings: DST, the clock itself (1001, listed
			/// further down) and the time zone.
			/// </summary>
			DST = 1000,
			TimezoneGMT = 1002,
			/// <summary>
			/// Each reader pairs an enable code ending in 0 with a format code ending in 1, for
			/// example 2000 with 2001 and 2190 with 2191.
			/// </summary>
			Enabled2Of5Intercalary = 2000,
			Enabled2of5Brivevan = 2020,
			Enabled3Of9 = 2030,
			EnabledMagneticBRIVEVAN = 2040,
			EnabledABA = 2050,
			EnabledWiegand26Bits = 2060,
			EnabledWiegand34Bits = 2190,
			EnableEan13 = 2100,
			EnabledWiegand35Bits = 2080,
			EnabledSpecialWiegand32Bits = 2063,
			EnabledSpecialWiegand44Bits = 2064,
			EnabledWiegandParityRead = 2062,
			SmartCardUseType = 2070,
			Wiegand37BitsUseType = 2090,
			SmartCardSector = 2170,
			SmartCardBlock = 2171,
			SmartCardOffSet = 2172,
			SmartCardDigitsNumber = 2174,
			Format2Of5Intercalary = 2001,
			Format2of5Brivevan = 2021,
			Format3Of9 = 2031,
			FormatMagneticBRIVEVAN = 2041,
			FormatABA = 2051,
			FormatWiegand26Bits = 2061,
			FormatWiegand34Bits = 2191,
			FormatEan13 = 2101,
			FormatWiegand35Bits = 2081,
			FormatWiegand37Bits = 2091,
			FormatSmartCard = 2071,
			/// <summary>
			/// These settings codes sit between the reader pairs, at 2002, 2004, 2043 and 2053.
			/// </summary>
			EncryptionType = 2002,
			SpecialFormatMagneticBRIVEVAN1 = 2043,
			SpecialFormatABA1 = 2053,
			PersonalizationType = 2004,
			/// <summary>
			/// The 3000 block covers card, keyboard and identification access settings.
			/// </summary>
			CardEnabled = 3000,
			CardAccessType = 3010,
			CardAuthenticationType = 3020,
            ShowCredentialInDisplay = 3030,
            KeyBoardEnabled = 3100,
			keyBoardAccessType = 3110,
			keyBoardAuthenticationType = 3120,
			IdentificationEnabled = 3200,
			IdentificationAuthenticationTypeIdentification = 3220,
			Authentication = 4000,
			/// <summary>
			/// The 5000 block holds storage counts and record counters. The 5100 block holds sensor
			/// readings.
			/// </summary>
			EmployeesCapacity = 5000,
			EmployeesOccupation = 5010,
			CredentialsCapacity = 5020,
			CredentialsOccupation = 5030,
			FingerPrintCapacity = 5040,
			FingerPrintOccupation = 5050,
			BiometricModuleCapacity = 5041,
			FaceCapacity = 5042,
			FaceModuleCapacity = 5043,
			FaceOccupation = 5051,
			MRPOccupationInClustersPercentage = 5060,
			FinallyNSR = 5070,
			TotalRecordsPoint = 5071,
			RecordsPointToCollect = 5072,
            CurrentSystemEventSequentialNumber = 5073,
            LastSystemEventSequentialNumberCollected = 5074,
            MasterCapacity = 5080,
			MasterOccupation = 5090,
			/// <summary>
			/// The 6000 block covers identification of the device and its modules.
			/// </summary>
			SerialNumber = 6000,
			SerialNumberPlate = 6010,
			MRPSerialNumber = 6011,
			MRPSealNumber = 6012,
			FirmwareVersion = 6020,
			MACAddress = 6030,
			MRPFirmwareVersion = 6040,
			BootLoaderFirmwareVersion = 6050,
			BiometricSensor = 6060,
			BiometricSensorFirmwareVersion = 6061,
            FacialSensor = 6063,
            FacialTemplateFormat = 6064,
            FacialSensorFirmwareVersion = 6065,
			PaperCompartmentHumidity = 5100,
			PaperCompartmentTemperature = 5110,
			BoardTemperature = 5120,
			XAxisAcceleration = 5130,
			YAxisAcceleration = 5131,
			ZAxisAcceleration = 5132,
			StatusPaperCompartmentHumidityTemperatureSensor = 5140,
			StatusBoardTemperatureSensor = 5141,
			StatusAccelerationSensor = 5142,
			/// <summary>
			/// The printer settings use the 7000 block, and the biometric security levels use 4001
			/// to 4007.
			/// </summary>
			PrinterAdvanceSize = 7000,
			PrinterCutType = 7010,
			SecurityLevelSagem = 4001,
			SecurityLevelSuprema = 4002,
			BiometricRecognition180 = 4004,
			SecurityLevelVirdi = 4005,
			SecurityLevelSecukey = 4006,
            SecurityLevelVisica = 4007,
            EnergyPrinter = 7020,
			LenghtBobbin = 7030,
			/// <summary>
			/// The 8000 block holds runtime state, and the 9000 block holds power data.
			/// </summary>
			BatteryLevel = 8009,
			TimeUtilyBattery = 8010,
			DataAndTime = 1001,
			BobbinState = 8000,
			HasNewFingerprints = 8001,
			HasMarkingPoints = 8002,
			MRPState = 8004,
			REPState = 8005,
			AFDGeneration = 8006,
			RIMGeneration = 8007,
			AlimentationType = 8008,
			PowerSupplyVoltage = 9000,
			PowerSupplyType = 9010,
			NoBreakBatteryVoltage = 9020,
			NoBreakBatteryPercentage = 9030,
			RtcBatteryMinutesUsage = 9040,
			FirmwareModel = 8011,
			LastAFD = 8012,
			LastRIM = 8013,
			ViolationStatus = 8014,
			ViolationSensorStatus = 8015,
		}


		/// <summary>
		/// Zero when the message has no TimezoneGMT record. Negative values come from bit 7 of the
		/// raw byte.
		/// </summary>
		public int TimeZoneGmt
		{
			get { return _timeZoneGmt; }
		}

		/// <summary>
		/// Returns 2000-01-01 when the device sent an impossible date, and year 1 when no DST
		/// record was sent.
		/// </summary>
		public DateTime DSTStart
		{
			get { return _dstStart; }
		}

		public DateTime DSTEnd
		{
			get { return _dstEnd; }
		}

		/// <summary>
		/// Each reader flag is true only when its record held exactly BCD 1.
		/// </summary>
		public bool Enabled_2Of5Intercalary
		{
			get { return _enabled_2Of5Intercalary; }
		}

		public bool Enabled_2of5Brivevan
		{
			get { return _enabled_2of5Brivevan; }
		}

		public bool Enabled_3Of9
		{
			get { return _enabled_3Of9; }
		}

		public bool Enabled_MagneticBRIVEVAN
		{
			get { return _enabled_MagneticBRIVEVAN; }
		}

		public bool Enabled_ABA
		{
			get { return _enabled_ABA; }
		}

		public bool Enabled_Wiegand26Bits
		{
			get { return _enabled_Wiegand26Bits; }
		}

		public bool Enabled_Wiegand34Bits
		{
			get { return _enabled_Wiegand34Bits; }
		}

		public bool Enabled_Ean13
		{
			get { return _enabled_Ean13; }
		}

		public bool Enabled_Wiegand35Bits
		{
			get { return _enabled_Wiegand35Bits; }
		}

		public bool Enabled_SpecialWiegand32Bits
		{
			get { return _enabled_SpecialWiegand32Bits; }
		}

		public bool Enabled_SpecialWiegand44Bits
		{
			get { return _enabled_SpecialWiegand44Bits; }
		}

		public bool EnabledWiegandParityRead
		{
			get { return _enabledWiegandParityRead; }
		}

		/// <summary>
		/// This enum, like most below, may hold a number with no named member, because the parser
		/// casts without checking.
		/// </summary>
		public EPrintPointSmartCardUseType SmartCardUseType
		{
			get { return _smartCardUseType; }
		}

		public EPrintPointWiegand37BitsUseType Wiegand37BitsUseType
		{
			get { return _wiegand37BitsUseType; }
		}

		public short SmartCardSector
		{
			get { return _smartCardSector; }
		}

		public short SmartCardBlock
		{
			get { return _smartCardBlock; }
		}

		public short SmartCardOffSet
		{
			get { return _smartCardOffSet; }
		}

		public short SmartCardDigitsNumber
		{
			get { return _smartCardDigitsNumber; }
		}

		/// <summary>
		/// Returns null when the device did not send this format. Callers should check before using
		/// string members.
		/// </summary>
		public string Format_2Of5Intercalary
		{
			get { return _format_2Of5Intercalary; }
		}

		public string Format_2of5Brivevan
		{
			get { return _format_2of5Brivevan; }
		}

		public string Format_3Of9
		{
			get { return _format_3Of9; }
		}

		public string Format_MagneticBRIVEVAN
		{
			get { return _format_MagneticBRIVEVAN; }
		}

		public string Format_ABA
		{
			get { return _format_ABA; }
		}

		public string Format_Wiegand26Bits
		{
			get { return _format_Wiegand26Bits; }
		}

		public string Format_Wiegand34Bits
		{
			get { return _format_Wiegand34Bits; }
		}

		public string Format_Ean13
		{
			get { return _format_Ean13; }
		}

		public string Format_Wiegand35Bits
		{
			get { return _format_Wiegand35Bits; }
		}

		public string Format_Wiegand37Bits
		{
			get { return _format_Wiegand37Bits; }
		}

		public string Format_SmartCard
		{
			get { return _format_SmartCard; }
		}

		public EPrintPointEncryptionType EncryptionType
		{
			get { return _encryptionType; }
		}

		/// <summary>
		/// Returns the decoded number as text. Leading zeros from the wire do not appear.
		/// </summary>
		public string Vector1
		{
			get { return _vector1; }
		}

		public string Vector2
		{
			get { return _vector2; }
		}

		public string Checker1
		{
			get { return _checker1; }
		}

		public string Checker2
		{
			get { return _checker2; }
		}

		public bool SpecialFormatMagneticBrivevan1
		{
			get { return _specialFormatMagneticBrivevan1; }
		}

		public bool SpecialFormatABA1
		{
			get { return _specialFormatABA1; }
		}

		/// <summary>
		/// This is one of the few properties that can be written after parsing. Assigning it
		/// replaces the value decoded from the device.
		/// </summary>
		public EPrintPointPersonalizationType PersonalizationType
		{
			get { return _personalizationType; }
            set { _personalizationType = value; }
		}

		/// <summary>
		/// This setter accepts any int, though the device field is one BCD byte.
		/// </summary>
		public int PersonalizationDigitsNumber
		{
			get { return _personalizationDigitsNumber;}
            set { _personalizationDigitsNumber = value;}
		}

		/// <summary>
		/// This setter accepts any int. Parsed values lie between 0 and 9999.
		/// </summary>
		public int PersonalizationCode
		{
			get { return _personalizationCode; }
            set { _personalizationCode = value; }
		}

		public bool Card_Enabled
		{
			get { return _card_Enabled; }
		}

		public EPrintPointAccessType Card_AccessType
		{
			get { return _card_AccessType; }
		}

		public EPrintPointAuthenticationType Card_AuthenticationType
		{
			get { return _card_AuthenticationType; }
		}

        public short ShowCredentialDigitsInDisplay
        {
            get { return _showCredentialDigitsInDisplay; }
        }

		public bool KeyBoard_Enabled
		{
			get { return _keyBoard_Enabled; }
		}

		public EPrintPointAccessType KeyBoard_AccessType
		{
			get { return _keyBoard_AccessType; }
		}

		public EPrintPointAuthenticationType KeyBoard_AuthenticationType
		{
			get { return _keyBoard_AuthenticationType; }
		}

		public bool Identification_Enabled
		{
			get { return _identification_Enabled; }
		}

		public EPrintPointAuthenticationTypeIdentification Identification_AuthenticationTypeIdentification
		{
			get { return _identification_AuthenticationTypeIdentification; }
		}

		public EPrintPointBiometricAuthenticationType Authentication
		{
			get { return _authentication; }
		}

		/// <summary>
		/// Each count is between 0 and 999999 when parsed, and 0 when absent.
		/// </summary>
		public int EmployeesCapacity
		{
			get { return _employeesCapacity; }
		}

		public int EmployeesOccupation
		{
			get { return _employeesOccupation; }
		}

		public int CredentialsCapacity
		{
			get { return _credentialsCapacity; }
		}

		public int CredentialsOccupation
		{
			get { return _credentialsOccupation; }
		}

		public int FingerPrintCapacity
		{
			get { return _fingerPrintCapacity; }
		}

		public int FingerPrintOccupation
		{
			get { return _fingerPrintOccupation; }
		}

		public int BiometricModuleCapacity
		{
			get { return _biometricModuleCapacity; }
		}

		public int FaceCapacity
		{
			get { return _faceCapacity; }
		}

		public int FaceOccupation
		{
			get { return _faceOccupation; }
		}

		public int FaceModuleCapacity
		{
			get { return _faceModuleCapacity; }
		}

		/// <summary>
		/// Returns Undefined unless the device sent a BiometricSensor record.
		/// </summary>
		public EBiometricSensorType BiometricSensor
		{
			get { return _biometricSensor; }
		}

		public int MRPOccupationInClustersPercentage
		{
			get { return _mrpOccupationInClustersPercentage; }
		}

		/// <summary>
		/// Returns null when the device did not send the field.
		/// </summary>
		public string FinallyNSR
		{
			get { return _finallyNSR; }
		}

		/// <summary>
		/// The two record-point counters can be overwritten by callers. The parser only sets them
		/// from decimal digits.
		/// </summary>
		public string TotalRecordsPoint
		{
			get { return _totalRecordsPoint; }
            set { _totalRecordsPoint = value; }
		}

		public string RecordsPointToCollect
		{
			get { return _recordsPointToCollect; }
            set { _recordsPointToCollect = value; }
		}

		public int MasterCapacity
		{
			get { return _masterCapacity; }
		}

		public int MasterOccupation
		{
			get { return _masterOccupation; }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
		}

		public string SerialNumberPlate
		{
			get { return _serialNumberPlate; }
		}

		public string MRPSerialNumber
		{
			get { return _mrpSerialNumber; }
		}

		public string MRPSealNumber
		{
			get { return _mrpSealNumber; }
		}

		/// <summary>
		/// Eight characters when present, padded with leading zeros.
		/// </summary>
		public string FirmwareVersion
		{
			get { return _firmwareVersion; }
		}

		/// <summary>
		/// Returns uppercase hex pairs separated by spaces. It is not converted to another MAC
		/// format.
		/// </summary>
		public string MACAddress
		{
			get { return _macAddress; }
		}

		public string MRPFirmwareVersion
		{
			get { return _mrpFirmwareVersion; }
		}

		public string BootLoaderFirmwareVersion
		{
			get { return _bootLoaderFirmwareVersion; }
		}

		/// <summary>
		/// Returns the 20-character text read from the device, including any padding bytes.
		/// </summary>
		public string BiometricSensorFirmwareVersion
		{
			get { return _biometricSensorFirmwareVersion; }
		}

	    /// <summary>
	    /// The property name carries a Type suffix that the field lacks. It returns None when the
	    /// record is absent.
	    /// </summary>
	    public EFacialSensorType FacialSensorType
	    {
	        get { return _facialSensor; }
	    }

	    public EFacialSensorFormatTemplateType FacialSensorFormatTemplateType
	    {
            get { return _facialSensorFormatTemplate; }
	    }

	    public string FacialSensorFirmwareVersion
	    {
	        get { return _facialSensorFirmwareVersion; }
	    }

		public EPrintPointAdvanceSizeType PrinterAdvanceSize
		{
			get { return _printerAdvanceSize; }
		}

		/// <summary>
		/// Returns 0 when absent. The Virdi, Secukey and Visica properties return their field
		/// initializers instead.
		/// </summary>
		public byte SecurityLevelSuprema
		{
			get { return _securityLevelSuprema; }
		}

		public byte SecurityLevelSagem
		{
			get { return _securityLevelSagem; }
		}

		public byte SecurityLevelVirdi
		{
			get { return _securityLevelVirdi; }
		}

		public byte SecurityLevelSecukey
		{
			get { return _securityLevelSecukey; }
		}

        public byte SecurityLevelVisica
		{
			get { return _securityLevelVisica; }
		}

		/// <summary>
		/// Returns true when the device never sent the record.
		/// </summary>
		public bool BiometricRecognition180
		{
			get { return _biometricRecognition180; }
		}

		public EPrintPointEnergyPrinter EnergyPrinter
		{
			get { return _energyPrinter; }
		}

		/// <summary>
		/// Returns MiniREPSuprema when the FirmwareModel record is absent.
		/// </summary>
		public EFirmwareType FirmwareType
		{
			get { return _firmwareType; }
		}

		/// <summary>
		/// Two BCD bytes for PrintPointIII and REPC, and one for every other protocol.
		/// </summary>
		public short LenghtBobbin
		{
			get { return _lenghtBobbin; }
		}

		/// <summary>
		/// No case in the parser assigns this field, so it always returns 0.
		/// </summary>
		public byte LevelBattery
		{
			get { return _levelBattery; }
		}

		/// <summary>
		/// This is the battery time decoded from four BCD bytes. LevelBattery does not reflect it.
		/// </summary>
		public int TimeUtilyBattery
		{
			get { return _timeUtilyBattery; }
		}

		public EPrintPointCutType PrinterCutType
		{
			get { return _printerCutType; }
		}

		/// <summary>
		/// Returns midnight of 2000-01-01 for an invalid clock value, and year 1 when the record is
		/// absent.
		/// </summary>
		public DateTime DataAndTime
		{
			get { return _dataAndTime; }
		}

		public BobbinStateType BobbinState
		{
			get { return _bobbinState; }
		}

		public bool HasNewFingerprints
		{
			get { return _hasNewFingerprints; }
		}

		public bool HasMarkingPoints
		{
			get { return _hasMarkingPoints; }
		}

		/// <summary>
		/// Returns Unknown instead of an undefined number when the device value has no member.
		/// </summary>
		public MRPStateType MRPState
		{
			get { return _mrpState; }
		}

		public REPStateType REPState
		{
			get { return _repState; }
		}

		public AFDGenerationType AFDGeneration
		{
			get { return _afdGeneration; }
		}

		/// <summary>
		/// The RIM generation, power source and battery level can all be overwritten after parsing.
		/// </summary>
		public RIMGenerationType RIMGeneration
		{
			get { return _rimGeneration; }
            set { _rimGeneration = value; }
		}

		public AlimentationType AlimentationType
		{
			get { return _alimentationType; }
            set { _alimentationType = value; }
		}

		public BatteryLevel BatteryLevel
		{
			get { return _batteryLevel; }
            set { _batteryLevel = value; }
		}

		/// <summary>
		/// All twelve AFD and RIM timestamps have setters, so callers can replace the parsed
		/// values.
		/// </summary>
		public DateTime LastAFDStart1
		{
			get { return _lastAFDStart1; }
            set { _lastAFDStart1 = value; }
		}

		public DateTime LastAFDEnd1
		{
			get { return _lastAFDEnd1; }
            set { _lastAFDEnd1 = value; }
		}

		public DateTime LastAFDStart2
		{
			get { return _lastAFDStart2; }
            set { _lastAFDStart2 = value; }
		}

		public DateTime LastAFDEnd2
		{
			get { return _lastAFDEnd2; }
            set { _lastAFDEnd2 = value; }
		}

		public DateTime LastAFDStart3
		{
			get { return _lastAFDStart3; }
            set { _lastAFDStart3 = value; }
		}

		public DateTime LastAFDEnd3
		{
			get { return _lastAFDEnd3; }
            set { _lastAFDEnd3 = value; }
		}

		public DateTime LastRIMStart1
		{
			get { return _lastRIMStart1; }
            set { _lastRIMStart1 = value; }
		}

		public DateTime LastRIMEnd1
		{
			get { return _lastRIMEnd1; }
            set { _lastRIMEnd1 = value; }
		}

		public DateTime LastRIMStart2
		{
			get { return _lastRIMStart2; }
            set { _lastRIMStart2 = value; }
		}

		public DateTime LastRIMEnd2
		{
			get { return _lastRIMEnd2; }
            set { _lastRIMEnd2 = value; }
		}

		public DateTime LastRIMStart3
		{
			get { return _lastRIMStart3; }
            set { _lastRIMStart3 = value; }
		}

		public DateTime LastRIMEnd3
		{
			get { return _lastRIMEnd3; }
            set { _lastRIMEnd3 = value; }
		}

        /// <summary>
        /// Returns null when the device omitted the field.
        /// </summary>
        public string CurrentSystemEventSequentialNumber
        {
            get { return _currentSystemEventSequentialNumber; }
        }

        public string LastSystemEventSequentialNumberCollected
        {
            get { return _lastSystemEventSequentialNumberCollected; }
        }

        /// <summary>
        /// Returned as decoded from BCD with no offset or scaling.
        /// </summary>
        public int PaperCompartmentHumidity
		{
			get { return _paperCompartmentHumidity;}
		}
		
		/// <summary>
		/// The 400 offset has already been removed, so this can be negative.
		/// </summary>
		public int PaperCompartmentTemperature
		{
			get { return _paperCompartmentTemperature; }
		}

		public int BoardTemperature
		{
			get { return _boardTemperature; }
		}

		/// <summary>
		/// Signed values from BCDToInt32NegativeValues. Zero is also returned when the record is
		/// absent.
		/// </summary>
		public int XAxisAcceleration
		{
			get { return _xAxisAcceleration; }
		}

		public int YAxisAcceleration
		{
			get { return _yAxisAcceleration; }
		}

		public int ZAxisAcceleration
		{
			get { return _zAxisAcceleration; }
		}

		/// <summary>
		/// The property names drop the Status prefix that the fields and record codes use.
		/// </summary>
		public EEnabledSensorType PaperCompartmentHumidityTemperatureSensor
		{
			get { return _statusPaperCompartmentHumidityTemperatureSensor; }
		}

		public EEnabledSensorType BoardTemperatureSensor
		{
			get { return _statusBoardTemperatureSensor; }
		}

		public EEnabledSensorType AccelerationSensor
		{
			get { return _statusAccelerationSensor; }
		}

		/// <summary>
		/// Returned as the raw BCD number, with no unit conversion.
		/// </summary>
		public int PowerSupplyVoltage
		{
			get { return _powerSupplyVoltage;}
		}

		public EPowerSupplyType PowerSupplyType
		{
			get { return _powerSupplyType; }
		}

		public int NoBreakBatteryVoltage
		{
			get { return _noBreakBatteryVoltage; }
		}

		public int NoBreakBatteryPercentage
		{
			get { return _noBreakBatteryPercentage; }
		}

		/// <summary>
		/// Decimal text from four BCD bytes, or null when absent.
		/// </summary>
		public string RtcBatteryMinutesUsage
		{
			get { return _rtcBatteryMinutesUsage;}
		}

		/// <summary>
		/// True when the ViolationStatus byte was non-zero, even if only bit 7 was set.
		/// </summary>
		public bool InMaintenance
		{
			get { return _inMaintenance; }
		}

		public bool ViolationPowerOutageSensorCaseMicrocontroller
		{
			get { return _violationPowerOutageSensorCaseMicrocontroller; }
		}

		public bool ViolationResetSWIMPin
		{
			get { return _violationResetSWIMPin; }
		}

		public bool ViolationForcedMainMicrocontroller
		{
			get { return _violationForcedMainMicrocontroller; }
		}

		public bool ViolationSensor1
		{
			get { return _violationSensor1; }
		}

		public bool ViolationSensor2
		{
			get { return _violationSensor2; }
		}

		public bool ViolationFirstExecutionSensorCaseMicrocontroller
		{
			get { return _violationFirstExecutionSensorCaseMicrocontroller; }
		}

		public bool ViolationLostCommunicationMainMicrocontrollerSensorCaseMicrocontroller
		{
			get { return _violationLostCommunicationMainMicrocontrollerSensorCaseMicrocontroller; }
		}

		/// <summary>
		/// True unless the high hex digit of ViolationSensorStatus was F.
		/// </summary>
		public bool Sensor1Violated
		{
			get { return _sensor1Violated; }
		}

		public bool Sensor2Violated
		{
			get { return _sensor2Violated; }
		}
		
		/// <summary>
		/// This message is only decoded from the device and never encoded. Calling GetData on it
		/// throws NotSupportedException.
		/// </summary>
		public override byte[] GetData()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Lists every public instance property declared on this class, including unparsed ones.
		/// Reflection does not guarantee the order, and null values print as empty.
		/// </summary>
		public override string ToString()
		{
			// The heading line comes first, then one "Name: value" line per property.
			StringBuilder strb = new StringBuilder();
			strb.AppendLine("PrintPoint StatusMessage");
			// DeclaredOnly leaves out properties inherited from AbstractMessage, so only this
			// class's status values are listed.
			foreach (var property in GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
			{
				// The null argument is the index list, which none of these properties take.
				object value = property.GetValue(this, null);
				// Enums print their member name, or the bare number when undefined. DateTime
				// values use the current culture's format.
				strb.AppendLine(string.Format("{0}: {1}", property.Name, value == null ? string.Empty : value.ToString()));
			}
			return strb.ToString();
		}
	}
}
