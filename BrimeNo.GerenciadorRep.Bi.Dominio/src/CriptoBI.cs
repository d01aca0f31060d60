/*
 * Packs one kind of REP content into an encrypted file and reads it back. A constructor picks the
 * content and stores its data. The caller then sets NumeroSerie and TipoExportacao before
 * GerarDados, which serializes the content, encrypts it, fills the header and appends the IV and
 * the HMAC. ImportarDados does the reverse: it checks sizes and the content byte, verifies the
 * HMAC, decrypts, and LerConteudo fills the matching *SDK properties. EscreverConteudo and
 * LerConteudo must keep the same field order, and both public methods report every failure as
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// The encrypted RB1/RB2 files a REP Plus imports from and exports to a pen drive: employer,
    /// employees, settings or biometric templates. A file is a 1024-byte header, the encrypted
    /// content and a 516-byte trailer.
    /// Header: "RB1" or "RB2", version (2 bytes), the file type in byte 6, the content kind in
    /// byte 7, the REP serial number (20 bytes) from byte 8, the employer's CNPJ or CPF (20 bytes)
    /// from byte 28 and the content length (4 bytes, big-endian) from byte 48.
    /// Content: employees and biometric users are keyed by their PIS, or CPF on a V5 clock.
    /// AES-256-CBC with the SHA-256 of the serial number as key, so a file opens only for
    /// the REP it was made for. Trailer: the IV, then the HMAC-SHA256 of header and content.
    /// </summary>
    public class CriptoBI
    {
        /// <summary>
        /// Only bytes 0 to 51 are filled; the rest stays zero. Bytes 0–2 hold the marker, byte 3 is
        /// zero, 4–5 the version, 6 the type, 7 the content, 8–27 the serial, 28–47 the CNPJ or CPF
        /// and 48–51 the length.
        /// </summary>
        private const int TAMANHO_CABECALHO = 1024;
        /// <summary>
        /// The IV takes trailer bytes 0–15 and the HMAC bytes 16–47. The remaining 468 bytes stay
        /// zero.
        /// </summary>
        private const int TAMANHO_RODAPE = 516;
        private const int POS_TIPO = 6;
        private const int POS_CONTEUDO = 7;
        private const int POS_SERIE = 8;
        private const int POS_CNPJ = 28;
        private const int POS_TAMANHO = 48;
        /// <summary>
        /// Campo truncates longer text to this size, and a shorter value leaves zeros after it.
        /// </summary>
        private const int TAMANHO_CAMPO = 20;
        private const ushort VERSAO = 1;

        /// <summary>
        /// Written to header byte 7 on export and compared with the expected content on import.
        /// </summary>
        private enum Conteudo : byte
        {
            Nenhum = 0,
            Empregador = 1,
            Empregados = 2,
            Configuracoes = 3,
            Templates = 4
        }

        /// <summary>
        /// Fixed by each constructor except the int one, which leaves it at Nenhum.
        /// </summary>
        private Conteudo _conteudo;
        private Entidade.Empregador _empregador;
        private List<Empregado> _empregados;
        private List<UsuarioBio> _templates;
        private Entidade.RepBase _rep;
        private Relogio _relogio;
        private FormatoCartao _formatoBarras;
        private FormatoCartao _formatoProx;
        private AjusteBiometrico _ajuste;
        private ConfiguracaoBarras20 _barras20;

        public CriptoBI(bool chamadaSDK, Entidade.Empregador empregador)
        {
            _conteudo = Conteudo.Empregador;
            _empregador = empregador;
        }

        public CriptoBI(bool chamadaSDK, List<Empregado> empregados)
        {
            _conteudo = Conteudo.Empregados;
            _empregados = empregados;
        }

        public CriptoBI(bool chamadaSDK, List<UsuarioBio> templates)
        {
            _conteudo = Conteudo.Templates;
            _templates = templates;
        }

        /// <summary>
        /// For ImportarDados: the file type to read.
        /// </summary>
        public CriptoBI(bool chamadaSDK, int tipoArquivo)
        {
            // ImportarDados reads its own tipoArquivo argument and overwrites this property with
            // it only after a successful read.
            TipoExportacao = tipoArquivo;
        }

        public CriptoBI(bool chamadaSDK, RepBase rep, Relogio relogio, FormatoCartao formatoBarras, FormatoCartao formatoProx)
            : this(chamadaSDK, rep, relogio, formatoBarras, formatoProx, null, null)
        {
        }

        public CriptoBI(bool chamadaSDK, RepBase rep, Relogio relogio, FormatoCartao formatoBarras, FormatoCartao formatoProx,
            AjusteBiometrico ajuste) : this(chamadaSDK, rep, relogio, formatoBarras, formatoProx, ajuste, null)
        {
        }

        /// <summary>
        /// rep must not be null, because its Empregador is read here and supplies the CNPJ or CPF
        /// for the header. A null ajuste or barras20 is replaced by a default-constructed object
        /// when writing.
        /// </summary>
        public CriptoBI(bool chamadaSDK, RepBase rep, Relogio relogio, FormatoCartao formatoBarras, FormatoCartao formatoProx,
            AjusteBiometrico ajuste, ConfiguracaoBarras20 barras20)
        {
            _conteudo = Conteudo.Configuracoes;
            _rep = rep;
            _empregador = rep.Empregador;
            _relogio = relogio;
            _formatoBarras = formatoBarras;
            _formatoProx = formatoProx;
            _ajuste = ajuste;
            _barras20 = barras20;
        }

        /// <summary>
        /// Used both as the header's serial field and as the only input to the key. It must be set
        /// before GerarDados or ImportarDados, and a null value is treated as an empty string.
        /// </summary>
        public string NumeroSerie { get; set; }
        public int TipoExportacao { get; set; }
        /// <summary>
        /// Input when settings are written, where its CFG text is the last field. ImportarDados
        /// replaces it with a new object.
        /// </summary>
        public ArquivoCFGEntity ArquivoCFGEntSDK { get; set; }

        /// <summary>
        /// ImportarDados fills only the properties for the content it reads; the others keep their
        /// previous values.
        /// </summary>
        public Entidade.Empregador EntEmpregadorSDK { get; private set; }
        public List<Empregado> ListaEmpregadosSDK { get; private set; }
        public List<UsuarioBio> ListaTemplatesSDK { get; private set; }
        public Entidade.RepBase EntConfigRepSDK { get; private set; }
        public Relogio RelogioRepSDK { get; private set; }
        public FormatoCartao FormatoCartaoBarrasSDK { get; private set; }
        public FormatoCartao FormatoCartaoProxSDK { get; private set; }
        public AjusteBiometrico AjusteBiometricoSDK { get; private set; }
        public ConfiguracaoBarras20 _Barras20SDK { get; private set; }

        /// <summary>
        /// The content each file type holds, by the type codes of the SDKs (TipoArquivoRB1 and
        /// TipoArquivoRB2 of InnerRepPlusSDK and InnerRepPlus_V5).
        /// </summary>
        private static Conteudo ConteudoDoTipo(int tipo)
        {
            // Example: type 35 gives Templates, type 3 gives Configuracoes, and a code not listed,
            // such as 5, gives Nenhum.
            switch (tipo)
            {
                case 1: case 33: case 40: case 41:
                    return Conteudo.Empregador;
                case 2: case 34: case 42: case 43:
                    return Conteudo.Empregados;
                case 3: case 15: case 16: case 21: case 22: case 32: case 38: case 39:
                    return Conteudo.Configuracoes;
                case 4: case 10: case 11: case 12: case 13: case 17: case 18: case 19: case 20: case 35: case 36: case 37:
                case 44: case 45: case 46: case 47: case 48: case 49:
                    return Conteudo.Templates;
            }
            return Conteudo.Nenhum;
        }

        /// <summary>
        /// Writes an RB1 file at caminhoRB1 or, when it is empty, an RB2 file at caminhoRB2. A
        /// "{0}" in the path becomes the file number, 1.
        /// </summary>
        public bool GerarDados(string caminhoRB1, string caminhoRB2)
        {
            try
            {
                // Example: GerarDados("", "x{0}.rb2") writes an RB2 file at "x1.rb2". A null
                // caminhoRB1 also selects RB2, and a path without "{0}" is used unchanged.
                bool rb1 = !string.IsNullOrEmpty(caminhoRB1);
                string caminho = string.Format(rb1 ? caminhoRB1 : caminhoRB2, 1);
                // The type must map to the content the constructor chose; otherwise false is
                // returned before any file is created.
                if (ConteudoDoTipo(TipoExportacao) != _conteudo)
                {
                    return false;
                }
                byte[] conteudo;
                using (MemoryStream fluxo = new MemoryStream())
                using (BinaryWriter escritor = new BinaryWriter(fluxo, Encoding.UTF8))
                {
                    // The content is serialized first because its encrypted length goes into the
                    // header, and the header is part of the HMAC.
                    EscreverConteudo(escritor);
                    escritor.Flush();
                    conteudo = fluxo.ToArray();
                }
                byte[] cabecalho = new byte[TAMANHO_CABECALHO];
                Encoding.ASCII.GetBytes(rb1 ? "RB1" : "RB2", 0, 3, cabecalho, 0);
                cabecalho[4] = (byte)(VERSAO >> 8);
                cabecalho[5] = (byte)VERSAO;
                cabecalho[POS_TIPO] = (byte)TipoExportacao;
                cabecalho[POS_CONTEUDO] = (byte)_conteudo;
                Campo(cabecalho, POS_SERIE, NumeroSerie);
                // The employee and template constructors set no employer, so bytes 28–47 stay zero
                // for those files.
                if (_empregador != null)
                {
                    Campo(cabecalho, POS_CNPJ, _empregador.isCnpj ? _empregador.Cnpj : _empregador.Cpf);
                }
                byte[] iv;
                byte[] cifrado;
                using (Aes aes = Aes.Create())
                {
                    // SHA-256 gives a 32-byte key, hence AES-256. Aes.Create defaults to CBC with
                    // PKCS7 padding, and a new random IV is drawn for each file.
                    aes.Key = Chave(NumeroSerie);
                    aes.GenerateIV();
                    iv = aes.IV;
                    using (ICryptoTransform cifra = aes.CreateEncryptor())
                    {
                        // PKCS7 always adds padding, up to the next multiple of 16. For example,
                        // 100 bytes become 112, and 96 bytes also become 112.
                        cifrado = cifra.TransformFinalBlock(conteudo, 0, conteudo.Length);
                    }
                }
                // Big-endian: a length of 112 is stored as 00 00 00 70.
                cabecalho[POS_TAMANHO] = (byte)(cifrado.Length >> 24);
                cabecalho[POS_TAMANHO + 1] = (byte)(cifrado.Length >> 16);
                cabecalho[POS_TAMANHO + 2] = (byte)(cifrado.Length >> 8);
                cabecalho[POS_TAMANHO + 3] = (byte)cifrado.Length;
                byte[] rodape = new byte[TAMANHO_RODAPE];
                Array.Copy(iv, rodape, iv.Length);
                // Computed only after the length is in the header, so the MAC covers the final
                // header bytes together with the ciphertext.
                byte[] hmac = Hmac(NumeroSerie, cabecalho, cifrado);
                Array.Copy(hmac, 0, rodape, iv.Length, hmac.Length);
                // File.Create replaces any existing file at the path.
                using (FileStream arquivo = File.Create(caminho))
                {
                    arquivo.Write(cabecalho, 0, cabecalho.Length);
                    arquivo.Write(cifrado, 0, cifrado.Length);
                    arquivo.Write(rodape, 0, rodape.Length);
                }
                return true;
            }
            catch (Exception)
            {
                // IO errors, null content lists and path-format errors all end here as false.
                return false;
            }
        }

        /// <summary>
        /// Reads a file of the given type made for the REP of NumeroSerie and fills the *SDK
        /// properties of its content. False when the file is missing, damaged, made for another
        /// REP or holds another content.
        /// </summary>
        public bool ImportarDados(string caminho, int tipoArquivo)
        {
            try
            {
                byte[] dados = File.ReadAllBytes(caminho);
                Conteudo conteudo = ConteudoDoTipo(tipoArquivo);
                // The minimum size is 1540 bytes, an empty content being impossible. Of the header
                // fields, only byte 7 is compared before the HMAC check.
                if (dados.Length < TAMANHO_CABECALHO + TAMANHO_RODAPE || conteudo == Conteudo.Nenhum || dados[POS_CONTEUDO] != (byte)conteudo)
                {
                    return false;
                }
                // A length with the top bit set becomes negative and fails the size check below.
                // Example: a length of 112 needs a file of exactly 1024 + 112 + 516 = 1652 bytes.
                int tamanho = (dados[POS_TAMANHO] << 24) | (dados[POS_TAMANHO + 1] << 16) | (dados[POS_TAMANHO + 2] << 8) | dados[POS_TAMANHO + 3];
                if (dados.Length != TAMANHO_CABECALHO + tamanho + TAMANHO_RODAPE)
                {
                    return false;
                }
                byte[] cabecalho = new byte[TAMANHO_CABECALHO];
                byte[] cifrado = new byte[tamanho];
                byte[] iv = new byte[16];
                byte[] hmac = new byte[32];
                Array.Copy(dados, cabecalho, TAMANHO_CABECALHO);
                Array.Copy(dados, TAMANHO_CABECALHO, cifrado, 0, tamanho);
                Array.Copy(dados, TAMANHO_CABECALHO + tamanho, iv, 0, iv.Length);
                Array.Copy(dados, TAMANHO_CABECALHO + tamanho + iv.Length, hmac, 0, hmac.Length);
                // A file made for another serial number, or with any altered header or ciphertext
                // byte, fails here before decryption.
                if (Convert.ToBase64String(hmac) != Convert.ToBase64String(Hmac(NumeroSerie, cabecalho, cifrado)))
                {
                    return false;
                }
                byte[] claro;
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Chave(NumeroSerie);
                    aes.IV = iv;
                    using (ICryptoTransform decifra = aes.CreateDecryptor())
                    {
                        // Bad padding throws, and the catch returns false.
                        claro = decifra.TransformFinalBlock(cifrado, 0, cifrado.Length);
                    }
                }
                using (BinaryReader leitor = new BinaryReader(new MemoryStream(claro), Encoding.UTF8))
                {
                    // Content shorter than LerConteudo expects throws EndOfStreamException, which
                    // is also reported as false.
                    LerConteudo(leitor, conteudo);
                }
                TipoExportacao = tipoArquivo;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void EscreverConteudo(BinaryWriter w)
        {
            switch (_conteudo)
            {
                case Conteudo.Empregador:
                    // Layout: a bool, then five strings in this order.
                    w.Write(_empregador.isCnpj);
                    Texto(w, _empregador.RazaoSocial, _empregador.Cnpj, _empregador.Cpf, _empregador.Cei, _empregador.Local);
                    break;
                case Conteudo.Empregados:
                    w.Write(_empregados.Count);
                    foreach (Empregado e in _empregados)
                    {
                        // Only one identifier is stored, the PIS or the CPF when the PIS is empty.
                        // LerConteudo puts it into both Pis and Cpf.
                        Texto(w, e.Nome, string.IsNullOrEmpty(e.Pis) ? e.Cpf : e.Pis, e.NomeExibicao, e.Senha);
                        w.Write(e.VerificaBiometria);
                        w.Write(e.DuplaVerificacao);
                        // The reader takes each of these three with ReadUInt64, so each must be
                        // written as 8 bytes.
                        w.Write(e.CartaoBarras);
                        w.Write(e.CartaoProx);
                        w.Write(e.Teclado);
                    }
                    break;
                case Conteudo.Templates:
                    w.Write(_templates.Count);
                    foreach (UsuarioBio u in _templates)
                    {
                        Texto(w, string.IsNullOrEmpty(u.Pis) ? u.Cpf : u.Pis, u.Template1, u.Template2);
                        w.Write(u.TipoTemplate);
                    }
                    break;
                case Conteudo.Configuracoes:
                    // Twelve strings in a fixed order; LerConteudo reads the same twelve in the
                    // same order.
                    Texto(w, _rep.ChaveComunicacao, _rep.Ip, _rep.Gateway, _rep.mascaraRede, _rep.ipServidor, _rep.SenhaComunic, _rep.SenhaBio,
                        _rep.SenhaRelogio, _rep.nomeServidor, _rep.DNS, _rep.Local, _rep.GMTRepA);
                    w.Write(_rep.Porta);
                    w.Write(_rep.portaServidor);
                    w.Write(_rep.repClient);
                    w.Write(_rep.tempoEspera);
                    w.Write(_rep.intervaloConexao);
                    w.Write(_rep.TipoConexaoDNS);
                    // Stored as ticks; reading them back with new DateTime(ticks) gives a DateTime
                    // of Unspecified kind.
                    w.Write(_relogio.InicioHorVerao.Ticks);
                    w.Write(_relogio.FimHorVerao.Ticks);
                    // Bar code first, then proximity. Each format writes a string and two ints,
                    // which LerFormato reads back.
                    foreach (FormatoCartao formato in new[] { _formatoBarras, _formatoProx })
                    {
                        Texto(w, formato.formatoCartao);
                        w.Write(formato.numDigitosFixos);
                        w.Write(formato.formatoCartaoID);
                    }
                    AjusteBiometrico a = _ajuste ?? new AjusteBiometrico();
                    // Fifteen ints, matching the fifteen ReadInt32 calls in LerConteudo.
                    // AdvancedMadchine is widened to int here and cast back to byte when read.
                    foreach (int valor in new[] { a.BioLeitor, a.BioCaptura, a.BioFiltro, a.BioVerif, a.BioIdent, a.BioTimeOut, a.BioLFD,
                        a.BioIdentCama, a.BioTimeOutCama, a.IdentSagem, a.VerifSagem, a.TimeoutSagem, a.DedoDuplicadoSagem, a.FFD, a.AdvancedMadchine })
                    {
                        w.Write(valor);
                    }
                    w.Write(a.BioDedoDuplicado);
                    ConfiguracaoBarras20 b = _barras20 ?? new ConfiguracaoBarras20();
                    w.Write(b.ignorarFormatoPrincipal);
                    Texto(w, b.tab1DigitosLidos, b.tab2DigitosLidos, b.tab3DigitosLidos);
                    foreach (int valor in new[] { b.tab1QtdDigitos, b.tab1TipoCartao, b.tab2QtdDigitos, b.tab2TipoCartao, b.tab3QtdDigitos, b.tab3TipoCartao })
                    {
                        w.Write(valor);
                    }
                    // A missing ArquivoCFGEntSDK writes an empty string.
                    Texto(w, ArquivoCFGEntSDK == null ? null : ArquivoCFGEntSDK.CFG);
                    break;
            }
        }

        private void LerConteudo(BinaryReader r, Conteudo conteudo)
        {
            switch (conteudo)
            {
                case Conteudo.Empregador:
                    Entidade.Empregador empregador = new Entidade.Empregador();
                    empregador.isCnpj = r.ReadBoolean();
                    empregador.RazaoSocial = r.ReadString();
                    empregador.Cnpj = r.ReadString();
                    empregador.Cpf = r.ReadString();
                    empregador.Cei = r.ReadString();
                    empregador.Local = r.ReadString();
                    EntEmpregadorSDK = empregador;
                    break;
                case Conteudo.Empregados:
                    ListaEmpregadosSDK = new List<Empregado>();
                    // The count comes first. A count of zero or a negative count gives an empty
                    // list.
                    for (int i = r.ReadInt32(); i > 0; i--)
                    {
                        Empregado e = new Empregado();
                        e.Nome = r.ReadString();
                        e.Pis = r.ReadString();
                        e.Cpf = e.Pis;
                        e.NomeExibicao = r.ReadString();
                        e.Senha = r.ReadString();
                        e.VerificaBiometria = r.ReadBoolean();
                        e.DuplaVerificacao = r.ReadBoolean();
                        e.CartaoBarras = r.ReadUInt64();
                        e.CartaoProx = r.ReadUInt64();
                        e.Teclado = r.ReadUInt64();
                        ListaEmpregadosSDK.Add(e);
                    }
                    break;
                case Conteudo.Templates:
                    ListaTemplatesSDK = new List<UsuarioBio>();
                    for (int i = r.ReadInt32(); i > 0; i--)
                    {
                        UsuarioBio u = new UsuarioBio();
                        u.Pis = r.ReadString();
                        u.Cpf = u.Pis;
                        u.Template1 = r.ReadString();
                        u.Template2 = r.ReadString();
                        u.TipoTemplate = r.ReadInt32();
                        ListaTemplatesSDK.Add(u);
                    }
                    break;
                case Conteudo.Configuracoes:
                    RepBase rep = new RepBase();
                    rep.ChaveComunicacao = r.ReadString();
                    rep.Ip = r.ReadString();
                    rep.Gateway = r.ReadString();
                    rep.mascaraRede = r.ReadString();
                    rep.ipServidor = r.ReadString();
                    rep.SenhaComunic = r.ReadString();
                    rep.SenhaBio = r.ReadString();
                    rep.SenhaRelogio = r.ReadString();
                    rep.nomeServidor = r.ReadString();
                    rep.DNS = r.ReadString();
                    rep.Local = r.ReadString();
                    rep.GMTRepA = r.ReadString();
                    rep.Porta = r.ReadInt32();
                    rep.portaServidor = r.ReadInt32();
                    rep.repClient = r.ReadBoolean();
                    rep.tempoEspera = r.ReadInt32();
                    rep.intervaloConexao = r.ReadInt32();
                    rep.TipoConexaoDNS = r.ReadInt32();
                    EntConfigRepSDK = rep;
                    RelogioRepSDK = new Relogio();
                    RelogioRepSDK.InicioHorVerao = new DateTime(r.ReadInt64());
                    RelogioRepSDK.FimHorVerao = new DateTime(r.ReadInt64());
                    FormatoCartaoBarrasSDK = LerFormato(r);
                    FormatoCartaoProxSDK = LerFormato(r);
                    AjusteBiometrico a = new AjusteBiometrico();
                    a.BioLeitor = r.ReadInt32();
                    a.BioCaptura = r.ReadInt32();
                    a.BioFiltro = r.ReadInt32();
                    a.BioVerif = r.ReadInt32();
                    a.BioIdent = r.ReadInt32();
                    a.BioTimeOut = r.ReadInt32();
                    a.BioLFD = r.ReadInt32();
                    a.BioIdentCama = r.ReadInt32();
                    a.BioTimeOutCama = r.ReadInt32();
                    a.IdentSagem = r.ReadInt32();
                    a.VerifSagem = r.ReadInt32();
                    a.TimeoutSagem = r.ReadInt32();
                    a.DedoDuplicadoSagem = r.ReadInt32();
                    a.FFD = r.ReadInt32();
                    // The cast keeps only the low 8 bits of the stored int.
                    a.AdvancedMadchine = (byte)r.ReadInt32();
                    a.BioDedoDuplicado = r.ReadBoolean();
                    AjusteBiometricoSDK = a;
                    ConfiguracaoBarras20 b = new ConfiguracaoBarras20();
                    b.ignorarFormatoPrincipal = r.ReadBoolean();
                    b.tab1DigitosLidos = r.ReadString();
                    b.tab2DigitosLidos = r.ReadString();
                    b.tab3DigitosLidos = r.ReadString();
                    b.tab1QtdDigitos = r.ReadInt32();
                    b.tab1TipoCartao = r.ReadInt32();
                    b.tab2QtdDigitos = r.ReadInt32();
                    b.tab2TipoCartao = r.ReadInt32();
                    b.tab3QtdDigitos = r.ReadInt32();
                    b.tab3TipoCartao = r.ReadInt32();
                    _Barras20SDK = b;
                    ArquivoCFGEntSDK = new ArquivoCFGEntity();
                    ArquivoCFGEntSDK.CFG = r.ReadString();
                    break;
            }
        }

        private static FormatoCartao LerFormato(BinaryReader r)
        {
            FormatoCartao formato = new FormatoCartao();
            formato.formatoCartao = r.ReadString();
            formato.numDigitosFixos = r.ReadInt32();
            formato.formatoCartaoID = r.ReadInt32();
            return formato;
        }

        /// <summary>
        /// A null becomes an empty string, so such a field reads back as "" rather than null.
        /// BinaryWriter writes each string with a length prefix in UTF-8.
        /// </summary>
        private static void Texto(BinaryWriter w, params string[] textos)
        {
            foreach (string texto in textos)
            {
                w.Write(texto ?? string.Empty);
            }
        }

        /// <summary>
        /// Non-ASCII characters become '?'. At most 20 bytes are copied, and the rest of the field
        /// keeps its zeros.
        /// </summary>
        private static void Campo(byte[] destino, int inicio, string texto)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(texto ?? string.Empty);
            Array.Copy(bytes, 0, destino, inicio, Math.Min(bytes.Length, TAMANHO_CAMPO));
        }

        /// <summary>
        /// The key depends only on the serial number, so a file opens only where the same
        /// NumeroSerie is set.
        /// </summary>
        private static byte[] Chave(string numeroSerie)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.ASCII.GetBytes(numeroSerie ?? string.Empty));
            }
        }

        /// <summary>
        /// Uses the same key as AES and hashes the whole 1024-byte header followed by the
        /// ciphertext.
        /// </summary>
        private static byte[] Hmac(string numeroSerie, byte[] cabecalho, byte[] cifrado)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Chave(numeroSerie)))
            {
                hmac.TransformBlock(cabecalho, 0, cabecalho.Length, null, 0);
                hmac.TransformFinalBlock(cifrado, 0, cifrado.Length);
                return hmac.Hash;
            }
        }
    }
}
