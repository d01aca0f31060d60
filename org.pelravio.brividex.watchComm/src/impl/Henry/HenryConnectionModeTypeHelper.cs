using System;
using System.Collections.Generic;
using System.Linq;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    /// <summary>
    /// This class es for transform input from configuration file.
    /// </summary>
    public class HenryConnectionModeTypeHelper
    {
        static readonly Dictionary<HenryConnectionModeType, string> _genericMapping;
        static readonly Dictionary<string, HenryConnectionModeType> _specificMapping;

        /// <summary>
        /// Static constructor for HenryConnectionModeTypeHelper.
        /// </summary>
        static HenryConnectionModeTypeHelper()
        {
            _genericMapping = new Dictionary<HenryConnectionModeType, string>();
            _genericMapping.Add(HenryConnectionModeType.Client, "C");
            _genericMapping.Add(HenryConnectionModeType.Server, "S");
            // The reverse map is built from the forward one so the two cannot drift apart; adding
            // a mode here makes it parseable from configuration too.
            _specificMapping = _genericMapping.ToDictionary(x => x.Value, y => y.Key);
        }

        /// <summary>
        /// Gets the internal type.
        /// </summary>
        /// <param name="type">Type to transform.</param>
        /// <returns>Suitable internal type.</returns>
        public static string GetSpecificType(HenryConnectionModeType type)
        {
            // Throws KeyNotFoundException for an enum value with no entry above.
            return _genericMapping[type];
        }

        /// <summary>
        /// Gets the generic type.
        /// </summary>
        /// <param name="type">Type to transform.</param>
        /// <returns>Type in generic representation.</returns>
        public static HenryConnectionModeType GetGenericType(string type)
        {
            // A null or empty configuration value falls back to Client; any other unknown text
            // throws KeyNotFoundException, and matching is case-sensitive.
            if (String.IsNullOrEmpty(type))
                return HenryConnectionModeType.Client;
            return _specificMapping[type];
        }
    }
}
