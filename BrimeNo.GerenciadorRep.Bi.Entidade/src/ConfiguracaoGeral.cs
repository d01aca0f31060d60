using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// General settings record. It holds the storage location, the communication, clock and
    /// biometric reader passwords, and the card-format choices.
    /// </summary>
    public class ConfiguracaoGeral
    {
        #region ATRIBUTOS

        Int32 _configuracaoId;
        String _local;
        /// <summary>
        /// The three passwords are stored as given. No format or length is checked here.
        /// </summary>
        String _senhaComunic;
        String _senhaRelogio;
        String _senhaBio;
        /// <summary>
        /// Reads 0 by default and has no range check. Nothing here ties it to the length of the
        /// card-format strings.
        /// </summary>
        Int32 _digitosFixos;
        String _formatoCartaoPadraoLivre;
        String _formatoCartaoPadraoAbatrack;
        /// <summary>
        /// FormatoCartaoIdProx is held apart from FormatoCartaoId, so each can point to a different
        /// format. Both read 0 until assigned.
        /// </summary>
        Int32 _formatoCartaoId;
        Int32 _formatoCartaoIdProx;

        /// <summary>
        /// A propriedade armazena o Id da configuração
        /// </summary>
        public Int32 ConfiguracaoId
        {
            get { return _configuracaoId; }
            set { _configuracaoId = value; }
        }

        /// <summary>
        /// A propriedade armazena o local de armazenamento
        /// </summary>
        public String Local
        {
            get { return _local; }
            set { _local = value; }
        }

        /// <summary>
        ///A propriedade armazena a Senha de Comunicação
        /// </summary>
        public String SenhaComunic
        {
            get { return _senhaComunic; }
            set { _senhaComunic = value; }
        }
                        
        /// <summary>
        ///A propriedade armazena a Senha do Relógio
        /// </summary>
        public String SenhaRelogio
        {
            get { return _senhaRelogio; }
            set { _senhaRelogio = value; }
        }

        /// <summary>
        ///A propriedade armazena a Senha da Leitora
        /// </summary>
        public String SenhaBio
        {
            get { return _senhaBio; }
            set { _senhaBio = value; }
        }

        /// <summary>
        ///A propriedade armazena o número de algarismos fixos do formato de cartão escolhido
        /// </summary>
        public Int32 DigitosFixos
        {
            get { return _digitosFixos; }
            set { _digitosFixos = value; }
        }

        /// <summary>
        ///A propriedade armazena o formato de cartão padrão
        /// </summary>
        public String FormatoCartaoPadraoLivre
        {
            get { return _formatoCartaoPadraoLivre; }
            set { _formatoCartaoPadraoLivre = value; }
        }
        
        /// <summary>
        ///A propriedade armazena o formato abatrack padrão
        /// </summary>
        public String FormatoCartaoPadraoAbatrack
        {
            get { return _formatoCartaoPadraoAbatrack; }
            set { _formatoCartaoPadraoAbatrack = value; }
        }

        /// <summary>
        ///A propriedade armazena Id do formato de cartão usado
        /// </summary>
        public Int32 FormatoCartaoId
        {
            get { return _formatoCartaoId; }
            set { _formatoCartaoId = value; }
        }

        /// <summary>
        ///A propriedade armazena Id do formato de cartão usado
        /// </summary>
        public Int32 FormatoCartaoIdProx
        {
            get { return _formatoCartaoIdProx; }
            set { _formatoCartaoIdProx = value; }
        }
        

        #endregion
    }
}
