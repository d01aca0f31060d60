/*
 * Serializes a list of Configuration entries into one byte payload, one record per entry in list
 * order. Each record is two bytes of the configuration type, one length byte counting the value
 * bytes that follow, then a value whose layout depends on the type. Most bytes come from
 * Util.Int64ToBCD; the encrypted key is raw hex bytes and the DST number and format strings are
 * character bytes. GetSize walks the same list to total the record sizes, and GetData allocates
 * exactly that many bytes, so the two switches must agree entry by entry. The protocol type fixed
 * at construction picks longer DST and LenghtBobbin layouts for PrintPointIII and REPC, and
 * ConfigurationList must be set before either method runs.
 */
using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Supplies AbstractMessage's GetData and GetSize for a list of configuration records.
    /// </summary>
    internal class PrintPointConfigurationMessage : AbstractMessage
    {
        /// <summary>
        /// Stays null until ConfigurationList is assigned, and GetData and GetSize both enumerate
        /// it directly, so calling either one first throws NullReferenceException.
        /// </summary>
        private List<Configuration> _configurationList;
        /// <summary>
        /// Read only in the DST and LenghtBobbin cases: PrintPointIII and REPC get the extended
        /// layouts and every other protocol gets the short ones.
        /// </summary>
        private WatchProtocolType _protocolType;

        public PrintPointConfigurationMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }
        
        /// <summary>
        /// Write-only; the list reference is stored as given, so entries changed or added before
        /// GetData runs show up in both the size and the payload.
        /// </summary>
        public List<Configuration> ConfigurationList
        {
            set
            {
                _configurationList = value;
            }
        }

        /// <summary>
        /// Fills a buffer sized by GetSize in list order: for each entry, the type code, the length
        /// byte, then the value bytes. Each boxed Field value must hold the type its case casts to,
        /// or the cast throws.
        /// </summary>
        public override byte[] GetData()
        {
            // Index of the next byte to write. It moves forward by one per byte and ends at the
            // buffer length when GetSize counted the same records.
            int pointer = 0;

            // Put in front of zero-padded digit strings before Int64.Parse, so leading zeros are
            // not lost and the parsed number keeps a fixed digit count.
            const string codPrefix = "99";

            byte[] tmp;

            // The buffer length comes from GetSize, so a case here that writes more bytes than
            // GetSize counts for that type overruns the array.
            var data = new byte[GetSize()];

            foreach (Configuration configuration in _configurationList)
            {
                // The type code fills two bytes, written as index 1 and then index 0 of the
                // Int64ToBCD result; the same two-byte order is used later for years and
                // four-digit values.
                data[pointer++] = Util.Int64ToBCD((int)configuration.ConfigurationType)[1];
                data[pointer++] = Util.Int64ToBCD((int)configuration.ConfigurationType)[0];

                switch (configuration.ConfigurationType)
                {
                    case EConfigurationType.EncryptionType:

                        // Length byte 15 counts 1 mode byte, 5 bytes from Field2, 7 bytes from
                        // Field3, and 1 byte each from Field4 and Field5.
                        data[pointer++] = Util.Int64ToBCD(15)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointEncryptionType)configuration.Field1)[0];

                        string codigos;

                        // When Field1 is the enum's zero value, Field2 to Field5 are never read
                        // and their bytes are all zeros. Otherwise Field2 must be a boxed Int64 or
                        // a numeric string; the string goes through Int64.Parse, so a non-numeric
                        // string throws FormatException.
                        if ((EPrintPointEncryptionType)configuration.Field1 == 0)
                            codigos = "0".PadLeft(10, Char.Parse("0"));
                        else if (typeof(Int64).Equals(configuration.Field2.GetType()))
                            codigos = ((Int64)configuration.Field2).ToString();
                        else
                            codigos = Int64.Parse((string)configuration.Field2).ToString();

                        // Example: Field2 12345 becomes "0000012345", then "990000012345", and
                        // that number is passed to Int64ToBCD.
                        codigos = codPrefix + codigos.PadLeft(10, Char.Parse("0"));
                        tmp = Util.Int64ToBCD(Int64.Parse(codigos));

                        // Only indexes 4 down to 0 are copied, higher index first, giving the five
                        // bytes the length byte counts.
                        data[pointer++] = tmp[4];
                        data[pointer++] = tmp[3];
                        data[pointer++] = tmp[2];
                        data[pointer++] = tmp[1];
                        data[pointer++] = tmp[0];

                        // Same rule for Field3 with 14 digits. With the prefix the number has 16
                        // digits, which still fits in Int64.
                        if ((EPrintPointEncryptionType)configuration.Field1 == 0)
                            codigos = "0".PadLeft(14, Char.Parse("0"));
                        else if (typeof(Int64).Equals(configuration.Field3.GetType()))
                            codigos = ((Int64)configuration.Field3).ToString();
                        else
                            codigos = Int64.Parse((string)configuration.Field3).ToString();

                        codigos = codPrefix + codigos.PadLeft(14, Char.Parse("0"));
                        tmp = Util.Int64ToBCD(Int64.Parse(codigos));

                        // Indexes 6 down to 0, higher index first, give the seven bytes counted
                        // for Field3.
                        data[pointer++] = tmp[6];
                        data[pointer++] = tmp[5];
                        data[pointer++] = tmp[4];
                        data[pointer++] = tmp[3];
                        data[pointer++] = tmp[2];
                        data[pointer++] = tmp[1];
                        data[pointer++] = tmp[0];

                        // Field4 must be a boxed short or a string that short.Parse accepts, so
                        // values outside the short range throw. Only index 0 of the result is
                        // written, one byte.
                        if ((EPrintPointEncryptionType)configuration.Field1 == 0)                        
                            data[pointer++] = Util.Int64ToBCD(0)[0];
                        else if (typeof(short).Equals(configuration.Field4.GetType()))                        
                            data[pointer++] = Util.Int64ToBCD(Int64.Parse(((short)configuration.Field4).ToString()))[0];
                        else
                            data[pointer++] = Util.Int64ToBCD(Int64.Parse(short.Parse((string)configuration.Field4).ToString()))[0];

                        // Field5 follows the same rule as Field4.
                        if ((EPrintPointEncryptionType)configuration.Field1 == 0)
                            data[pointer++] = Util.Int64ToBCD(0)[0];
                        else if (typeof(short).Equals(configuration.Field5.GetType()))
                            data[pointer++] = Util.Int64ToBCD(Int64.Parse(((short)configuration.Field5).ToString()))[0];
                        else
                            data[pointer++] = Util.Int64ToBCD(Int64.Parse(short.Parse((string)configuration.Field5).ToString()))[0];

                        break;
                    case EConfigurationType.PersonalizationType:
                        // Length byte 4 counts 1 mode byte, 1 byte from Field2 and 2 bytes from
                        // Field3.
                        data[pointer++] = Util.Int64ToBCD(4)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointPersonalizationType)configuration.Field1)[0];

                        // A null Field2 still writes a zero byte, so the record keeps the length
                        // GetSize counts.
                        if (configuration.Field2 != null)
                        {
                            string codigos3 = codPrefix + int.Parse(configuration.Field2.ToString()).ToString().PadLeft(2, Char.Parse("0")).Substring(0, 2);
                            // Field2's ToString must parse as Int64, and only index 0 of the
                            // result is written.
                            data[pointer++] = Util.Int64ToBCD(Int64.Parse(configuration.Field2.ToString()))[0];
                        }
                        else
                        {
                            data[pointer++] = Util.Int64ToBCD(0)[0];
                        }

                        if (configuration.Field3 != null)
                        {
                            // Example: Field3 25 gives "0025" and "990025". Substring keeps the
                            // first four digits of a longer value, so 123456 becomes "1234".
                            string codigos4 = codPrefix + int.Parse(configuration.Field3.ToString()).ToString().PadLeft(4, Char.Parse("0")).Substring(0, 4);
                            tmp = Util.Int64ToBCD(Int64.Parse(codigos4));
                            data[pointer++] = tmp[1];
                            data[pointer++] = tmp[0];
                        }
                        else
                        {
                            // A null Field3 gives two zero bytes, matching the two bytes of the
                            // non-null branch.
                            data[pointer++] = Util.Int64ToBCD(0)[0];
                            data[pointer++] = Util.Int64ToBCD(0)[0];
                        }
                        break;
                    case EConfigurationType.DST:
                        // Length byte 19 counts the two 4-byte dates plus the 11 DST number
                        // characters; other protocols send only the 8 date bytes.
                        if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                            data[pointer++] = Util.Int64ToBCD(19)[0];
                        else
                            data[pointer++] = Util.Int64ToBCD(8)[0];

                        // Field1 must be a boxed DateTime. Day and month take one byte each and
                        // the year takes two, index 1 then index 0.
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field1).Day)[0];
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field1).Month)[0];
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field1).Year)[1];
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field1).Year)[0];
                        // Field2 is the second date, in the same four-byte layout.
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field2).Day)[0];
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field2).Month)[0];
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field2).Year)[1];
                        data[pointer++] = Util.Int64ToBCD(((System.DateTime)configuration.Field2).Year)[0];
                        if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                        {
                            // Field3 must be a string, or the cast throws. Values longer than 11
                            // characters keep their last 11, the 11 bytes GetSize reserves.
                            string numeroDst = (string)configuration.Field3;
                            numeroDst = numeroDst.PadLeft(11, '0');
                            numeroDst = numeroDst.Substring(numeroDst.Length - 11);
                            for (int i = 0; i < numeroDst.Length; i++)
                            {
                                // Encoding.Unicode is little-endian UTF-16, so index 0 is the low
                                // byte of each character's code unit; the digits '0' to '9' give
                                // 0x30 to 0x39.
                                data[pointer++] = System.Text.Encoding.Unicode.GetBytes(numeroDst.Substring(i, 1))[0];
                            }
                        }
                        break;
                    // Flag types: length 1, then 1 or 0. Field1 must be a boxed bool, or the cast
                    // throws InvalidCastException.
                    case EConfigurationType.KeyBoardEnabled:
                    case EConfigurationType.Enabled2Of5Intercalary:
                    case EConfigurationType.Enabled2of5Brivevan:
                    case EConfigurationType.Enabled3Of9:
                    case EConfigurationType.EnabledMagneticBRIVEVAN:
                    case EConfigurationType.SpecialFormatMagneticBRIVEVAN1:
                    case EConfigurationType.EnabledABA:
                    case EConfigurationType.SpecialFormatABA1:
                    case EConfigurationType.EnabledWiegand26Bits:
                    case EConfigurationType.EnabledWiegandParityRead:
                    case EConfigurationType.EnabledSpecialWiegand32Bits:
                    case EConfigurationType.EnabledSpecialWiegand44Bits:
                    case EConfigurationType.EnabledWiegand35Bits:
                    case EConfigurationType.EnabledWiegand37Bits:
                    case EConfigurationType.EnabledEan13:
                    case EConfigurationType.EnabledWiegand34Bits:
                    case EConfigurationType.CardEnabled:                                                          
                    case EConfigurationType.IdentificationEnabled:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD(((bool)configuration.Field1) ? 1 : 0)[0];
                        break;
                    // Enum-valued settings write the enum's integer value as a single byte through
                    // index 0 of Int64ToBCD.
                    case EConfigurationType.PrinterAdvanceSize:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointAdvanceSizeType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.EnergyPrinter:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointEnergyPrinter)configuration.Field1)[0];
                        break;
                    case EConfigurationType.PrinterCutType:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointCutType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.LenghtBobbin:
                        // PrintPointIII and REPC take a two-byte, four-digit length; the other
                        // protocols take a single byte.
                        if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                        {
                            data[pointer++] = Util.Int64ToBCD(2)[0];
                            // Example: Field1 300 gives "0300" and "990300", and indexes 1 and 0
                            // are written. Longer values keep their first four digits.
                            string bobbin = codPrefix + int.Parse(configuration.Field1.ToString()).ToString().PadLeft(4, Char.Parse("0")).Substring(0, 4);
                            tmp = Util.Int64ToBCD(Int64.Parse(bobbin));
                            data[pointer++] = tmp[1];
                            data[pointer++] = tmp[0];
                        }
                        else
                        {
                            data[pointer++] = Util.Int64ToBCD(1)[0];
                            // Convert.ToByte throws OverflowException for values outside 0 to 255,
                            // and it throws FormatException for strings that are not numbers.
                            data[pointer++] = Util.Int64ToBCD(Convert.ToByte(configuration.Field1))[0];
                        }
                        break;
                    case EConfigurationType.SmartCardUseType:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointSmartCardUseType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.Wiegand37BitsUseType:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointWiegand37BitsUseType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SmartCardSector:
                    case EConfigurationType.SmartCardBlock:
                    case EConfigurationType.SmartCardOffSet:
                    case EConfigurationType.SmartCardDigitsNumber:
                    case EConfigurationType.ShowCredentialInDisplay:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // Field1 can be any object whose ToString parses as long, such as a boxed
                        // int or a digit string.
                        data[pointer++] = Util.Int64ToBCD(long.Parse(configuration.Field1.ToString()))[0];
                        break;
                    case EConfigurationType.SmartCardEncryptedKey:                        
                        // Field1 must not be null, because ToString is called on it.
                        string key = configuration.Field1.ToString();
                        data[pointer++] = Util.Int64ToBCD(6)[0];
                        // The key text is padded on the left to 12 characters, or cut to its first
                        // 12, so it always yields six byte pairs.
                        key = key.PadLeft(12, Char.Parse("0")).Substring(0, 12);
                        for (int i = 0; i < 12; i += 2)
                        {
                            // Each pair is parsed as hex and stored as is, not through Int64ToBCD.
                            // Example: "1F2E" is padded to "000000001F2E" and gives 00 00 00 00 1F
                            // 2E. A non-hex character throws FormatException.
                            data[pointer++] = byte.Parse(key.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                        }
                        break;
                    case EConfigurationType.FormatWiegand26Bits:
                    case EConfigurationType.FormatWiegand35Bits:
                    case EConfigurationType.FormatWiegand37Bits:
                    case EConfigurationType.Format2Of5Intercalary:
                    case EConfigurationType.Format2of5Brivevan:
                    case EConfigurationType.Format3Of9:
                    case EConfigurationType.FormatMagneticBRIVEVAN:
                    case EConfigurationType.FormatABA:
                    case EConfigurationType.FormatEan13:
                    case EConfigurationType.FormatWiegand34Bits:
                    case EConfigurationType.FormatSmartCard:
                        // Field1 must be a string. It is padded on the right with spaces to 20
                        // characters, and the loop writes only the first 20, so a longer format is
                        // cut.
                        string format = (string)configuration.Field1;
                        format = format.PadRight(20, Char.Parse(" "));
                        data[pointer++] = Util.Int64ToBCD(20)[0];
                        for (int i = 0; i < 20; i++)
                        {
                            // Only the first byte of each character's Encoding.Default bytes is
                            // kept. The code page behind Encoding.Default depends on the runtime
                            // and platform.
                            data[pointer++] = System.Text.Encoding.Default.GetBytes(format.Substring(i, 1))[0];
                        }
                        break;
                    case EConfigurationType.PaperCompartmentHumidityTemperatureSensor:
                    case EConfigurationType.BoardTemperatureSensor:
                    case EConfigurationType.AccelerationSensor:
                        data[pointer++] = Util.Int64ToBCD(1)[0];                        
                        // Sensor settings write the EEnabledSensorType value as one byte.
                        data[pointer++] = Util.Int64ToBCD((int)(EEnabledSensorType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.CardAccessType:
                    case EConfigurationType.keyBoardAccessType:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // The card and keyboard access types share one enum and one encoding.
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointAccessType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.CardAuthenticationType:
                    case EConfigurationType.keyBoardAuthenticationType:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // The card and keyboard authentication types also share one enum.
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointAuthenticationType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.IdentificationAuthenticationTypeIdentification:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointAuthenticationTypeIdentification)configuration.Field1)[0];
                        break;
                    case EConfigurationType.Authentication:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        data[pointer++] = Util.Int64ToBCD((int)(EPrintPointBiometricAuthenticationType)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SecurityLevelSuprema:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // The (byte) cast unboxes, so Field1 must hold a boxed byte exactly; a
                        // boxed int throws InvalidCastException.
                        data[pointer++] = Util.Int64ToBCD((byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.BiometricRecognition180:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // Field1 must be a boxed bool; true is written as 1 and false as 0.
                        data[pointer++] = Util.Int64ToBCD(((bool)configuration.Field1) ? 1 : 0)[0];
                        break;
                    case EConfigurationType.SecurityLevelSagem:                        
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // Same byte rule as SecurityLevelSuprema: Field1 must be a boxed byte.
                        data[pointer++] = Util.Int64ToBCD((byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SecurityLevelVirdi:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // Same boxed byte rule applies.
                        data[pointer++] = Util.Int64ToBCD((byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SecurityLevelSecukey:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // Same boxed byte rule applies.
                        data[pointer++] = Util.Int64ToBCD((byte)configuration.Field1)[0];
                        break;
                    case EConfigurationType.SecurityLevelVisica:
                        data[pointer++] = Util.Int64ToBCD(1)[0];
                        // Same boxed byte rule applies.
                        data[pointer++] = Util.Int64ToBCD((byte)configuration.Field1)[0];
                        break;
                }
            }
            // The buffer is returned as filled, with pointer equal to its length when both
            // switches agree.
            return data;
        }
        /// <summary>
        /// Sums the record sizes: 2 type bytes, 1 length byte and the value bytes for each entry.
        /// Example: an EncryptionType entry and one flag entry give 18 + 4 = 22. Every layout
        /// change in GetData must be mirrored here.
        /// </summary>
        public override int GetSize()
        {
            int size = 0;

            foreach (Configuration configuration in _configurationList)
            {
                switch (configuration.ConfigurationType)
                {
                    // 18 = 2 + 1 + 15, matching length byte 15.
                    case EConfigurationType.EncryptionType:
                        size += 18;
                        break;
                    case EConfigurationType.PersonalizationType:
                        // 7 = 2 + 1 + 4, matching length byte 4.
                        size += 7;
                        break;
                    case EConfigurationType.DST:
                        // 11 = 2 + 1 + 8 date bytes; the extended protocols add the 11 DST number
                        // characters, for 22 in total.
                        size += 11;
                        if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                            size += 11;
                        break;
                    case EConfigurationType.KeyBoardEnabled:
                    case EConfigurationType.Enabled2Of5Intercalary:
                    case EConfigurationType.Enabled2of5Brivevan:
                    case EConfigurationType.Enabled3Of9:                    
                    case EConfigurationType.EnabledMagneticBRIVEVAN:
                    case EConfigurationType.SpecialFormatMagneticBRIVEVAN1:                    
                    case EConfigurationType.EnabledABA:
                    case EConfigurationType.SpecialFormatABA1:                                        
                    case EConfigurationType.EnabledWiegand26Bits:
                    case EConfigurationType.EnabledWiegandParityRead:
                    case EConfigurationType.EnabledSpecialWiegand32Bits:
                    case EConfigurationType.EnabledSpecialWiegand44Bits:                    
                    case EConfigurationType.EnabledWiegand35Bits:
                    case EConfigurationType.EnabledWiegand37Bits:
                    case EConfigurationType.EnabledEan13:                    
                    case EConfigurationType.EnabledWiegand34Bits:
                    case EConfigurationType.CardEnabled:
                    case EConfigurationType.CardAccessType:
                    case EConfigurationType.CardAuthenticationType:
                    case EConfigurationType.IdentificationEnabled:
                    case EConfigurationType.IdentificationAuthenticationTypeIdentification:
                    case EConfigurationType.Authentication:                    
                    case EConfigurationType.SecurityLevelSagem:
                    case EConfigurationType.SecurityLevelSuprema:                    
                    case EConfigurationType.BiometricRecognition180:                    
                    case EConfigurationType.SecurityLevelVirdi:
                    case EConfigurationType.SecurityLevelSecukey:
                    case EConfigurationType.SecurityLevelVisica:                    
                    case EConfigurationType.PrinterAdvanceSize:
                    case EConfigurationType.PrinterCutType:
                    case EConfigurationType.EnergyPrinter:                    
                    case EConfigurationType.keyBoardAccessType:
                    case EConfigurationType.keyBoardAuthenticationType:
                    case EConfigurationType.SmartCardUseType:                    
                    case EConfigurationType.Wiegand37BitsUseType:                                        
                    case EConfigurationType.SmartCardSector:
                    case EConfigurationType.SmartCardBlock:
                    case EConfigurationType.SmartCardOffSet:                                                            
                    case EConfigurationType.PaperCompartmentHumidityTemperatureSensor:
                    case EConfigurationType.BoardTemperatureSensor:
                    case EConfigurationType.AccelerationSensor:
                    case EConfigurationType.SmartCardDigitsNumber:
                    case EConfigurationType.ShowCredentialInDisplay:
                        // 4 = 2 + 1 + 1 for every type whose value is a single byte.
                        size += 4;
                        break;
                    case EConfigurationType.LenghtBobbin:
                        // 5 = 2 + 1 + 2 for the four-digit form, and 4 for the single byte.
                        if (_protocolType == WatchProtocolType.PrintPointIII || _protocolType == WatchProtocolType.REPC)
                            size += 5;
                        else
                            size += 4;
                        break;
                    case EConfigurationType.SmartCardEncryptedKey:
                        // 9 = 2 + 1 + 6 key bytes.
                        size += 9;
                        break;
                    case EConfigurationType.FormatWiegand26Bits:
                    case EConfigurationType.FormatWiegand35Bits:
                    case EConfigurationType.FormatWiegand37Bits:
                    case EConfigurationType.Format2Of5Intercalary:
                    case EConfigurationType.Format2of5Brivevan:
                    case EConfigurationType.Format3Of9:
                    case EConfigurationType.FormatMagneticBRIVEVAN:
                    case EConfigurationType.FormatABA:
                    case EConfigurationType.FormatEan13:
                    case EConfigurationType.FormatWiegand34Bits:
                    case EConfigurationType.FormatSmartCard:
                        // 23 = 2 + 1 + 20 format characters.
                        size += 23;
                        break;
                }
            }

            return size;
        }          
    }
}
