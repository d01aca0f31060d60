/*
 * Decodes a device response that carries a batch of system event records into an array of typed
 * record objects, all inside the constructor. One forward cursor walks the buffer. It reads a BCD
 * count byte, then for each record a six-byte header (sequence number, type, payload size) and a
 * payload whose layout is fixed by the type. Communication events are split further by a subtype
 * byte that is peeked before the cursor reaches it. Timestamps go through the two private BCD date
 * helpers, and the protocol type decides whether identity digits land in Cpf or Pis. The message
 * can only be read from bytes: its serialization members throw.
 */
using System;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Instances are built only from the bytes handed to the constructor, and no path builds one
    /// from field values, which is why GetData and GetSize refuse to serialize. All parsing state
    /// is local to the constructor, so the only state an instance keeps is SystemEventRecords.
    /// </summary>
    internal class PrintPointSystemEventRecordsResponseMessage : AbstractMessage
    {
        #region Properties

        /// <summary>
        /// Lista de registros de eventos de sistema
        /// </summary>
        public SystemEventRecord[] SystemEventRecords { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        /// <param name="protocolType"></param>
        internal PrintPointSystemEventRecordsResponseMessage(byte[] data, WatchProtocolType protocolType)
        {
            // data must start at the count byte and hold every record it announces. Reading past
            // its end throws IndexOutOfRangeException, or ArgumentException from Array.Copy, and
            // that exception leaves the constructor unhandled. Records whose type or communication
            // subtype is not recognized are skipped and never added to this list, so the final
            // array keeps wire order for the rest.
            List<SystemEventRecord> systemEventRecordList = new List<SystemEventRecord>();

            // Every branch below must advance this cursor by exactly the number of bytes its
            // record occupies. Otherwise every following record is decoded from the wrong
            // position, because nothing re-synchronizes on a header.
            int dataOffset = 0;
			
            // The count is a single BCD byte, so it holds two decimal digits at most, 0 to 99. The
            // post-increment leaves the cursor at 1, where the first record header starts.
            int numberOfSystemEventRecords = (int)Util.BCDtoInt32(new byte[]{data[dataOffset++]});
            // Records are read strictly one after another with no per-record length check.
            // Wherever the cursor stands at the end of one iteration is where the next header is
            // read.
            for (int i = 0; i < numberOfSystemEventRecords; i++)
            {
                int sequencialNumber;
                byte typeOfRegisterNumber;
                int recordTypeSize;

                // The header is four sequence bytes, one type byte and one BCD size byte, six
                // bytes in all. For the first record these sit at offsets 1 to 6, so its payload
                // begins at offset 7.
                byte[] readData = new byte[4];

                readData[0] = data[dataOffset++];
                readData[1] = data[dataOffset++];
                readData[2] = data[dataOffset++];
                readData[3] = data[dataOffset++];

                // The four bytes go to Util.ByteArrayToInt32 in the order received, with no
                // reversal, unlike the two-byte BCD readings further down.
                sequencialNumber = Util.ByteArrayToInt32(readData);                
                // The raw type byte, not BCD-decoded, selects the branch of the switch below.
                typeOfRegisterNumber = data[dataOffset++];
                // The size is BCD in one byte and is used only by the default branches, to skip a
                // record they cannot decode. Recognized types never consult it and advance by
                // their own fixed layout instead.
                uint recordTypeSizeShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]} );
				// int.Parse of the decimal text converts the uint into an int; a single BCD byte
				// yields at most two digits, so the value fits easily.
				recordTypeSize =int.Parse(recordTypeSizeShort.ToString());
				
                // Each branch creates the matching record subclass, fills it from its fixed layout
                // and adds it to the list. Every recognized payload, including each communication
                // subtype, opens with the same seven-byte timestamp.
                switch (typeOfRegisterNumber)
                {
                    // The temperature payload is 11 bytes: timestamp 7, sensor 1, reading 2,
                    // status 1. For the first record it spans offsets 7 to 17, and the next header
                    // starts at 18.
                    case 1: //Registro de temperatura                    
                        SystemEventRecord_Temperature temperatureSystemEventRecord = new SystemEventRecord_Temperature()
                        {
                            SequencialNumber = sequencialNumber                            
                        };

                        // The timestamp is copied in wire order and handed to BCDArrayToDateTime.
                        // That helper turns an impossible date into DateTime.MinValue instead of
                        // throwing, so the rest of the record is still read.
                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        temperatureSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        // The byte is cast straight to the enum. C# does not check such casts, so
                        // a value not defined in ESensorId is stored as its number rather than
                        // rejected.
                        temperatureSystemEventRecord.SensorId = (ESensorId)data[dataOffset++];

                        readData = new byte[2];
                        Array.Copy(data, dataOffset, readData, 0, 2);
                        dataOffset += 2;
                        // The two reading bytes are reversed before BCD decoding, the same
                        // treatment the year gets in the timestamp helpers. As a result, the byte
                        // that arrives second is handed to Util.BCDtoInt32 first.
                        Array.Reverse(readData);
                        // The decoded value is shifted down by 400, so stored readings can fall
                        // below zero. A decoded 623 becomes 223, and a decoded 150 becomes -250.
                        temperatureSystemEventRecord.Temperature = int.Parse(Util.BCDtoInt32(readData).ToString()) - 400;

                        // The status byte is the last of the 11 and is cast to EStatusLevel with
                        // the same unchecked enum conversion as the sensor id.
                        temperatureSystemEventRecord.StatusLevel = (EStatusLevel)data[dataOffset++];

                        systemEventRecordList.Add(temperatureSystemEventRecord);
                        break;

                    // Humidity uses the temperature layout byte for byte, 11 bytes in all, but
                    // stores the decoded reading with no offset: reversed bytes that decode to 55
                    // are stored as 55.
                    case 2: //Registro de umidade relativa

                        SystemEventRecord_Humidity humiditySystemEventRecord = new SystemEventRecord_Humidity()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        humiditySystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        humiditySystemEventRecord.SensorId = (ESensorId)data[dataOffset++];

                        readData = new byte[2];
                        Array.Copy(data, dataOffset, readData, 0, 2);
                        dataOffset += 2;
                        Array.Reverse(readData);
                        humiditySystemEventRecord.RelativeHumidity = int.Parse(Util.BCDtoInt32(readData).ToString());

                        humiditySystemEventRecord.StatusLevel = (EStatusLevel)data[dataOffset++];

                        systemEventRecordList.Add(humiditySystemEventRecord);
                        break;

                    // Voltage also follows the 11-byte layout. Its one-byte selector after the
                    // timestamp is cast to EVoltageReadPoint rather than to a sensor id.
                    case 3: //Registro de voltagem                    
                        SystemEventRecord_Voltage voltageSystemEventRecord = new SystemEventRecord_Voltage()
                        {
                            SequencialNumber = sequencialNumber                           
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        voltageSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        voltageSystemEventRecord.VoltageReadPoint = (EVoltageReadPoint)data[dataOffset++];

                        readData = new byte[2];
                        Array.Copy(data, dataOffset, readData, 0, 2);
                        dataOffset += 2;
                        Array.Reverse(readData);
                        // There is no subtraction here, unlike temperature, so a decoded 127 is
                        // stored as 127.
                        voltageSystemEventRecord.Voltage = int.Parse(Util.BCDtoInt32(readData).ToString());

                        voltageSystemEventRecord.StatusLevel = (EStatusLevel)data[dataOffset++];

                        systemEventRecordList.Add(voltageSystemEventRecord);
                        break;

                    // The power supply payload is only 8 bytes, the timestamp plus a single type
                    // byte. For a first record starting at 7, the next header begins at offset 15.
                    case 4: //Registro de fonte de alimentação                                           

                        SystemEventRecord_PowerSupply powerSupplySystemEventRecord = new SystemEventRecord_PowerSupply()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;                        
                        powerSupplySystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        powerSupplySystemEventRecord.PowerSupplyType = (ESystemEventPowerSupplyType)data[dataOffset++];

                        systemEventRecordList.Add(powerSupplySystemEventRecord);
                        break;

                    // The acceleration payload is 10 bytes: timestamp 7, motion type 1, reading 2.
                    case 5: //Registro de aceleração                    
                        SystemEventRecord_Acceleration accelerationSystemEventRecord = new SystemEventRecord_Acceleration()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        accelerationSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        accelerationSystemEventRecord.MotionType = (EMotionType)data[dataOffset++];

                        // Array initializer elements are evaluated left to right, so the two
                        // reading bytes reach Util.BCDtoInt32 in wire order. This is the opposite
                        // of the reversed temperature, humidity and voltage readings. The two
                        // post-increments advance the cursor by two.
                        accelerationSystemEventRecord.Acceleration = int.Parse(Util.BCDtoInt32(new byte[]{data[dataOffset++], data[dataOffset++]}).ToString());

                        systemEventRecordList.Add(accelerationSystemEventRecord);
                        break;

                    // The RTC battery usage payload is 11 bytes: the timestamp followed by a
                    // four-byte count. The count is passed to Util.ByteArrayToInt32 in wire order,
                    // the same treatment as the sequence number.
                    case 6: //RTC Battery usage

                        SystemEventRecord_RTCBatteryUsage rtcBatteryUsageSystemEventRecord = new SystemEventRecord_RTCBatteryUsage()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        rtcBatteryUsageSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        readData = new byte[4];
                        readData[0] = data[dataOffset++];
                        readData[1] = data[dataOffset++];
                        readData[2] = data[dataOffset++];
                        readData[3] = data[dataOffset++];

                        // The four bytes are copied one by one without reversal, so their order
                        // matches the header's sequence number bytes exactly.
                        rtcBatteryUsageSystemEventRecord.RtcBatteryMinutesUsage = Util.ByteArrayToInt32(readData);

                        systemEventRecordList.Add(rtcBatteryUsageSystemEventRecord);
                        break;

                    // The change record has exactly the usage layout and also fills
                    // RtcBatteryMinutesUsage; only the resulting record class tells the two apart.
                    case 7: //RTC Battery change

                        SystemEventRecord_RTCBatteryChange rtcBatteryChangeSystemEventRecord = new SystemEventRecord_RTCBatteryChange()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        rtcBatteryChangeSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        readData = new byte[4];
                        readData[0] = data[dataOffset++];
                        readData[1] = data[dataOffset++];
                        readData[2] = data[dataOffset++];
                        readData[3] = data[dataOffset++];

                        rtcBatteryChangeSystemEventRecord.RtcBatteryMinutesUsage = Util.ByteArrayToInt32(readData);

                        systemEventRecordList.Add(rtcBatteryChangeSystemEventRecord);
                        break;

                    // Communication records share a nine-byte prefix: timestamp 7, connection type
                    // 1, subtype 1. What follows the prefix depends on the subtype.
                    case 8: //Registro eventos de comunicação
                        {
                            // This peeks at the subtype without moving the cursor: offset + 8
                            // skips the seven timestamp bytes and the connection-type byte. For a
                            // first record, whose payload starts at 7, the subtype is read from
                            // offset 15. Every subcase later steps over this same byte with a bare
                            // increment.
                            byte communicationEventType = data[dataOffset + 8];

                            // Subtypes 0 to 9 and 16 to 19 are recognized; any other value goes to
                            // the inner default branch.
                            switch (communicationEventType)
                            {
                                // A connection payload ends right after the prefix, nine bytes in
                                // all.
                                case 0: //Registro de conexão
                                    SystemEventRecord_Communication_Connection communication_ConnectionSystemEventRecord =
                                        new SystemEventRecord_Communication_Connection()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_ConnectionSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_ConnectionSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    // This skips the subtype byte already peeked above. Without
                                    // it, the next header would be read one byte early and every
                                    // later record would be misaligned.
                                    dataOffset++;

                                    systemEventRecordList.Add(communication_ConnectionSystemEventRecord);
                                    break;

                                // Connection failure has the same nine-byte layout as a connection
                                // record; only the resulting class differs.
                                case 1: //Registro de falha de conexão

                                    SystemEventRecord_Communication_ConnectionFailure communication_ConnectionFailureSystemEventRecord =
                                        new SystemEventRecord_Communication_ConnectionFailure()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_ConnectionFailureSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_ConnectionFailureSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    systemEventRecordList.Add(communication_ConnectionFailureSystemEventRecord);

                                    break;

                                // Disconnection adds a two-byte code after the prefix, eleven
                                // bytes in all.
                                case 2: //Registro de desconexão
                                    SystemEventRecord_Communication_Disconnection communication_DisconnectionSystemEventRecord =
                                        new SystemEventRecord_Communication_Disconnection()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_DisconnectionSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_DisconnectionSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    // As with acceleration, the array initializer keeps the two
                                    // code bytes in wire order, with no reversal before BCD
                                    // decoding.
                                    communication_DisconnectionSystemEventRecord.DisconnectionCode =
                                        int.Parse(Util.BCDtoInt32(new byte[]{
                                        data[dataOffset++],
                                        data[dataOffset++]}).ToString());

                                    systemEventRecordList.Add(communication_DisconnectionSystemEventRecord);
                                    break;

                                // This uses the plain nine-byte layout with nothing after the
                                // prefix.
                                case 3: //Registro de limpeza de todos os colaboradores
                                    SystemEventRecord_Communication_CleanEmployees communication_CleanEmployeesSystemEventRecord =
                                        new SystemEventRecord_Communication_CleanEmployees()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_CleanEmployeesSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_CleanEmployeesSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    systemEventRecordList.Add(communication_CleanEmployeesSystemEventRecord);
                                    break;

                                // Include employee adds six identity bytes after the prefix,
                                // fifteen bytes in all.
                                case 4: //Registro de inclusão de colaborador
                                    SystemEventRecord_Communication_IncludeEmployee communication_IncludeEmployeeSystemEventRecord =
                                        new SystemEventRecord_Communication_IncludeEmployee()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_IncludeEmployeeSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_IncludeEmployeeSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    // The six bytes are stored back to front, so the first byte on
                                    // the wire lands in readData[5] and the last in readData[0]
                                    // before BCD decoding. They are all consumed before the try
                                    // block, so the cursor advances by six even when decoding
                                    // fails.
                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    // A decoding exception does not abort the message. The record
                                    // is flagged with IsValid false and still added, and the
                                    // identity field stays unset.
                                    try
                                    {
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            // Left-padding with '0' to 12 characters restores
                                            // leading zeros lost in the numeric round trip, so a
                                            // decoded 12345678901 becomes 012345678901. PadLeft
                                            // never truncates, so longer text is kept whole.
                                            communication_IncludeEmployeeSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_IncludeEmployeeSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }
                                    }
                                    catch
                                    {
                                        communication_IncludeEmployeeSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_IncludeEmployeeSystemEventRecord);
                                    break;

                                // Exclude employee mirrors the include layout, fifteen bytes, and
                                // reverses and pads the identity digits the same way.
                                case 5: //Registro de exclusão de colaborador
                                    SystemEventRecord_Communication_ExcludeEmployee communication_ExcludeEmployeeSystemEventRecord =
                                        new SystemEventRecord_Communication_ExcludeEmployee()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_ExcludeEmployeeSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_ExcludeEmployeeSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            communication_ExcludeEmployeeSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_ExcludeEmployeeSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }
                                    }
                                    catch
                                    {
                                        communication_ExcludeEmployeeSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_ExcludeEmployeeSystemEventRecord);
                                    break;

                                // This uses the plain nine-byte layout with nothing after the
                                // prefix.
                                case 6: //Registro de limpeza de todos as credenciais de acesso
                                    SystemEventRecord_Communication_CleanCredentials communication_CleanCredentialsSystemEventRecord =
                                        new SystemEventRecord_Communication_CleanCredentials()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_CleanCredentialsSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_CleanCredentialsSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    systemEventRecordList.Add(communication_CleanCredentialsSystemEventRecord);
                                    break;

                                // Include credential carries a ten-byte credential and then six
                                // identity bytes after the prefix, twenty-five bytes in all.
                                case 7: //Registro de inclusão de credencial

                                    SystemEventRecord_Communication_IncludeCredential communication_IncludeCredentialSystemEventRecord =
                                        new SystemEventRecord_Communication_IncludeCredential()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_IncludeCredentialSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_IncludeCredentialSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    // The ten credential bytes are stored back to front like the
                                    // identity bytes, then padded to 20 characters. All ten are
                                    // consumed before the try, so the identity bytes are read from
                                    // the same position whether or not the credential decoded.
                                    readData = new byte[10];
                                    readData[9] = data[dataOffset++];
                                    readData[8] = data[dataOffset++];
                                    readData[7] = data[dataOffset++];
                                    readData[6] = data[dataOffset++];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {
                                        communication_IncludeCredentialSystemEventRecord.Credential = Util.BCDtoInt64(readData).ToString().PadLeft(20, char.Parse("0"));
                                    }
                                    catch
                                    {
                                        communication_IncludeCredentialSystemEventRecord.IsValid = false;
                                    }

                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    // A failure in either the credential block or this identity
                                    // block sets IsValid to false. A later successful decode does
                                    // not set it back, so one bad field marks the whole record.
                                    try
                                    {                                        
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            communication_IncludeCredentialSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_IncludeCredentialSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }
                                    }
                                    catch
                                    {
                                        communication_IncludeCredentialSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_IncludeCredentialSystemEventRecord);
                                    break;

                                // Exclude credential uses the include-credential layout unchanged:
                                // the prefix, ten reversed credential bytes padded to 20, and six
                                // reversed identity bytes padded to 12.
                                case 8: //Registro de exclusão de credencial

                                    SystemEventRecord_Communication_ExcludeCredential communication_ExcludeCredentialSystemEventRecord =
                                        new SystemEventRecord_Communication_ExcludeCredential()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_ExcludeCredentialSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_ExcludeCredentialSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    readData = new byte[10];
                                    readData[9] = data[dataOffset++];
                                    readData[8] = data[dataOffset++];
                                    readData[7] = data[dataOffset++];
                                    readData[6] = data[dataOffset++];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {
                                        communication_ExcludeCredentialSystemEventRecord.Credential = Util.BCDtoInt64(readData).ToString().PadLeft(20, char.Parse("0"));
                                    }
                                    catch
                                    {
                                        communication_ExcludeCredentialSystemEventRecord.IsValid = false;
                                    }

                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {                                        
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            communication_ExcludeCredentialSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_ExcludeCredentialSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }
                                    }
                                    catch
                                    {
                                        communication_ExcludeCredentialSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_ExcludeCredentialSystemEventRecord);
                                    break;

                                // This uses the plain nine-byte layout with nothing after the
                                // prefix.
                                case 9: //Registro de limpeza de todos as impressões digitais                                
                                    SystemEventRecord_Communication_CleanFingerPrints communication_CleanFingerPrintsSystemEventRecord =
                                        new SystemEventRecord_Communication_CleanFingerPrints()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_CleanFingerPrintsSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_CleanFingerPrintsSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    systemEventRecordList.Add(communication_CleanFingerPrintsSystemEventRecord);
                                    break;
                                // Subtype 16 shares the nine-byte layout of subtype 9 but builds
                                // the WithoutPIS class instead.
                                case 16: //Registro de limpeza de todos as impressões digitais
                                    SystemEventRecord_Communication_CleanFingerPrintsWithoutPIS communication_CleanFingerPrintsSystemEventRecordWithoutPIS =
                                        new SystemEventRecord_Communication_CleanFingerPrintsWithoutPIS()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_CleanFingerPrintsSystemEventRecordWithoutPIS.DateTime = BCDArrayToDateTime(readData);

                                    communication_CleanFingerPrintsSystemEventRecordWithoutPIS.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    systemEventRecordList.Add(communication_CleanFingerPrintsSystemEventRecordWithoutPIS);
                                    break;
                                // Include fingerprint has the include-employee layout: the prefix
                                // plus six reversed identity bytes, fifteen bytes in all.
                                case 17: //Registro de inclusão de impressão digital
                                    SystemEventRecord_Communication_IncludeFingerPrint communication_IncludeFingerPrintsSystemEventRecord =
                                        new SystemEventRecord_Communication_IncludeFingerPrint()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_IncludeFingerPrintsSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_IncludeFingerPrintsSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            communication_IncludeFingerPrintsSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_IncludeFingerPrintsSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }
                                    }
                                    catch
                                    {
                                        communication_IncludeFingerPrintsSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_IncludeFingerPrintsSystemEventRecord);
                                    break;
                                // This uses the same fifteen-byte layout as subtype 17, with
                                // identical reversal, padding and IsValid handling.
                                case 18: //Registro de exclusão de impressão digital
                                    SystemEventRecord_Communication_ExcludeFingerPrint communication_ExcludeFingerPrintsSystemEventRecord =
                                        new SystemEventRecord_Communication_ExcludeFingerPrint()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_ExcludeFingerPrintsSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_ExcludeFingerPrintsSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            communication_ExcludeFingerPrintsSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_ExcludeFingerPrintsSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }
                                    }
                                    catch
                                    {
                                        communication_ExcludeFingerPrintsSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_ExcludeFingerPrintsSystemEventRecord);
                                    break;
                                // Marking collection is the longest record at twenty-six bytes:
                                // the nine-byte prefix, a six-byte marking time, a five-byte NSR
                                // and six identity bytes.
                                case 19: //Registro de marcação de ponto
                                    SystemEventRecord_Communication_MarkingCollection communication_MarkingCollectionSystemEventRecord =
                                        new SystemEventRecord_Communication_MarkingCollection()
                                        {
                                            SequencialNumber = sequencialNumber
                                        };

                                    readData = new byte[7];
                                    Array.Copy(data, dataOffset, readData, 0, 7);
                                    dataOffset += 7;
                                    communication_MarkingCollectionSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                                    communication_MarkingCollectionSystemEventRecord.ConnectionType = (EConnectionType)data[dataOffset++];
                                    dataOffset++;

                                    // This second timestamp has no seconds byte. It is copied in
                                    // wire order and decoded by BCDArrayToDateTimeWithoutSec,
                                    // which fixes seconds at zero.
                                    readData = new byte[6];
                                    Array.Copy(data, dataOffset, readData, 0, 6);
                                    dataOffset += 6;
                                    communication_MarkingCollectionSystemEventRecord.DateTimeMarkingPoint = BCDArrayToDateTimeWithoutSec(readData);

                                    // The five NSR bytes are reversed into the buffer like the
                                    // identity digits and padded to 10 characters, so a decoded
                                    // 4521 is stored as 0000004521.
                                    readData = new byte[5];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    // An NSR failure marks the record invalid, but parsing
                                    // continues with the identity bytes, whose position does not
                                    // depend on the outcome.
                                    try
                                    {
                                        communication_MarkingCollectionSystemEventRecord.NSR = Util.BCDtoInt64(readData).ToString().PadLeft(10, char.Parse("0"));
                                    }
                                    catch
                                    {
                                        communication_MarkingCollectionSystemEventRecord.IsValid = false;
                                    }

                                    readData = new byte[6];
                                    readData[5] = data[dataOffset++];
                                    readData[4] = data[dataOffset++];
                                    readData[3] = data[dataOffset++];
                                    readData[2] = data[dataOffset++];
                                    readData[1] = data[dataOffset++];
                                    readData[0] = data[dataOffset++];
                                    try
                                    {            
                                        if (protocolType == WatchProtocolType.REPC)
                                        {
                                            communication_MarkingCollectionSystemEventRecord.Cpf = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        }

                                        else
                                        {
                                            communication_MarkingCollectionSystemEventRecord.Pis = Util.BCDtoInt64(readData).ToString().PadLeft(12, char.Parse("0"));
                                        } 
                                        
                                    }
                                    catch
                                    {
                                        communication_MarkingCollectionSystemEventRecord.IsValid = false;
                                    }

                                    systemEventRecordList.Add(communication_MarkingCollectionSystemEventRecord);
                                    break;
                                // Unknown subtype: the cursor still points at the payload start
                                // because only a peek has happened, so adding the header's size
                                // skips the whole record.
                                default:
                                    dataOffset += recordTypeSize;
                                    break;
                            }

                            // This break is needed to leave the outer switch, since the inner
                            // breaks end only the subtype switch. C# would otherwise reject
                            // control falling into case 9.
                            break;
                        }

                    // The paper roll status payload is eight bytes, the timestamp and one
                    // status-type byte.
                    case 9: //Registro de alteração no status do rolo de papel                    
                        SystemEventRecord_BobbinStatus bobbinStatusSystemEventRecord = new SystemEventRecord_BobbinStatus()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        bobbinStatusSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        bobbinStatusSystemEventRecord.BobbinStatusType = (EBobbinStatusType)data[dataOffset++];

                        systemEventRecordList.Add(bobbinStatusSystemEventRecord);
                        break;
                    // Printer status uses the same eight-byte layout as case 9, with its byte cast
                    // to EPrinterMiredStatusType.
                    case 10: //Registro de alteração no status do mired (impressora)                    
                        SystemEventRecord_PrinterMiredStatus printerMiredStatusSystemEventRecord = new SystemEventRecord_PrinterMiredStatus()
                        {
                            SequencialNumber = sequencialNumber,
                        };

                        readData = new byte[7];
                        Array.Copy(data, dataOffset, readData, 0, 7);
                        dataOffset += 7;
                        printerMiredStatusSystemEventRecord.DateTime = BCDArrayToDateTime(readData);

                        printerMiredStatusSystemEventRecord.PrinterMiredStatusType = (EPrinterMiredStatusType)data[dataOffset++];

                        systemEventRecordList.Add(printerMiredStatusSystemEventRecord);
                        break;

                    // Unrecognized record type: the payload is skipped by the header's BCD size
                    // and nothing is added, so the next header is read right after it.
                    default:
                        dataOffset += recordTypeSize;
                        break;
                }

                // This runs on every pass of the loop, replacing the property with a fresh array
                // of all records decoded so far. After the last pass it holds them all; with a
                // count of zero it is never assigned.
                this.SystemEventRecords = systemEventRecordList.ToArray();
            }
        }

        /// <summary>
        /// Outgoing serialization is not supported, and calling this always throws
        /// NotSupportedException.
        /// </summary>
        public override byte[] GetData()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// This also throws NotSupportedException, so code that sizes messages generically must not
        /// call it on this type.
        /// </summary>
        public override int GetSize()
        {
            throw new System.NotSupportedException();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Decodes six BCD bytes in the order day, month, two year bytes, hour and minute; it is
        /// used only for the marking time of subtype 19. The two year bytes are reversed before
        /// decoding, as in BCDArrayToDateTime.
        /// </summary>
        private DateTime BCDArrayToDateTimeWithoutSec(byte[] data)
        {
            int day;//10
            int month;//12
            int year;//2006
            int hour;//13
            int minute;//15
            // Seconds are fixed at zero because this layout carries no seconds byte.
            int seconds = 0;//00

            int dataOffset = 0;
            byte[] temp2 = null;
            DateTime dateTimeResult;
			
            uint dayShort = Util.BCDtoInt32(new byte[]{ data[dataOffset++] });
			day = int.Parse(dayShort.ToString());
		
            uint monthShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
			month = int.Parse(monthShort.ToString());
        
            temp2 = new byte[2];
            Array.Copy(data, dataOffset, temp2, 0, 2);
            dataOffset += 2;
            // After the reversal, the year byte that arrives second becomes the first element
            // handed to Util.BCDtoInt32.
            Array.Reverse(temp2);
            uint yearShort = Util.BCDtoInt32(temp2);
            year = int.Parse(yearShort.ToString());
			
            uint hourShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
			hour = int.Parse(hourShort.ToString());
			
            uint minuteShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
			minute = int.Parse(minuteShort.ToString());

            // Any value the DateTime constructor rejects, such as month 13 or day 31 with month 4,
            // throws ArgumentOutOfRangeException. That exception is caught and turned into
            // DateTime.MinValue, so callers see MinValue rather than an error.
            try
            {
                dateTimeResult = new DateTime(year, month, day, hour, minute, seconds);
            }
            catch
            {
                dateTimeResult = DateTime.MinValue;

            }

            return dateTimeResult;
        }

        /// <summary>
        /// Decodes a seven-byte BCD timestamp laid out as day, month, two year bytes, hour, minute
        /// and second; every record payload in the constructor starts with one. The result has
        /// DateTimeKind.Unspecified, since no kind is passed to the DateTime constructor.
        /// </summary>
        private DateTime BCDArrayToDateTime(byte[] data)
        {
            int day;//10
            int month;//12
            int year;//2006
            int hour;//13
            int minute;//15
            int seconds;//00

            int dataOffset = 0;
            byte[] temp2 = null;
            DateTime dateTimeResult;
			
            // Each single-byte field is read through a one-element array, so it carries two
            // decimal digits at most, 0 to 99. Range is not checked here but by the DateTime
            // constructor below.
            uint dayShort = Util.BCDtoInt32(new byte[]{ data[dataOffset++] });
			day = int.Parse(dayShort.ToString());
			
            uint monthShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
			month = int.Parse(monthShort.ToString());
        
            temp2 = new byte[2];
            Array.Copy(data, dataOffset, temp2, 0, 2);
            dataOffset += 2;
            // The year is the only two-byte field and the only one reversed before decoding; the
            // other fields keep wire order.
            Array.Reverse(temp2);
            uint yearShort = Util.BCDtoInt32(temp2);
            year = int.Parse(yearShort.ToString());

            uint hourShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
			hour = int.Parse(hourShort.ToString());
			
			uint minuteShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
            minute = int.Parse(minuteShort.ToString());
			
            // Seconds are the seventh byte, the one that BCDArrayToDateTimeWithoutSec lacks, so
            // the two helpers must not be swapped.
            uint secondsShort = Util.BCDtoInt32(new byte[]{data[dataOffset++]});
            seconds =int.Parse(secondsShort.ToString());

            // Invalid combinations such as 29 February in a non-leap year throw and become
            // DateTime.MinValue. A bad timestamp therefore never aborts the surrounding record
            // parse, and a caller can compare against MinValue to detect it.
            try
            {
                dateTimeResult = new DateTime(year, month, day, hour, minute, seconds);
            }
            catch
            {
                dateTimeResult = DateTime.MinValue;
            }

            return dateTimeResult;
        }

        #endregion
    }
}
