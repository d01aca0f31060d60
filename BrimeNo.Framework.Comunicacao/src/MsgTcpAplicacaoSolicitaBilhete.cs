using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Mensagem TCP de Aplicação para solicitar um bilhete
    /// </summary>
    public class MsgTcpAplicacaoSolicitaBilhete : MsgTcpAplicacaoBase
    {
        /// <summary>
        /// Requests one page of punch records; the packet is group, command and a 2-byte page
        /// number.
        /// </summary>
        private const byte GRP = 0x05;
        private const byte CMD = 0x00;
        /// <summary>
        /// numero da página do bilhete.
        /// </summary>
        private UInt16 _numPagina;
        
        /// <summary>
        /// utilizado para facilitar a cópia do ushort para um array de bytes.
        /// </summary>
        private Byte[] _aNumPagina;

        /// <summary>
        /// Construtor padrão da classe.
        /// Preenche os campos _grp = 0x05, _cmd = 0x00 e TamanhoMsg = 4
        /// </summary>
        public MsgTcpAplicacaoSolicitaBilhete () {
            
            _grp = GRP;
            _cmd = CMD;
            _tamanhoMsg = 4;
        }

        /// <summary>
        /// Retorna ou atribui o numero da página.
        /// </summary>
        public UInt16 NumPagina
        {
            get { return _numPagina; }
            set { _numPagina = value; }
        }

        /// <summary>
        /// Coloca os bytes na stream num ordem definida pela aplicação.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            //Grupo
            yield return _grp;

            //Comando
            yield return _cmd;

            //Página solicitada
            _aNumPagina = BitConverter.GetBytes(_numPagina);
            // The page number is sent big-endian; on a little-endian host page 258 gives 0x01
            // 0x02.
            Array.Reverse(_aNumPagina);

            //Converte o campo de Número da Página para 2 bytes
            yield return _aNumPagina[0];
            yield return _aNumPagina[1];
        }
         
    }
}
