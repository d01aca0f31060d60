/*
 * Builds the 20-byte message (group 0x0E, command 0x00) that carries a device serial number, a
 * flag byte, a MAC address, a fixed PCI byte and an equipment type. The parameterized constructor
 * turns hex text into the serial and MAC arrays and sets the remaining fields. GetEnumerator then
 * emits them in wire order. With the parameterless constructor the arrays stay null, so SERIAL,
 * PAD and MAC must be set before enumerating.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    /// <summary>
    /// Mensagem MAC + Serial para o Rep Plus.
    /// </summary>
    public class MsgTcpAplicacaoMacSerialRepPlus : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0e;
        private const byte CMD = 0x00;

        private byte[] _mac;
        private byte[] _pad;
        private byte _pci;
        private byte[] _serial;

        private byte _tipoEquipamento;


        public byte[] MAC
        {
            get { return _mac; }
            set { _mac = value; }
        }

        public byte[] PAD
        {
            get { return _pad; }
            set { _pad = value; }
        }

        public byte PCI
        {
            get { return _pci; }
            set { _pci = value; }
        }

        public byte[] SERIAL
        {
            get { return _serial; }
            set { _serial = value; }
        }

        public byte TipoEquipamento
        {
            get { return _tipoEquipamento; }
            set { _tipoEquipamento = value; }
        }

        public MsgTcpAplicacaoMacSerialRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;
            // 0x14 is 20: two header bytes, nine serial bytes, one pad byte, six MAC bytes, one
            // PCI byte and one type byte.
            _tamanhoMsg = 0x14;
        }

        public MsgTcpAplicacaoMacSerialRepPlus(string mac, string serial, int tipoEquipamento, bool fwInova4)
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 0x14;

            _serial = new byte[9];
            _mac = new byte[6];
            _pad = new byte[1];

            // The serial text must hold at least 18 hex characters. Each pair becomes one byte, so
            // text starting "0A1B" gives 0x0A, 0x1B, and characters past the eighteenth are
            // ignored.
            for (int i = 0; i < 9; i++)
            {
                string s = serial.Substring(i * 2, 2);

                _serial[i] = byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
            }

            _pad[0] = 0x00;

            if (fwInova4)
            {
                _pad[0] = 0x01;
            }

            // The MAC is read as 12 hex digits with no separators, so "001A2B3C4D5E" gives 0x00,
            // 0x1A, 0x2B, 0x3C, 0x4D, 0x5E.
            for (int i = 0; i < 6; i++)
            {
                string s = mac.Substring(i * 2, 2);

                _mac[i] = byte.Parse(s, System.Globalization.NumberStyles.HexNumber);
            }

            _pci = 0x01;

            // Only the low byte of the int is kept, so 257 becomes 1.
            _tipoEquipamento = (byte)tipoEquipamento;

        }

        /// <summary>
        /// Retorna a enumeração de bytes do objeto.
        /// </summary>
        /// <returns>Enumerador de bytes</returns>
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            foreach (byte b in _serial)
                yield return b;

            foreach (byte b in _pad)
                yield return b;

            foreach (byte b in _mac)
                yield return b;

            yield return _pci;

            yield return _tipoEquipamento;
        }
    }
}
