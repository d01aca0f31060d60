/*
 * Translates HenryMessageType values to the two-letter codes used for them, and codes back to
 * values. The static constructor fills the forward dictionary once, then builds the reverse
 * dictionary by swapping its keys and values. Each code must therefore be unique; a repeated code
 * makes ToDictionary throw and the type fail to initialize. Both lookups use the dictionary
 * indexer directly, so an unmapped value or code throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    public class HenryMessageTypeHelper
    {
        #region Declarations

        /// <summary>
        /// Forward map from enum value to code; the reverse map is derived from it, so it is the
        /// one place to add a pair.
        /// </summary>
        private static readonly Dictionary<HenryMessageType, string> _genericMapping;

        private static readonly Dictionary<string, HenryMessageType> _specificMapping;

        #endregion Declarations

        #region Constructors

        static HenryMessageTypeHelper()
        {
            _genericMapping = new Dictionary<HenryMessageType, string>();
            _genericMapping.Add(HenryMessageType.SendSettings, "EC");
            _genericMapping.Add(HenryMessageType.SendEmployer, "EE");
            _genericMapping.Add(HenryMessageType.SendEmployeeList, "EU");
            _genericMapping.Add(HenryMessageType.SendDateTime, "EH");
            _genericMapping.Add(HenryMessageType.SendFingerPrintList, "ED");
            _genericMapping.Add(HenryMessageType.SendAuthentication, "EA");
            _genericMapping.Add(HenryMessageType.SendSupervisorList, "ES");
            _genericMapping.Add(HenryMessageType.RecvSettings, "RC");
            _genericMapping.Add(HenryMessageType.RecvEmployer, "RE");
            _genericMapping.Add(HenryMessageType.RecvEmployeeList, "RU");
            _genericMapping.Add(HenryMessageType.RecvQtdStatus, "RQ");
            _genericMapping.Add(HenryMessageType.RecvDateTime, "RH");
            _genericMapping.Add(HenryMessageType.RecvFingerPrintList, "RD");
            _genericMapping.Add(HenryMessageType.RecvRegisters, "RR");
            _genericMapping.Add(HenryMessageType.RecvSupervisorList, "RS");
            _genericMapping.Add(HenryMessageType.RecvStatusEvents, "RO");
            _genericMapping.Add(HenryMessageType.RecvAuthentication, "RA");

            // Inverts the forward map, e.g. "RR" maps back to RecvRegisters.
            _specificMapping = _genericMapping.ToDictionary(x => x.Value, y => y.Key);
        }

        #endregion Constructors

        #region Static Methods

        public static string GetSpecificType(HenryMessageType type)
        {
            return _genericMapping[type];
        }

        public static HenryMessageType GetGenericType(string type)
        {
            // Lookup is exact and case-sensitive; a null code throws ArgumentNullException and an
            // unknown one throws KeyNotFoundException.
            return _specificMapping[type];
        }
        #endregion Static Methods
    }
}
