-- Database of the data layer (DB/Rep.mdb): the tables and columns its SQL uses, in the Access
-- (Jet) types, and the rows the program reads at start. The data layer creates the file from this
-- script when it is missing. As in Access, text compares ignoring case and a Yes/No (YESNO) column
-- reads No unless set. The tables a REP's punches go to (AFD_nnnn, ColetaAFD) are created by RepAFD
-- when needed.

CREATE TABLE Versao (VersaoDB VARCHAR(50) COLLATE NOCASE, VersaoEXE VARCHAR(50) COLLATE NOCASE, FW VARCHAR(10) COLLATE NOCASE);

CREATE TABLE Configuracoes (TIMEOUT_BASE INTEGER, REDE_REMOTA YESNO DEFAULT 0, UTILIZA_GRUPOS YESNO DEFAULT 0, UNIFICARCOLETAAFD YESNO DEFAULT 0,
  SOBRESCREVETEMPLATES YESNO DEFAULT 0, TempoStatusPapel INTEGER, ValidaPis YESNO DEFAULT 0, ImportarFormatoWiegandDec YESNO DEFAULT 0, AceitoTermo YESNO DEFAULT 0,
  DuasDigitais YESNO DEFAULT 0, TempoEnvioTemplatesAutomatico INTEGER, ModeloEnvioTemplate INTEGER, portaLeitorFacial INTEGER);

CREATE TABLE Empregador (EmpregadorID INTEGER PRIMARY KEY AUTOINCREMENT, RazaoSocial VARCHAR(255) COLLATE NOCASE, Cnpj VARCHAR(20) COLLATE NOCASE,
  Cpf VARCHAR(16) COLLATE NOCASE, Cei VARCHAR(14) COLLATE NOCASE, isCnpj YESNO DEFAULT 0, Descricao VARCHAR(255) COLLATE NOCASE, EmpregadorIdSenior INTEGER, Empresa INTEGER,
  ConvencaoColetiva VARCHAR(17) COLLATE NOCASE);

CREATE TABLE Empregado (EmpregadoID INTEGER PRIMARY KEY AUTOINCREMENT, EmpregadorID INTEGER, Nome VARCHAR(255) COLLATE NOCASE,
  Pis VARCHAR(20) COLLATE NOCASE, Cpf VARCHAR(14) COLLATE NOCASE, nomeExibicao VARCHAR(16) COLLATE NOCASE, Matricula VARCHAR(20) COLLATE NOCASE, numero DECIMAL(18,0) NOT NULL DEFAULT 0,
  numeroProx DECIMAL(18,0), numeroBarras DECIMAL(18,0), Teclado DECIMAL(18,0) NOT NULL DEFAULT 0, senha VARCHAR(50) COLLATE NOCASE,
  verificaBIO YESNO DEFAULT 0, PersonId VARCHAR(50) COLLATE NOCASE, duplaVerificacao YESNO DEFAULT 0, Processado YESNO DEFAULT 0);

CREATE TABLE LogEmpregados (EmpregadoId INTEGER, EmpregadorId INTEGER, Pis VARCHAR(20) COLLATE NOCASE, Cpf VARCHAR(14) COLLATE NOCASE, Nome VARCHAR(255) COLLATE NOCASE,
  STATUS VARCHAR(120) COLLATE NOCASE, RepId INTEGER, TipoAtualizacao VARCHAR(1) COLLATE NOCASE);

CREATE TABLE Cartao (empregadoId INTEGER, empregadorId INTEGER, numero DECIMAL(18,0), numeroProx DECIMAL(18,0),
  numeroBarras DECIMAL(18,0));

CREATE TABLE Rep (RepID INTEGER PRIMARY KEY AUTOINCREMENT, terminalId INTEGER, ip VARCHAR(50) COLLATE NOCASE, Descricao VARCHAR(255) COLLATE NOCASE,
  chaveComunicacao VARCHAR(255) COLLATE NOCASE, EmpregadorId INTEGER, porta INTEGER, numero INTEGER, formatoCartaoId INTEGER,
  formatoCartaoProxId INTEGER, repIdSenior INTEGER, repIdLeitoraSenior INTEGER, sincronizado YESNO DEFAULT 0, repClient YESNO DEFAULT 0,
  serial VARCHAR(50) COLLATE NOCASE, ipServidor VARCHAR(50) COLLATE NOCASE, mascaraRede VARCHAR(50) COLLATE NOCASE, Gateway VARCHAR(50) COLLATE NOCASE, portaServidor INTEGER,
  tempoEspera INTEGER, intervaloConexao INTEGER, portaVariavel YESNO DEFAULT 0, nomeServidor VARCHAR(150) COLLATE NOCASE, GrupoRepID INTEGER,
  posMem VARCHAR(50) COLLATE NOCASE, ultimoNSR INTEGER, NSRInicial INTEGER, envioNSR INTEGER, TipoConexao INTEGER, NomeHost VARCHAR(255) COLLATE NOCASE,
  DNS VARCHAR(16) COLLATE NOCASE, TipoConexaoDNS INTEGER DEFAULT 0, NomeRep VARCHAR(255) COLLATE NOCASE, ConfiguracaoLeitorCPF VARCHAR(16) COLLATE NOCASE,
  ConfiguracaoLeitorDataHora DATETIME, Rederemota YESNO DEFAULT 0, gmt INTEGER, GMTRepA VARCHAR(3) COLLATE NOCASE, tecnologiaBiometrica INTEGER,
  TecnologiaProx INTEGER, StatusOnline INTEGER, StatusEnviado YESNO DEFAULT 0,
  modeloBio INTEGER, ATIVO YESNO DEFAULT 0, REpAtualizado YESNO DEFAULT 0, RepPlusConfirmado YESNO DEFAULT 0, SenhaEmpregado VARCHAR(50) COLLATE NOCASE,
  EstadoEnvioTemplate INTEGER, t10000NetId INTEGER, idLeitorFacial INTEGER, DuplaVerificacao YESNO DEFAULT 0, portaNuvem INTEGER,
  intervaloNuvem INTEGER, habilitaNuvem YESNO DEFAULT 0, VersaoFWCompleto VARCHAR(8) COLLATE NOCASE, DatainicioRep DATETIME);

CREATE TABLE RepEmpregador (repId INTEGER, empregadorId INTEGER);
CREATE TABLE RepEmpregado (repId INTEGER, empregadoId INTEGER);
CREATE TABLE RepsArquivo (RepId INTEGER, ArquivoBilheteId INTEGER);
CREATE TABLE RepArquivoBilhete (repId INTEGER, arquivoBilheteId INTEGER);

CREATE TABLE TipoTerminalMetaDado (terminalId INTEGER PRIMARY KEY AUTOINCREMENT, descricao VARCHAR(255) COLLATE NOCASE);

CREATE TABLE FormatoCartaoMetaDado (FormatoCartaoID INTEGER PRIMARY KEY, FormatoCartao VARCHAR(50) COLLATE NOCASE,
  descricaoFormato VARCHAR(255) COLLATE NOCASE);

CREATE TABLE ConfiguracaoGeral (ConfiguracaoId INTEGER PRIMARY KEY AUTOINCREMENT, local VARCHAR(255) COLLATE NOCASE, senhaRelogio VARCHAR(50) COLLATE NOCASE,
  senhaComunic VARCHAR(50) COLLATE NOCASE, senhaBio VARCHAR(50) COLLATE NOCASE, inicioHorVerao DATETIME, fimHorVerao DATETIME, numDigitosFixos INTEGER DEFAULT 0,
  FormatoCartaoPadraoLivre VARCHAR(50) COLLATE NOCASE, FormatoCartaoPadraoAbatrack VARCHAR(50) COLLATE NOCASE, FormatoCartaoId INTEGER DEFAULT 0,
  FormatoCartaoIdProx INTEGER DEFAULT 0);
CREATE TABLE RepConfiguracaoGeral (RepId INTEGER, ConfiguracaoId INTEGER);

CREATE TABLE ConfiguracaoHorarioVerao (configuracaoHorarioVeraoId INTEGER PRIMARY KEY AUTOINCREMENT, inicioHorVerao DATETIME,
  fimHorVerao DATETIME);

CREATE TABLE AjusteBiometrico (AjusteBiometricoId INTEGER PRIMARY KEY AUTOINCREMENT, descricao VARCHAR(255) COLLATE NOCASE, captura INTEGER,
  filtro INTEGER, ident INTEGER, verif INTEGER, identCama INTEGER DEFAULT 3, timeout INTEGER DEFAULT 0, timeoutCama INTEGER DEFAULT 5,
  DedoDuplicado YESNO DEFAULT 0, indentSagem INTEGER, VerifSagem INTEGER, TimeoutSagem INTEGER, DedoDuplicadoSagem INTEGER,
  AdvancedMadchine INTEGER);
CREATE TABLE ConfiguracaoBio (ConfiguracaoBioId INTEGER PRIMARY KEY AUTOINCREMENT, AjusteBiometricoId INTEGER,
  CPFResponsavel VARCHAR(20) COLLATE NOCASE, DataHoraEnvio DATETIME, LFD INTEGER, FFD INTEGER);
CREATE TABLE RepConfiguracaoBio (RepId INTEGER, ConfiguracaoBioId INTEGER);

CREATE TABLE ConfiguracaoBarras (ConfiguracaoBarrasId INTEGER PRIMARY KEY AUTOINCREMENT, codigoEmpresa INTEGER);
CREATE TABLE RepConfiguracaoBarras (RepId INTEGER, ConfiguracaoBarrasId INTEGER);
CREATE TABLE ConfiguracaoBarras20 (RepId INTEGER, ConfiguracaoBarras20 YESNO DEFAULT 0, tab1DigitosLidos VARCHAR(50) COLLATE NOCASE, tab1QtdDigitos INTEGER,
  tab1TipoCartao INTEGER, tab2DigitosLidos VARCHAR(50) COLLATE NOCASE, tab2QtdDigitos INTEGER, tab2TipoCartao INTEGER, tab3DigitosLidos VARCHAR(50) COLLATE NOCASE,
  tab3QtdDigitos INTEGER, tab3TipoCartao INTEGER);

CREATE TABLE StatusPapel (RepId INTEGER, GrupoId INTEGER, RepDesc VARCHAR(255) COLLATE NOCASE, DataVerificacao DATETIME,
  HorarioVerificacao VARCHAR(10) COLLATE NOCASE, StatusImpressora1 INTEGER, MsgImpressora1 VARCHAR(255) COLLATE NOCASE, StatusImpressora2 INTEGER,
  MsgImpressora2 VARCHAR(255) COLLATE NOCASE);

CREATE TABLE ColetaAutomatica (coletaAutoHabilitada YESNO DEFAULT 0, coletaAutoIntervaloIndex INTEGER, coletaProgHabilitada YESNO DEFAULT 0,
  coletaAutoUltimaColeta DATETIME, coletaProgHorario1 VARCHAR(5) COLLATE NOCASE, coletaProgHorario2 VARCHAR(5) COLLATE NOCASE, coletaProgHorario3 VARCHAR(5) COLLATE NOCASE,
  coletaProgHorario4 VARCHAR(5) COLLATE NOCASE, VerificarStatusPapel YESNO DEFAULT 0, TempoEnvioStatusPapel INTEGER, GerarArquivoAFD YESNO DEFAULT 0, GerarLog YESNO DEFAULT 0,
  nomeMaquina VARCHAR(255) COLLATE NOCASE, servidor YESNO DEFAULT 0);

CREATE TABLE ArquivoCFG (ID INTEGER PRIMARY KEY AUTOINCREMENT, RepID INTEGER, CFG VARCHAR(255) COLLATE NOCASE, NomeEmpresa VARCHAR(255) COLLATE NOCASE,
  tlm10Digitos YESNO DEFAULT 0);

CREATE TABLE RepComunicacao (RepId INTEGER, NomeMaquina VARCHAR(255) COLLATE NOCASE, DtHrUtilizacao DATETIME);
CREATE TABLE Servico (DtHrUtilizacao DATETIME);
CREATE TABLE MultiGerenciador (NomeMaquina VARCHAR(255) COLLATE NOCASE, AtualizaArquivoAFD YESNO DEFAULT 0, AtualizaEmpregado YESNO DEFAULT 0,
  AtualizaEmpregador YESNO DEFAULT 0, AtualizaRep YESNO DEFAULT 0);
CREATE TABLE UltimasConfiguracoes (IndexCelula INTEGER, IndexModelo INTEGER, IndexTipoRep INTEGER, ModeloPrinter1 INTEGER,
  ModeloPrinter2 INTEGER, TipoTeste INTEGER, SerialLibera1 VARCHAR(50) COLLATE NOCASE, MacLibera1 VARCHAR(50) COLLATE NOCASE);
CREATE TABLE ManutencaoDB (manutencaoHabilitada YESNO DEFAULT 0, caminhoParaBkp VARCHAR(255) COLLATE NOCASE);

CREATE TABLE BilheteRep (repid INTEGER, Nsr INTEGER, pis VARCHAR(20) COLLATE NOCASE, data DATETIME, hora DATETIME, carimbo INTEGER,
  processado YESNO DEFAULT 0);
CREATE TABLE RepAFD (repAFDId INTEGER PRIMARY KEY AUTOINCREMENT, repID INTEGER, nomeTabela VARCHAR(50) COLLATE NOCASE);
CREATE TABLE ArquivoAFD (arquivoBilheteId INTEGER PRIMARY KEY AUTOINCREMENT, empregadorId INTEGER, repID INTEGER,
  tipoArquivo INTEGER, tipoArquivoId INTEGER, localArquivo VARCHAR(255) COLLATE NOCASE, localBilhete VARCHAR(255) COLLATE NOCASE, formato VARCHAR(50) COLLATE NOCASE,
  diasPeriodo INTEGER, AdicionarData YESNO DEFAULT 0, urlServidor VARCHAR(80) COLLATE NOCASE, usuarioServidor VARCHAR(50) COLLATE NOCASE, senhaServidor VARCHAR(50) COLLATE NOCASE,
  tokenAtual MEMO COLLATE NOCASE, urlColeta VARCHAR(80) COLLATE NOCASE);
CREATE TABLE ArquivoBilhete (arquivoBilheteId INTEGER PRIMARY KEY AUTOINCREMENT, empregadorId INTEGER, tipoArquivoId INTEGER,
  localBilhete VARCHAR(255) COLLATE NOCASE, formato VARCHAR(50) COLLATE NOCASE);
CREATE TABLE TipoArquivoMetaDado (tipoArquivoId INTEGER PRIMARY KEY AUTOINCREMENT, descricao VARCHAR(255) COLLATE NOCASE);
CREATE TABLE ExportacaoArquivos (exportacaoId INTEGER PRIMARY KEY AUTOINCREMENT, empregadorId INTEGER, repId INTEGER,
  tipoExportacao INTEGER, formato VARCHAR(50) COLLATE NOCASE, localArquivo VARCHAR(255) COLLATE NOCASE, periodo YESNO DEFAULT 0, dataDe VARCHAR(20) COLLATE NOCASE, dataAte VARCHAR(20) COLLATE NOCASE);

CREATE TABLE TemplatesNitgen (TemplatesId INTEGER PRIMARY KEY AUTOINCREMENT, EmpregadoID INTEGER, EmpregadorID INTEGER,
  IdBiometrico DECIMAL(18,0), CartaoSemEmpregado DECIMAL(18,0) DEFAULT 0, senha VARCHAR(50) COLLATE NOCASE, TipoTemplate INTEGER DEFAULT 0,
  Template1 MEMO COLLATE NOCASE, Template2 MEMO COLLATE NOCASE, InfoNivelSeguranca INTEGER, NivelSeguranca INTEGER, DataHoraCadastroTemplate DATETIME,
  EnviadoSenior YESNO DEFAULT 0);
CREATE TABLE TemplatesCama (TemplatesId INTEGER PRIMARY KEY AUTOINCREMENT, EmpregadoID INTEGER, EmpregadorID INTEGER,
  IdBiometrico DECIMAL(18,0), CartaoSemEmpregado DECIMAL(18,0) DEFAULT 0, senha VARCHAR(50) COLLATE NOCASE, TipoTemplate INTEGER DEFAULT 0,
  Template1 MEMO COLLATE NOCASE, Template2 MEMO COLLATE NOCASE, InfoNivelSeguranca INTEGER, NivelSeguranca INTEGER, DataHoraCadastroTemplate DATETIME,
  EnviadoSenior YESNO DEFAULT 0);
CREATE TABLE TemplatesSagem (TemplatesId INTEGER PRIMARY KEY AUTOINCREMENT, EmpregadoID INTEGER, EmpregadorID INTEGER,
  IdBiometrico DECIMAL(18,0), CartaoSemEmpregado DECIMAL(18,0) DEFAULT 0, senha VARCHAR(50) COLLATE NOCASE, TipoTemplate INTEGER DEFAULT 0,
  Template1 MEMO COLLATE NOCASE, Template2 MEMO COLLATE NOCASE, InfoNivelSeguranca INTEGER, NivelSeguranca INTEGER, DataHoraCadastroTemplate DATETIME,
  EnviadoSenior YESNO DEFAULT 0);
CREATE TABLE Templates (EmpregadoId INTEGER, empregadorId INTEGER);

CREATE TABLE EnvioREP (ID INTEGER PRIMARY KEY AUTOINCREMENT, empregadorID INTEGER, Rep INTEGER, TipoRegistro INTEGER,
  Enviado YESNO DEFAULT 0, RepClient YESNO DEFAULT 0, Erro VARCHAR(255) COLLATE NOCASE, AcaoTemplate VARCHAR(1) COLLATE NOCASE, ModeloFim INTEGER, CancelarOperacao YESNO DEFAULT 0,
  CpfResponsavel VARCHAR(20) COLLATE NOCASE, ChavePublicaRepPlus MEMO COLLATE NOCASE, ConfiguracaoLeitorCPF VARCHAR(16) COLLATE NOCASE, ModeloTemplate INTEGER NOT NULL DEFAULT 0,
  ChamadaClient YESNO NOT NULL DEFAULT 0, Iniciado YESNO DEFAULT 0);
CREATE TABLE TemplatesEnvioREP (Id INTEGER PRIMARY KEY AUTOINCREMENT, TemplatesId INTEGER, Rep INTEGER, EmpregadoId INTEGER,
  TipoTemplate INTEGER, Enviado YESNO DEFAULT 0, Acao VARCHAR(1) COLLATE NOCASE, Tentativas INTEGER);
CREATE TABLE TemplatesREPAtualizado (EmpregadoId INTEGER, Rep INTEGER, TipoTemplate INTEGER, Status INTEGER,
  CartaoSemEmpregado DECIMAL(18,0) DEFAULT 0);
CREATE TABLE HorarioEnvioTemplate (Codigo INTEGER PRIMARY KEY AUTOINCREMENT, Horario VARCHAR(5) COLLATE NOCASE);
CREATE TABLE ExclusoesEmpregadosRepPlus (EmpregadorID INTEGER NOT NULL, Pis VARCHAR(20) COLLATE NOCASE, RepID INTEGER NOT NULL);

CREATE TABLE GrupoRep (GrupoRepId INTEGER PRIMARY KEY AUTOINCREMENT, EmpregadorId INTEGER, GrupoRepNome VARCHAR(255) COLLATE NOCASE,
  GrupoRepDesc VARCHAR(255) COLLATE NOCASE);
CREATE TABLE GrupoRepXusuario (GrupoRepId INTEGER, EmpregadoID INTEGER);

CREATE TABLE Operador (operadorId INTEGER PRIMARY KEY AUTOINCREMENT, nome VARCHAR(255) COLLATE NOCASE, contaUsuario VARCHAR(50) COLLATE NOCASE,
  senha VARCHAR(50) COLLATE NOCASE, grupoOperadorId INTEGER, CPF VARCHAR(16) COLLATE NOCASE);
CREATE TABLE GrupoOperador (GrupoOperadorId INTEGER PRIMARY KEY AUTOINCREMENT, nome VARCHAR(255) COLLATE NOCASE, descricao VARCHAR(255) COLLATE NOCASE);
CREATE TABLE GrupoOperadorPrivilegio (grupoOperadorPrivilegioId INTEGER PRIMARY KEY AUTOINCREMENT, GrupoOperadorId INTEGER,
  privilegioCadastro DECIMAL(18,0), privilegioComunicacao DECIMAL(18,0), privilegioConfiguracao DECIMAL(18,0),
  privilegioRelatorio DECIMAL(18,0));

CREATE TABLE Leitor (LeitorId INTEGER PRIMARY KEY AUTOINCREMENT, RepId INTEGER, LeitorSeniorId INTEGER, Descricao VARCHAR(255) COLLATE NOCASE,
  Tecnologia INTEGER, IdTecnologiaBio INTEGER);
CREATE TABLE LeitorFacial (idLeitorFacial INTEGER PRIMARY KEY AUTOINCREMENT, repid INTEGER, descricao VARCHAR(255) COLLATE NOCASE,
  numeroserial VARCHAR(50) COLLATE NOCASE);
CREATE TABLE FacesEquipamento (idLeitorFacial INTEGER, idUsuario VARCHAR(50) COLLATE NOCASE, cartao VARCHAR(20) COLLATE NOCASE, selecionado YESNO DEFAULT 0,
  macOrigemProcesso VARCHAR(50) COLLATE NOCASE);
CREATE TABLE ProcessosPendentes (idProcesso VARCHAR(50) COLLATE NOCASE, idLeitorFacial INTEGER, macOrigemProcesso VARCHAR(50) COLLATE NOCASE, status VARCHAR(20) COLLATE NOCASE);

INSERT INTO Versao (VersaoDB, VersaoEXE) VALUES ('5.0.2.0', '5.0.2.0');

INSERT INTO Configuracoes (TIMEOUT_BASE, REDE_REMOTA, UTILIZA_GRUPOS, UNIFICARCOLETAAFD, SOBRESCREVETEMPLATES, TempoStatusPapel,
  ValidaPis, ImportarFormatoWiegandDec, AceitoTermo, DuasDigitais, TempoEnvioTemplatesAutomatico, ModeloEnvioTemplate,
  portaLeitorFacial) VALUES (5000, 0, 1, 0, 1, 60, 1, 0, 0, 1, 0, 0, 7792);

INSERT INTO TipoTerminalMetaDado (terminalId, descricao) VALUES (1, 'Rep Bio'), (2, 'Rep Barras'), (3, 'Rep Prox'),
  (4, 'Rep Magnético'), (5, 'Não Selecionado'), (6, 'Rep Bio Barras'), (7, 'Rep Bio Prox'), (8, 'Inner Ponto Bio'),
  (9, 'Inner Ponto Barras'), (10, 'Inner Ponto Prox'), (11, 'Inner Ponto Bio Barras'), (12, 'Inner Ponto Bio Prox'),
  (13, 'Inner Rep Plus LFD'), (14, 'Inner Rep Plus Bio Prox'), (15, 'Inner Rep Plus Bio Barras'),
  (16, 'Inner Rep Plus LFD Demonstração'), (17, 'Inner Rep Plus LC'), (18, 'Inner Rep Plus LC Demonstração'),
  (19, 'Inner Rep Plus'), (20, 'Inner Rep Plus Demonstração'), (21, 'Inova 3'), (22, 'Inova 3 Bio Prox'),
  (23, 'Inova 3 Bio Barras'), (24, 'Inner 373 LFD'), (25, 'Inner 373 LC'), (26, 'Inner Rep Plus LM'),
  (27, 'Inner Rep Plus LM Demonstração'), (28, 'Inova 4 LM'), (29, 'Inova 4 LFD'), (30, 'Inova 4 373 LM'),
  (31, 'Inova 4 373 LFD'), (32, 'Inner 373 LM'), (33, 'Inner Ponto 4 LFD'), (34, 'Inner Ponto 4 LC'), (35, 'Inner Ponto 4 LM');

INSERT INTO FormatoCartaoMetaDado (FormatoCartaoID, FormatoCartao, descricaoFormato) VALUES
  (0, '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Livre'),
  (7, '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Considerar todos os dígitos do cartão (Abatrack)'),
  (8, '00 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15', 'Formato Padrão DMP 2 de 5 Intercalado'),
  (9, '00 01 02 03 04 05 06 07 08 09 10 11 12 13 14 15', 'Formato Padrão Módulo 11'),
  (10, '01 02 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Desconsiderar Formato Principal'),
  (11, '00 00 00 00 00 00 00 00 00 10 11 12 13 14 15 16', 'Formato Wiegand (35 e 48 bits)'),
  (12, '00 00 00 00 00 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (35 bits)'),
  (13, '00 00 03 04 05 06 07 08 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (48 bits)'),
  (14, '00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand com FC (Decimal)'),
  (15, '00 00 00 00 00 00 00 00 09 10 11 12 13 14 15 16', 'Formato Wiegand Decimal');

INSERT INTO AjusteBiometrico (AjusteBiometricoId, descricao, captura, filtro, ident, verif, identCama, timeout, timeoutCama,
  DedoDuplicado, indentSagem, VerifSagem, TimeoutSagem, DedoDuplicadoSagem, AdvancedMadchine) VALUES
  (1, 'Nível Médio (Recomendado)', 1, 1, 7, 4, 3, 5, 5, 0, 5, 5, 7, 0, 0),
  (2, 'Nível Alto', 1, 1, 8, 5, 4, 5, 5, 0, 6, 6, 7, 0, 0),
  (3, 'Nível Muito Alto', 1, 1, 9, 6, 5, 5, 5, 0, 7, 7, 7, 0, 1);

INSERT INTO UltimasConfiguracoes (IndexCelula, IndexModelo, IndexTipoRep, ModeloPrinter1, ModeloPrinter2, TipoTeste, SerialLibera1,
  MacLibera1) VALUES (0, 0, 0, 0, 0, 0, '', '');

INSERT INTO GrupoOperador (GrupoOperadorId, nome, descricao) VALUES (1, 'Administrador', 'Acesso a todas as funções');
INSERT INTO GrupoOperadorPrivilegio (grupoOperadorPrivilegioId, GrupoOperadorId, privilegioCadastro, privilegioComunicacao,
  privilegioConfiguracao, privilegioRelatorio) VALUES (1, 1, -1, -1, -1, -1);
