#region

using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl;

#endregion

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Record for an employee change identified by CPF. Instances can only be built inside this
    /// library.
    /// </summary>
    [Guid("61F7A7CD-56D8-410D-A00B-E1FF1D9E1B8B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_ChangeEmployeeWithCpf : MRPRecord
    {
        /// <summary>
        /// Starts empty rather than null because it is filled only when the record is collected by
        /// command.
        /// </summary>
        private string _responsibleCPF = "";
        private DateTime _dateTimeRecordingRegistry;
        private ChangeEmployeeType _changeEmployeeType;
        private string _cpf;
        private string _name;
        private int _timeZoneGmt;

        /// <summary>
        /// Recupera a Data e Hora do Registro na Criptografia AFD
        /// </summary>
        public DateTime DateTimeRecordingRegistry
        {
            get { return _dateTimeRecordingRegistry; }
            set { _dateTimeRecordingRegistry = value; }
        }

        /// <summary>
        /// Tipo da Mudança
        /// </summary>
        public ChangeEmployeeType ChangeEmployeeType
        {
            get { return _changeEmployeeType; }
            set { _changeEmployeeType = value; }
        }

        /// <summary>
        /// O CPF do funcionário.
        /// </summary>
        public string Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
        }

        /// <summary>
        /// O nome do funcionário.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Recupera o TimeZoneGmt
        /// </summary>
        public int TimeZoneGmt
        {
            get { return _timeZoneGmt; }
            set { _timeZoneGmt = value; }
        }

        /// <summary>
        /// Recupera o CPF do responsável no equipamento. Apenas quando coletado por commando.
        /// </summary>
        public string ResponsibleCPF
        {
            get { return _responsibleCPF; }
            set { _responsibleCPF = value; }
        }

        /// <summary>
        /// Construtor Padrão.
        /// </summary>
        internal MRPRecord_ChangeEmployeeWithCpf() { }

        /// <summary>
        /// Método que converte a estrutura do objeto em uma string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The text includes NSR, IsValid and DataArea from the base record. ResponsibleCPF is
            // not included.
            String ret_sConvertedObject = "MRP Record - Change Employee with CPF";
            ret_sConvertedObject += "\nNSR: " + NSR;
            // Short date and time formats follow the current culture, so the text varies between
            // machines.
            ret_sConvertedObject += "\nDate Time Recording Registry: " + _dateTimeRecordingRegistry.ToShortDateString() + " " + _dateTimeRecordingRegistry.ToShortTimeString();
            ret_sConvertedObject += "\nTimeZone Gmt: " + _timeZoneGmt.ToString();
            ret_sConvertedObject += "\nChange Employee Type: " + _changeEmployeeType.ToString();
            ret_sConvertedObject += "\nCPF: " + _cpf;
            ret_sConvertedObject += "\nName: " + _name;
            ret_sConvertedObject += "\nIs Valid: " + IsValid;
            ret_sConvertedObject += "\nData Area: " + Util.ConvertMonitoringMessage(DataArea);
            return ret_sConvertedObject;
        }
    }
}
