/*
 * Holds a master user's CPF, card and password as fixed-width zero-padded strings, along with four
 * permission flags and a responsible CPF, and exposes them to COM clients through an auto-dual
 * class interface.
 */
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("847DDB2C-42ED-4964-B370-951BDF6058DA")]
    public class MasterWithCpf
    {
        private string _Cpf;
        private string _Card;
        private string _Password;

        private bool _hasTechniquesProgrammingPermission;
        private bool _hasDataAndTimePermission;
        private bool _hasPenDriveProgrammingPermission;
        private bool _hasBobbinChangePermission;
        private string _responsibleCPF;

        public string Cpf
        {
            get { return _Cpf; }

            // Pads on the left with '0' to 12 characters, then keeps the first 12: "123" becomes
            // "000000000123", and a 14-character value loses its last two characters.
            set { _Cpf = value.PadLeft(12, char.Parse("0")).Substring(0, 12); }
        }

        public string Card
        {
            get { return _Card; }

            // Same rule at width 20; a null value throws before anything is stored.
            set { _Card = value.PadLeft(20, char.Parse("0")).Substring(0, 20); }
        }

        public string Password
        {
            get { return _Password; }

            // Width 6, so "42" is stored as "000042".
            set { _Password = value.PadLeft(6, char.Parse("0")).Substring(0, 6); }
        }

        public bool HasTechniquesProgrammingPermission { get => _hasTechniquesProgrammingPermission; set => _hasTechniquesProgrammingPermission = value; }
        public bool HasDataAndTimePermission { get => _hasDataAndTimePermission; set => _hasDataAndTimePermission = value; }
        public bool HasPenDriveProgrammingPermission { get => _hasPenDriveProgrammingPermission; set => _hasPenDriveProgrammingPermission = value; }
        public bool HasBobbinChangePermission { get => _hasBobbinChangePermission; set => _hasBobbinChangePermission = value; }
        /// <summary>
        /// Unlike Cpf, this value is stored as given, with no padding or truncation.
        /// </summary>
        public string ResponsibleCPF { get => _responsibleCPF; set => _responsibleCPF = value; }
    }
}
