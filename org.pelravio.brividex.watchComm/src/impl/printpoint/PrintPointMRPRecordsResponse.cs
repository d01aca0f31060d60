/*
 * Parses a PrintPoint reply that carries MRP records and turns it into typed record objects
 * collected in MRPRecords. The constructor reads a BCD record count from byte 1 and a record type
 * from byte 2. That one type applies to every record in the packet. Records then follow from byte
 * 3, each opening with a five-byte BCD NSR and followed by fields whose layout depends on the
 * type. GetRecordSize gives the byte count that must remain before a record is read, so a short
 * trailing record ends the loop instead of being parsed. Field conversions that fail mark the
 * record invalid rather than throwing, and the message can only be parsed, never built or sized.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using org.pelravio.brividex.watchComm.api;
    using org.pelravio.brividex.watchComm.business;

    /// <summary>
    /// Classe responsavel pela mensagem de retorno da leitura do arquivo MRP (Marking Point Management Registration).
    /// </summary>
    internal class PrintPointMRPRecordsResponse : AbstractMessage
    {
        #region Atributos

        /// <summary>
        /// Ponto de marcação.
        /// </summary>
        private List<MRPRecord> _mrpRecords = new List<MRPRecord>();

        #endregion

        #region Propriedades

        /// <summary>
        /// Gets the MRP records.
        /// </summary>
        /// <value>
        /// The MRP records.
        /// </value>
        public List<MRPRecord> MRPRecords
        {
            // Returns the same list instance the constructor filled, not a copy, so changes made
            // by callers are seen by every later reader of this message.
            get { return this._mrpRecords; }
        }

        #endregion

        #region Construtores

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintPointMRPRecordsResponse" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="protocolType">Type of the protocol.</param>
        internal PrintPointMRPRecordsResponse(byte[] data, WatchProtocolType protocolType)
        {
            int anoTemp;
            int mesTemp;
            int diaTemp;
            int horaTemp;
            int minutoTemp;
            // nsr and isValid are declared once, outside the record loop, and are not reset
            // between records.
            string nsr = string.Empty;
            // Starts true and is copied into each record created after it. A failed type cast or
            // NSR conversion sets it to false, so every record built after that point starts out
            // invalid.
            bool isValid = true;

            EPrintPointMRPRecordType type;

            // A null or too-short packet leaves MRPRecords empty, with no error raised. The
            // smallest packet that gets past this check is three bytes: byte 0, the count at byte
            // 1 and the type at byte 2.
            if (data == null || data.Length < 3)
            {
                return;
            }

            // Pega a quantidade de arquivos MRP que vieram no pacote.
            byte[] numberRecords = new byte[1];
            // Byte 0 is never read. The count comes from byte 1 alone, decoded as BCD by
            // Util.BCDtoInt32, so a single byte limits the count to two decimal digits.
            numberRecords[0] = data[1];
            int localQtRegistros = (int)Util.BCDtoInt32(numberRecords);
            // Converting to text and parsing back yields the same number as localQtRegistros.
            int qtRegistros = int.Parse(localQtRegistros.ToString());

            try
            {
                // One type byte governs every record in the packet, and the raw byte value is cast
                // straight to the enum. If this step fails, every record is parsed with the
                // RegistrationMarkingPoint layout and starts invalid.
                type = (EPrintPointMRPRecordType)data[2];
            }
            catch
            {
                isValid = false;
                type = EPrintPointMRPRecordType.RegistrationMarkingPoint;
            }

            // pos is the single read cursor for the whole packet. Each case below has to advance
            // it by exactly the bytes its layout uses, or every later record will be read from the
            // wrong offset.
            int i = 0, pos = 3;
            // This buffer is reused for every record. All five bytes are overwritten on each pass,
            // so no value carries over between records.
            byte[] nsrData = new byte[5];
            byte[] responsibleCPFData;

            for (; i < qtRegistros; i++)
            {
                // Example: with the RegistrationMarkingPoint type (17 bytes), a count of 3 and a
                // 37-byte packet, records at pos 3 and 20 fit (20 and 37 are not above 37). At pos
                // 37 the check gives 54, the loop breaks, and only two records are added.
                if (pos + GetRecordSize(type) > data.Length)
                {
                    break;
                }

                // The five NSR bytes are stored back to front, so the first byte on the wire ends
                // up in nsrData[4] before the BCD conversion.
                nsrData[4] = data[pos++];
                nsrData[3] = data[pos++];
                nsrData[2] = data[pos++];
                nsrData[1] = data[pos++];
                nsrData[0] = data[pos++];

                try
                {
                    // The NSR is padded to ten digits. If the conversion throws, nsr keeps
                    // whatever value the previous record left in it.
                    nsr = Util.BCDtoInt64(nsrData).ToString().PadLeft(10, char.Parse("0"));
                }
                catch
                {
                    isValid = false;
                }

                switch (type)
                {
                    // Layout after the NSR: a 6-byte date-time, a 1-byte employer type, a 7-byte
                    // CPF/CNPJ, a 6-byte CEI, a 150-byte name and a 100-byte address, which adds
                    // up to the 275 bytes in GetRecordSize. PrintPointIII appends 11 more CPF
                    // bytes.
                    case EPrintPointMRPRecordType.ChangeCompanyIdentification:
                        MRPRecord_ChangeCompanyIdentification localRegChangeCompanyType = new MRPRecord_ChangeCompanyIdentification();
                        localRegChangeCompanyType.IsValid = isValid;
                        // Each record keeps a reference to the whole packet, not just its own
                        // slice of bytes.
                        localRegChangeCompanyType.DataArea = data;
                        localRegChangeCompanyType.NSR = nsr;
                        try
                        {
                            // The date-time takes six bytes, starting at offset p: day at p and
                            // month at p+1, with the year and time read below.
                            diaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            mesTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            pos++;
                            // The pos++ above moved pos to p+3. The array then reads p+3 first and
                            // p+2 second (pos-- then pos++), which leaves pos at p+3. So the
                            // year's two bytes reach BCDtoInt32 in the reverse of their order in
                            // the packet.
                            anoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos--], data[pos++] }).ToString());
                            pos++;
                            horaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            minutoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            // Hour and minute came from p+4 and p+5. new DateTime rejects values
                            // such as month 13 or day 0 only after all six bytes have been
                            // consumed, so in that case pos still ends six bytes past the date
                            // start.
                            localRegChangeCompanyType.RecordingDateTime = new DateTime(anoTemp, mesTemp, diaTemp, horaTemp, minutoTemp, 0);
                        }
                        catch
                        {
                            localRegChangeCompanyType.IsValid = false;
                        }

                        try
                        {
                            // A single BCD byte is cast to the enum, and the cast keeps a number
                            // that the enum does not define.
                            localRegChangeCompanyType.EmployerType = (EmployeerType)(int)Util.BCDtoInt32(new byte[] { data[pos++] });
                        }
                        catch
                        {
                            localRegChangeCompanyType.IsValid = false;
                        }

                        // The seven CPF/CNPJ bytes are reversed into the buffer like the NSR. The
                        // result is not padded, so any leading zeros are lost.
                        responsibleCPFData = new byte[7];
                        responsibleCPFData[6] = data[pos++];
                        responsibleCPFData[5] = data[pos++];
                        responsibleCPFData[4] = data[pos++];
                        responsibleCPFData[3] = data[pos++];                        
                        responsibleCPFData[2] = data[pos++];
                        responsibleCPFData[1] = data[pos++];
                        responsibleCPFData[0] = data[pos++];
                        try
                        {
                            localRegChangeCompanyType.Cpf_cnpj = Util.BCDtoInt64(responsibleCPFData).ToString();
                        }
                        catch
                        {
                            localRegChangeCompanyType.IsValid = false;
                        }

                        // The buffer is replaced with a six-byte one for the CEI, which is also
                        // reversed and then padded to twelve digits.
                        responsibleCPFData = new byte[6];

                        responsibleCPFData[5] = data[pos++];
                        responsibleCPFData[4] = data[pos++]; 
                        responsibleCPFData[3] = data[pos++];                        
                        responsibleCPFData[2] = data[pos++];
                        responsibleCPFData[1] = data[pos++];
                        responsibleCPFData[0] = data[pos++];
                        try
                        {
                            localRegChangeCompanyType.Cei = Util.BCDtoInt64(responsibleCPFData).ToString().PadLeft(12, char.Parse("0"));
                        }
                        catch
                        {
                            localRegChangeCompanyType.IsValid = false;
                        }

                        // The name occupies a fixed 150 bytes, and each byte is decoded on its
                        // own. Padding bytes are therefore kept, and the characters are appended
                        // to whatever Name already holds.
                        for (int k = 0; k < 150; k++)
                        {
                            localRegChangeCompanyType.Name += Encoding.Default.GetChars(new byte[] { data[pos++] })[0];
                        }

                        // The address occupies a fixed 100 bytes and is decoded one byte at a
                        // time, the same way as the name.
                        for (int k = 0; k < 100; k++)
                        {
                            localRegChangeCompanyType.Address += Encoding.Default.GetChars(new byte[] { data[pos++] })[0];
                        }

                        // The 11 CPF bytes are not part of the 275 that were checked against the
                        // packet length. They are read inside a try, so running out of data here
                        // marks the record invalid instead of escaping the constructor.
                        if (protocolType == WatchProtocolType.PrintPointIII)
                        {
                            try
                            {
                                for (int k = 0; k < 11; k++)
                                {
                                    localRegChangeCompanyType.CPF += Encoding.Default.GetChars(new byte[] { data[pos++] })[0];
                                }
                            }
                            catch
                            {
                                localRegChangeCompanyType.IsValid = false;
                            }
                        }

                        this._mrpRecords.Add(localRegChangeCompanyType);

                        break;
                    // Layout after the NSR: a 6-byte date-time, a 1-byte change code, a 6-byte PIS
                    // and a 52-byte name, which adds up to the 70 bytes in GetRecordSize.
                    // PrintPointIII adds 11 CPF bytes.
                    case EPrintPointMRPRecordType.ChangeEmployed:
                        MRPRecord_ChangeEmployee regChangeEmployeeType = new MRPRecord_ChangeEmployee();
                        regChangeEmployeeType.IsValid = isValid;
                        regChangeEmployeeType.DataArea = data;
                        regChangeEmployeeType.NSR = nsr;
                        try
                        {
                            diaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            mesTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            pos++;
                            // The year bytes are read in reverse, in the same way as in the
                            // company case.
                            anoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos--], data[pos++] }).ToString());
                            pos++;
                            horaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            minutoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            regChangeEmployeeType.DateTimeRecordingRegistry = new DateTime(anoTemp, mesTemp, diaTemp, horaTemp, minutoTemp, 0);
                        }
                        catch
                        {
                            regChangeEmployeeType.IsValid = false;
                        }

                        try
                        {
                            // The change code byte is read without moving pos. 'I' maps to
                            // Inclusion, 'A' to Alteration, and any other byte maps to Exclusion.
                            if (Encoding.Default.GetChars(new byte[] { data[pos] })[0] == char.Parse("I"))
                            {
                                regChangeEmployeeType.ChangeEmployeeType = global::org.pelravio.brividex.watchComm.business.ChangeEmployeeType.Inclusion;
                            }
                            else if (Encoding.Default.GetChars(new byte[] { data[pos] })[0] == char.Parse("A"))
                            {
                                regChangeEmployeeType.ChangeEmployeeType = global::org.pelravio.brividex.watchComm.business.ChangeEmployeeType.Alteration;
                            }
                            else
                            {
                                regChangeEmployeeType.ChangeEmployeeType = global::org.pelravio.brividex.watchComm.business.ChangeEmployeeType.Exclusion;
                            }
                        }
                        catch
                        {
                            regChangeEmployeeType.IsValid = false;
                        }
                        // This step sits outside the try, so the change code always uses exactly
                        // one byte, even when decoding it failed.
                        pos++;

                        // The six PIS bytes are reversed and then padded to twelve digits, as the
                        // CEI is.
                        responsibleCPFData = new byte[6];
                        responsibleCPFData[5] = data[pos++];
                        responsibleCPFData[4] = data[pos++];
                        responsibleCPFData[3] = data[pos++];
                        responsibleCPFData[2] = data[pos++];
                        responsibleCPFData[1] = data[pos++];
                        responsibleCPFData[0] = data[pos++];
                        try
                        {
                            regChangeEmployeeType.Pis = Util.BCDtoInt64(responsibleCPFData).ToString().PadLeft(12, char.Parse("0"));
                        }
                        catch
                        {
                            regChangeEmployeeType.IsValid = false;
                        }

                        // The employee name occupies a fixed 52 bytes, decoded byte by byte with
                        // its padding kept.
                        for (int k = 0; k < 52; k++)
                        {
                            regChangeEmployeeType.Name += Encoding.Default.GetChars(new byte[] { data[pos++] })[0];
                        }

                        // As in the company case, these 11 CPF bytes lie outside the checked
                        // record size, and a read past the end only invalidates the record.
                        if (protocolType == WatchProtocolType.PrintPointIII)
                        {
                            try
                            {
                                for (int k = 0; k < 11; k++)
                                {
                                    regChangeEmployeeType.CPF += Encoding.Default.GetChars(new byte[] { data[pos++] })[0];
                                }
                            }
                            catch
                            {
                                regChangeEmployeeType.IsValid = false;
                            }
                        }

                        this._mrpRecords.Add(regChangeEmployeeType);
                        
                        break;
                    // Layout after the NSR: a 6-byte date-time and a 6-byte PIS, which adds up to
                    // the 17 bytes in GetRecordSize.
                    case EPrintPointMRPRecordType.RegistrationMarkingPoint:
                        MRPRecord_RegistrationMarkingPoint regRegistrationMarkingPointType = new MRPRecord_RegistrationMarkingPoint();
                        regRegistrationMarkingPointType.IsValid = isValid;
                        regRegistrationMarkingPointType.DataArea = data;
                        regRegistrationMarkingPointType.NSR = nsr;
                        try
                        {
                            diaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            mesTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            pos++;
                            anoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos--], data[pos++] }).ToString());
                            pos++;
                            horaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            minutoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            regRegistrationMarkingPointType.DateTimeMarkingPoint = new DateTime(anoTemp, mesTemp, diaTemp, horaTemp, minutoTemp, 0);
                        }
                        catch
                        {
                            regRegistrationMarkingPointType.IsValid = false;
                        }

                        // The PIS is decoded in the same reversed, twelve-digit form as the PIS in
                        // the employee record.
                        responsibleCPFData = new byte[6];
                        responsibleCPFData[5] = data[pos++];
                        responsibleCPFData[4] = data[pos++];
                        responsibleCPFData[3] = data[pos++];
                        responsibleCPFData[2] = data[pos++];
                        responsibleCPFData[1] = data[pos++];
                        responsibleCPFData[0] = data[pos++];
                        try
                        {
                            regRegistrationMarkingPointType.Pis = Util.BCDtoInt64(responsibleCPFData).ToString().PadLeft(12, char.Parse("0"));
                        }
                        catch
                        {
                            regRegistrationMarkingPointType.IsValid = false;
                        }

                        this._mrpRecords.Add(regRegistrationMarkingPointType);
                        
                        break;
                    // Layout after the NSR: the clock before the setting, then the clock after it,
                    // each a 6-byte date-time. GetRecordSize reports only the 5 NSR bytes for this
                    // type, so the date reads are protected only by their try blocks.
                    case EPrintPointMRPRecordType.SettingRealTimeClock:
                        MRPRecord_SettingRealTimeClock localRegSettingRealTimeClockType = new MRPRecord_SettingRealTimeClock();
                        localRegSettingRealTimeClockType.IsValid = isValid;
                        localRegSettingRealTimeClockType.DataArea = data;
                        localRegSettingRealTimeClockType.NSR = nsr;
                        try
                        {
                            diaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            mesTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            pos++;
                            anoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos--], data[pos++] }).ToString());
                            pos++;
                            horaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            minutoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            localRegSettingRealTimeClockType.DateTimeBeforeSetting = new DateTime(anoTemp, mesTemp, diaTemp, horaTemp, minutoTemp, 0);
                        }
                        catch
                        {
                            localRegSettingRealTimeClockType.IsValid = false;
                        }

                        // The second date-time starts right where the first one ended, and its
                        // year bytes are reversed in the same way.
                        try
                        {
                            diaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            mesTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            pos++;
                            anoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos--], data[pos++] }).ToString());
                            pos++;
                            horaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            minutoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            localRegSettingRealTimeClockType.DateTimeSetting = new DateTime(anoTemp, mesTemp, diaTemp, horaTemp, minutoTemp, 0);
                        }
                        catch
                        {
                            localRegSettingRealTimeClockType.IsValid = false;
                        }

                        // On PrintPointIII, 11 CPF bytes follow the two dates and are decoded one
                        // byte at a time.
                        if (protocolType == WatchProtocolType.PrintPointIII)
                        {
                            try
                            {
                                for (int k = 0; k < 11; k++)
                                {
                                    localRegSettingRealTimeClockType.CPF += Encoding.Default.GetChars(new byte[] { data[pos++] })[0];
                                }
                            }
                            catch
                            {
                                localRegSettingRealTimeClockType.IsValid = false;
                            }
                        }

                        this._mrpRecords.Add(localRegSettingRealTimeClockType);

                        break;
                    // Layout after the NSR: a 1-byte event type followed by a 6-byte date-time.
                    // This is the only type whose code comes before the date. GetRecordSize
                    // reports only the 5 NSR bytes here as well.
                    case EPrintPointMRPRecordType.SensitiveEvent:
                        MRPRecord_SensitiveEvent localRegSensitiveEventType = new MRPRecord_SensitiveEvent();
                        localRegSensitiveEventType.IsValid = isValid;
                        localRegSensitiveEventType.DataArea = data;
                        localRegSensitiveEventType.NSR = nsr;
                        try
                        {
                            // The BCD value is cast to ESensitiveEventType, which accepts any
                            // number, including ones the enum does not define.
                            localRegSensitiveEventType.SensitiveEventType = (ESensitiveEventType)int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                        }
                        catch
                        {
                            localRegSensitiveEventType.IsValid = false;
                        }
                        try
                        {
                            diaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            mesTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            pos++;
                            anoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos--], data[pos++] }).ToString());
                            pos++;
                            horaTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            minutoTemp = int.Parse(Util.BCDtoInt32(new byte[] { data[pos++] }).ToString());
                            localRegSensitiveEventType.EventDateTime = new DateTime(anoTemp, mesTemp, diaTemp, horaTemp, minutoTemp, 0);
                        }
                        catch
                        {
                            localRegSensitiveEventType.IsValid = false;
                        }

                        this._mrpRecords.Add(localRegSensitiveEventType);
                        
                        break;
                    // A type with no case adds no record, but the five NSR bytes were already
                    // consumed. Each pass of the loop therefore moves through the packet in
                    // five-byte steps.
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>
        /// Return Data.
        /// </returns>
        public override byte[] GetData()
        {
            // This message is only ever built by parsing a received packet, so there is nothing to
            // serialize.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <returns>
        /// Return size.
        /// </returns>
        public override int GetSize()
        {
            // For the same reason, no size can be reported.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the number of bytes a record of the given type needs to be read.
        /// </summary>
        /// <param name="type">The record type.</param>
        /// <returns>The record size in bytes.</returns>
        private static int GetRecordSize(EPrintPointMRPRecordType type)
        {
            // The value returned is the number of bytes that must remain from pos before a record
            // is read. The loop compares it with the packet length before touching any field.
            switch (type)
            {
                case EPrintPointMRPRecordType.ChangeCompanyIdentification:
                    // 5 NSR + 6 date-time + 1 employer type + 7 CPF/CNPJ + 6 CEI + 150 name + 100
                    // address.
                    return 275;
                case EPrintPointMRPRecordType.ChangeEmployed:
                    // 5 NSR + 6 date-time + 1 change code + 6 PIS + 52 name.
                    return 70;
                case EPrintPointMRPRecordType.RegistrationMarkingPoint:
                    // 5 NSR + 6 date-time + 6 PIS.
                    return 17;
                default:
                    // Every other type, including SettingRealTimeClock and SensitiveEvent, is
                    // checked only for its five NSR bytes.
                    return 5;
            }
        }

        #endregion
    }
}
