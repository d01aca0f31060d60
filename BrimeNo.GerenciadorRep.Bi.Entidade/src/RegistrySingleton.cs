using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Holds the runtime settings for the whole process. The constructor is private, so code
    /// outside this class gets the holder only through GetInstance, singleton or Instancia, and all
    /// three share one static field.
    /// </summary>
    public sealed class RegistrySingleton
    {
        #region CONFIGURAR SINGLETON
        private static RegistrySingleton _instancia;

        /// <summary>
        /// Private so that no other code can build a second holder. The class is sealed, so a
        /// subclass cannot call it either.
        /// </summary>
        private RegistrySingleton()
        {
        }

        /// <summary>
        /// This is an instance property, but it reads and writes the same static field as
        /// Instancia. A value assigned through any instance replaces the settings seen by every
        /// caller.
        /// </summary>
        public RegistrySingleton singleton
        {
            get
            {
                // Lazy creation. The first read builds a holder whose flags are false and whose
                // numbers are 0 until set.
                if (_instancia == null)
                    _instancia = new RegistrySingleton();

                return _instancia;
            }
            set
            {
                _instancia = value;
            }
        }
        /// <summary>
        /// Builds the holder on the first call and returns that same object afterwards. A different
        /// object is returned only if Instancia is reassigned in between.
        /// </summary>
        public static RegistrySingleton GetInstance()
        {
            try
            {
                if (Instancia == null)
                    Instancia = new RegistrySingleton();

                return Instancia;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Setting this to null makes the next GetInstance call build a fresh holder with default
        /// values. Every setting stored before that is lost.
        /// </summary>
        public static RegistrySingleton Instancia
        {
            get
            {
                return _instancia;
            }
            set
            {
                _instancia = value;
            }
        }
        #endregion CONFIGURAR SINGLETON

        #region ATRIBUTTOS

        /// <summary>
        /// O campo armazena o tempo de espera durante uma coleta de dados
        /// </summary>
        private int _timeoutBase = 0;
        /// <summary>
        /// O campo armazena se a a maquina esta esta conectada via internet (FALSO) ou se esta conectada via rede (VERDADEIRO)
        /// </summary>
        private bool _rede_Remota;
        /// <summary>
        /// Indica se está usando a organização por grupo
        /// </summary>
        private bool _utiliza_grupos = false;
        /// <summary>
        /// Indica se a coleta do afd deve ser unificada
        /// </summary>
        private bool _unificarColetaAFD = false;

        private bool _coleta_arquivo_AFD = false;

        private int _pingInativo;

        /// <summary>
        /// O campo armazena o formato do arquivo AFD e tipo de formatação
        /// </summary>
        private int arquivoCustomizado;

        private int _tempoStatusPapel;

        /// <summary>
        /// O campo armazena se a serão coletados os registros dos equipamneto inovaBrimeno para duas identificacoes Flag de 4 bytes;
        /// </summary>
        private bool _equipamentos_brimeno;

        /// <summary>
        /// Ativa ou desativa a valdacao de pis
        /// </summary>
        private bool _valida_pis; 

        /// <summary>
        /// Ativa ou desativa o formato de cartão Wiegand em decimal
        /// </summary>
        private bool _Formato_Wiegand_Dec = false;


          /// <summary>
        /// Ativa ou desativa a valdacao de serial
        /// </summary>
        private bool _Validar_Serial = false;

          /// <summary>
        /// Ativa ou desativa a geracao de Log Temporário para suporte
        /// </summary>
        private bool _Gerar_Log = false;
        

        #endregion ATRIBUTOS

        #region PROPRIEDADES

        /// <summary>
        /// A propriedade armazena o tempo de espera durante uma coleta de dados
        /// </summary>
        public int TIMEOUT_BASE
        {
            // Starts at 0 until assigned. Zero or negative values are stored as given, with no
            // range check.
            get { return _timeoutBase; }
            set { _timeoutBase = value; }
        }
        /// <summary>
        /// A propriedade armazena se a maquina está conectada via internet (FALSE) ou se está conectada via rede (VERDADEIRO)
        /// </summary>
        public bool REDE_REMOTA
        {
            get { return _rede_Remota; }
            set { _rede_Remota = value; }
        }
        /// <summary>
        /// A propriedade Indica se usa grupo de equipamento
        /// </summary>
        public bool UTILIZA_GRUPOS
        {
            get { return _utiliza_grupos; }
            set { _utiliza_grupos = value; }
        }
        /// <summary>
        /// A propriedade Indica se a coleta com o afd deve ser unificada, gerando somente um arquivo em vez de um por repId
        /// </summary>
        public bool UNIFICARCOLETAAFD
        {
            // Off by default, so collection stays per REP unless this is enabled.
            get { return _unificarColetaAFD; }
            set { _unificarColetaAFD = value; }
        }

        /// <summary>
        /// A propriedade Indica se a coleta será a partir do arquivo AFD gerado anteriormente ou se será feita através da interface do REP
        /// </summary>
        public bool COLETA_ARQUIVO_AFD
        {
            get { return _coleta_arquivo_AFD; }
            set { _coleta_arquivo_AFD = value; }
        }

        public int PINGINATIVO
        {
            // No doc or range check here. The value is stored exactly as assigned and reads 0
            // until then.
            get { return _pingInativo; }
            set { _pingInativo = value; }
        }

        /// <summary>
        /// Indica formato do arquivo AFD e tipo de formatação
        /// </summary>
        public int ArquivoCustomizado
        {
            get { return arquivoCustomizado; }
            set { arquivoCustomizado = value; }
        }
        
        /// <summary>
        /// tempo de espara entre as chamadas para funcao de obtencao de status do papel
        /// </summary>
        public int TEMPOSTATUSPAPEL
        {
            get { return _tempoStatusPapel; }
            set { _tempoStatusPapel = value; }
        }

        /// <summary>
        /// Indica se serão coletados os registros dos equipamneto inovaBrimeno para por duas flag de 4 bytes de identificação;
        /// </summary>
        public bool EQUIPAMENTO_BRIMENO
        {
            get { return _equipamentos_brimeno; }
            set { _equipamentos_brimeno = value; }
        }

        
        /// <summary>
        /// Ativa ou desativa a valdacao de pis
        /// </summary>
        public bool VALIDA_PIS
        {
            // Starts false, so PIS validation is off until this is enabled.
            get { return _valida_pis; }
            set { _valida_pis = value; }
        }

        /// <summary>
        /// Indica se habilita configuração para o formato de cartão Wiegand 26 sendo exibido em decimal e ordem invertida
        /// </summary>
        public bool FORMATO_WIEGAND_DEC
        {
            // Starts false, so Wiegand card numbers keep the default format unless this is
            // enabled.
            get { return _Formato_Wiegand_Dec; }
            set { _Formato_Wiegand_Dec = value; }
        }

       /// <summary>
        /// Indica se habilita a validacao de serial
        /// </summary>
        public bool VALIDAR_SERIAL
        {
            get { return _Validar_Serial; }
            set { _Validar_Serial = value; }
        }
    
       /// <summary>
        /// Indica se gera pacote de soporte
        /// </summary>
        public bool GERAR_LOG
        {
            get { return _Gerar_Log; }
            set { _Gerar_Log = value; }
        }
        

        #endregion PROPRIEDADES


        #region TEMP

        /// <summary>
        /// Auto-property with no backing field. It reads false until assigned.
        /// </summary>
        public bool DuasDigitais { get; set; }


        #endregion TEMP
    }
}
