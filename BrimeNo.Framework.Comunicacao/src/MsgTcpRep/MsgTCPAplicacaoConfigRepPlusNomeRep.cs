/*
 * Builds the group 10, command 11 message that sets a name. The 32-byte NomeRep field follows the
 * group and command bytes, for 34 bytes in all.
 */
using System;
using System.Collections;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcpRep
{
    public class MsgTCPAplicacaoConfigRepPlusNomeRep : MsgTcpAplicacaoBase
    {

        #region Constructors

        public MsgTCPAplicacaoConfigRepPlusNomeRep()
        {
            InitConfigGeral();
        }

        public MsgTCPAplicacaoConfigRepPlusNomeRep(string nomeRep)
        {
            InitConfigGeral();
            // Encoding.Default picks the platform's default text encoding, and a null name makes
            // GetBytes throw ArgumentNullException.
            byte[] arrybyt = Encoding.Default.GetBytes(nomeRep);

            // Copies at most 32 bytes. A longer name is cut, and a shorter one leaves the rest as
            // zeros from the fresh array, so "REP1" gives four text bytes then 28 zeros.
            Array.Copy(arrybyt, 0, _nomeRep, 0, Math.Min(arrybyt.Length, _nomeRep.Length));
        }

        #endregion

        #region Implementação de Membros Abstratos

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            
            foreach (byte aux in _nomeRep)
            yield return aux;
        }

        #endregion

        #region Constantes privadas

        // ------- Constantes -------
        private const byte GRP = 10; //#define MSGT_PACOTE_GRP_GET_INFOREP_PLUS  10
        private const byte CMD = 11; //#define MSGT_PACOTE_CMD_CONFIG_NOME_REP    11

        #endregion

        #region Propriedades

        private byte[] _nomeRep;
        public byte[] NomeRep
        {
            set { _nomeRep = value; }
            get { return _nomeRep; }
        }

        #endregion

        #region Métodos Privados

        private void InitConfigGeral()
        {
            NomeRep = new byte[32];

            _grp = GRP;
            _cmd = CMD;

            _tamanhoMsg = 34;
        }

        #endregion

    }
}
