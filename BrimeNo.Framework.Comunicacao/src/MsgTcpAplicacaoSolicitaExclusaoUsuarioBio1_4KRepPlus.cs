using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que implementa o protocolo Solicita Exclusao de Usuario do Sistema Bio.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaExclusaoUsuarioBio1_4KRepPlus : MsgTcpAplicacaoBase
    {
        #region Atributos Privados

        //Grupo de byte a ser enviado no protocolo. 
        private byte _grupo;

        //Comando de byte a ser enviado no protocolo.
        private byte _comando = 0x15;

        private byte _leitor; //Leitor.

        private string _numUsuario; //Numero do Usuario.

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


        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }
        #endregion

        /// <summary>
        /// Construtor que Atribui as configurações do Grupo, Comando, Tamanho da mensagem que será enviado no protocolo.
        /// </summary>
        public MsgTcpAplicacaoSolicitaExclusaoUsuarioBio1_4KRepPlus()
        {
            // _grp and _cmd take the field values once, here, and _grupo is still 0 at this point.
            // The enumerator reads _grupo and _comando directly, so later Grupo or CMD assignments
            // change the sent bytes but not _grp or _cmd.
            _grp = _grupo;
            _cmd = _comando;

            dummyBytes = new byte[0];
            _tamanhoMsg = 14; // Tamanho da Mensagem.
        }

        #region Propriedades

        /// <summary>
        /// Propriedade para obtenção do Leitor de referência do BIO Usuario.
        /// </summary>
        public byte Leitor
        {
            get
            {
                return _leitor;
            }
            set
            {
                _leitor = value;
            }
        }

        /// <summary>
        /// Propriedade para obtenção do numero de usuário do BIO.
        /// </summary>
        public string NumUsuario
        {
            get
            {
                return _numUsuario;
            }
            set
            {
                _numUsuario = value;
            }
        }
        #endregion

        /// <summary>
        /// Interface para ação(ões) de atualização
        /// Método de atualizar o estado do iterador.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grupo;
            yield return _comando;
            yield return _leitor;

            // Only the first 16 characters of NumUsuario are read, as eight hex pairs, so
            // "00000000000004D2" sends 00 00 00 00 00 00 04 D2. Null, shorter or non-hex text
            // throws while the bytes are being enumerated.
            for (int i = 0; i < 8; i++)
            {
                string aux = this._numUsuario.Substring(i * 2, 2);
                yield return byte.Parse(aux, System.Globalization.NumberStyles.HexNumber);
            }
        }
    }
}
