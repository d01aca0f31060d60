/*
 * Translates between HenryCommunicationType values and the one-letter codes Serial "S" and TCPIP
 * "T". The static constructor fills the forward map first and then builds the reverse map from it,
 * so the two always hold the same pairs.
 */
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    public class HenryCommunicationTypeHelper
    {
        private static readonly Dictionary<HenryCommunicationType, string> _genericMapping = new Dictionary<HenryCommunicationType, string>();
        private static readonly Dictionary<string, HenryCommunicationType> _specificMapping;

        static HenryCommunicationTypeHelper()
        {
            _genericMapping.Add(HenryCommunicationType.Serial, "S");
            _genericMapping.Add(HenryCommunicationType.TCPIP, "T");
            _specificMapping = _genericMapping.ToDictionary(x => x.Value, y => y.Key);
        }

        public static string GetSpecificType(HenryCommunicationType type)
        {
            return _genericMapping[type];
        }

        /// <summary>
        /// A null or empty code falls back to TCPIP. An unmapped code, like an unmapped enum value
        /// in GetSpecificType, raises KeyNotFoundException from the dictionary lookup.
        /// </summary>
        public static HenryCommunicationType GetGenericType(string type)
        {
            if(string.IsNullOrEmpty(type))
                return HenryCommunicationType.TCPIP;
            return _specificMapping[type];
        }
    }
}
