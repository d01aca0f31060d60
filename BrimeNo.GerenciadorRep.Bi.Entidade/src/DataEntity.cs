/*
 * Plain data holders that callers fill and read. Apart from AjusteBiometrico's ToString override
 * and two nested enums, each class only stores values through properties, with no validation and
 * no link between fields, so any rule about allowed values lives in the calling code. Unset
 * members keep the language defaults (0, false, null, DateTime.MinValue). ConfiguracoesGerais is
 * the one exception, since its constructor turns DuasDigitais on. ResultadoEnvioRep can also be
 * filled in a single constructor call.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Auto-properties only, so NSR and Empresa read 0, DataRegistro reads DateTime.MinValue and
    /// the string properties read null until a caller assigns them.
    /// </summary>
    public class ArquivoCustomizadoEnt
    {
        public int NSR { get; set; }
        public DateTime DataRegistro { get; set; }
        public string Matricula { get; set; }
        public string Pis { get; set; }
        public string Relogio { get; set; }
        public string Fabrica { get; set; }//PC
        public int Empresa { get; set; }//E
        public string Tabela { get; set; }//Tab
    }

    /// <summary>
    /// Each public property wraps one private field with no checks or transformation, so Template1,
    /// Template2, Senha and Pis can each be null or empty independently of the others.
    /// </summary>
    public class TemplatesBio
    {
        /// <summary>
        /// The members carry explicit values 0 and 1, so an integer stored or passed elsewhere
        /// keeps its meaning even if the members are reordered or new ones are inserted.
        /// </summary>
        public enum EnumTipoProcessoTemplates
        {
            Comum       = 0
           ,Senior      = 1
        }

        private string _senha;
        private string _template1;
        private string _template2;
        private int _id;
        /// <summary>
        /// _idBiometrico is a long while _id and the other identifiers are int, so IdBiometrico can
        /// hold values beyond the Int32 range that Id cannot.
        /// </summary>
        private long _idBiometrico;
        private bool selecionado;
        private int _empregadoID;
        private int _empregadorID;
        private int _tipoTemplate;
        private string _pis;
        private int _InfoNivelSeguranca;
        private int _NivelSeguranca;
        private bool _enviadoSenior;
        /// <summary>
        /// Left unassigned, this field is DateTime.MinValue, and that is what
        /// DataHoraCadastroTemplate returns until a caller sets it.
        /// </summary>
        private DateTime _dataHoraCadastroTemplate;

        /// <summary>
        /// Defaults to false, and nothing in this class ever sets it, so its value depends entirely
        /// on the caller.
        /// </summary>
        public bool Selecionado
        {
            get
            {
                return selecionado;
            }
            set
            {
                selecionado = value;
            }
        }

        /// <summary>
        /// The empty constructor leaves every field at its default, so callers are expected to
        /// assign each property they need after construction.
        /// </summary>
        public TemplatesBio()
        {
        }

        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public long IdBiometrico
        {
            get
            {
                return _idBiometrico;
            }
            set
            {
                _idBiometrico = value;
            }
        }

        public int EmpregadorID
        {
            get
            {
                return _empregadorID;
            }
            set
            {
                _empregadorID = value;
            }
        }

        public int EmpregadoID
        {
            get
            {
                return _empregadoID;
            }
            set
            {
                _empregadoID = value;
            }
        }

        public int TipoTemplate
        {
            get
            {
                return _tipoTemplate;
            }
            set
            {
                _tipoTemplate = value;
            }
        }

        /// <summary>
        /// The getter and setter copy the reference as is, so whatever string is assigned is
        /// returned unchanged, null included.
        /// </summary>
        public string Senha
        {
            get
            {
                return _senha;
            }
            set
            {
                _senha = value;
            }
        }

        public string Template1
        {
            get
            {
                return _template1;
            }
            set
            {
                _template1 = value;
            }
        }

        public string Template2
        {
            get
            {
                return _template2;
            }
            set
            {
                _template2 = value;
            }
        }

        public string Pis
        {
            get
            {
                return _pis;
            }
            set
            {
                _pis = value;
            }
        }

        /// <summary>
        /// InfoNivelSeguranca and NivelSeguranca are separate ints, and setting one never updates
        /// or checks the other.
        /// </summary>
        public int InfoNivelSeguranca
        {
            get
            {
                return _InfoNivelSeguranca;
            }
            set
            {
                _InfoNivelSeguranca = value;
            }
        }

        public int NivelSeguranca
        {
            get
            {
                return _NivelSeguranca;
            }
            set
            {
                _NivelSeguranca = value;
            }
        }

        /// <summary>
        /// This class holds no field of type EnumTipoProcessoTemplates, so setting this flag does
        /// not record which process kind applies and the enum has to be kept elsewhere.
        /// </summary>
        public bool EnviadoSenior
        {
            get
            {
                return _enviadoSenior;
            }
            set
            {
                _enviadoSenior = value;
            }
        }

        public DateTime DataHoraCadastroTemplate
        {
            get
            {
                return _dataHoraCadastroTemplate;
            }

            set
            {
                _dataHoraCadastroTemplate = value;
            }
        }
    }

    /// <summary>
    /// Both versions are kept as text, so comparing them here would be ordinal string comparison
    /// ("10" sorts before "9") unless callers parse them first.
    /// </summary>
    public class Versao
    {
        private string _VersaoDB;
        private string _VersaoEXE;

        public string VersaoDB
        {
            get
            {
                return _VersaoDB;
            }
            set
            {
                _VersaoDB = value;
            }
        }

        public string VersaoEXE
        {
            get
            {
                return _VersaoEXE;
            }
            set
            {
                _VersaoEXE = value;
            }
        }

    }

    /// <summary>
    /// Identifier, name and description with no validation, so Nome and Descricao may be null and
    /// GrupoOperadorId is 0 on a new instance.
    /// </summary>
    public class GrupoOperador
    {
        private int _grupoOperadorId;
        private string _nome;
        private string _descricao;

        public int GrupoOperadorId
        {
            get
            {
                return _grupoOperadorId;
            }
            set
            {
                _grupoOperadorId = value;
            }
        }

        public string Nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
            }
        }

        public string Descricao
        {
            get
            {
                return _descricao;
            }
            set
            {
                _descricao = value;
            }
        }
    }

    /// <summary>
    /// Two groups of tuning values sit side by side: the Bio-prefixed properties, and the
    /// Sagem-suffixed ones with FFD and AdvancedMadchine. None is derived from another, so each
    /// must be set on its own.
    /// </summary>
    public class AjusteBiometrico
    {
        private Int32 _ajusteBiometricoId;
        private String _bioDescricao;
        private Int32 _bioLeitor;
        private Int32 _bioCaptura;
        private Int32 _bioFiltro;
        private Int32 _bioVerif;
        private Int32 _bioIdent;
        private Int32 _bioTimeOut;
        /// <summary>
        /// _bioDedoDuplicado is a Boolean while dedoDuplicadoSagem is an Int32, so copying one
        /// setting into the other needs an explicit conversion.
        /// </summary>
        private Boolean _bioDedoDuplicado;
        private Int32 _bioIdentCama;
        private Int32 _bioTimeOutCama;
        private Int32 _bioLFD;
        private Int32 identSagem;
        private Int32 verifSagem;
        private Int32 timeoutSagem;
        private Int32 dedoDuplicadoSagem;
        private Int32 fFD;
        /// <summary>
        /// advancedMadchine is a Byte, so AdvancedMadchine only holds 0 to 255, and assigning a
        /// larger Int32 needs a cast that will wrap or throw depending on the checked context.
        /// </summary>
        private Byte advancedMadchine;

        public Int32 IdentSagem
        {
            get
            {
                return identSagem;
            }

            set
            {
                identSagem = value;
            }
        }

        public Int32 VerifSagem
        {
            get
            {
                return verifSagem;
            }

            set
            {
                verifSagem = value;
            }
        }

        public Int32 TimeoutSagem
        {
            get
            {
                return timeoutSagem;
            }

            set
            {
                timeoutSagem = value;
            }
        }

        public Int32 DedoDuplicadoSagem
        {
            get
            {
                return dedoDuplicadoSagem;
            }

            set
            {
                dedoDuplicadoSagem = value;
            }
        }

        public Int32 FFD
        {
            get
            {
                return fFD;
            }

            set
            {
                fFD = value;
            }
        }

        public byte AdvancedMadchine
        {
            get
            {
                return advancedMadchine;
            }

            set
            {
                advancedMadchine = value;
            }
        }
        /// <summary>
        /// ID
        /// </summary>
        public Int32 AjusteBiometricoId
        {
            get
            {
                return _ajusteBiometricoId;
            }
            set
            {
                _ajusteBiometricoId = value;
            }
        }
        //Identificador ajuste biométrico
        public String BioDescricao
        {
            get
            {
                return _bioDescricao;
            }
            set
            {
                _bioDescricao = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, leitor
        /// </summary>
        public Int32 BioLeitor
        {
            get
            {
                return _bioLeitor;
            }
            set
            {
                _bioLeitor = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, captura
        /// </summary>
        public Int32 BioCaptura
        {
            get
            {
                return _bioCaptura;
            }
            set
            {
                _bioCaptura = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, filtro
        /// </summary>
        public Int32 BioFiltro
        {
            get
            {
                return _bioFiltro;
            }
            set
            {
                _bioFiltro = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, verificação
        /// </summary>
        public Int32 BioVerif
        {
            get
            {
                return _bioVerif;
            }
            set
            {
                _bioVerif = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, identificação
        /// </summary>
        public Int32 BioIdent
        {
            get
            {
                return _bioIdent;
            }
            set
            {
                _bioIdent = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, identificação cama
        /// </summary>
        public Int32 BioIdentCama
        {
            get
            {
                return _bioIdentCama;
            }
            set
            {
                _bioIdentCama = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, tempo de captura
        /// </summary>
        public Int32 BioTimeOut
        {
            get
            {
                return _bioTimeOut;
            }
            set
            {
                _bioTimeOut = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, tempo de captura cama
        /// </summary>
        public Int32 BioTimeOutCama
        {
            get
            {
                return _bioTimeOutCama;
            }
            set
            {
                _bioTimeOutCama = value;
            }
        }

        /// <summary>
        /// Ajuste Biométrico, checkBox dedo duplicado
        /// </summary>
        public Boolean BioDedoDuplicado
        {
            get
            {
                return _bioDedoDuplicado;
            }
            set
            {
                _bioDedoDuplicado = value;
            }
        }

        /// <summary>
        /// BioLFD and FFD are independent Int32 fields, and assigning one leaves the other at its
        /// current value (0 by default).
        /// </summary>
        public Int32 BioLFD
        {
            get
            {
                return _bioLFD;
            }
            set
            {
                _bioLFD = value;
            }
        }

        /// <summary>
        /// Returns only the description, so two instances with the same BioDescricao print the
        /// same, and one with no description yields null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            return _bioDescricao;
        }

    }

    //Classe auxiliar que guarda as informações do rep, para mostrar na tela Multi Gerenciador.
    public class MultiGerenciador
    {
        private String _nomeMaquina;
        /// <summary>
        /// All four Atualiza flags start false, so a new instance has every one switched off until
        /// a caller sets it.
        /// </summary>
        private Boolean _atualizaArquivoAFD;
        private Boolean _atualizaEmpregado;
        private Boolean _atualizaEmpregador;
        private Boolean _atualizaRep;

        public String NomeMaquina
        {
            get
            {
                return _nomeMaquina;
            }
            set
            {
                _nomeMaquina = value;
            }
        }

        public Boolean AtualizaArquivoAFD
        {
            get
            {
                return _atualizaArquivoAFD;
            }
            set
            {
                _atualizaArquivoAFD = value;
            }
        }

        public Boolean AtualizaEmpregado
        {
            get
            {
                return _atualizaEmpregado;
            }
            set
            {
                _atualizaEmpregado = value;
            }
        }

        public Boolean AtualizaEmpregador
        {
            get
            {
                return _atualizaEmpregador;
            }
            set
            {
                _atualizaEmpregador = value;
            }
        }

        public Boolean AtualizaRep
        {
            get
            {
                return _atualizaRep;
            }
            set
            {
                _atualizaRep = value;
            }
        }
    }

    public class ConfiguracoesGerais
    {
        private bool _RedeRemota;
        private Boolean _GrupoEmpregados;
        private Boolean _UnificaColetaAFD;
        private Boolean _SobrescreverDigitais;

        /// <summary>
        /// No explicit values are given, so Nenhum is 0, Automatico is 1 and Programado is 2. A new
        /// instance's Modelo is therefore Nenhum, and reordering the members would change any
        /// stored integer.
        /// </summary>
        public enum ModeloEnvioTemplate
        {
            Nenhum,
            Automatico,
            Programado
        };

        private ModeloEnvioTemplate modelo;
        private int tempoEnvioAutomatico;
        /// <summary>
        /// tempoEnvioAutomatico and tempoStatusPapel are plain ints with no unit or range check,
        /// and both start at 0.
        /// </summary>
        private int tempoStatusPapel;

        /// <summary>
        /// DuasDigitais is the only setting given a non-default value here; every other bool starts
        /// false and every int starts at 0.
        /// </summary>
        public ConfiguracoesGerais()
        {
            this.DuasDigitais = true;
        }
        /// <summary>
        /// Verifica se sobrescreve as digitais na hora de cadastrar os Emprgados
        /// </summary>
        public bool SobrescreverDigitais
        {
            get { return _SobrescreverDigitais; }
            set { _SobrescreverDigitais = value; }
        }

        public bool RedeRemota
        {
            get { return _RedeRemota; }
            set { _RedeRemota = value; }
        }

        public Boolean GrupoEmpregados
        {
            get { return _GrupoEmpregados; }
            set { _GrupoEmpregados = value; }
        }

        public Boolean UnificaColetaAFD
        {
            get { return _UnificaColetaAFD; }
            set { _UnificaColetaAFD = value; }
        }

        public ModeloEnvioTemplate Modelo
        {
            get { return modelo; }
            set { modelo = value; }
        }

        public int TempoEnvioAutomatico
        {
            get { return tempoEnvioAutomatico; }
            set { tempoEnvioAutomatico = value; }
        }

        public int TempoStatusPapel
        {
            get { return tempoStatusPapel; }
            set { tempoStatusPapel = value; }
        }

        /// <summary>
        /// These auto-properties have no backing fields of their own, unlike the properties above,
        /// and ValidaPis and FormatoWiegandDec start false.
        /// </summary>
        public bool ValidaPis { get; set; }

        public bool FormatoWiegandDec { get; set; }

        public bool DuasDigitais { get; set; }

        /// <summary>
        /// PortaleitorFacial is a plain int with no range check, so 0 is what a new instance
        /// reports.
        /// </summary>
        public int PortaleitorFacial { get; set; }
    }

    /// <summary>
    /// One entry pairs a REP identifier and description with a Constantes.RESULTADO_ENVIOREP
    /// status, plus three option fields that no constructor sets.
    /// </summary>
    public class ResultadoEnvioRep
    {
        private int _repID;
        private string _rep_desc;
        private Constantes.RESULTADO_ENVIOREP _status;

        private bool _comArquivo;//Se será enviado com o arquivo ou só para alguns empregados.
        private string _acaoTemplate;//1-Obter(Somente o SavioPlus)
        /// <summary>
        /// The backing field's name ends in an extra "e" compared with its property
        /// VerificaModeloBio, so a search for one name will not find the other.
        /// </summary>
        private bool _verificaModeloBioe;

        /// <summary>
        /// Leaves Status at the enum's zero value, RepID at 0 and both strings null.
        /// </summary>
        public ResultadoEnvioRep()
        {
        }

        /// <summary>
        /// Assigns through the properties rather than the fields. ComArquivo and VerificaModeloBio
        /// stay false and AcaoTemplate stays null, so callers must set them separately when needed.
        /// </summary>
        public ResultadoEnvioRep(int repID, string repDesc, Constantes.RESULTADO_ENVIOREP status)
        {
            RepID = repID;
            Rep_desc = repDesc;
            Status = status;
        }

        public int RepID
        {
            get
            {
                return _repID;
            }
            set
            {
                _repID = value;
            }
        }

        public string Rep_desc
        {
            get
            {
                return _rep_desc;
            }
            set
            {
                _rep_desc = value;
            }
        }

        /// <summary>
        /// Its type comes from Constantes, so the meaning of each status value is defined there and
        /// not in this class.
        /// </summary>
        public Constantes.RESULTADO_ENVIOREP Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public bool ComArquivo
        {
            get { return _comArquivo; }
            set { _comArquivo = value; }
        }

        /// <summary>
        /// Kept as a string rather than a number, so a caller comparing it against "1" must match
        /// the text exactly, including whitespace.
        /// </summary>
        public string AcaoTemplate
        {
            get { return _acaoTemplate; }
            set { _acaoTemplate = value; }
        }

        /// <summary>
        /// A plain flag that starts false and is never read or written by the constructors.
        /// </summary>
        public bool VerificaModeloBio
        {
            get { return _verificaModeloBioe; }
            set { _verificaModeloBioe = value; }
        }
    }
}
