/*
 * Holds identification and permission settings. The Pis, Card and Password setters force fixed
 * widths of 12, 20 and 6 characters: they left-pad with '0', then keep only the leftmost
 * characters. The four permission flags and ResponsibleCPF are stored exactly as given. Getters
 * return the stored values, already normalized.
 */
using System;
using System.Runtime.InteropServices;
namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("16B43E66-3E3B-44a1-A26A-4CFFA1264CC6")]
    public class Master
    {
        private string _Pis;
        private string _Card;
        private string _Password;
        private bool _hasTechniquesProgrammingPermission;
        private bool _hasDataAndTimePermission;
        private bool _hasPenDriveProgrammingPermission;
        private bool _hasBobbinChangePermission;
        private string _responsibleCPF;

        public string Pis
        {
            get
            {
                return _Pis;
            }
            // For example, "12345" becomes "000000012345". A 14-character "12345678901234" becomes
            // "123456789012", because Substring keeps the leftmost 12 and drops the trailing
            // characters. A null value throws NullReferenceException at PadLeft.
            set
            {
                //completa a quantidade de caracteres com zero a esquerda
                _Pis = value.PadLeft(12, char.Parse("0")).Substring(0, 12);
            
            }
        }

        public string Card
        {
            get
            {
                return _Card;
            }
            // Same rule at width 20: "987" becomes seventeen zeros followed by "987", and longer
            // input loses its rightmost characters.
            set
            {
                //completa a quantidade de caracteres com zero a esquerda
                _Card= value.PadLeft(20, char.Parse("0")).Substring(0, 20);
            
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            // Width 6: "42" becomes "000042" and "1234567" becomes "123456".
            set
            {
                //completa a quantidade de caracteres com zero a esquerda
                _Password = value.PadLeft(6, char.Parse("0")).Substring(0, 6);
            
            }
        }

        /// <summary>
        /// Permission flags default to false until set and have no validation.
        /// </summary>
        public bool HasTechniquesProgrammingPermission
        {
            get
            {
                return _hasTechniquesProgrammingPermission;
            }
            set
            {
                _hasTechniquesProgrammingPermission = value;
            }
        }
        public bool HasDataAndTimePermission
        {
            get
            {
                return _hasDataAndTimePermission;
            }
            set
            {
                _hasDataAndTimePermission = value;
            }
        }
        public bool HasPenDriveProgrammingPermission
        {
            get
            {
                return _hasPenDriveProgrammingPermission;
            }
            set
            {
                _hasPenDriveProgrammingPermission = value;
            }
        }
        public bool HasBobbinChangePermission
        {
            get
            {
                return _hasBobbinChangePermission;
            }
            set
            {
                _hasBobbinChangePermission = value;
            }
        }

        public String ResponsibleCPF
        {
            get
            {
                return _responsibleCPF;
            }
            // Unlike the other string setters, this one applies no padding or truncation, so null
            // and any length are kept.
            set
            {
                _responsibleCPF = value;
            }
        }

    }
}
