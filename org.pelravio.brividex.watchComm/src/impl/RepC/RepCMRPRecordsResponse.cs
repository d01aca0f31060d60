/*
 * Decodes a device response payload holding MRP records of a single type into typed MRPRecord
 * objects, all inside the constructor. One running index walks the byte array. It reads a BCD
 * record count, then a type byte, then for each record a byte-reversed 5-byte BCD NSR followed by
 * a field layout chosen by the type. Most field decodes sit in their own try block, where a
 * failure clears that record's IsValid instead of aborting, so later fields still advance the
 * index. Results are exposed through MRPRecords. GetData and GetSize throw, because this message
 * is only parsed and never built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.RepC
{
    /// <summary>
    /// This class converts and holds the MRP records stored in the repc device based
    /// on the response of the SendNextMRPRegistry commands
    /// </summary>
    class RepCMRPRecordsResponse : AbstractMessage
    {
        #region Private Bariables
        /// <summary>
        /// Filled only by the constructor, in payload order; it stays empty when the count byte is
        /// zero, because the record loop then never runs.
        /// </summary>
        private List<MRPRecord> _mrpRecords = new List<MRPRecord>();
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the list of MRP record
        /// </summary>
        public List<MRPRecord> MRPRecords
        {
            // Returns the list itself rather than a copy, so a caller that adds or removes entries
            // changes this response's contents.
            get { return (_mrpRecords); }
        }

        #endregion Public Properties.
        
        /// <summary>
        /// data is the payload with packet framing already removed by RepCPacket.PacketFactory.
        /// Reading starts at offset 1, so byte 0 is never read.
        /// </summary>
        internal RepCMRPRecordsResponse(Byte[] data, WatchProtocolType protocolType)
        {
            int dayVariable;
            int monthVariable;
            int yearVariable;
            int hourVariable;
            int minuteVariable;
            String nsrNumber = "";
            // Starts true and is only ever set to false, in the type and NSR catch blocks. It is
            // never reset, so once it is false, every later record in this response is created
            // with IsValid false.
            bool errorControl = true;
            // The single read position shared by every field below. Each read advances it, so the
            // field order and widths in each case must match the device layout exactly, or every
            // later field and record shifts.
            int index = 1;

            byte[] nsrBuffer = new byte[5];
            byte[] cpfBuffer;
            int recordCount;
            int record;
            int i;

            // A single packed-BCD byte, so there are at most 99 records per response; for example,
            // 0x12 gives 12 records.
            recordCount = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

            EPrintPointMRPRecordType mrpType;
            try
            {
                // One type byte covers every record in the payload. A value outside the five cases
                // below still consumes each 5-byte NSR but adds no record.
                mrpType = (EPrintPointMRPRecordType)data[index++];    
            }
            catch (Exception)
            {
                errorControl = false;
                mrpType = EPrintPointMRPRecordType.RegistrationMarkingPoint;
            }

            for (record = 0; record < recordCount; record++)
            {
                /// <summary>
                /// The NSR bytes are stored into nsrBuffer from the end, so Util.BCDtoInt64
                /// receives them in the opposite order from the wire.
                /// </summary>
                nsrBuffer[4] = data[index++];
                nsrBuffer[3] = data[index++];
                nsrBuffer[2] = data[index++];
                nsrBuffer[1] = data[index++];
                nsrBuffer[0] = data[index++];
                try
                {
                    // Left-padded to 10 digits, so 123 becomes "0000000123". If decoding throws,
                    // nsrNumber keeps the previous record's value.
                    nsrNumber = Util.BCDtoInt64(nsrBuffer).ToString().PadLeft(10, '0');
                }
                catch (Exception)
                {
                    errorControl = false;
                }

                switch(mrpType)
                {
                    case EPrintPointMRPRecordType.ChangeCompanyIdentification:
                    // Layout after the NSR: 6 date bytes, 1 time-zone byte, 1 employer-type byte,
                    // two 7-byte BCD identifiers, 150 name bytes, 100 address bytes and 11 CPF
                    // bytes, which is 288 bytes per record including the NSR.
                    MRPRecord_ChangeCompanyIdentificationWithCeiCnoCaepf changeCompanyIdentification =
                        new MRPRecord_ChangeCompanyIdentificationWithCeiCnoCaepf();
                    changeCompanyIdentification.IsValid = errorControl;
                    // Each record is given the whole response array rather than only its own
                    // bytes.
                    changeCompanyIdentification.DataArea = data;
                    changeCompanyIdentification.NSR = nsrNumber;
                    try
                    {
                        // The date takes 6 bytes, each in BCD: day, month, a 2-byte year, hour and
                        // minute. Seconds are always 0.
                        dayVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                        monthVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                        // Array initializers evaluate left to right, so data[index + 1] is read
                        // before data[index++] advances. The two year bytes therefore reach
                        // BCDtoInt32 in swapped order, and the following index++ steps past the
                        // second byte.
                        yearVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index + 1], data[index++] }).ToString());
                        index++;
                        hourVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                        minuteVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

                        // An impossible date, such as month 13, throws from the DateTime
                        // constructor only after all six bytes have been read. The index stays
                        // aligned, and only IsValid is cleared.
                        changeCompanyIdentification.RecordingDateTime = new DateTime(yearVariable, monthVariable,
                            dayVariable, hourVariable, minuteVariable, 0);
                    }
                    catch (Exception)
                    {
                        changeCompanyIdentification.IsValid = false;
                    }

                    byte gmt;
                    try
                    {
                        gmt = data[index++];

                        // Bit 7 is a sign flag. When it is set, the remaining 7 bits are
                        // multiplied by uint.MaxValue; in unchecked arithmetic the low 32 bits of
                        // v × (2^32 − 1) equal −v, so the int cast yields the negative value. For
                        // example, 0x83 gives −3, while 0x03 stays 3.
                        changeCompanyIdentification.TimeZoneGmt = (int)((Util.BitMask(gmt, 7) == true) ?
                            (Util.UnsetBit(gmt, 7) * uint.MaxValue) : gmt);
                    }
                    catch (Exception)
                    {
                        changeCompanyIdentification.IsValid = false;
                    }

                    try
                    {
                        // One BCD byte is cast straight to EmployeerType. An enum cast never
                        // throws, so a code with no matching member is stored as is.
                        changeCompanyIdentification.EmployerType =
                            (EmployeerType)int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                    }
                    catch (Exception)
                    {
                        changeCompanyIdentification.IsValid = false;
                    }

                    // The 7-byte identifier is reversed into cpfBuffer in the same way as the NSR.
                    // These reads are outside any try, so a payload that is too short throws out
                    // of the constructor rather than marking the record invalid.
                    cpfBuffer = new byte[7];
                    cpfBuffer[6] = data[index++];
                    cpfBuffer[5] = data[index++];
                    cpfBuffer[4] = data[index++];
                    cpfBuffer[3] = data[index++];
                    cpfBuffer[2] = data[index++];
                    cpfBuffer[1] = data[index++];
                    cpfBuffer[0] = data[index++];
                    try
                    {
                        // This value is not padded, so leading zeros are dropped; the second
                        // identifier below is padded to 14 digits.
                        changeCompanyIdentification.Cpf_cnpj = Util.BCDtoInt64(cpfBuffer).ToString();
                    }
                    catch (Exception)
                    {
                        changeCompanyIdentification.IsValid = false;
                    }

                    cpfBuffer = new byte[7];
                    cpfBuffer[6] = data[index++];
                    cpfBuffer[5] = data[index++];
                    cpfBuffer[4] = data[index++];
                    cpfBuffer[3] = data[index++];
                    cpfBuffer[2] = data[index++];
                    cpfBuffer[1] = data[index++];
                    cpfBuffer[0] = data[index++];
                    try
                    {
                        changeCompanyIdentification.Cei_cno_caepf = 
                            Util.BCDtoInt64(cpfBuffer).ToString().PadLeft(14, '0');
                    }
                    catch (Exception)
                    {
                        changeCompanyIdentification.IsValid = false;
                    }

                    // Fixed-width text: each byte is decoded on its own with Encoding.Default and
                    // appended. There is no trimming, so padding bytes remain part of the string.
                    for (i = 0; i < 150; i++)
                    {
                        changeCompanyIdentification.Name += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                    }

                    for (i = 0; i < 100; i++)
                    {
                        changeCompanyIdentification.Address += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                    }

                    try
                    {
                        // Unlike Name and Address, this loop is inside a try, so running past the
                        // end of data clears IsValid and keeps the characters read so far.
                        for (i = 0; i < 11; i++)
                        {
                            changeCompanyIdentification.CPF += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                        }
                    }
                    catch (Exception)
                    {
                        changeCompanyIdentification.IsValid = false;
                    }                    

                    // The record is added even when IsValid is false, in every case of this
                    // switch, so callers must check IsValid on each record.
                    this._mrpRecords.Add(changeCompanyIdentification);

                    break;

                    case EPrintPointMRPRecordType.ChangeEmployed:

                        // Layout after the NSR: 6 date bytes, 1 time-zone byte, 1 operation byte,
                        // a 6-byte BCD CPF, 52 name bytes and 11 responsible-CPF bytes, which is
                        // 82 bytes including the NSR.
                        MRPRecord_ChangeEmployeeWithCpf changeEmployee = new MRPRecord_ChangeEmployeeWithCpf();
                        changeEmployee.IsValid = errorControl;
                        changeEmployee.DataArea = data;
                        changeEmployee.NSR = nsrNumber;
                        try
                        {
                            dayVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            monthVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            yearVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index + 1], data[index++] }).ToString());
                            index++;
                            hourVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            minuteVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

                            changeEmployee.DateTimeRecordingRegistry = new DateTime(yearVariable, monthVariable,
                                dayVariable, hourVariable, minuteVariable, 0);
                        }
                        catch (Exception)
                        {
                            changeEmployee.IsValid = false;
                        }

                        try
                        {
                            gmt = data[index++];
                            changeEmployee.TimeZoneGmt = (int)((Util.BitMask(gmt, 7) == true) ?
                                (Util.UnsetBit(gmt, 7) * uint.MaxValue) : gmt);
                        }
                        catch (Exception)
                        {
                            changeEmployee.IsValid = false;
                        }


                        try
                        {
                            // 'I' maps to Inclusion, 'A' maps to Alteration, and any other byte
                            // maps to Exclusion.
                            if (Encoding.Default.GetChars(new byte[] { data[index] })[0] == 'I')
                            {
                                changeEmployee.ChangeEmployeeType = ChangeEmployeeType.Inclusion;
                            }
                            else if (Encoding.Default.GetChars(new byte[] { data[index] })[0] == 'A')
                            {
                                changeEmployee.ChangeEmployeeType = ChangeEmployeeType.Alteration;
                            }
                            else
                            {
                                changeEmployee.ChangeEmployeeType = ChangeEmployeeType.Exclusion;
                            }
                        }
                        catch (Exception)
                        {
                            changeEmployee.IsValid = false;
                        }
                        // Placed outside the try so that the operation byte is consumed even if
                        // decoding it failed.
                        index++;

                        cpfBuffer = new byte[6];
                        cpfBuffer[5] = data[index++];
                        cpfBuffer[4] = data[index++];
                        cpfBuffer[3] = data[index++];
                        cpfBuffer[2] = data[index++];
                        cpfBuffer[1] = data[index++];
                        cpfBuffer[0] = data[index++];
                        try
                        {
                            // Six BCD bytes hold up to 12 digits, which gives the padding width;
                            // for example, 12345678901 becomes "012345678901".
                            changeEmployee.Cpf = Util.BCDtoInt64(cpfBuffer).ToString().PadLeft(12, '0');
                        }
                        catch (Exception)
                        {
                            changeEmployee.IsValid = false;
                        }

                        // The employee name is a fixed 52-byte field, appended byte by byte
                        // without trimming.
                        for (i = 0; i < 52; i++)
                        {
                            changeEmployee.Name += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                        }

                        try
                        {
                            for (i = 0; i < 11; i++)
                            {
                                changeEmployee.ResponsibleCPF += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                            }
                        }
                        catch (Exception)
                        {
                            changeEmployee.IsValid = false;
                        }

                        this._mrpRecords.Add(changeEmployee);

                        break;

                    case EPrintPointMRPRecordType.RegistrationMarkingPoint:

                        // Layout after the NSR: 6 date bytes, 1 time-zone byte, a 6-byte BCD CPF
                        // and a 10-byte BCD credential, which is 28 bytes including the NSR.
                        MRPRecord_RegistrationMarkingPointWithCpf markingPoint = new MRPRecord_RegistrationMarkingPointWithCpf();
                        markingPoint.IsValid = errorControl;
                        markingPoint.DataArea = data;
                        markingPoint.NSR = nsrNumber;
                        
                        try
                        {
                            dayVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            monthVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            yearVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index + 1], data[index++] }).ToString());
                            index++;
                            hourVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            minuteVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

                            markingPoint.DateTimeMarkingPoint = new DateTime(yearVariable, monthVariable,
                            dayVariable, hourVariable, minuteVariable, 0);
                        }
                        catch (Exception)
                        {
                            markingPoint.IsValid = false;
                        }

                        try
                        {
                            gmt = data[index++];

                            markingPoint.TimeZoneGmt = (int)((Util.BitMask(gmt, 7) == true) ?
                                (Util.UnsetBit(gmt, 7) * uint.MaxValue) : gmt);
                        }
                        catch (Exception)
                        {
                            markingPoint.IsValid = false;
                        }

                        cpfBuffer = new byte[6];
                        cpfBuffer[5] = data[index++];
                        cpfBuffer[4] = data[index++];
                        cpfBuffer[3] = data[index++];
                        cpfBuffer[2] = data[index++];
                        cpfBuffer[1] = data[index++];
                        cpfBuffer[0] = data[index++];
                        try
                        {
                            markingPoint.Cpf = Util.BCDtoInt64(cpfBuffer).ToString().PadLeft(12, '0');
                        }
                        catch (Exception)
                        {
                            markingPoint.IsValid = false;
                        }

                        // cpfBuffer is reallocated at 10 bytes for the credential and filled in
                        // reverse, like the other BCD numbers.
                        cpfBuffer = new byte[10];
                        cpfBuffer[9] = data[index++];
                        cpfBuffer[8] = data[index++];
                        cpfBuffer[7] = data[index++];
                        cpfBuffer[6] = data[index++];
                        cpfBuffer[5] = data[index++];
                        cpfBuffer[4] = data[index++];
                        cpfBuffer[3] = data[index++];
                        cpfBuffer[2] = data[index++];
                        cpfBuffer[1] = data[index++];
                        cpfBuffer[0] = data[index++];
                        try
                        {
                            // Ten BCD bytes can hold 20 digits, which matches the padding width.
                            markingPoint.Credential = Util.BCDtoInt64(cpfBuffer).ToString().PadLeft(20, '0');
                        }
                        catch (Exception)
                        {
                            markingPoint.IsValid = false;
                        }

                        this._mrpRecords.Add(markingPoint);

                        break;

                    case EPrintPointMRPRecordType.SettingRealTimeClock:

                        // Layout after the NSR: the clock before adjustment (6 date bytes and 1
                        // time-zone byte), the clock after adjustment in the same 7-byte form,
                        // then 11 responsible-CPF bytes, which is 30 bytes including the NSR.
                        MRPRecord_SettingRealTimeClockWithTimeZone settingRealTimeClock =
                            new MRPRecord_SettingRealTimeClockWithTimeZone();
                        settingRealTimeClock.IsValid = errorControl;
                        settingRealTimeClock.DataArea = data;
                        settingRealTimeClock.NSR = nsrNumber;

                        try
                        {
                            dayVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            monthVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            yearVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index + 1], data[index++] }).ToString());
                            index++;
                            hourVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            minuteVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

                            settingRealTimeClock.DateTimeBeforeSetting = new DateTime(yearVariable, monthVariable,
                            dayVariable, hourVariable, minuteVariable, 0);
                        }
                        catch (Exception)
                        {
                            settingRealTimeClock.IsValid = false;
                        }

                        try
                        {
                            gmt = data[index++];

                            settingRealTimeClock.TimeZoneGmtBeforeSetting = (int)((Util.BitMask(gmt, 7) == true) ?
                                (Util.UnsetBit(gmt, 7) * uint.MaxValue) : gmt);
                        }
                        catch (Exception)
                        {
                            settingRealTimeClock.IsValid = false;
                        }

                        try
                        {
                            // The second date uses the same 6-byte form and swapped year bytes,
                            // and it describes the clock value that was set.
                            dayVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            monthVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            yearVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index + 1], data[index++] }).ToString());
                            index++;
                            hourVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            minuteVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

                            settingRealTimeClock.DateTimeSetting = new DateTime(yearVariable, monthVariable,
                            dayVariable, hourVariable, minuteVariable, 0);
                        }
                        catch (Exception)
                        {
                            settingRealTimeClock.IsValid = false;
                        }

                        try
                        {
                            gmt = data[index++];

                            settingRealTimeClock.TimeZoneGmtSetting = (int)((Util.BitMask(gmt, 7) == true) ?
                                (Util.UnsetBit(gmt, 7) * uint.MaxValue) : gmt);
                        }
                        catch (Exception)
                        {
                            settingRealTimeClock.IsValid = false;
                        }

                        try
                        {
                            for (i = 0; i < 11; i++)
                            {
                                settingRealTimeClock.ResponsibleCPF += Encoding.Default.GetChars(new byte[] { data[index++] })[0];
                            }
                        }
                        catch (Exception)
                        {
                            settingRealTimeClock.IsValid = false;
                        }

                        this._mrpRecords.Add(settingRealTimeClock);

                        break;

                    case EPrintPointMRPRecordType.SensitiveEvent:

                        // Layout after the NSR: a 1-byte BCD event code, 6 date bytes and 1
                        // time-zone byte, which is 13 bytes including the NSR. Here the event code
                        // comes before the date.
                        MRPRecord_SensitiveEventWithTimeZone sensitiveEvent =
                            new MRPRecord_SensitiveEventWithTimeZone();
                        sensitiveEvent.IsValid = errorControl;
                        sensitiveEvent.DataArea = data;
                        sensitiveEvent.NSR = nsrNumber;

                        try
                        {
                            // The cast does no range check, so an unknown code is kept as an
                            // unnamed ESensitiveEventType value.
                            sensitiveEvent.SensitiveEventType = (ESensitiveEventType)
                                (int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString()));
                        }
                        catch (Exception)
                        {
                            sensitiveEvent.IsValid = false;
                        }

                        try
                        {
                            dayVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            monthVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            yearVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index + 1], data[index++] }).ToString());
                            index++;
                            hourVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
                            minuteVariable = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());

                            sensitiveEvent.EventDateTime = new DateTime(yearVariable, monthVariable,
                            dayVariable, hourVariable, minuteVariable, 0);
                        }
                        catch (Exception)
                        {
                            sensitiveEvent.IsValid = false;
                        }

                        try
                        {
                            gmt = data[index++];
                            sensitiveEvent.TimeZoneGmt = (int)((Util.BitMask(gmt, 7) == true) ?
                                (Util.UnsetBit(gmt, 7) * uint.MaxValue) : gmt);
                        }
                        catch (Exception)
                        {
                            sensitiveEvent.IsValid = false;
                        }

                        this._mrpRecords.Add(sensitiveEvent);

                        break;
                }
            }
        }

        /// <summary>
        /// RepCPacket.GetPacket calls GetData on its message, so a packet built around this
        /// response cannot be serialized.
        /// </summary>
        public override Byte[] GetData()
        {
            throw new NotSupportedException("This message is only received from the device.");
        }

        /// <summary>
        /// Throws for the same reason, so any size-based framing must not be applied to a received
        /// response.
        /// </summary>
        public override int GetSize()
        {
            throw new NotSupportedException("This message is only received from the device.");
        }
    }
}
