/*
 * Builds the payload of a partial configuration message from a list of ParcialConfiguration
 * entries. Only DST, PrinterAdvanceSize, PrinterCutType, EnergyPrinter and LenghtBobbin entries
 * are encoded, and both GetData and GetSize skip all other entries. The protocol type given at
 * construction switches DST and LenghtBobbin to longer layouts for PrintPointIII and REPC.
 * ParcialConfigurationList must be set before GetData or GetSize is called, since both iterate
 * over it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointParcialConfigurationMessage : AbstractMessage
    {
        private List<ParcialConfiguration> _configurationList;

        /// <summary>
        /// Decides the layout variant: PrintPointIII and REPC append an 11-character CPF to DST and
        /// use a two-byte LenghtBobbin value.
        /// </summary>
        private WatchProtocolType _protocolType;

        public PrintPointParcialConfigurationMessage(WatchProtocolType protocolType)
        {
            _protocolType = protocolType;
        }

        public List<ParcialConfiguration> ParcialConfigurationList
        {
            set
            {
                _configurationList = value;
            }
        }

        /// <summary>
        /// Allocates the buffer from GetSize, then writes the entries in list order. Each entry is
        /// a two-byte type code (element [1] before element [0] of the Util.Int64ToBCD result),
        /// then a one-byte data length, then the value bytes.
        /// </summary>
        public override byte[] GetData()
        {
            int count = 0;
            string baseTamanhoMatricula = @"99"; //Primeiro digito do campo matricula do funcionario, o primeiro digito é o tipo da matricula, e o segundo é o tamanho da matricula
            byte[] copiaFourByte;

            byte[] data = new byte[GetSize()];
            foreach (ParcialConfiguration p in _configurationList)
            {
                if (p.ConfigurationType != ParcialConfigurationType.DST
                    && p.ConfigurationType != ParcialConfigurationType.PrinterAdvanceSize
                    && p.ConfigurationType != ParcialConfigurationType.PrinterCutType
                    && p.ConfigurationType != ParcialConfigurationType.EnergyPrinter
                    && p.ConfigurationType != ParcialConfigurationType.LenghtBobbin)
                {
                    continue;
                }
                data[count++] = Util.Int64ToBCD((int)p.ConfigurationType)[1];
                data[count++] = Util.Int64ToBCD((int)p.ConfigurationType)[0];
                switch (p.ConfigurationType)
                {
                    case ParcialConfigurationType.DST:
                        // The length byte counts the value bytes that follow: two dates of four
                        // bytes each give 8, and the 11 CPF bytes raise it to 19.
                        if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
                        {
                            data[count++] = Util.Int64ToBCD(19)[0];//tamanho do dado
                        }
                        else
                        {
                            data[count++] = Util.Int64ToBCD(8)[0];//tamanho do dado
                        }
                        // Each date is written as day, month, then the year as two bytes. Field1
                        // and Field2 must hold DateTime values, or the casts throw
                        // InvalidCastException.
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field1).Day)[0];
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field1).Month)[0];
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field1).Year)[1];
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field1).Year)[0];

                        //Fim DST
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field2).Day)[0];
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field2).Month)[0];
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field2).Year)[1];
                        data[count++] = Util.Int64ToBCD(((DateTime)p.Field2).Year)[0];

                        if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
                        {
                            // The CPF is forced to exactly 11 characters: "123" becomes
                            // "00000000123", and "123456789012" keeps its last 11, "23456789012".
                            // Each character contributes the first byte of its UTF-16
                            // little-endian encoding, which for a digit is its ASCII code.
                            string tmpDSTCPF = (string)p.Field3;
                            //acerta para 11 caracteres
                            tmpDSTCPF = tmpDSTCPF.PadLeft(11, '0');
                            tmpDSTCPF = tmpDSTCPF.Substring(tmpDSTCPF.Length - 11);

                            for (int j = 0; j < tmpDSTCPF.Length; j++)//CPF
                            {
                                data[count++] = System.Text.Encoding.Unicode.GetBytes(tmpDSTCPF.Substring(j, 1))[0];
                            }
                        }
                        break;
                    case ParcialConfigurationType.PrinterAdvanceSize:
                        data[count++] = Util.Int64ToBCD(1)[0];//tamanho do dado
                        data[count++] = Util.Int64ToBCD((int)(EPrintPointAdvanceSizeType)p.Field1)[0];
                        break;
                    case ParcialConfigurationType.PrinterCutType:
                        data[count++] = Util.Int64ToBCD(1)[0];//tamanho do dado
                        data[count++] = Util.Int64ToBCD((int)(EPrintPointCutType)p.Field1)[0];
                        break;
                    case ParcialConfigurationType.EnergyPrinter:
                        data[count++] = Util.Int64ToBCD(1)[0];//tamanho do dado
                        data[count++] = Util.Int64ToBCD((int)(EPrintPointEnergyPrinter)p.Field1)[0];
                        break;
                    case ParcialConfigurationType.LenghtBobbin:
                        if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
                        {
                            data[count++] = Util.Int64ToBCD(2)[0];//tamanho do dado
                            // The value gets the "99" prefix and is padded or cut to four digits.
                            // 150 gives "990150", and 12345 gives "991234" because only the first
                            // four digits are kept. Field1 must parse as an Int32.
                            string tmp = baseTamanhoMatricula + (Int32.Parse(p.Field1.ToString())).ToString().PadLeft(4, Char.Parse("0")).Substring(0, 4);

                            copiaFourByte = Util.Int64ToBCD(Int64.Parse(tmp));

                            data[count++] = copiaFourByte[1];
                            data[count++] = copiaFourByte[0];
                        }
                        else
                        {
                            data[count++] = Util.Int64ToBCD(1)[0];//tamanho do dado
                            // Convert.ToByte throws OverflowException for values outside 0-255, so
                            // in this layout the value must fit one byte.
                            data[count++] = Util.Int64ToBCD(Convert.ToByte(p.Field1))[0];
                        }
                        break;
                    default:
                        break;
                }
            }

            return data;
        }

        /// <summary>
        /// Must agree with the bytes GetData writes. DST is 2 + 1 + 8 = 11 bytes, plus 11 for the
        /// CPF; each single-byte setting is 4; LenghtBobbin is 5 or 4. Example: DST and
        /// PrinterCutType under PrintPointIII give 22 + 4 = 26.
        /// </summary>
        public override int GetSize()
        {
            int size = 0;
            foreach (ParcialConfiguration p in _configurationList)
            {
                switch (p.ConfigurationType)
                {
                    case ParcialConfigurationType.DST:
                        size = size + 11;
                        if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
                        {
                            //CPF
                            size = size + 11;
                        }
                        break;
                    case ParcialConfigurationType.PrinterAdvanceSize:
                    case ParcialConfigurationType.PrinterCutType:
                    case ParcialConfigurationType.EnergyPrinter:
                        size = size + 4;
                        break;
                    case ParcialConfigurationType.LenghtBobbin:
                        if (this._protocolType == WatchProtocolType.PrintPointIII || this._protocolType == WatchProtocolType.REPC)
                        {
                            size = size + 5;
                        }
                        else 
                        {
                            size = size + 4;
                        }
                        break;
                    default:
                        break;
                }
            }

            return size;
        }
    }
}
