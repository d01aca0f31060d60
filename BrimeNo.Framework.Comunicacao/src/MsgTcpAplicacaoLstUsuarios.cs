using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Monta mensagem de aplicação que informa a lista de usuários.
/// Mantém os parâmetros de uma mensagem de informação das configurações de lista de usuários que é adicionada no datagrama.
/// </summary>
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Sends one page of the user list. The header holds the total count, the count in this message
    /// and the storage index, followed by one record per added user.
    /// </summary>
    public class MsgTcpAplicacaoLstUsuarios : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x04;
        private const byte CMD = 0x02;

        private UInt16 _regTotal;        
        private byte[] _aRegTotal;
        private UInt16 _regMsg;
        private byte[] _aRegMsg;
        private UInt16 _index;
        private byte[] _aIndex;        
        private List<ConfigUsuario> _lstUsuarios;       
        private byte[] _aTipoHorario;

        /// <summary>
        /// Construtor.
        /// Inicializar lista.
        /// </summary>
        public MsgTcpAplicacaoLstUsuarios()
        {
            _grp = GRP;
            _cmd = CMD;
            // The declared length is fixed at 278. It is not recomputed from the list, so the
            // caller must add the number of users, and name and password lengths, that add up to
            // it.
            this._tamanhoMsg = 278;  

            _lstUsuarios = new List<ConfigUsuario>();
        }

        #region Properties
        /// <summary>
        /// Registro que indica o tamanho da lista de usuários.
        /// Total de nomes e senhas dos usuários que serão enviados.
        /// </summary>
        public UInt16 RegTotal
        {
            get { return _regTotal; }
            set { _regTotal = value; }
        }

        /// <summary>
        /// Registro que indica a quantidade atual de registros
        /// </summary>
        public UInt16 RegMsg
        {
            get { return _regMsg; }
            set { _regMsg = value; }
        }

        /// <summary>
        /// Registro que indica a posição de amazenamento da lista.
        /// </summary>
        public UInt16 Index
        {
            get { return _index; }
            set { _index = value; }
        }
        #endregion

        /// <summary>
        /// Adiciona o item na lista de retorno do REP para o View.
        /// </summary>
        /// <param name="configUsuario">Objeto ConfigUsuario</param>
        public void Add(ConfigUsuario configUsuario)
        {
            _lstUsuarios.Add(configUsuario);
        }

        /// <summary>
        /// Conta a quantidade de objetos na lista.
        /// </summary>
        /// <returns>Quantidade de objetos na lista.</returns>
        public int ContaLstCartao()
        {
            return _lstUsuarios.Count;
        }
        
        /// <summary>
        /// Sobrescreve método abstrato que informa como será montado o datagrama na hora do envio ou recebimento da mensagem.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            // BitConverter gives host order, little-endian on the usual .NET platforms. The
            // reverse makes it big-endian, so 300 is sent as 0x01, 0x2C.
            _aRegTotal = BitConverter.GetBytes(_regTotal);       
            Array.Reverse(_aRegTotal);
            yield return _aRegTotal[0];
            yield return _aRegTotal[1];

            _aRegMsg = BitConverter.GetBytes(_regMsg);
            Array.Reverse(_aRegMsg);
            yield return _aRegMsg[0];
            yield return _aRegMsg[1];

            _aIndex = BitConverter.GetBytes(_index);
            Array.Reverse(_aIndex);
            yield return _aIndex[0];
            yield return _aIndex[1];

            // With an empty list only the 8 header bytes are produced.
            foreach (ConfigUsuario configUsuario in _lstUsuarios)
            {
                // Exactly four bytes are taken from this conversion, most significant first after
                // the reverse.
                _aTipoHorario = BitConverter.GetBytes(configUsuario.TipoHorario);
                Array.Reverse(_aTipoHorario);
                yield return _aTipoHorario[0];
                yield return _aTipoHorario[1];
                yield return _aTipoHorario[2];
                yield return _aTipoHorario[3];

                string Nome = configUsuario.Nome;
                // Each char is cast to one byte and keeps only its low 8 bits. The name is neither
                // padded nor cut here, so its length on the wire is whatever the caller stored.
                foreach (char caractere in Nome)
                    yield return (byte)caractere;

                // Password bytes are copied as they are, with no fixed length enforced here.
                foreach (byte senha in configUsuario.Senha)
                    yield return senha;
            }
        }
    }
}
