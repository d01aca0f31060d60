/*
 * Holds the fields of a user-package response as plain settable values: group, command, result,
 * reader, packet number and total, enrolled-user count and ID size, plus a list of UsuarioBio
 * entries. Nothing here parses or validates them; the caller fills the properties and appends
 * entries one at a time through Add.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaPacoteUsuarioBio1_4KRepPlus
    {
        #region Membros

        private byte _grp;
        private byte _cmd;
        private byte _resultado;
        private byte _leitor;
        private byte _numPac;
        private byte _totPac;

        private ushort _numUsrCad;
        private ushort _idSize;

        /// <summary>
        /// Created in the constructor and never replaced, so LstUsuariosBio is never null.
        /// </summary>
        private List<UsuarioBio> _lstUsuarioBio;

        #endregion

        #region Construtor

        public MsgTcpAplicacaoRespostaPacoteUsuarioBio1_4KRepPlus()
        {
            _lstUsuarioBio = new List<UsuarioBio>();
        }

        #endregion

        #region Propriedades

        public byte Grp
        {
            get { return _grp; }
            set { _grp = value; }
        }

        public byte Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public byte Resultado
        {
            get { return _resultado; }
            set { _resultado = value; }
        }

        public byte NumPac
        {
            get { return _numPac; }
            set { _numPac = value; }
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte TotPac
        {
            get { return _totPac; }
            set { _totPac = value; }
        }

        public ushort NumUsrCad
        {
            get { return _numUsrCad; }
            set { _numUsrCad = value; }
        }

        public ushort IdSize
        {
            get { return _idSize; }
            set { _idSize = value; }
        }

        /// <summary>
        /// Getter only: callers can add to or clear the returned list but cannot swap it for
        /// another instance.
        /// </summary>
        public List<UsuarioBio> LstUsuariosBio
        {
            get { return _lstUsuarioBio; }
        }

        #endregion

        /// <summary>
        /// Appends in call order, with no duplicate or null check.
        /// </summary>
        public void Add(UsuarioBio usuarioBio)
        {
            _lstUsuarioBio.Add(usuarioBio);
        }
    }
}
