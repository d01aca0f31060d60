// Stand-in for the REP time clock (the device the SDK drives over TCP): a simulated clock on
// loopback. It is not the device's firmware: it keeps a clock, the employer, the employee list,
// the printers' paper status, the biometric users, the settings and an AFD record memory (MRP),
// and answers every request of the Bi.Dominio tasks; set as a REP client, it also dials the server it is
// given (loopback only). Reply layouts that the PC code does not fix are the ones the Bi.Dominio tasks
// read (see each case in Responder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.RelogioRep
{
    public class SimuladorRep : IDisposable
    {
        private const int TAMANHO_MEMORIA = 1 << 20;
        private const int TAMANHO_EMPREGADO = 84;
        private const int TAMANHO_EMPREGADOR = 264;

        private readonly TcpListener _ouvinte;
        private readonly Thread _threadAceite;
        private readonly List<TcpClient> _clientes = new List<TcpClient>();
        private volatile bool _encerrado;
        private int _geracaoCliente;
        private TimeSpan _diferenca;

        protected readonly object Sync = new object();

        /// <summary>
        /// Framings the clock understands; the first frame of a connection chooses one by its
        /// start marker.
        /// </summary>
        protected readonly List<Enquadramento> Enquadramentos = new List<Enquadramento> { Enquadramento.Rep };

        public SimuladorRep(int porta)
        {
            Chave = "**AUTENTICACAO**";
            Serial = "00004003750012345";
            Impressora1 = 1;
            Impressora2 = 1;
            Memoria = new byte[TAMANHO_MEMORIA];
            for (int i = 0; i < Memoria.Length; i++)
            {
                Memoria[i] = 0xFF;
            }
            Relogio = new DateTime(2020, 1, 1, 8, 0, 0);
            _ouvinte = new TcpListener(IPAddress.Loopback, porta);
            _ouvinte.Start();
            Porta = ((IPEndPoint)_ouvinte.LocalEndpoint).Port;
            _threadAceite = new Thread(Aceitar) { IsBackground = true };
            _threadAceite.Start();
        }

        public int Porta { get; private set; }
        public string Chave { get; set; }
        public string Serial { get; set; }

        /// <summary>
        /// Paper status of the two printers: 0 no paper, 1 paper, 2 not installed.
        /// </summary>
        public byte Impressora1 { get; set; }
        public byte Impressora2 { get; set; }

        public DateTime Relogio
        {
            get { return DateTime.Now + _diferenca; }
            set { _diferenca = value - DateTime.Now; }
        }

        /// <summary>
        /// Employer block as stored: identifier ('1' CNPJ, '2' CPF), CNPJ/CPF (7 BCD), CEI (6),
        /// company name (150) and location (100). Null until one is received.
        /// </summary>
        public byte[] Empregador { get; protected set; }

        /// <summary>
        /// Employee records as received (84 bytes: PIS, card, name, display name, password).
        /// </summary>
        public List<byte[]> Empregados { get; private set; } = new List<byte[]>();

        public Dictionary<string, byte[]> UsuariosBio { get; private set; } = new Dictionary<string, byte[]>();

        /// <summary>
        /// The last settings body received per command of group 3 (1 general, 3 TLM buffer, 4 REP
        /// client), as sent.
        /// </summary>
        public Dictionary<int, byte[]> Configuracoes { get; private set; } = new Dictionary<int, byte[]>();

        public byte[] Memoria { get; private set; }
        public int FimMemoria { get; private set; }
        public int UltimoNsr { get; private set; }

        public event Action<string> Evento;

        /// <summary>
        /// A punch of the employee with this PIS at the clock's time.
        /// </summary>
        public void Marcar(string pis)
        {
            byte[] registro = NovoRegistro(0xA3, 16);
            Array.Copy(Bcd(pis, 6), 0, registro, 0x0A, 6);
            Gravar(registro);
            Registrar("Marcação do PIS " + pis);
        }

        public string PisEmpregado(int indice)
        {
            return Hex(Empregados[indice], 0, 6).Substring(1);
        }

        public string NomeEmpregado(int indice)
        {
            return Encoding.Default.GetString(Empregados[indice], 14, 52).Replace((char)0xB0, ' ').Trim();
        }

        private void Aceitar()
        {
            while (!_encerrado)
            {
                TcpClient cliente;
                try
                {
                    cliente = _ouvinte.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (_clientes)
                {
                    _clientes.Add(cliente);
                }
                new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// State of one connection: its framing and the device's send sequence (NSU tx), which goes
        /// up by one per reply, 255 wrapping to 1.
        /// </summary>
        protected class Conexao
        {
            public NetworkStream Fluxo;
            public Enquadramento Enquadramento;
            public byte NsuTx = 1;
            public byte[] Terminal = new byte[2];
            public List<byte[]> EmpregadosPendentes;
            public List<byte[]> LogPendente;
        }

        /// <summary>
        /// REP client mode (3/4 with mode 1 or 2): the clock dials the server at IP (bytes 3-6)
        /// and port (7-8, low byte first), retrying each second while refused, and again the
        /// interval (byte 17, minutes) after each connection ends. New settings restart the
        /// dialling; mode 0 stops it. Only loopback servers are dialled.
        /// </summary>
        private void DefinirModoCliente(byte[] m)
        {
            IPEndPoint servidor = new IPEndPoint(new IPAddress(new[] { m[3], m[4], m[5], m[6] }), m[7] | (m[8] << 8));
            int geracao = Interlocked.Increment(ref _geracaoCliente);
            if (m[2] != 0 && IPAddress.IsLoopback(servidor.Address))
            {
                new Thread(() => Discar(servidor, Math.Max(1, (int)m[17]), geracao)) { IsBackground = true }.Start();
            }
        }

        private void Discar(IPEndPoint servidor, int intervalo, int geracao)
        {
            while (!_encerrado && geracao == Volatile.Read(ref _geracaoCliente))
            {
                TcpClient cliente = new TcpClient();
                try
                {
                    cliente.Connect(servidor);
                }
                catch (SocketException)
                {
                    cliente.Close();
                    Thread.Sleep(1000);
                    continue;
                }
                Registrar("Conectado ao servidor " + servidor);
                lock (_clientes)
                {
                    _clientes.Add(cliente);
                }
                Atender(cliente);
                Thread.Sleep(TimeSpan.FromMinutes(intervalo));
            }
        }

        private void Atender(TcpClient cliente)
        {
            Conexao conexao = new Conexao { Fluxo = cliente.GetStream() };
            List<byte> buffer = new List<byte>();
            byte[] leitura = new byte[4096];
            try
            {
                int lidos;
                while ((lidos = conexao.Fluxo.Read(leitura, 0, leitura.Length)) > 0)
                {
                    for (int i = 0; i < lidos; i++)
                    {
                        buffer.Add(leitura[i]);
                    }
                    byte[] corpo;
                    while ((corpo = ExtrairCorpo(conexao, buffer)) != null)
                    {
                        if (corpo.Length >= 2 && corpo[0] == 0 && corpo.Length == 2)
                        {
                            continue; // ACK or NACK from the PC
                        }
                        byte[] resposta;
                        lock (Sync)
                        {
                            resposta = Responder(conexao, corpo);
                        }
                        Thread.Sleep(20);
                        Enviar(conexao, new byte[] { 0, 0 });
                        if (resposta != null)
                        {
                            Enviar(conexao, resposta);
                        }
                        conexao.NsuTx = (byte)(conexao.NsuTx == 255 ? 1 : conexao.NsuTx + 1);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                cliente.Close();
            }
        }

        /// <summary>
        /// Takes the next whole frame from the buffer and returns its unscrambled body; null when no
        /// whole frame is there yet. Bytes before a start marker and frames with a bad trailer are
        /// dropped.
        /// </summary>
        private byte[] ExtrairCorpo(Conexao conexao, List<byte> buffer)
        {
            while (true)
            {
                int inicio = -1;
                for (int i = 0; i + 4 <= buffer.Count && inicio < 0; i++)
                {
                    Enquadramento e = conexao.Enquadramento ?? EscolherEnquadramento(buffer, i);
                    if (e != null && buffer[i] == e.Marcador[0] && buffer[i + 1] == e.Marcador[1]
                        && buffer[i + 2] == e.Marcador[2] && buffer[i + 3] == e.Marcador[3])
                    {
                        conexao.Enquadramento = e;
                        inicio = i;
                    }
                }
                if (inicio < 0 || buffer.Count - inicio < 13)
                {
                    return null;
                }
                buffer.RemoveRange(0, inicio);
                int n = (buffer[11] << 8) | buffer[12];
                int total = 13 + n + conexao.Enquadramento.TamanhoTrailer;
                if (buffer.Count < total)
                {
                    return null;
                }
                byte[] quadro = buffer.GetRange(0, total).ToArray();
                buffer.RemoveRange(0, total);
                byte[] trailer = conexao.Enquadramento.Trailer(quadro, 13 + n);
                bool valido = true;
                for (int i = 0; i < trailer.Length; i++)
                {
                    valido &= trailer[i] == quadro[13 + n + i];
                }
                if (!valido)
                {
                    continue;
                }
                conexao.Terminal = new byte[] { quadro[4], quadro[5] };
                byte[] corpo = new byte[n];
                Array.Copy(quadro, 13, corpo, 0, n);
                return conexao.Enquadramento.Embaralhar(corpo, (quadro[9] << 8) | quadro[10]);
            }
        }

        /// <summary>
        /// The framing whose marker starts at this position, or null.
        /// </summary>
        protected virtual Enquadramento EscolherEnquadramento(List<byte> buffer, int inicio)
        {
            foreach (Enquadramento e in Enquadramentos)
            {
                if (buffer[inicio] == e.Marcador[0] && buffer[inicio + 1] == e.Marcador[1]
                    && buffer[inicio + 2] == e.Marcador[2] && buffer[inicio + 3] == e.Marcador[3])
                {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Replies go unscrambled (seed 0), one frame per write.
        /// </summary>
        protected void Enviar(Conexao conexao, byte[] corpo)
        {
            byte[] quadro = conexao.Enquadramento.MontarQuadro(conexao.Terminal, conexao.NsuTx, 0, corpo);
            conexao.Fluxo.Write(quadro, 0, quadro.Length);
        }

        /// <summary>
        /// The reply body to one request body (group, command, data), or null for none.
        /// </summary>
        protected virtual byte[] Responder(Conexao conexao, byte[] m)
        {
            byte grp = m[0], cmd = m[1];
            switch (grp)
            {
                case 1:
                    // Communication key (16 characters): 1/1 with 0 accepted, 1 refused.
                    bool aceita = Encoding.ASCII.GetString(m, 2, 16) == Chave;
                    Registrar(aceita ? "Conexão autenticada" : "Chave de comunicação recusada");
                    return new byte[] { 1, 1, (byte)(aceita ? 0 : 1) };
                case 2:
                    // Device information: 2/1 with the 17-character serial number.
                    byte[] info = new byte[2 + 17];
                    info[0] = 2;
                    info[1] = 1;
                    Encoding.ASCII.GetBytes(Serial.PadRight(17).Substring(0, 17), 0, 17, info, 2);
                    return info;
                case 3:
                    return ResponderConfiguracao(m);
                case 4:
                    return ResponderListaLegada(m) ?? ResponderEmpregados(conexao, m);
                case 6:
                case 7:
                    return ResponderBio(m);
                case 19:
                    // Biometric settings of the older clock (reader, identification, verification,
                    // filter, capture): command + 100 with 1 (done).
                    Registrar("Configurações biométricas recebidas: " + BitConverter.ToString(m, 2));
                    return new byte[] { 19, (byte)(m[1] + 100), 1 };
                case 0xFA:
                    return ResponderTeste(m);
            }
            return null;
        }

        /// <summary>
        /// Group 3 (settings): every command is answered 3/0 with the command and 0 (done); the
        /// clock (3/2) is set and an adjustment record written, the others are kept as sent.
        /// </summary>
        private byte[] ResponderConfiguracao(byte[] m)
        {
            if (m[1] != 2)
            {
                Configuracoes[m[1]] = m;
            }
            switch (m[1])
            {
                case 1:
                    Registrar("Configurações gerais recebidas");
                    break;
                case 2:
                    DateTime anterior = Relogio;
                    DateTime novo = new DateTime(2000 + m[4], m[3], m[2], m[5], m[6], m[7]);
                    Relogio = novo;
                    byte[] ajuste = NovoRegistro(0xA4, 15, anterior);
                    Array.Copy(DataBcd(novo), 0, ajuste, 0x0A, 5);
                    Gravar(ajuste);
                    Registrar("Relógio ajustado: " + novo.ToString("dd/MM/yy HH:mm:ss"));
                    break;
                case 3:
                    Registrar("Buffer CFG TLM recebido");
                    break;
                case 4:
                    DefinirModoCliente(m);
                    Registrar("Configuração REP client recebida");
                    break;
            }
            return new byte[] { 3, 0, m[1], 0 };
        }

        /// <summary>
        /// Lists of the older clock, told apart from the employee commands of group 4 by their
        /// length: cards (1), users (2), user types (3) and time ranges (4), each with total, count
        /// and first index (2 bytes each). Answered 4/0 with the command, the total and the index
        /// of the next record expected ([5..6]); null for any other request.
        /// </summary>
        private byte[] ResponderListaLegada(byte[] m)
        {
            int[] tamanhos = { 0, 208, 278, 21, 520 };
            if (m[1] < 1 || m[1] > 4 || m.Length != tamanhos[m[1]])
            {
                return null;
            }
            int indice = (m[6] << 8) | m[7], proximo = indice + ((m[4] << 8) | m[5]);
            Registrar("Lista " + m[1] + " recebida: registros " + indice + " a " + (proximo - 1) + " de " + ((m[2] << 8) | m[3]));
            return new byte[] { 4, 0, m[1], m[2], m[3], (byte)(proximo >> 8), (byte)proximo };
        }

        /// <summary>
        /// Group 4 (employer and employees). The list is replaced in an atomic operation: start,
        /// employee packets, log packets, end; the end writes the list and one AFD record per log
        /// entry.
        /// </summary>
        private byte[] ResponderEmpregados(Conexao conexao, byte[] m)
        {
            switch (m[1])
            {
                case 1:
                    if (conexao.EmpregadosPendentes == null)
                    {
                        return new byte[] { 4, 101, 1 };
                    }
                    int qtd = (m[4] << 8) | m[5];
                    for (int i = 0; i < qtd; i++)
                    {
                        byte[] registro = new byte[TAMANHO_EMPREGADO];
                        Array.Copy(m, 8 + i * TAMANHO_EMPREGADO, registro, 0, TAMANHO_EMPREGADO);
                        conexao.EmpregadosPendentes.Add(registro);
                    }
                    return new byte[] { 4, 101, 0 };
                case 2:
                    Empregador = new byte[TAMANHO_EMPREGADOR];
                    Array.Copy(m, 2, Empregador, 0, TAMANHO_EMPREGADOR);
                    Empregador[0] = (byte)('0' + m[2]);
                    byte[] empresa = NovoRegistro(0xA2, 274);
                    Array.Copy(Empregador, 0, empresa, 0x0A, TAMANHO_EMPREGADOR);
                    Gravar(empresa);
                    Registrar("Empregador recebido: " + Encoding.Default.GetString(m, 16, 150).Replace((char)0xB0, ' ').Trim());
                    return new byte[] { 4, 102, 0 };
                case 3:
                    switch (m[2])
                    {
                        case 1:
                            conexao.EmpregadosPendentes = new List<byte[]>();
                            conexao.LogPendente = new List<byte[]>();
                            return new byte[] { 4, 103, 1 };
                        case 2:
                            if (conexao.EmpregadosPendentes != null)
                            {
                                Empregados = conexao.EmpregadosPendentes;
                                foreach (byte[] log in conexao.LogPendente)
                                {
                                    byte[] usuario = NovoRegistro(0xA5, 69);
                                    Array.Copy(log, 0, usuario, 0x0A, 59);
                                    Gravar(usuario);
                                }
                                Registrar("Lista de empregados gravada: " + Empregados.Count);
                                conexao.EmpregadosPendentes = null;
                            }
                            return new byte[] { 4, 103, 2 };
                        default:
                            return new byte[] { 4, 103, 4 };
                    }
                case 4:
                    if (conexao.LogPendente == null)
                    {
                        return new byte[] { 4, 104, 1 };
                    }
                    int entradas = (m[4] << 8) | m[5];
                    for (int i = 0; i < entradas; i++)
                    {
                        byte[] log = new byte[59];
                        Array.Copy(m, 8 + i * 59, log, 0, 59);
                        conexao.LogPendente.Add(log);
                    }
                    return new byte[] { 4, 104, 0 };
                case 5:
                    // 4/105: total, count in this packet, first index (2 bytes each), records.
                    int indice = Math.Max(1, (m[2] << 8) | m[3]);
                    int quantidade = Math.Max(0, Math.Min(10, Empregados.Count - indice + 1));
                    byte[] pacote = new byte[8 + quantidade * TAMANHO_EMPREGADO];
                    pacote[0] = 4;
                    pacote[1] = 105;
                    pacote[2] = (byte)(Empregados.Count >> 8);
                    pacote[3] = (byte)Empregados.Count;
                    pacote[5] = (byte)quantidade;
                    pacote[6] = (byte)(indice >> 8);
                    pacote[7] = (byte)indice;
                    for (int i = 0; i < quantidade; i++)
                    {
                        Array.Copy(Empregados[indice - 1 + i], 0, pacote, 8 + i * TAMANHO_EMPREGADO, TAMANHO_EMPREGADO);
                    }
                    return pacote;
                case 6:
                    // 4/106: the stored employer block.
                    byte[] dados = new byte[2 + TAMANHO_EMPREGADOR];
                    dados[0] = 4;
                    dados[1] = 106;
                    if (Empregador != null)
                    {
                        Array.Copy(Empregador, 0, dados, 2, TAMANHO_EMPREGADOR);
                    }
                    return dados;
            }
            return null;
        }

        /// <summary>
        /// Group 0xFA: clock (dd MM yy HH mm ss), paper status, last NSR (4 BCD), and memory dumps
        /// (2048 or 512 bytes) from a 2-byte word address.
        /// </summary>
        private byte[] ResponderTeste(byte[] m)
        {
            switch (m[1])
            {
                case 0:
                    DateTime agora = Relogio;
                    return new byte[] { 0xFA, 100, (byte)agora.Day, (byte)agora.Month, (byte)(agora.Year % 100),
                        (byte)agora.Hour, (byte)agora.Minute, (byte)agora.Second };
                case 1:
                    return new byte[] { 0xFA, 101, Impressora1, Impressora2 };
                case 5:
                    byte[] nsr = Bcd(UltimoNsr.ToString(), 4);
                    return new byte[] { 0xFA, 105, nsr[0], nsr[1], nsr[2], nsr[3] };
                case 2:
                case 7:
                    int tamanho = m[1] == 2 ? 2048 : 512;
                    long posicao = 2L * (((long)m[2] << 24) | ((long)m[3] << 16) | ((long)m[4] << 8) | m[5]);
                    byte[] dump = new byte[2 + tamanho];
                    dump[0] = 0xFA;
                    dump[1] = (byte)(100 + m[1]);
                    for (int i = 0; i < tamanho; i++)
                    {
                        dump[2 + i] = posicao + i < Memoria.Length ? Memoria[posicao + i] : (byte)0xFF;
                    }
                    return dump;
            }
            return null;
        }

        /// <summary>
        /// Biometric groups 6 (100-user reader: number as 9 characters, 400-byte templates) and 7
        /// (1K/4K reader: number as 8 BCD bytes, 404-byte templates). Replies are command + 100 with
        /// the result in byte 2 (1 done, 5 user not registered); a user reply then carries reader,
        /// type, number (8), password (16) and both templates; a list packet carries the count and
        /// the numbers (8 BCD each), 10 per packet.
        /// </summary>
        private byte[] ResponderBio(byte[] m)
        {
            byte grp = m[0], cmd = m[1];
            bool leve = grp == 6;
            int tamanhoTemplate = leve ? 400 : 404;
            switch (cmd)
            {
                case 22:
                    string incluido = NumeroBio(m, 4, leve);
                    byte[] templates = new byte[2 * tamanhoTemplate];
                    Array.Copy(m, leve ? 30 : 31, templates, 0, templates.Length);
                    UsuariosBio[incluido] = templates;
                    Registrar("Usuário biométrico incluído: " + incluido);
                    return new byte[] { grp, 122, 1 };
                case 20:
                    string pedido = NumeroBio(m, 3, leve);
                    byte[] usuario = new byte[29 + 2 * tamanhoTemplate];
                    usuario[0] = grp;
                    usuario[1] = 120;
                    if (UsuariosBio.TryGetValue(pedido, out byte[] salvos))
                    {
                        usuario[2] = 1;
                        Array.Copy(Bcd(pedido, 8), 0, usuario, 5, 8);
                        Array.Copy(salvos, 0, usuario, 29, salvos.Length);
                    }
                    else
                    {
                        usuario[2] = 5;
                    }
                    return usuario;
                case 21:
                    bool existia = UsuariosBio.Remove(NumeroBio(m, 3, leve));
                    return new byte[] { grp, 121, (byte)(existia ? 1 : 5) };
                case 10:
                case 11:
                    List<string> numeros = new List<string>(UsuariosBio.Keys);
                    int inicio = m[3] * 10;
                    int quantidade = Math.Max(0, Math.Min(10, numeros.Count - inicio));
                    byte[] pacote = new byte[4 + 8 * quantidade];
                    pacote[0] = grp;
                    pacote[1] = (byte)(cmd + 100);
                    pacote[2] = 1;
                    pacote[3] = (byte)quantidade;
                    for (int i = 0; i < quantidade; i++)
                    {
                        Array.Copy(Bcd(numeros[inicio + i], 8), 0, pacote, 4 + 8 * i, 8);
                    }
                    return pacote;
            }
            return null;
        }

        private static string NumeroBio(byte[] m, int inicio, bool leve)
        {
            string texto = leve ? Encoding.ASCII.GetString(m, inicio, 9) : Hex(m, inicio, 8);
            return ulong.Parse(texto).ToString();
        }

        /// <summary>
        /// A new MRP record with the next NSR and the clock's date (or the given one).
        /// </summary>
        protected byte[] NovoRegistro(byte marcador, int tamanho, DateTime? data = null)
        {
            byte[] registro = new byte[tamanho];
            registro[0] = marcador;
            Array.Copy(Bcd((UltimoNsr + 1).ToString(), 4), 0, registro, 1, 4);
            Array.Copy(DataBcd(data ?? Relogio), 0, registro, 5, 5);
            return registro;
        }

        protected void Gravar(byte[] registro)
        {
            lock (Sync)
            {
                Array.Copy(registro, 0, Memoria, FimMemoria, registro.Length);
                FimMemoria += registro.Length;
                UltimoNsr++;
            }
        }

        protected static byte[] DataBcd(DateTime data)
        {
            return Bcd(data.ToString("ddMMyyHHmm", CultureInfo.InvariantCulture), 5);
        }

        /// <summary>
        /// Decimal digits packed two per byte, left-padded with zeros to the byte count.
        /// </summary>
        protected static byte[] Bcd(string digitos, int bytes)
        {
            digitos = digitos.PadLeft(bytes * 2, '0');
            byte[] bcd = new byte[bytes];
            for (int i = 0; i < bytes; i++)
            {
                bcd[i] = byte.Parse(digitos.Substring(i * 2, 2), NumberStyles.HexNumber);
            }
            return bcd;
        }

        protected static string Hex(byte[] dados, int inicio, int tamanho)
        {
            return BitConverter.ToString(dados, inicio, tamanho).Replace("-", "");
        }

        protected void Registrar(string texto)
        {
            Action<string> evento = Evento;
            if (evento != null)
            {
                evento(texto);
            }
        }

        public void Dispose()
        {
            _encerrado = true;
            _ouvinte.Stop();
            lock (_clientes)
            {
                foreach (TcpClient cliente in _clientes)
                {
                    cliente.Close();
                }
            }
        }
    }
}
