/*
 * Builds the group 17, command 1 message that carries a random number. Enumerating it yields the
 * group byte, the command byte, then each byte of NumeroRandomico.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp
{

    public class MsgTcpAplicacaoDesafio : MsgTcpAplicacaoBase
    {

        #region Constructors

        public MsgTcpAplicacaoDesafio()
        {
            _grp = GRP;
            _cmd = CMD;
            // Eighteen is the two header bytes plus sixteen bytes of NumeroRandomico, the same
            // count the enumerator yields when the array has sixteen entries.
            _tamanhoMsg = 18;
        }

        #endregion

        #region Implementação de Membros Abstratos

        // Resumo:
        //     Retorna um enumerador que irá iterar através da coleção.
        //
        // Retorna:
        //     Um System.Collections.IEnumerator para a coleção.
        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;

            // NumeroRandomico must be set before enumerating, because a null array makes this
            // foreach throw.
            foreach (byte aux in _numeroRandomico)
                yield return aux;
        }

        #endregion

        #region Constantes privadas
        // ------- Constantes -------
        private const byte GRP = 17; //#define MSGT_PACOTE_GRP_MSGPAD    17
        private const byte CMD = 1;  //#define MSGT_PACOTE_CMD_NUMERO_RANDOMICO    1

        #endregion

        #region Membros privados
        private byte[] _numeroRandomico;
        #endregion

        #region Propriedades

        public byte[] NumeroRandomico
        {
            get { return _numeroRandomico; }
            set { _numeroRandomico = value; }
        }

        #endregion
    }
}
