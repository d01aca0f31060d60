using System.Collections;
using System.Globalization;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Requests biometric user data for one reader and user number. The fixed part of the frame is
    /// 2 + 1 + 8 + 1 = 12 bytes, followed by DummyBytes (empty by default).
    /// </summary>
    public class MsgTcpAplicacaoSolicitaUsuarioBio1_4K : MsgTcpAplicacaoBase
    {

        #region Constructors

        public MsgTcpAplicacaoSolicitaUsuarioBio1_4K()
        {
            _grp = GRP;
            _cmd = CMD;
            dummyBytes = new byte[0];
            _tamanhoMsg = 14;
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

            // NumUsuario must hold at least 16 hex characters. Each pair becomes one byte, for
            // example "0000000000003039" gives 00 00 00 00 00 00 30 39. A shorter or null string
            // throws while the frame is being enumerated.
            for (int j = 0; j < 8; j++)
            {
                string charcarregar = _numUsuario.Substring(j * 2, 2); //1º parêmetro é o início da sequência de caracteres a carregar e o 2º é a quantidade de caracteres a carregar.
                yield return byte.Parse(charcarregar, NumberStyles.HexNumber);
            }
            // Single zero byte after the user number.
            yield return new byte();

            foreach (byte aux in dummyBytes)
            { yield return aux; }
        }

        #endregion

        #region Constantes privadas

        // ------- Constantes -------
        private const byte GRP = 7;  //#define MSGT_PACOTE_GRP_USUARIO    7
        private const byte CMD = 20; //#define MSGT_PACOTE_CMD_SOLICITA_USUARIO_BIO1_4K   20

        #endregion

        #region Propriedades
        private byte _leitor;
        private string _numUsuario;
        private byte[] dummyBytes;

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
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

        #endregion
    }
}
