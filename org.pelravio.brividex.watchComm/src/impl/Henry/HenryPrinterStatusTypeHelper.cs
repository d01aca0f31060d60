/*
 * Maps HenryPrinterStatusType values to one-letter status codes and back, using a forward
 * dictionary built once in the static constructor and a reverse dictionary derived from it.
 * Looking up by code treats a null or empty code as None instead of searching for it.
 */
using System.Linq;
using System.Collections.Generic;

namespace org.pelravio.brividex.watchComm.impl.Henry
{
    public class HenryPrinterStatusTypeHelper
    {
        #region Declarations

        private static readonly Dictionary<HenryPrinterStatusType, string> _genericMapping;

        private static readonly Dictionary<string, HenryPrinterStatusType> _specificMapping;

        #endregion Declarations

        #region Constructors

        static HenryPrinterStatusTypeHelper()
        {
            _genericMapping = new Dictionary<HenryPrinterStatusType, string>();
            // None maps to the literal word "None", so GetSpecificType(None) returns that word
            // rather than an empty code.
            _genericMapping.Add(HenryPrinterStatusType.None, "None");
            _genericMapping.Add(HenryPrinterStatusType.NotCommunication, "E");
            _genericMapping.Add(HenryPrinterStatusType.OK, "O");
            _genericMapping.Add(HenryPrinterStatusType.PaperMissing, "F");
            _genericMapping.Add(HenryPrinterStatusType.PaperScrewed, "P");

            _specificMapping = _genericMapping.ToDictionary(x => x.Value, y => y.Key);
        }

        #endregion Constructors

        #region Static Methods

        public static string GetSpecificType(HenryPrinterStatusType type)
        {
            return _genericMapping[type];
        }

        public static HenryPrinterStatusType GetGenericType(string type)
        {
            // Checked first because a null key would throw in the dictionary; any other unmapped
            // code still throws KeyNotFoundException.
            if (string.IsNullOrEmpty(type))
            {
                return HenryPrinterStatusType.None;
            }

            return _specificMapping[type];
        }

        #endregion Static Methods
    }
}
