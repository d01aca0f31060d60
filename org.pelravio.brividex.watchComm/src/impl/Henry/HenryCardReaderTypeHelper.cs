/*
 * Maps each Henry card reader type to a one-letter code and back, using two dictionaries built
 * once in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace org.pelravio.brividex.watchComm.impl.Henry {
    public class HenryCardReaderTypeHelper {

        private static readonly Dictionary<HenryCardReaderType, string> _genericMapping;
        private static readonly Dictionary<string, HenryCardReaderType> _specificMapping;

        static HenryCardReaderTypeHelper() {
            _genericMapping = new Dictionary<HenryCardReaderType, string>();
            _genericMapping.Add(HenryCardReaderType.None, "N");
            _genericMapping.Add(HenryCardReaderType.Bar_Mifare, "O");
            _genericMapping.Add(HenryCardReaderType.Bar_Proximity, "H");
            _genericMapping.Add(HenryCardReaderType.Bar_Proximity_Mifare, "R");
            _genericMapping.Add(HenryCardReaderType.Mifare, "M");
            _genericMapping.Add(HenryCardReaderType.Proximity, "W");
            _genericMapping.Add(HenryCardReaderType.Bar, "B");

            // The reverse map is built from the forward one; because every letter is distinct,
            // ToDictionary meets no duplicate key.
            _specificMapping = _genericMapping.ToDictionary(x => x.Value, y => y.Key);
        }

        /// <summary>
        /// An enum value with no entry throws KeyNotFoundException.
        /// </summary>
        public static string GetSpecificType(HenryCardReaderType type) {
            return _genericMapping[type];
        }

        /// <summary>
        /// Null or empty text means None. Any other text must match a letter exactly and
        /// case-sensitively, or KeyNotFoundException is thrown, so 'M' gives Mifare but 'm' fails.
        /// </summary>
        public static HenryCardReaderType GetGenericType(string type) {
            if (String.IsNullOrEmpty(type)) {
                return HenryCardReaderType.None;
            }
            return _specificMapping[type];
        }
    }
}
