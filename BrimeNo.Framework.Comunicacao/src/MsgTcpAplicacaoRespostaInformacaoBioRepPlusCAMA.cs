using System;

/// <summary>
/// Resposta da confirmação da informação do leitor biométrico.
/// Submundo: BIO
/// </summary>
namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Holds the reader-info reply. It does not derive from MsgTcpAplicacaoBase and builds no
    /// datagram, so the fields are filled from outside.
    /// </summary>
    public class MsgTcpAplicacaoRespostaInformacaoBioRepPlusCAMA
    {
        private byte _grp;
        private byte _cmd;
        
        private byte _resultado;
        private byte _leitor;
        private string _modelo;
        private UInt16 _versaoFw;
        /// <summary>
        /// The count and the capacity are both 16-bit, so neither can go past 65535.
        /// </summary>
        private UInt16 _qtdUsuario;
        private UInt16 _capacidade;

        /// <summary>
        /// Retornar informações do leitor biométrico.
        /// </summary>
        public MsgTcpAplicacaoRespostaInformacaoBioRepPlusCAMA()
        {
        }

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

        /// <summary>
        /// Resultado da solicitação.
        /// 0x00 = Solicitação executada sem erro.
        /// </summary>
        public byte Resultado
        {
            get { return _resultado; }
            set { _resultado = value; }
        }

        /// <summary>
        /// Leitor que respondeu a ser ação proposta na solicitação.
        /// </summary>
        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        /// <summary>
        /// Modelo do leitor biométrico.
        /// </summary>
        public string Modelo
        {
            // Modelo stays null until it is assigned, because the constructor sets nothing.
            get { return _modelo; }
            set { _modelo = value; }
        }

        /// <summary>
        /// Versão do firmware do leitor biométrico.
        /// </summary>
        public UInt16 VersaoFw
        {
            get { return _versaoFw; }
            set { _versaoFw = value; }
        }

        /// <summary>
        /// Quantidade de usuários cadastrados no leitor.
        /// </summary>
        public UInt16 QtdUsuario
        {
            get { return _qtdUsuario; }
            set { _qtdUsuario = value; }
        }

        /// <summary>
        /// Capacidade total de usuários que cabem no leitor.
        /// </summary>
        public UInt16 Capacidade
        {
            get { return _capacidade; }
            set { _capacidade = value; }
        }
        
    }
}
