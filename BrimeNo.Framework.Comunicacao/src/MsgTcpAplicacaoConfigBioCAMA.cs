/*
 * Holds the biometric settings sent to a terminal: reader, identification value, timeout and a
 * duplicate-finger flag. These are serialized after group 20 and command 1 as a six-byte message
 * that matches its declared length.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoConfigBioCAMA : MsgTcpAplicacaoBase
    {
        private const byte GRP = 20; // grp = GrpBio
        private const byte CMD = 1;
        private const byte LEITOR_S1 = 0;
        private const byte LEITOR_S2 = 1;

        // Membros
        private byte _leitor;
        private byte _segIdent;
        private byte _timeOut;
        private byte _dedoDuplicado;


        public MsgTcpAplicacaoConfigBioCAMA(byte bioLeitor, byte bioIdent, byte bioTimeOut, bool bioDedoDuplicado)
        {
            _grp = GRP;
            _cmd = CMD;
            _leitor = bioLeitor;
            _segIdent = bioIdent;
            _timeOut = bioTimeOut;
            // The bool becomes 1 or 0 here, but the DedoDuplicado setter stores any byte
            // unchanged.
            _dedoDuplicado = (byte)(bioDedoDuplicado ? 1 : 0);
            _tamanhoMsg = 6;
        }

        /// <summary>
        /// Leaves reader, identification, timeout and flag at 0 until the properties set them;
        /// group, command and length match the other constructor.
        /// </summary>
        public MsgTcpAplicacaoConfigBioCAMA()
        {
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 6;
        }

        // Propriedades

        public byte Leitor 
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte SegIden
        {
            get { return _segIdent; }
            set { _segIdent = value; }
        }

        public byte TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        public byte DedoDuplicado
        {
            get { return _dedoDuplicado; }
            set { _dedoDuplicado = value; }
        }

        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            yield return _leitor;
            yield return _segIdent;
            yield return _timeOut;
            yield return _dedoDuplicado;
                       
        }
    }
}
