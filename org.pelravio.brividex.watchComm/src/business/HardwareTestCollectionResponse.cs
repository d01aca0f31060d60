/*
 * Decodes a device's hardware test collection reply from a raw byte array into read-only
 * properties, one per test target, and renders them as text. The internal constructor does all the
 * work: it reads two header bytes, an optional test-type byte, and then a run of device records,
 * each of which sets at most one result field. Nothing else writes the fields, so the object does
 * not change once it is built. The message can only be read, not encoded: GetData refuses to
 * produce bytes, and ToString lists every field, including those that no record set.
 */
using System;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl;

namespace org.pelravio.brividex.watchComm.business
{

    /// <summary>
    /// Resposta de coleta dos testes de hardware.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.Guid("3F248905-DC47-4c45-9335-7FB2D02FE288")]
    public class HardwareTestCollectionResponse : AbstractMessage
    {
        #region Variables

        /// <summary>
        /// Header values taken from the first two bytes of the payload; both are set on every
        /// construction that does not throw.
        /// </summary>
        private short _logSequence;
        private short _logsCount;
        /// <summary>
        /// Read from the third byte only when the payload has one; otherwise it keeps the enum's
        /// zero value.
        /// </summary>
        private EPrintPointHardwareTestType _hardwareTestType;
        /// <summary>
        /// One result per device kind. Each is written only by its own case in the constructor's
        /// record loop. A device absent from the payload keeps the enum's zero value, and a device
        /// that appears in several records keeps the value from its last record.
        /// </summary>
        private EPrintPointHardwareTestResultType _displayTestResult;
        private EPrintPointHardwareTestResultType _keyBoardTestResult;
        private EPrintPointHardwareTestResultType _usb1TestResult;
        private EPrintPointHardwareTestResultType _usb2TestResult;
        private EPrintPointHardwareTestResultType _communicationTestResult;
        private EPrintPointHardwareTestResultType _cabinetSensorTestResult;
        private EPrintPointHardwareTestResultType _energySensorTestResult;
        private EPrintPointHardwareTestResultType _littlePaperSensorTestResult;
        private EPrintPointHardwareTestResultType _noPaperSensorTestResult;
        private EPrintPointHardwareTestResultType _cardReaderTestResult;
        private EPrintPointHardwareTestResultType _magneticReaderTestResult;
        private EPrintPointHardwareTestResultType _biometricReaderTestResult;
        private EPrintPointHardwareTestResultType _mrp1MemoryTestResult;
        private EPrintPointHardwareTestResultType _mrp2MemoryTestResult;
        private EPrintPointHardwareTestResultType _framMemoryTestResult;
        private EPrintPointHardwareTestResultType _flash1MemoryTestResult;
        private EPrintPointHardwareTestResultType _flash2MemoryTestResult;
        private EPrintPointHardwareTestResultType _sdCardMemoryTestResult;

        #endregion

        #region Properties

        /// <summary>
        /// Obtem o sequência que esta sendo sincronizada.
        /// </summary>
        public short LogSequence
        {
            get { return _logSequence; }
        }

        /// <summary>
        /// Obtem a quantidade de eventos da sequência.
        /// </summary>
        public short LogsCount
        {
            get { return _logsCount; }
        }

        /// <summary>
        /// Holds the enum's zero value when the payload stops after the two header bytes.
        /// </summary>
        public EPrintPointHardwareTestType HardwareTestType
        {
            get { return _hardwareTestType; }
        }

        /// <summary>
        /// The result getters below only expose what the constructor filled in. None of them can
        /// tell a device that reported the zero result value from one that sent no record at all.
        /// </summary>
        public EPrintPointHardwareTestResultType DisplayTestResult
        {
            get { return _displayTestResult; }
        }

        public EPrintPointHardwareTestResultType KeyBoardTestResult
        {
            get { return _keyBoardTestResult; }
        }

        public EPrintPointHardwareTestResultType USB1TestResult
        {
            get { return _usb1TestResult; }
        }

        public EPrintPointHardwareTestResultType USB2TestResult
        {
            get { return _usb2TestResult; }
        }

        public EPrintPointHardwareTestResultType CommunicationTestResult
        {
            get { return _communicationTestResult; }
        }

        public EPrintPointHardwareTestResultType CabinetSensorTestResult
        {
            get { return _cabinetSensorTestResult; }
        }

        public EPrintPointHardwareTestResultType EnergySensorTestResult
        {
            get { return _energySensorTestResult; }
        }

        public EPrintPointHardwareTestResultType LittlePaperSensorTestResult
        {
            get { return _littlePaperSensorTestResult; }
        }

        public EPrintPointHardwareTestResultType NoPaperSensorTestResult
        {
            get { return _noPaperSensorTestResult; }
        }

        public EPrintPointHardwareTestResultType CardReaderTestResult
        {
            get { return _cardReaderTestResult; }
        }

        public EPrintPointHardwareTestResultType MagneticReaderTestResult
        {
            get { return _magneticReaderTestResult; }
        }

        public EPrintPointHardwareTestResultType BiometricReaderTestResult
        {
            get { return _biometricReaderTestResult; }
        }

        public EPrintPointHardwareTestResultType MRP1MemoryTestResult
        {
            get { return _mrp1MemoryTestResult; }
        }

        public EPrintPointHardwareTestResultType MRP2MemoryTestResult
        {
            get { return _mrp2MemoryTestResult; }
        }

        public EPrintPointHardwareTestResultType FRAMMemoryTestResult
        {
            get { return _framMemoryTestResult; }
        }

        public EPrintPointHardwareTestResultType Flash1MemoryTestResult
        {
            get { return _flash1MemoryTestResult; }
        }

        public EPrintPointHardwareTestResultType Flash2MemoryTestResult
        {
            get { return _flash2MemoryTestResult; }
        }

        public EPrintPointHardwareTestResultType SDCardMemoryTestResult
        {
            get { return _sdCardMemoryTestResult; }
        }

        #endregion

        #region Building Methods

        /// <summary>
        /// Parses the payload in one forward pass with a single cursor. The layout is byte 0 log
        /// sequence, byte 1 log count, an optional byte 2 test type, then records made of a device
        /// type byte, a length byte and that many data bytes. The array must hold at least two
        /// bytes or the header reads throw IndexOutOfRangeException, and a null array throws
        /// NullReferenceException.
        /// </summary>
        internal HardwareTestCollectionResponse(byte[] data)
        {
            // Cursor into data; each read takes the byte at pos and then advances pos by one.
            int pos = 0;

            // Each header byte is wrapped in a one-byte array so it goes through the same Util
            // conversion as every other field, and the result is narrowed to short.
            this._logSequence = (short)Util.BCDtoInt32(new byte[1] { data[pos++] });
            // The second byte is read without any length check, which is why a payload shorter
            // than two bytes throws here or on the line above.
            this._logsCount = (short)Util.BCDtoInt32(new byte[1] { data[pos++] });

            // A payload of exactly two bytes ends parsing here: the test type stays at its default
            // and the loop below does not run.
            if (pos < data.Length)
                this._hardwareTestType = (EPrintPointHardwareTestType)(Util.BCDtoInt32(new byte[1] { data[pos++] }));

            // Each pass consumes one record. The loop stops once pos reaches or passes the end of
            // the array. A record whose declared length runs beyond the array therefore ends
            // parsing without an error, as long as no result byte has to be read past the end.
            while (pos < data.Length)
            {
                // Device type values with no matching case fall through the switch, and their
                // record is skipped using the length alone.
                EPrintPointHardwareTestDeviceType deviceType = (EPrintPointHardwareTestDeviceType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                // The length goes through BCDtoInt64, is turned into text and is parsed back to
                // int. A converted value outside the int range would make int.Parse throw
                // OverflowException.
                int deviceResultLength = (int.Parse(Util.BCDtoInt64(new byte[1] { data[pos++] }).ToString()));
                // Kept so that the end of the record can be found from its start, whatever number
                // of bytes the chosen case read.
                int deviceDataStart = pos;

                // A record with a length of zero holds no result byte, so nothing is read for it.
                if (deviceResultLength > 0)
                switch (deviceType)
                {
                    // Every case reads only the first data byte of the record as that device's
                    // result, and any further bytes are ignored. For example, with a length of 3
                    // the result comes from data[deviceDataStart], and the two bytes after it are
                    // skipped. If the record's data would begin exactly at the end of the array,
                    // this read throws IndexOutOfRangeException.
                    case EPrintPointHardwareTestDeviceType.Display:
                        // The converted byte is cast to the result enum without a range check, so
                        // any converted number becomes a result value, whether or not the enum
                        // names it.
                        this._displayTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        // The position is set from the record's start after the switch, so this
                        // step does not move where the next record begins.
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.Keyboard:
                        this._keyBoardTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.USB1:
                        this._usb1TestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.USB2:
                        this._usb2TestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.Communication:
                        this._communicationTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.CabinetSensor:
                        this._cabinetSensorTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.EnergySensor:
                        this._energySensorTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.LittlePaperSensor:
                        this._littlePaperSensorTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.NopaperSensor:
                        this._noPaperSensorTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.CardReader:
                        this._cardReaderTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.MagneticReader:
                        this._magneticReaderTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.BiometricReader:
                        this._biometricReaderTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.MRP1Memory:
                        this._mrp1MemoryTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.MRP2Memory:
                        this._mrp2MemoryTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.FRAMMemory:
                        this._framMemoryTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.Flash1Memory:
                        this._flash1MemoryTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.Flash2Memory:
                        this._flash2MemoryTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                    case EPrintPointHardwareTestDeviceType.SDCardMemory:
                        this._sdCardMemoryTestResult = (EPrintPointHardwareTestResultType)Util.BCDtoInt32(new byte[1] { data[pos++] });
                        pos -= deviceResultLength;
                        break;
                }

                // pos is set to the start of the device's data plus the length, whatever the case
                // read, so every record takes two bytes plus that length. For example, with a
                // length of 1, pos goes from p to p+3.
                pos = deviceDataStart + deviceResultLength;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The response is only ever decoded from incoming bytes, and asking for its encoded form
        /// always throws NotSupportedException.
        /// </summary>
        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds a multi-line report with one labelled line per field, in field order, each value
        /// shown through its own ToString. Fields that no record set show the enum's zero value. As
        /// a result, the report cannot tell an untested device apart from one that reported that
        /// value.
        /// </summary>
        public override string ToString()
        {
            // The first line is a fixed title. Every later line starts with a newline, so the text
            // ends without a trailing newline.
            String ret = "Hardware Test Collection Response";

            ret += "\nLog Sequence: " + _logSequence.ToString();
            ret += "\nLogs Count: " + _logsCount.ToString();
            ret += "\nHardware Test Type: " + _hardwareTestType.ToString();
            ret += "\nDisplay Test Result: " + _displayTestResult.ToString();
            ret += "\nKeyBoard Test Result: " + _keyBoardTestResult.ToString();
            ret += "\nUSB1 Test Result: " + _usb1TestResult.ToString();
            ret += "\nUSB2 Test Result: " + _usb2TestResult.ToString();
            ret += "\nCommunication Test Result: " + _communicationTestResult.ToString();
            ret += "\nCabinet Sensor Test Result: " + _cabinetSensorTestResult.ToString();
            ret += "\nEnergy Sensor Test Result: " + _energySensorTestResult.ToString();
            ret += "\nLittle Paper Sensor Test Result: " + _littlePaperSensorTestResult.ToString();
            ret += "\nNo Paper Sensor Test Result: " + _noPaperSensorTestResult.ToString();
            ret += "\nCard Reader Test Result: " + _cardReaderTestResult.ToString();
            ret += "\nMagnetic Reader Test Result: " + _magneticReaderTestResult.ToString();
            ret += "\nBiometric Reader Test Result: " + _biometricReaderTestResult.ToString();
            ret += "\nMRP1 Memory Test Result: " + _mrp1MemoryTestResult.ToString();
            ret += "\nMRP2 Memory Test Result: " + _mrp2MemoryTestResult.ToString();
            ret += "\nFRAM Memory Test Result: " + _framMemoryTestResult.ToString();
            ret += "\nFlash1 Memory Test Result: " + _flash1MemoryTestResult.ToString();
            ret += "\nFlash2 Memory Test Result: " + _flash2MemoryTestResult.ToString();
            ret += "\nSD Card Memory Test Result: " + _sdCardMemoryTestResult.ToString();

            // The returned text has the title line followed by 21 field lines, one for each field
            // declared above.
            return ret;
        }

        #endregion
    }
}
