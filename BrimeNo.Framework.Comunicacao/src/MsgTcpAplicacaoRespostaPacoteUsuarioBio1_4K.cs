/*
 * Holds the decoded fields of a biometric user packet response: header, result, reader, packet
 * number and total, registered user count, ID size and the list of UsuarioBio entries. It does no
 * encoding or decoding itself. The caller sets the properties, and Add appends users to the list
 * created in the constructor.
 */
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaPacoteUsuarioBio1_4K
    {
        private byte _grp;
        private byte _cmd;
        private byte _resultado;
        private byte _leitor;

        private byte _numPac;
        private byte _totPac;

        private ushort _numUsrCad;

        private ushort _idSize;

        private List<UsuarioBio> _lstUsuarioBio;

        public MsgTcpAplicacaoRespostaPacoteUsuarioBio1_4K()
        {
            _lstUsuarioBio = new List<UsuarioBio>();
        }

        public byte Grp { get { return _grp; } set { _grp = value; } }
        public byte Cmd { get { return _cmd; } set { _cmd = value; } }
        public byte Resultado { get { return _resultado; } set { _resultado = value; } }
        public byte NumPac { get { return _numPac; } set { _numPac = value; } }
        public byte Leitor { get { return _leitor; } set { _leitor = value; } }

        public byte TotPac { get { return _totPac; } set { _totPac = value; } }

        public ushort NumUsrCad { get { return _numUsrCad; } set { _numUsrCad = value; } }

        public ushort IdSize { get { return _idSize; } set { _idSize = value; } }

        /// <summary>
        /// Returns the internal list itself, not a copy, so entries added here or through Add land
        /// in the same list.
        /// </summary>
        public List<UsuarioBio>  LstUsuariosBio { get { return _lstUsuarioBio; } }

        public void Add(UsuarioBio usuarioBio)
        {
            _lstUsuarioBio.Add(usuarioBio);
        }

    }
   
}
