/*
 * Turns HenryStatusCommandType values into English descriptions and parses numeric status text
 * into that enum. GetGenericType accepts any integer without checking that it is a defined member.
 * GetMessageString's default branch turns such values into "Unknown error", so the lookup step
 * never throws after a successful parse. The mapping yields text only and does not separate
 * success codes from failure codes.
 */
using System;
using System.Linq;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    /// <summary>
    /// Classe auxiliares.
    /// </summary>
    public class HenryStatusCommandTypeHelper
    {

        /// <summary>
        /// Traduz o código de retorno de algum comando em uma descrição.
        /// </summary>
        public static string GetMessageString(HenryStatusCommandType type)
        {
            // Every case and the default assign a text, so the method never returns String.Empty
            // or null.
            string description = String.Empty;
            // The switch matches enum members by name, so a member added to HenryStatusCommandType
            // without a case here falls to the default and reads as "Unknown error".
            switch (type)
            {
                // OK, NO_AUTHENTICATION_NEEDED, AUTHENTICATED and LOGGED_OUT all produce non-error
                // texts, but only a string comes back, so callers that must tell success from
                // failure have to test the enum value itself.
                case HenryStatusCommandType.OK:
                    description = "OK";
                    break;
                // NO_DATA, EQUIPMENT_HAS_NO_EVENTS, NO_REGISTERED_USERS and the two no-records
                // cases further down each get their own text, so callers that handle an empty
                // answer apart from an error must compare the enum, not the description.
                case HenryStatusCommandType.NO_DATA:
                    description = "No data";
                    break;
                case HenryStatusCommandType.BUFFER_IV_NOT_VALID_PROBABLY_REPEATED:
                    description = "Buffer IV not valid probably repeated";
                    break;
            case HenryStatusCommandType.YOU_ARE_NOT_AUTHORIZED_FOR_THIS_COMMAND:
                    description = "You are not authorized for this command";
                    break;

            case HenryStatusCommandType.AUTHENTICATION_TIMEOUT:
                    description = "Authentication timeout";
                    break;

            case HenryStatusCommandType.NO_AUTHENTICATION_NEEDED:
                    description = "No authentication needed";
                    break;

            case HenryStatusCommandType.AUTHENTICATED:
                    description = "Authenticated";
                    break;

            case HenryStatusCommandType.LOGGED_OUT:
                    description = "Logged out";
                    break;

            case HenryStatusCommandType.YOU_ARE_NOT_LOGGED_IN:
                    description = "You are not logged in";
                    break;

            // UNKNOWN_COMMAND and UNKNOWN_COMMAND_100 map to the same text, as do several other
            // members that carry a numeric suffix, so a caller that logs only the description
            // cannot tell which member came back.
            case HenryStatusCommandType.UNKNOWN_COMMAND:
                    description = "Unknown command";
                    break;

            case HenryStatusCommandType.PACKAGE_SIZE_IS_INVALID:
                    description = "Package size is invalid";
                    break;

            case HenryStatusCommandType.INFORMED_PARAMETERS_ARE_INVALID:
                    description = "Informed parameters are invalid";
                    break;

            case HenryStatusCommandType.CHECKSUM_ERROR:
                    description = "Checksum error";
                    break;

            case HenryStatusCommandType.PARAMETER_SIZES_ARE_INVALID:
                    description = "Parameter sizes are invalid";
                    break;

            case HenryStatusCommandType.MESSAGE_NUMBER_IS_INVALID:
                    description = "Message number is invalid";
                    break;

            case HenryStatusCommandType.START_BYTE_IS_INVALID:
                    description = "Start Byte is invalid";
                    break;

            case HenryStatusCommandType.ERROR_RECEIVING_PACKET:
                    description = "Error receiving packet";
                    break;

            case HenryStatusCommandType.END_BYTE_IS_INVALID:
                    description = "End byte is invalid";
                    break;

            case HenryStatusCommandType.THERE_IS_NO_EMPLOYER_REGISTERED:
                    description = "There is no employer registered";
                    break;

            case HenryStatusCommandType.NO_REGISTERED_USERS:
                    description = "No registered users";
                    break;

            case HenryStatusCommandType.USER_NOT_REGISTERED:
                    description = "User not Registered";
                    break;

            case HenryStatusCommandType.USER_ALREADY_REGISTERED:
                    description = "User already registered";
                    break;

            case HenryStatusCommandType.USER_REGISTRATION_LIMIT_REACHED:
                    description = "User registration limit reached";
                    break;

            case HenryStatusCommandType.EQUIPMENT_DOES_NOT_HAVE_BIOMETRICS:
                    description = "Equipment does not have biometrics";
                    break;

            case HenryStatusCommandType.BIOMETRIC_INDEX_NOT_FOUND:
                    description = "Biometric index not found";
                    break;

            case HenryStatusCommandType.DIGITAL_SIGNAL_LIMIT_REACHED:
                    description = "Digital Signal Limit reached";
                    break;

            case HenryStatusCommandType.EQUIPMENT_HAS_NO_EVENTS:
                    description = "Equipment has no events";
                    break;

            case HenryStatusCommandType.ERROR_IN_HANDLING_BIOMETRICS:
                    description = "Error in handling biometrics";
                    break;

            case HenryStatusCommandType.EMPLOYER_DOCUMENT_IS_INVALID:
                    description = "Employer document is invalid";
                    break;

            case HenryStatusCommandType.TYPE_OF_EMPLOYER_DOCUMENT_IS_INVALID:
                    description = "Type of employer document is invalid";
                    break;

            case HenryStatusCommandType.IP_IS_INVALID:
                    description = "Ip is invalid";
                    break;

            case HenryStatusCommandType.USER_OPERATION_TYPE_IS_INVALID:
                    description = "User operation type is invalid";
                    break;

            case HenryStatusCommandType.EMPLOYEE_PIS_IS_INVALID:
                    description = "Employee PIS is Invalid";
                    break;

            case HenryStatusCommandType.EMPLOYER_CEI_IS_INVALID:
                    description = "Employer CEI is invalid";
                    break;

            case HenryStatusCommandType.EMPLOYEE_REFERRAL_IS_INVALID:
                    description = "Employee referral is invalid";
                    break;

            case HenryStatusCommandType.EMPLOYEE_NAME_IS_INVALID:
                    description = "Employee name is invalid";
                    break;

            case HenryStatusCommandType.CONTRIBUTOR_NOT_FOUND:
                    description = "Contributor not found";
                    break;

            // This text begins with a tab character, so it compares, aligns and trims differently
            // from the other descriptions.
            case HenryStatusCommandType.MRP_IS_FULL:
                    description = "\tMRP is full";
                    break;

            // ERROR_WRITING_DATA_TO_MRP and ERROR_WRITING_DATA_TO_MRP_122 share this text, and
            // ERROR_READING_DATA_IN_MRP and ERROR_READING_DATA_IN_MRP_123 share theirs.
            case HenryStatusCommandType.ERROR_WRITING_DATA_TO_MRP:
                    description = "Error writing data to MRP";
                    break;

            case HenryStatusCommandType.ERROR_READING_DATA_IN_MRP:
                    description = "Error reading data in MRP";
                    break;

            case HenryStatusCommandType.ERROR_WRITING_DATA_TO_MT:
                    description = "Error writing data to MT";
                    break;

            case HenryStatusCommandType.ERROR_READING_DATA_IN_MT:
                    description = "Error reading data in MT";
                    break;

            case HenryStatusCommandType.ERROR_READING_DATA_FROM_BIOMETRICS:
                    description = "Error reading data from biometrics";
                    break;

            case HenryStatusCommandType.DIGITAL_ALREADY_REGISTERED:
                    description = "Digital already registered";
                    break;

            case HenryStatusCommandType.EQUIPMENT_LOCKED:
                    description = "Equipment locked";
                    break;

            case HenryStatusCommandType.INVALID_DOCUMENT:
                    description = "Invalid document";
                    break;

            // UNKNOWN_ERROR yields the same text as the default branch, so "Unknown error" may
            // come from this member or from any value without a case of its own.
            case HenryStatusCommandType.UNKNOWN_ERROR:
                    description = "Unknown error";
                    break;

            case HenryStatusCommandType.ENROLLMENT_ALREADY_EXISTS:
                    description = "Enrollment already exists";
                    break;

            // The suffixed members from here to PARAMETER_SIZES_ARE_INVALID_104 repeat, word for
            // word, the texts of UNKNOWN_COMMAND, CHECKSUM_ERROR, START_BYTE_IS_INVALID,
            // INFORMED_PARAMETERS_ARE_INVALID and PARAMETER_SIZES_ARE_INVALID.
            case HenryStatusCommandType.UNKNOWN_COMMAND_100:
                    description = "Unknown command";
                    break;

            case HenryStatusCommandType.CHECKSUM_ERROR_101:
                    description = "Checksum error";
                    break;

            case HenryStatusCommandType.START_BYTE_IS_INVALID_102:
                    description = "Start Byte is invalid";
                    break;

            case HenryStatusCommandType.INFORMED_PARAMETERS_ARE_INVALID_103:
                    description = "Informed parameters are invalid";
                    break;

            case HenryStatusCommandType.PARAMETER_SIZES_ARE_INVALID_104:
                    description = "Parameter sizes are invalid";
                    break;

            case HenryStatusCommandType.INVALID_COMMAND_IS_INVALID:
                    description = "Invalid command is invalid";
                    break;

            case HenryStatusCommandType.COMMAND_DATETIME_IS_INVALID:
                    // This is the only description that starts with a lower-case letter, so code
                    // that matches descriptions by exact text must use this casing.
                    description = "command datetime is invalid";
                    break;

            case HenryStatusCommandType.EVENT_IS_INVALID:
                    description = "Event is invalid";
                    break;

            case HenryStatusCommandType.EVENT_SIZE_IS_INVALID:
                    description = "Event size is invalid";
                    break;

            case HenryStatusCommandType.INVALID_CODE_IS_INVALID:
                    description = "Invalid code is invalid";
                    break;

            case HenryStatusCommandType.PARAMETERS_EXCEED_LIMIT:
                    description = "Parameters exceed limit";
                    break;

            case HenryStatusCommandType.NSR_INVALID:
                    description = "NSR Invalid";
                    break;

            case HenryStatusCommandType.INVALID_SEARCH_TYPE:
                    description = "Invalid search type";
                    break;

            case HenryStatusCommandType.NO_RECORDS_FOUND_WITH_NSR_INFORMED:
                    description = "No records found with NSR informed";
                    break;

            case HenryStatusCommandType.THERE_ARE_NO_RECORDS_AFTER_THE_DATE_ENTERED:
                    description = "There are no records after the date entered";
                    break;

            case HenryStatusCommandType.ERROR_INITIATING_COMMUNICATION_WITH_MRP:
                    description = "Error initiating communication with MRP";
                    break;

            case HenryStatusCommandType.ERROR_RECEIVING_ENDBYTE_FROM_MRP:
                    description = "Error receiving endbyte from MRP";
                    break;

            case HenryStatusCommandType.ERROR_RECEIVING_MRP_CHECKSUM:
                    description = "Error Receiving MRP Checksum";
                    break;

            case HenryStatusCommandType.MRP_COMMUNICATION_TIMEOUT:
                    description = "MRP communication timeout";
                    break;

            case HenryStatusCommandType.ERROR_OPENING_MRP_FILE:
                    description = "Error opening MRP file";
                    break;

            case HenryStatusCommandType.ERROR_WRITING_DATA_TO_MRP_122:
                    description = "Error writing data to MRP";
                    break;

            case HenryStatusCommandType.ERROR_READING_DATA_IN_MRP_123:
                    description = "Error reading data in MRP";
                    break;

            case HenryStatusCommandType.POSITION_ERROR:
                    description = "Position error";
                    break;

            // Handles any value without a case, including integers that GetGenericType casts
            // without checking; for example, GetGenericType("99999") passed here gives "Unknown
            // error" whenever 99999 is not one of the handled members.
            default:
                description = "Unknown error";
                break;
            }

            return description;
        }

        /// <summary>
        /// Converte uma string numérica para o tipo enum de HenryStatusCommandType.
        /// </summary>
        public static HenryStatusCommandType GetGenericType(string type)
        {
            // Convert.ToInt32 returns 0 for a null string, accepts surrounding spaces so " 12 "
            // parses as 12, throws FormatException for text such as "12a", and throws
            // OverflowException outside the Int32 range. The enum cast never checks that the
            // number is a defined member.
            return (HenryStatusCommandType)Convert.ToInt32(type);
        }
    }
}
