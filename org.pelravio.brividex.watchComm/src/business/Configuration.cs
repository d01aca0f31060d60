/*
 * Holds one watch configuration setting as a type selector plus five untyped value slots, and
 * checks that the slots carry what that setting needs for a given watch protocol. Callers set
 * ConfigurationType and the fields freely, then call ValidateFieldParameters. It throws
 * ArgumentException at the first slot with a wrong runtime type, unparsable text or out-of-range
 * value, and otherwise returns normally. Henry protocols and all other protocols have separate
 * rule tables, so the same setting can be checked differently, or not at all, depending on the
 * protocol passed in.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.Henry;
using org.pelravio.brividex.watchComm.impl.printpoint;


namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// The fixed GUID identifies this class to COM, and AutoDual builds a COM class interface from
    /// the public members, so adding, removing or reordering public members changes the layout COM
    /// callers bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("3706A057-2C50-478a-AA31-66CA1A9EC8B1")]
    public class Configuration
    {
        /// <summary>
        /// Selects which rule set ValidateFieldParameters applies to the five fields; a value that
        /// neither switch lists is accepted with no checks at all.
        /// </summary>
        private EConfigurationType _ConfigurationType;
        /// <summary>
        /// The five slots are boxed values whose expected type depends on ConfigurationType and the
        /// protocol: most settings read only Field1, while EncryptionType reads all five, e.g.
        /// Field2 as a long like 12345L or the string "12345".
        /// </summary>
        private Object _Field1;
        private Object _Field2;
        private Object _Field3;
        private Object _Field4;
        private Object _Field5;        

        /// <summary>
        /// Gets or sets a value indicating the watch's configuration type.
        /// </summary>
        public EConfigurationType ConfigurationType
        {
            get { return _ConfigurationType; }
            // Stores the value without any check, so a setting and its fields can be assigned in
            // any order; consistency is tested only when ValidateFieldParameters runs.
            set { _ConfigurationType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating a watch's configuration field value.
        /// </summary>
        public Object Field1
        {
            get { return _Field1; }
            // Every case that checks anything reads Field1, including the settings whose rule is
            // that Field1 must survive a cast to a listed type.
            set { _Field1 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating a watch's configuration field value.
        /// </summary>
        public Object Field2
        {
            get { return _Field2; }
            // Read only for DST, PersonalizationType and EncryptionType outside the Henry
            // protocols; for every other setting its contents are ignored.
            set { _Field2 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating a watch's configuration field value.
        /// </summary>
        public Object Field3
        {
            get { return _Field3; }
            // Read for DST (only under PrintPointIII and REPC), PersonalizationType and
            // EncryptionType; for every other setting it is ignored.
            set { _Field3 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating a watch's configuration field value.
        /// </summary>
        public Object Field4
        {
            get { return _Field4; }
            // Read only by the EncryptionType check, as an Int16 or as a string that parses to
            // one.
            set { _Field4 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating a watch's configuration field value.
        /// </summary>
        public Object Field5
        {
            get { return _Field5; }
            // Like Field4, read only by the EncryptionType check, as an Int16 or an Int16-parsable
            // string.
            set { _Field5 = value; }
        }      

        /// <summary>
        /// Validate a configuration fields parameters.
        /// @throws ArgumentException in case of the fields is not valid.
        /// </summary>
        /// <param name="protocolType">Watch's protocol type that is working.</param>
        public void ValidateFieldParameters(WatchProtocolType protocolType)
        {
            // HenryPrisma and HenryHexa use the first rule table; every other protocol value,
            // including PrintPointIII and REPC, falls to the second, so a Henry setting validated
            // under a non-Henry protocol matches no case and passes.
            if ((protocolType == WatchProtocolType.HenryPrisma) || (protocolType == WatchProtocolType.HenryHexa))
            {
                // Only Field1 is examined for Henry settings; Field2 to Field5 may hold anything.
                // Settings not listed here, such as DST, pass without checks.
                switch (_ConfigurationType)
                {
                    case EConfigurationType.HenryLoginForAdmSystem:
                        // The comparison is on the exact runtime type, not on assignability or
                        // convertibility: Field1 = "abc" passes, while a char[] or a boxed number
                        // fails even though either could be turned into text.
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryPasswordMenuAdmSystem:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryCardReaderRequiredBiometricUser:
                        // Boolean here means a boxed bool; the strings "true" or "1" fail because
                        // their runtime type is String.
                        if ((_Field1 == null) || (!typeof(Boolean).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Boolean Type.");
                        }
                        break;
                    case EConfigurationType.HenryBobinLength:
                        // Unlike LenghtBobbin in the other table, this length must be an Int32 and
                        // has no range limit; a boxed short such as (short)40 fails the exact-type
                        // test.
                        if ((_Field1 == null) || (!typeof(Int32).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Int32 Type.");
                        }
                        break;
                    case EConfigurationType.HenryEventOn:
                        if ((_Field1 == null) || (!typeof(Boolean).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Boolean Type.");
                        }
                        break;
                    case EConfigurationType.HenryIpAddress:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenrySubNetAddress:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryDefaultGate:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryDns:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryMac:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryPort:
                        // int and Int32 name the same type, so this test and the Int32 test for
                        // HenryBobinLength accept the same values; a boxed long such as 3000L
                        // fails.
                        if ((_Field1 == null) || (!typeof(int).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Int32 Type.");
                        }
                        break;
                    case EConfigurationType.HenrySerialBaudRate:
                        if ((_Field1 == null) || (!typeof(int).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Int32 Type.");
                        }
                        break;
                    case EConfigurationType.HenryCommunicationType:
					    // The cast serves as the type test: any exception it raises is caught and
					    // replaced by the ArgumentException below, and the local exists only to
					    // make the cast happen.
					    try
					    {
						    HenryCommunicationType type = (HenryCommunicationType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.Henry.HenryCommunicationType Type.");
					    }
                        break;
                    case EConfigurationType.HenryConnectionSecurity:
                        if ((_Field1 == null) || (!typeof(Boolean).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Boolean Type.");
                        }
                        break;
                    case EConfigurationType.HenryIpAddressForConnectionSecurity:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryIsDhcp:
                        if ((_Field1 == null) || (!typeof(Boolean).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Boolean Type.");
                        }
                        break;
                    case EConfigurationType.HenryConnectionModeType:
					    try
					    {
						    HenryConnectionModeType type = (HenryConnectionModeType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.Henry.HenryConnectionModeType Type.");
					    }
                        break;
                    case EConfigurationType.HenryIpAddressServer:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.HenryPortServer:
                        if ((_Field1 == null) || (!typeof(int).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Int32 Type.");
                        }
                        break;
                    case EConfigurationType.HenryHostname:
                        if ((_Field1 == null) || (!typeof(string).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    // Henry settings not listed above, and every non-Henry setting, are accepted
                    // here without checks.
                    default: break;
                }
            }
            else
            {
                // Rule table for all protocols other than HenryPrisma and HenryHexa; some cases
                // below tighten or loosen a rule by testing protocolType again.
                switch (_ConfigurationType)
                {
                    case EConfigurationType.DST:
                        // A DST setting needs two DateTime values in Field1 and Field2; their
                        // order or relation to each other is not compared here.
                        if ((_Field1 == null) || (!typeof(DateTime).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the DateTime Type.");
                        }
                        if ((_Field2 == null) || (!typeof(DateTime).Equals(_Field2.GetType())))
                        {
                            throw new ArgumentException("Field2 requires the DateTime Type.");
                        }
                        // Field3 is required only when the protocol is PrintPointIII or REPC;
                        // under any other non-Henry protocol a DST with Field3 null still passes.
                        if (((protocolType == WatchProtocolType.PrintPointIII) || (protocolType == WatchProtocolType.REPC))
                            && ((_Field3 == null) || (!typeof(string).Equals(_Field3.GetType()))))
                        {
                            throw new ArgumentException("Field3 requires the CPF (in String format) of responsible for send this command.");
                        }
                        break;
                    // These cases share one rule through fall-through labels: Field1 must be a
                    // boxed bool. Adding another on/off setting here needs only another label.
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
                    case EConfigurationType.EnabledEan13:
                    case EConfigurationType.EnabledWiegand34Bits:
                    case EConfigurationType.CardEnabled:
                    case EConfigurationType.KeyBoardEnabled:
                    case EConfigurationType.IdentificationEnabled:
                        if ((_Field1 == null) || (!typeof(Boolean).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Boolean Type.");
                        }
                        break;                    
                    // Only the runtime type is tested; the string's content and length are not
                    // inspected here.
                    case EConfigurationType.Format2Of5Intercalary:
                    case EConfigurationType.Format2of5Brivevan:
                    case EConfigurationType.Format3Of9:
                    case EConfigurationType.FormatMagneticBRIVEVAN:
                    case EConfigurationType.FormatABA:
                    case EConfigurationType.FormatWiegand26Bits:
                    case EConfigurationType.FormatWiegand35Bits:                    
                    case EConfigurationType.FormatWiegand37Bits:
                    case EConfigurationType.FormatWiegand34Bits:
                    case EConfigurationType.FormatSmartCard:
                    case EConfigurationType.FormatEan13:
                        if ((_Field1 == null) || (!typeof(String).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }                                 
                        break;                        
                    // Same string-only rule as the format settings; the key text is not parsed or
                    // length-checked here.
                    case EConfigurationType.SmartCardEncryptedKey:
                        if ((_Field1 == null) || (!typeof(String).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the String Type.");
                        }
                        break;
                    case EConfigurationType.SmartCardUseType:
					    // As in the Henry table, the cast is the type test and any exception from
					    // it is converted to ArgumentException with the type's full name in the
					    // message.
					    try
					    {
                            EPrintPointSmartCardUseType type = (EPrintPointSmartCardUseType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointSmartCardUseType Type.");
					    }
						break;   
                    case EConfigurationType.Wiegand37BitsUseType:
					    try
					    {
                            EPrintPointWiegand37BitsUseType type = (EPrintPointWiegand37BitsUseType)_Field1;
					    }
					    catch
					    {
						    throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointWiegand37BitsUseType Type.");
					    }
						break;
                    case EConfigurationType.PersonalizationType:
					    try
					    {
                            EPrintPointPersonalizationType type = (EPrintPointPersonalizationType)_Field1;
					    }
					    catch
					    {
						    throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointPersonalizationType Type.");
					    }
                        // Repeating the cast is safe because the try above already succeeded. With
                        // NotUse, Field2 and Field3 are not needed; any other personalization
                        // needs both as boxed Int32, e.g. 2 and 10 pass but 2L fails.
                        if (((EPrintPointPersonalizationType)_Field1) != EPrintPointPersonalizationType.NotUse)
                        {
                            if ((_Field2 == null) || (!typeof(Int32).Equals(_Field2.GetType())))
                            {
                                throw new ArgumentException("Field2 requires the Int32 Type.");
                            }
                            if ((_Field3 == null) || (!typeof(Int32).Equals(_Field3.GetType())))
                            {
                                throw new ArgumentException("Field3 requires the Int32 Type.");
                            }
                        }
                        break;
                    case EConfigurationType.EncryptionType:
					    try
					    {
						    // If this cast fails, the later field checks never run, so Field2 to
						    // Field5 are only examined once Field1 holds a usable encryption type.
						    EPrintPointEncryptionType type = (EPrintPointEncryptionType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointEncryptionType Type.");
					    }
                        // NoEncryption needs nothing more. Any other encryption type needs all
                        // four of Field2 to Field5, each in one of two accepted forms: a number of
                        // the stated width or a string.
                        if (((EPrintPointEncryptionType)_Field1) != EPrintPointEncryptionType.NoEncryption)
                        {
                            // The && sits inside the negated alternatives, so the check fails only
                            // when the value is neither Int64 nor String; an Int32 such as 5 still
                            // fails because it is neither.
                            if ((_Field2 == null) || (!typeof(Int64).Equals(_Field2.GetType()) && !(typeof(string).Equals(_Field2.GetType()))))
                            {
                                throw new ArgumentException("Field2 requires the Int64 or String Type.");
                            }
                            if ((_Field3 == null) || (!typeof(Int64).Equals(_Field3.GetType()) && !(typeof(string).Equals(_Field3.GetType()))))
                            {
                                throw new ArgumentException("Field3 requires the Int64 or String Type.");
                            }
                            if ((_Field4 == null) || (!typeof(Int16).Equals(_Field4.GetType()) && !(typeof(string).Equals(_Field4.GetType()))))
                            {
                                throw new ArgumentException("Field4 requires the Int16 or String Type.");
                            }
                            if ((_Field5 == null) || (!typeof(Int16).Equals(_Field5.GetType()) && !(typeof(string).Equals(_Field5.GetType()))))
                            {
                                throw new ArgumentException("Field5 requires the Int16 or String Type.");
                            }

                            // Type checks come first for all four fields, so these parses run only
                            // on fields already known to be non-null strings. Int64.TryParse
                            // rejects text such as "12a" or values beyond the long range, while
                            // "12345" passes; the parsed number is discarded.
                            if (typeof(string).Equals(_Field2.GetType())) { long longResult; if(!Int64.TryParse((string)_Field2, out longResult)){ throw new ArgumentException("Field2 requires a valid 64-bit number String.");}}
                            if (typeof(string).Equals(_Field3.GetType())) { long longResult; if(!Int64.TryParse((string)_Field3, out longResult)){ throw new ArgumentException("Field3 requires a valid 64-bit number String.");}}
                            // Field4 and Field5 must fit Int16: "32767" passes, while "40000"
                            // fails because it exceeds the 16-bit range even though it is a valid
                            // number.
                            if (typeof(string).Equals(_Field4.GetType())) { Int16 shortResult; if(!Int16.TryParse((string)_Field4, out shortResult)) { throw new ArgumentException("Field4 requires a valid 16-bit number String."); } }
                            if (typeof(string).Equals(_Field5.GetType())) { Int16 shortResult; if(!Int16.TryParse((string)_Field5, out shortResult)){ throw new ArgumentException("Field5 requires a valid 16-bit number String.");} }
                        }
                        break;
                    case EConfigurationType.CardAccessType:
                    case EConfigurationType.keyBoardAccessType:
					    // Card and keyboard access share this rule: Field1 must survive the cast
					    // below.
					    try
					    {
                            EPrintPointAccessType type = (EPrintPointAccessType)_Field1;
                            // The CPF access type is accepted only with REPC; with any other
                            // protocol, validation of this setting fails with an
                            // ArgumentException.
                            if ((protocolType != WatchProtocolType.REPC) && (type == EPrintPointAccessType.CPF))
                            {
                                throw new ArgumentException("Field1 not supported this protocol type.");
                            }
                            
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAccessType Type.");
					    }                        
                        break;
                    case EConfigurationType.CardAuthenticationType:
                    case EConfigurationType.keyBoardAuthenticationType:
					    // Card and keyboard authentication settings share one type test on Field1
					    // and read no other field.
					    try
					    {
						    EPrintPointAuthenticationType type = (EPrintPointAuthenticationType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAuthenticationType Type.");
					    }
                        break;
                    case EConfigurationType.IdentificationAuthenticationTypeIdentification:
					    try
					    {
						    EPrintPointAuthenticationTypeIdentification type = (EPrintPointAuthenticationTypeIdentification)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAuthenticationTypeIdentification Type.");
					    }
                        break;
                    case EConfigurationType.Authentication:
					    try
					    {
                            // Biometric authentication uses the cast test as well; the
                            // security-level settings below are separate cases, each checked on
                            // its own.
                            EPrintPointBiometricAuthenticationType type = (EPrintPointBiometricAuthenticationType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointBiometricAuthenticationType Type.");
					    }
                        break;
                    case EConfigurationType.PrinterAdvanceSize:
					    try
					    {
                            EPrintPointAdvanceSizeType type = (EPrintPointAdvanceSizeType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointAdvanceSizeType Type.");
					    }
                        break;
                    // Sagem levels run from 0 to 10; a byte cannot be negative, so only the upper
                    // bound needs a test, e.g. 10 passes and 11 fails.
                    case EConfigurationType.SecurityLevelSagem:
                        if ((_Field1 == null) || (!typeof(Byte).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Byte Type.");
                        }
                        // Field1 is already known to be a boxed byte here, so Convert.ToByte just
                        // returns it without conversion or overflow.
                        if (Convert.ToByte(_Field1) > 10)
                        {
                            throw new ArgumentException("Field1 value between 0 to 10.");
                        }
                        break;
                    case EConfigurationType.SecurityLevelSuprema:
                        if ((_Field1 == null) || (!typeof(Byte).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Byte Type.");
                        }
                        // Suprema allows 0 to 12: 12 passes, 13 fails.
                        if (Convert.ToByte(_Field1) > 12)
                        {
                            throw new ArgumentException("Field1 value between 0 to 12.");
                        }
                        break;
                    case EConfigurationType.SecurityLevelVirdi:
                        if ((_Field1 == null) || (!typeof(Byte).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Byte Type.");
                        }
                        // Virdi excludes zero: the accepted range is 1 to 9, so (byte)0 and
                        // (byte)10 both fail.
                        if ((Convert.ToByte(_Field1) < 1) || (Convert.ToByte(_Field1) > 9))
                        {
                            throw new ArgumentException("Field1 value between 1 to 9.");
                        }
                        break;
                    case EConfigurationType.SecurityLevelSecukey:
                        if ((_Field1 == null) || (!typeof(Byte).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Byte Type.");
                        }
                        // Secukey uses the narrowest range, 1 to 5; (byte)5 passes and (byte)6
                        // fails.
                        if ((Convert.ToByte(_Field1) < 1) || (Convert.ToByte(_Field1) > 5))
                        {
                            throw new ArgumentException("Field1 value between 1 to 5.");
                        }
                        break;                        
                    case EConfigurationType.BiometricRecognition180:
                        // BiometricRecognition180 needs a boxed bool, the same rule as the grouped
                        // on/off settings above but kept as its own case.
                        if ((_Field1 == null) || (!typeof(Boolean).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Boolean Type.");
                        }
                        break;
                    case EConfigurationType.EnergyPrinter:
					    try
					    {
                            // EnergyPrinter uses the same cast-based type test; no value range is
                            // checked.
                            EPrintPointEnergyPrinter type = (EPrintPointEnergyPrinter)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointEnergyPrinter Type.");
					    }
                        break;
                    // Field1 must be a boxed short; an int literal such as 100 fails the
                    // exact-type test and must be written as (short)100.
                    case EConfigurationType.LenghtBobbin:
                        if ((_Field1 == null) || (!typeof(Int16).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Int16 Type.");
                        }
                        // The upper bound depends on the protocol: 500 for PrintPointIII and REPC,
                        // 50 for any other non-Henry protocol. Only the upper limit is compared,
                        // e.g. 300 passes under REPC but fails elsewhere.
                        if ((protocolType == WatchProtocolType.PrintPointIII) || (protocolType == WatchProtocolType.REPC))
                        {
                            if (Convert.ToInt16(_Field1) > 500)
                            {
                                throw new ArgumentException("Field1 value between 0 to 500.");
                            }
                        }
                        else
                        {
                            if (Convert.ToInt16(_Field1) > 50)
                            {
                                throw new ArgumentException("Field1 value between 0 to 50.");
                            }
                        }
                        break;
                    case EConfigurationType.PrinterCutType:
					    try
					    {
                            // PrinterCutType uses the same cast test, with no further condition on
                            // the protocol or other fields.
                            EPrintPointCutType type = (EPrintPointCutType)_Field1;
					    }
					    catch
					    {
	                        throw new ArgumentException("Field1 requires the org.pelravio.brividex.watchComm.impl.printpoint.EPrintPointCutType Type.");
					    }
                        break;
                    // These settings share one rule: Field1 must be a boxed Int16, and its value
                    // is not range-checked.
                    case EConfigurationType.SmartCardSector:
                    case EConfigurationType.SmartCardBlock:
                    case EConfigurationType.SmartCardOffSet:
                    case EConfigurationType.SmartCardDigitsNumber:
                    case EConfigurationType.ShowCredentialInDisplay:
                        if ((_Field1 == null) || (!typeof(Int16).Equals(_Field1.GetType())))
                        {
                            throw new ArgumentException("Field1 requires the Int16 Type.");
                        }
                        break;
                    // Non-Henry settings not listed above, including the Henry-prefixed ones, pass
                    // without checks.
                    default: break;
                }
            }
        }
    }
}
