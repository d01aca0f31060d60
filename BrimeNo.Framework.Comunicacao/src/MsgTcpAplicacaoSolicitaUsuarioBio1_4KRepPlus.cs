/*
 * Requests one user's data from a Bio1 sensor on a Rep+ terminal. It is serialized as group,
 * command, reader, eight bytes parsed from the hex user number and a trailing zero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que define a solicitação de usuários para sensores Bio1
    /// </summary>
    public class MsgTcpAplicacaoSolicitaUsuarioBio1_4KRepPlus : MsgTcpAplicacaoBase
    {

        #region Membros

        private byte _comando = 0x14, _grupo;
        private byte _leitor;
        private string _numUsuario;
        private byte[] dummyBytes;
        
        #endregion
        
        #region Propriedades

        public byte Grupo
        {
            get { return _grupo; }
            set { _grupo = value; }
        }

        public byte CMD
        {
            get { return _comando; }
            set { _comando = value; }
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        #endregion

        #region Construtores

        public MsgTcpAplicacaoSolicitaUsuarioBio1_4KRepPlus()
        {
            // _grupo is 0 here, so _grp is 0 and _cmd is left unset; the enumerator sends _grupo
            // and _comando instead, which default to 0 and 0x14 and follow the Grupo and CMD
            // properties.
            _grp = _grupo;
            dummyBytes = new byte[0];
            _tamanhoMsg = 14;
        }
        #endregion

        #region Override
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grupo;
            yield return _comando;
            yield return _leitor;
            for (int i = 0; i < 8; i++)
            {
                // Reads the first 16 characters of NumUsuario as hex pairs: "0000000000003039"
                // gives 00 00 00 00 00 00 30 39. A null value, fewer than 16 characters or a
                // non-hex pair throws when the message is enumerated.
                string texto = _numUsuario.Substring(i * 2, 2);
                yield return Byte.Parse(texto, System.Globalization.NumberStyles.HexNumber);
            }
            yield return (byte)0;

        }

        #endregion
    }
}
