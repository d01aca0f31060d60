using System;
using System.Collections.Generic;
using System.Linq;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.Henry {
    /// <summary>
    /// This helper class maps the Biometric Reader Type used on the API to the one used
    /// by Henry (single char).
    /// </summary>
    public class HenryBiometricReaderTypeHelper {

        /// <summary>
        /// The map from the generic HenryBiometricReaderType to its char representation.
        /// </summary>
        private static readonly Dictionary<HenryBiometricReaderType, String> _genericMapping = 
            new Dictionary<HenryBiometricReaderType, string>();

        /// <summary>
        /// The map from the char representation of the type to THE generic one.
        /// </summary>
        private static readonly Dictionary<String, HenryBiometricReaderType> _specificMapping;

        /// <summary>
        /// Static initialization of the maps.
        /// </summary>
        static HenryBiometricReaderTypeHelper() {

            _genericMapping.Add(HenryBiometricReaderType.Disabled, "D");
            _genericMapping.Add(HenryBiometricReaderType.Biometric_Activate, "M");

            // The reverse map is built from the forward map. Two types sharing a letter would make
            // ToDictionary throw here.
            _specificMapping = _genericMapping.ToDictionary(x => x.Value, y => y.Key);

        }

        /// <summary>
        /// The C# friendly way of getting a mapping from generic HenryBiometricReaderType to its
        /// char representation.
        /// </summary>
        /// <param name="type">The type to be converted.</param>
        /// <returns>The char associated to that type.</returns>
        public static String GetSpecificType(HenryBiometricReaderType type) {
            // An unmapped type throws KeyNotFoundException.
            return _genericMapping[type];
        }

        /// <summary>
        /// The C# friendly way of getting a mapping from specific HenryBiometricReaderType (as string of chars)
        /// to the generic HenryBiometricReaderType.
        /// </summary>
        /// <param name="type">The type to be converted.</param>
        /// <returns>The API type associated with that type or
        /// HenryBiometricReaderType.Disabled  if the input is either <see cref="String.Empty"/> or
        /// <see langword="null"/>.</returns>
        public static HenryBiometricReaderType GetGenericType(String type) {
            // Null or empty input maps to Disabled. Any other unknown letter throws
            // KeyNotFoundException.
            if (String.IsNullOrEmpty(type)) {
                return HenryBiometricReaderType.Disabled;
            }
            return _specificMapping[type];
        }
    }
}
