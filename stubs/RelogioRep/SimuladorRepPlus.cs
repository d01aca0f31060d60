// Stand-in for the REP time clock: the REP Plus (and V5) commands of the simulated clock. Not the
// device's firmware; the requests are the Framework.Comunicacao REP Plus messages and the replies are the layouts the
// Bi.Dominio REP Plus tasks read (see each case).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Stubs.RelogioRep
{
    /// <summary>
    /// A simulated clock that also speaks the REP Plus product: a connection whose first frame
    /// carries the REP Plus marker is answered with the REP Plus commands. It keeps the REP Plus
    /// employee records (100 bytes: PIS or CPF, name, password, display name, three cards), the
    /// settings as sent, the printers' REP Plus status codes and the Nitgen biometric users; the
    /// clock, employer and record memory are those of SimuladorRep.
    /// </summary>
    public class SimuladorRepPlus : SimuladorRep
    {
        private const int TAMANHO_EMPREGADO = 100;
        private const int TAMANHO_TEMPLATE = 404;
        private const byte BIO_SUCESSO = 1;
        private const byte BIO_USUARIO_NAO_CADASTRADO = 5;

        private readonly Dictionary<int, byte[]> _configuracoes = new Dictionary<int, byte[]>();

        public SimuladorRepPlus(int porta) : base(porta)
        {
            Enquadramentos.Add(EnquadramentoRepPlus.RepPlus);
            StatusPapel1 = 7;
            StatusPapel2 = 1;
            VersaoFirmware = "05.02.11";
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                ChavePublica = rsa.ExportParameters(false).Modulus;
            }
        }

        /// <summary>
        /// Paper status of the two printers as REP Plus codes: 0 no paper, 1 not installed, 2
        /// open, 3 jammed, 4 to 6 little paper, 7 paper ... 13 undefined.
        /// </summary>
        public byte StatusPapel1 { get; set; }
        public byte StatusPapel2 { get; set; }

        /// <summary>
        /// 0 released, 1 blocked, 2 memory full.
        /// </summary>
        public byte StatusRep { get; set; }

        /// <summary>
        /// 0 Nitgen, 1 LC, 2 LM, 0xFF none.
        /// </summary>
        public byte ModeloBiometrico { get; set; }

        public string VersaoFirmware { get; set; }
        public byte[] ChavePublica { get; private set; }

        /// <summary>
        /// Employee records of the REP Plus (100 bytes each), kept sorted by PIS.
        /// </summary>
        public List<byte[]> EmpregadosRepPlus { get; private set; } = new List<byte[]>();

        /// <summary>
        /// An employer already registered in the clock, as a REP in use has one: CNPJ, company
        /// name, no CEI, no location.
        /// </summary>
        public void CadastrarEmpregador(string cnpj, string razaoSocial)
        {
            byte[] empregador = new byte[264];
            empregador[0] = (byte)'1';
            Array.Copy(Bcd(cnpj, 7), 0, empregador, 1, 7);
            for (int i = 8; i < empregador.Length; i++)
            {
                empregador[i] = 0xB0;
            }
            Encoding.Default.GetBytes(razaoSocial, 0, Math.Min(razaoSocial.Length, 150), empregador, 14);
            Empregador = empregador;
        }

        public string PisEmpregadoRepPlus(int indice)
        {
            return Hex(EmpregadosRepPlus[indice], 0, 6);
        }

        public string NomeEmpregadoRepPlus(int indice)
        {
            return Encoding.Default.GetString(EmpregadosRepPlus[indice], 6, 52).Replace((char)0xB0, ' ').Trim();
        }

        protected override byte[] Responder(Conexao conexao, byte[] m)
        {
            if (conexao.Enquadramento != EnquadramentoRepPlus.RepPlus)
            {
                return base.Responder(conexao, m);
            }
            byte grp = m[0], cmd = m[1];
            switch (grp)
            {
                case 1:
                    // Communication key (16 characters): 1/102 with 0 accepted, 1 refused.
                    bool aceita = Encoding.ASCII.GetString(m, 2, 16) == Chave;
                    Registrar(aceita ? "Conexão REP Plus autenticada" : "Chave de comunicação recusada");
                    return new byte[] { 1, 102, (byte)(aceita ? 0 : 1) };
                case 2:
                    // 2/1: serial (17 characters), status, biometric model, firmware version.
                    byte[] info = new byte[21 + VersaoFirmware.Length];
                    info[0] = 2;
                    info[1] = 1;
                    Encoding.ASCII.GetBytes(Serial.PadRight(17).Substring(0, 17), 0, 17, info, 2);
                    info[19] = StatusRep;
                    info[20] = ModeloBiometrico;
                    Encoding.ASCII.GetBytes(VersaoFirmware, 0, VersaoFirmware.Length, info, 21);
                    return info;
                case 10:
                    return ResponderConfiguracao(m);
                case 11:
                    return ResponderEmpregados(conexao, m);
                case 15:
                    return ResponderConsulta(m);
                case 16:
                    // Memory dump from a byte address: 16/100 with 512 bytes, 16/103 (V5) with 2048.
                    int tamanho = cmd == 3 ? 2048 : 512;
                    long posicao = ((long)m[2] << 24) | ((long)m[3] << 16) | ((long)m[4] << 8) | m[5];
                    byte[] dump = new byte[2 + tamanho];
                    dump[0] = 16;
                    dump[1] = (byte)(100 + cmd);
                    for (int i = 0; i < tamanho; i++)
                    {
                        dump[2 + i] = posicao + i < Memoria.Length ? Memoria[posicao + i] : (byte)0xFF;
                    }
                    return dump;
                case 19:
                    return ResponderBio(m);
                case 20:
                case 21:
                    // Settings of the LC and LM readers are taken as they come.
                    _configuracoes[grp << 8 | cmd] = m;
                    return new byte[] { grp, (byte)(cmd + 100), 0 };
            }
            return null;
        }

        /// <summary>
        /// Group 10 (settings): each is kept as sent and answered with the command + 100 and 0
        /// (done); the clock (10/2, packed decimal) is set and an adjustment record written.
        /// </summary>
        private byte[] ResponderConfiguracao(byte[] m)
        {
            if (m[1] == 2)
            {
                DateTime anterior = Relogio;
                DateTime novo = new DateTime(2000 + Dec(m[4]), Dec(m[3]), Dec(m[2]), Dec(m[5]), Dec(m[6]), Dec(m[7]));
                Relogio = novo;
                byte[] ajuste = NovoRegistro(0xA4, 15, anterior);
                Array.Copy(DataBcd(novo), 0, ajuste, 0x0A, 5);
                Gravar(ajuste);
                Registrar("Relógio ajustado: " + novo.ToString("dd/MM/yy HH:mm:ss"));
            }
            else
            {
                _configuracoes[10 << 8 | m[1]] = m;
                Registrar("Configuração 10/" + m[1] + " recebida");
            }
            return new byte[] { 10, (byte)(m[1] + 100), 0 };
        }

        /// <summary>
        /// Group 11 (employer and employees).
        /// </summary>
        private byte[] ResponderEmpregados(Conexao conexao, byte[] m)
        {
            switch (m[1])
            {
                case 1:
                    // The employer block as sent ('1' CNPJ or '2' CPF, CNPJ/CPF, CEI, name,
                    // location) and its AFD record.
                    Empregador = new byte[264];
                    Array.Copy(m, 2, Empregador, 0, Empregador.Length);
                    byte[] empresa = NovoRegistro(0xA2, 274);
                    Array.Copy(Empregador, 0, empresa, 0x0A, Empregador.Length);
                    Gravar(empresa);
                    Registrar("Empregador recebido: " + Encoding.Default.GetString(m, 16, 150).Replace((char)0xB0, ' ').Trim());
                    return new byte[] { 11, 101, 0 };
                case 2:
                    // 11/102: the stored employer block.
                    byte[] dados = new byte[2 + 264];
                    dados[0] = 11;
                    dados[1] = 102;
                    if (Empregador != null)
                    {
                        Array.Copy(Empregador, 0, dados, 2, Empregador.Length);
                    }
                    return dados;
                case 3:
                case 6:
                    // Employee packets (whole list or individual inclusion): count in bytes 4-5,
                    // 100-byte records from byte 10.
                    if (m[6] == 0 && m[7] == 1 || conexao.EmpregadosPendentes == null)
                    {
                        conexao.EmpregadosPendentes = new List<byte[]>();
                    }
                    int quantidade = (m[4] << 8) | m[5];
                    for (int i = 0; i < quantidade; i++)
                    {
                        byte[] registro = new byte[TAMANHO_EMPREGADO];
                        Array.Copy(m, 10 + i * TAMANHO_EMPREGADO, registro, 0, TAMANHO_EMPREGADO);
                        conexao.EmpregadosPendentes.Add(registro);
                    }
                    return new byte[] { 11, (byte)(m[1] + 100), 0 };
                case 4:
                    // Whole list: the received packets replace the list.
                    EmpregadosRepPlus = conexao.EmpregadosPendentes ?? new List<byte[]>();
                    conexao.EmpregadosPendentes = null;
                    Ordenar();
                    Registrar("Lista de empregados REP Plus gravada: " + EmpregadosRepPlus.Count);
                    return new byte[] { 11, 104, 0 };
                case 5:
                    // 11/105: total, count in this packet, first index (2 bytes each), records.
                    int indice = Math.Max(1, (m[2] << 8) | m[3]);
                    int qtd = Math.Max(0, Math.Min(10, EmpregadosRepPlus.Count - indice + 1));
                    byte[] pacote = new byte[8 + qtd * TAMANHO_EMPREGADO];
                    pacote[0] = 11;
                    pacote[1] = 105;
                    pacote[2] = (byte)(EmpregadosRepPlus.Count >> 8);
                    pacote[3] = (byte)EmpregadosRepPlus.Count;
                    pacote[5] = (byte)qtd;
                    pacote[6] = (byte)(indice >> 8);
                    pacote[7] = (byte)indice;
                    for (int i = 0; i < qtd; i++)
                    {
                        Array.Copy(EmpregadosRepPlus[indice - 1 + i], 0, pacote, 8 + i * TAMANHO_EMPREGADO, TAMANHO_EMPREGADO);
                    }
                    return pacote;
                case 7:
                    return Incluir(conexao);
                case 8:
                    return Excluir(m);
            }
            return null;
        }

        /// <summary>
        /// Applies the inclusion packets: 0 included, 1 updated, 3 unchanged, 5 no employer. The
        /// reply 11/107 carries 0, the count and each PIS with its result; each change writes an
        /// employee record ('I' or 'A').
        /// </summary>
        private byte[] Incluir(Conexao conexao)
        {
            List<byte[]> pendentes = conexao.EmpregadosPendentes ?? new List<byte[]>();
            conexao.EmpregadosPendentes = null;
            List<byte[]> resultados = new List<byte[]>();
            foreach (byte[] registro in pendentes)
            {
                int existente = EmpregadosRepPlus.FindIndex(e => Hex(e, 0, 6) == Hex(registro, 0, 6));
                byte resultado;
                if (Empregador == null)
                {
                    resultado = 5;
                }
                else if (existente < 0)
                {
                    EmpregadosRepPlus.Add(registro);
                    RegistrarEmpregado('I', registro);
                    resultado = 0;
                }
                else if (Hex(EmpregadosRepPlus[existente], 0, TAMANHO_EMPREGADO) == Hex(registro, 0, TAMANHO_EMPREGADO))
                {
                    resultado = 3;
                }
                else
                {
                    EmpregadosRepPlus[existente] = registro;
                    RegistrarEmpregado('A', registro);
                    resultado = 1;
                }
                resultados.Add(Resultado(registro, resultado));
            }
            Ordenar();
            Registrar("Empregados REP Plus incluídos: " + resultados.Count);
            return RespostaResultados(107, resultados);
        }

        /// <summary>
        /// One exclusion packet: up to 100 PIS of 6 bytes from byte 4 (an all-zero PIS ends the
        /// packet); 0 deleted, 1 not found. Each deletion writes an employee record ('E').
        /// </summary>
        private byte[] Excluir(byte[] m)
        {
            List<byte[]> resultados = new List<byte[]>();
            for (int inicio = 4; inicio + 6 <= m.Length && Hex(m, inicio, 6) != "000000000000" && resultados.Count < 100; inicio += 6)
            {
                string pis = Hex(m, inicio, 6);
                int existente = EmpregadosRepPlus.FindIndex(e => Hex(e, 0, 6) == pis);
                if (existente >= 0)
                {
                    RegistrarEmpregado('E', EmpregadosRepPlus[existente]);
                    EmpregadosRepPlus.RemoveAt(existente);
                }
                byte[] registro = new byte[6];
                Array.Copy(m, inicio, registro, 0, 6);
                resultados.Add(Resultado(registro, (byte)(existente >= 0 ? 0 : 1)));
            }
            Registrar("Empregados REP Plus excluídos: " + resultados.Count);
            return RespostaResultados(108, resultados);
        }

        private static byte[] Resultado(byte[] registro, byte resultado)
        {
            byte[] item = new byte[7];
            Array.Copy(registro, 0, item, 0, 6);
            item[6] = resultado;
            return item;
        }

        private static byte[] RespostaResultados(byte cmd, List<byte[]> resultados)
        {
            byte[] resposta = new byte[5 + 7 * resultados.Count];
            resposta[0] = 11;
            resposta[1] = cmd;
            resposta[3] = (byte)(resultados.Count >> 8);
            resposta[4] = (byte)resultados.Count;
            for (int i = 0; i < resultados.Count; i++)
            {
                Array.Copy(resultados[i], 0, resposta, 5 + 7 * i, 7);
            }
            return resposta;
        }

        /// <summary>
        /// AFD employee record: operation, PIS and name.
        /// </summary>
        private void RegistrarEmpregado(char operacao, byte[] registro)
        {
            byte[] usuario = NovoRegistro(0xA5, 69);
            usuario[0x0A] = (byte)operacao;
            Array.Copy(registro, 0, usuario, 0x0B, 6);
            Array.Copy(registro, 6, usuario, 0x11, 52);
            Gravar(usuario);
        }

        private void Ordenar()
        {
            EmpregadosRepPlus.Sort((a, b) => string.CompareOrdinal(Hex(a, 0, 6), Hex(b, 0, 6)));
        }

        /// <summary>
        /// Group 15: general settings (daylight saving, passwords and card formats as last sent),
        /// clock (packed decimal), REP client, paper status, last NSR (4 packed bytes), public key,
        /// server name and DNS, time zone.
        /// </summary>
        private byte[] ResponderConsulta(byte[] m)
        {
            switch (m[1])
            {
                case 1:
                    byte[] gerais = new byte[56];
                    Copiar(10 << 8 | 1, 10, gerais, 2);
                    Copiar(10 << 8 | 7, 9, gerais, 12);
                    Copiar(10 << 8 | 6, 35, gerais, 21);
                    return Resposta(15, 101, gerais);
                case 2:
                    DateTime agora = Relogio;
                    return new byte[] { 15, 102, Bcd(agora.Day), Bcd(agora.Month), Bcd(agora.Year % 100), Bcd(agora.Hour),
                        Bcd(agora.Minute), Bcd(agora.Second) };
                case 4:
                    byte[] cliente = new byte[18];
                    Copiar(10 << 8 | 4, 16, cliente, 2);
                    return Resposta(15, 104, cliente);
                case 6:
                    return new byte[] { 15, 106, StatusPapel1, StatusPapel2 };
                case 7:
                    byte[] nsr = Bcd(UltimoNsr.ToString(), 4);
                    return new byte[] { 15, 107, nsr[0], nsr[1], nsr[2], nsr[3] };
                case 8:
                    byte[] chave = new byte[2 + ChavePublica.Length];
                    Array.Copy(ChavePublica, 0, chave, 2, ChavePublica.Length);
                    return Resposta(15, 108, chave);
                case 17:
                    byte[] dns = new byte[519];
                    Copiar(10 << 8 | 10, 517, dns, 2);
                    return Resposta(15, 117, dns);
                case 22:
                    byte[] fuso;
                    return new byte[] { 15, 122, _configuracoes.TryGetValue(10 << 8 | 14, out fuso) ? fuso[2] : (byte)3 };
            }
            return null;
        }

        /// <summary>
        /// Group 19 (Nitgen reader). Replies are the command + 100 with the result in byte 2 (1
        /// done, 5 user not registered). Users are numbered by 8 packed bytes; a user reply then
        /// carries reader, type, number, password (16) and both 404-byte templates; a list packet
        /// carries packet number, packet count, users in it (2), number size (2) and the numbers,
        /// 10 per packet.
        /// </summary>
        private byte[] ResponderBio(byte[] m)
        {
            byte cmd = m[1];
            switch (cmd)
            {
                case 3:
                    byte[] ajuste = new byte[9];
                    Copiar(19 << 8 | 4, 7, ajuste, 2);
                    return Resposta(19, 103, ajuste);
                case 22:
                case 0x20:
                    string incluido = Numero(m, 8);
                    byte[] templates = new byte[2 * TAMANHO_TEMPLATE];
                    Array.Copy(m, 70, templates, 0, cmd == 0x20 ? templates.Length : TAMANHO_TEMPLATE);
                    UsuariosBio[incluido] = templates;
                    Registrar("Usuário biométrico REP Plus incluído: " + incluido);
                    return new byte[] { 19, (byte)(cmd + 100), BIO_SUCESSO };
                case 20:
                    string pedido = Numero(m, 3);
                    byte[] usuario = new byte[29 + 2 * TAMANHO_TEMPLATE];
                    usuario[0] = 19;
                    usuario[1] = 120;
                    byte[] salvos;
                    if (UsuariosBio.TryGetValue(pedido, out salvos))
                    {
                        usuario[2] = BIO_SUCESSO;
                        Array.Copy(Bcd(pedido, 8), 0, usuario, 5, 8);
                        Array.Copy(salvos, 0, usuario, 29, salvos.Length);
                    }
                    else
                    {
                        usuario[2] = BIO_USUARIO_NAO_CADASTRADO;
                    }
                    return usuario;
                case 21:
                    bool existia = UsuariosBio.Remove(Numero(m, 3));
                    return new byte[] { 19, 121, existia ? BIO_SUCESSO : BIO_USUARIO_NAO_CADASTRADO };
                case 10:
                    List<string> numeros = new List<string>(UsuariosBio.Keys);
                    int inicio = m[3] * 10;
                    int quantidade = Math.Max(0, Math.Min(10, numeros.Count - inicio));
                    byte[] pacote = new byte[10 + 8 * quantidade];
                    pacote[0] = 19;
                    pacote[1] = 110;
                    pacote[2] = BIO_SUCESSO;
                    pacote[4] = m[3];
                    pacote[5] = (byte)Math.Max(1, (numeros.Count + 9) / 10);
                    pacote[7] = (byte)quantidade;
                    pacote[9] = 8;
                    for (int i = 0; i < quantidade; i++)
                    {
                        Array.Copy(Bcd(numeros[inicio + i], 8), 0, pacote, 10 + 8 * i, 8);
                    }
                    return pacote;
                default:
                    _configuracoes[19 << 8 | cmd] = m;
                    return new byte[] { 19, (byte)(cmd + 100), 0 };
            }
        }

        /// <summary>
        /// Copies the body of the setting last sent (from its byte 2) into a reply; zeros if none.
        /// </summary>
        private void Copiar(int chave, int tamanho, byte[] destino, int inicio)
        {
            byte[] enviado;
            if (_configuracoes.TryGetValue(chave, out enviado))
            {
                Array.Copy(enviado, 2, destino, inicio, Math.Min(tamanho, enviado.Length - 2));
            }
        }

        private static byte[] Resposta(byte grp, byte cmd, byte[] corpo)
        {
            corpo[0] = grp;
            corpo[1] = cmd;
            return corpo;
        }

        private static string Numero(byte[] m, int inicio)
        {
            return ulong.Parse(Hex(m, inicio, 8)).ToString();
        }

        private static int Dec(byte bcd)
        {
            return int.Parse(bcd.ToString("X2"));
        }

        private static byte Bcd(int valor)
        {
            return byte.Parse(valor.ToString("00"), NumberStyles.HexNumber);
        }
    }
}
