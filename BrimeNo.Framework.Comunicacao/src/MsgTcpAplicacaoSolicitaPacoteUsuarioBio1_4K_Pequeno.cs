/*
 * Builds the group 7, command 11 request that names a reader and a packet number. Enumeration
 * yields group, command, Leitor and NumPac, then whatever bytes DummyBytes holds.
 */
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_Pequeno : MsgTcpAplicacaoBase
    {

        #region Constructors

        public MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_Pequeno()
        {
            _grp = GRP;
            _cmd = CMD;
            
            // Starting with an empty array keeps the enumerator from hitting null and makes the
            // message exactly the four bytes counted below.
            dummyBytes = new byte[0];
            _tamanhoMsg = 4;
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
            yield return _leitor;
            yield return _numPac;
            foreach (byte aux in dummyBytes)
            {yield return aux;}
        }

        #endregion

        #region Constantes privadas

        // ------- Constantes -------
        private const byte GRP = 7;  //MSGT_PACOTE_GRP_USUARIO                     7
        private const byte CMD = 11; //MSGT_PACOTE_CMD_SOLICITA_PACOTE_USUARIO_BIO  11

        #endregion

        #region Propriedades
        private byte _leitor;
        private byte _numPac;
        private byte[] dummyBytes;

        /// <summary>
        /// Bytes assigned here are appended after NumPac, while _tamanhoMsg is not updated and
        /// stays 4. Setting null makes enumeration throw.
        /// </summary>
        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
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
        #endregion
    }
}
