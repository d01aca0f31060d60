/*
 * Exposes clock operations to COM callers. It can load an allowed-card list into a clock over TCP,
 * or write that list as a fixed-width text file. It also sets the clock's date and time, and
 * collects punches either from the clock or by copying an existing file. Network methods go
 * through Conect, which builds one WatchComm on the first call and keeps it for later calls on the
 * same instance. Input files are comma-separated lines; lines without a comma are skipped, and the
 * fourth field supplies the card code.
 */
using System;
using System.IO;
using System.Collections;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl
{
    [Guid("9E5E5FB2-219D-4ee7-AB27-E4DBED8E123E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IRelogio))]
    public class Relogio: IRelogio
    {        
        private WatchProtocolType m_Modelo = WatchProtocolType.MicroPoint;
        private short m_Porta = 3000;
        private int m_TimeOut = 15000;
        /// <summary>
        /// Null until the first successful Conect; after that it is reused, so the ip and id given
        /// to later calls no longer pick the connection.
        /// </summary>
        private WatchComm m_WatchComm;

        /// <summary>
        /// Requires a trimmed id of at least five characters. Its first two characters are parsed
        /// as the number passed to WatchComm, so "12345" gives 12. A non-numeric prefix throws
        /// inside the try and is rethrown with the connection error text. Once a connection exists,
        /// only the length check runs.
        /// </summary>
        private void Conect(string sId, string sIP)
        {
            sId = sId.Trim();
            if (sId.Length < 5)
            {
                throw new Exception("Endereço inválido. Endereço menor que 5 dígitos");
            }

            //conecta com o relógio
            if (m_WatchComm == null)
            {
                try
                {
                    TCPComm comm = new TCPComm(sIP, m_Porta);

                    comm.SetTimeOut(m_TimeOut);

                    int idAsInt = Convert.ToInt32(sId.Substring(0, 2));

                    m_WatchComm = new WatchComm(m_Modelo, comm, idAsInt, "01.00.0000");
                }
                catch (Exception e)
                {
                    throw new Exception("Erro ao conectar com relógio " + e.Message);
                }
            }
        }

        //lista branca
        //PA - Path Arquivo Remessa
        //NA - Nome Arquivo Remessa        
        //IP
        //id do relógio (5 dígitos - 2 aleatório + 3 id)
        public bool setListaBrancaPorIP(string path, string name, string ip, string id)
        {
            // Reads the whole file before connecting, and connects only when at least one card was
            // read. An empty or comma-free file therefore returns true without touching the clock.
            // A line with fewer than four comma fields throws IndexOutOfRangeException.
            CardCollection cards = new CardCollection();
            StreamReader sr = new StreamReader(path + "\\" + name);
            string sLinha;
            Card.TypeCounter_Access TypeCounter_Access;
            TypeCounter_Access.Counter_Access1 = 9;
            TypeCounter_Access.Counter_Access2 = 9;
            TypeCounter_Access.Counter_Access3 = 9;
            TypeCounter_Access.Counter_Access4 = 9;
            TypeCounter_Access.Counter_Access5 = 9;
            TypeCounter_Access.Counter_Access6 = 9;
            while (sr.Peek() >= 0)
            {
                Card card = new Card();
                sLinha = "";
                sLinha = sr.ReadLine();
                if (sLinha.IndexOf(Convert.ToChar(",")) > -1)
                {
                    string[] sSplit = new string[4];
                    sSplit = sLinha.Split(Convert.ToChar(","));

                    // The fourth field is left-padded with zeros to 20 characters, so "12345"
                    // becomes fifteen zeros followed by 12345; longer values are kept whole.
                    card.Code = sSplit[3].PadLeft(20, Convert.ToChar("0"));
                    card.CounterAccess = TypeCounter_Access;
                    card.Way = 1;

                    cards.Add(card);
                }
            }
            sr.Close();

            //adiciona lista branca
            if (cards.Count() > 0)
            {
                //conecta com o relógio
                Conect(id, ip);

                //limpa a programação
                m_WatchComm.ClearProgramming(TypeClearProgramming.CardAndAlternativeCode);

                //adiciona cartões
                m_WatchComm.setCardList(cards, false);
            }
            return true;
        }

        //lista branca
        //PI - Path Arquivo Entrada 
        //NI - Nome Arquivo Entrada        
        //PO - Path Arquivo Saída
        //NO - Nome Arquivo Saída
        public bool setListaBrancaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut)
        {
            // Removing the old output first means the append-mode writer always starts a fresh
            // file that begins with the header line.
            if (File.Exists(pathOut + "\\" + nameOut))
            {
                File.Delete(pathOut + "\\" + nameOut);
            }
            StreamWriter sw = new StreamWriter(pathOut + "\\" + nameOut, true);
            StreamReader sr = new StreamReader(pathIn + "\\" + nameIn);
            string sLinha;
            string sLinhaOut = "";

            //cabeçalho do arquivo saída                
            sw.WriteLine("1DIMEP V. 2.00");
            sw.Flush();

            // Holds the carrier number of the previous line and starts at 0. A group opens
            // whenever the second field changes, so consecutive lines for one carrier share one
            // group. A carrier that reappears after another gets a new group, and a first line
            // with carrier 0 gets none. A non-numeric second field throws FormatException.
            int numTransportadora = 0;
            while (sr.Peek() >= 0)
            {
                sLinha = sr.ReadLine();
                if (sLinha.IndexOf(Convert.ToChar(",")) > -1)
                {
                    string[] sSplit = new string[4];
                    sSplit = sLinha.Split(Convert.ToChar(","));

                    sLinhaOut = "";
                    //verifica se é nova transportadora
                    if (numTransportadora != Convert.ToInt32(sSplit[1]))
                    {
                        //2 - numero da transportadora
                        numTransportadora = Convert.ToInt32(sSplit[1]);
                        // Group header: a type 2 line with the carrier text padded to four digits
                        // ("7" gives "20007"), then a bare type 3 line.
                        sLinhaOut = "2" + sSplit[1].PadLeft(4, Convert.ToChar("0")) + Environment.NewLine;

                        //3 - tipo de filtro (1 = deslocamento)
                        sLinhaOut = sLinhaOut + "3" + Environment.NewLine;
                    }

                    //4 - código do cartão
                    sLinhaOut = sLinhaOut + "4";
                    // With a code of up to 20 digits, each record line is 40 characters: "4", the
                    // padded code, then the fixed fields 0000, 00, 1, 999999 and 459509.
                    sLinhaOut = sLinhaOut + sSplit[3].PadLeft(20, Convert.ToChar("0"));
                    //flag de deslocamento
                    sLinhaOut = sLinhaOut + "0000";
                    //contador de acesso
                    sLinhaOut = sLinhaOut + "00";
                    //sentido
                    sLinhaOut = sLinhaOut + "1";
                    //validade
                    sLinhaOut = sLinhaOut + "999999";
                    //matricula
                    sLinhaOut = sLinhaOut + "459509";

                    sw.WriteLine(sLinhaOut);
                    sw.Flush();
                }
            }
            sr.Close();
            sr.Close();
            sw.Close();
            sw.Dispose();
            //arquivo já gerado 
            return true;
        }

        //lista negra
        //PA - Path Arquivo Remessa
        //NA - Nome Arquivo Remessa
        //IP
        //id do relógio (5 dígitos - 2 aleatório + 3 id)
        public bool setListaNegraPorIP(string path, string name, string ip, string id)
        {
            // Always throws, so deny lists are unavailable through both this method and
            // setListaNegraPorDriver.
            throw new Exception("Comando não suportado pelo relógio. ");
        }

        //lista negra
        //PI - Path Arquivo Entrada 
        //NI - Nome Arquivo Entrada
        //PO - Path Arquivo Saída
        //NO - Nome Arquivo Saída
        public bool setListaNegraPorDriver(string pathIn, string nameIn, string pathOut, string nameOut)
        {
            throw new Exception("Comando não suportado pelo relógio. ");
        }

        //relogio
        //IP
        //data/hora
        //id do relógio (5 dígitos - 2 aleatório + 3 id)
        public bool setDataHora(string ip, string datahora, string id)
        {
            //conecta com o relógio
            Conect(id, ip);

            DateTime dThour;
            // Convert.ToDateTime parses with the current culture, so the accepted text layout
            // depends on regional settings. Bad text throws FormatException after the connection
            // is already open and before anything is sent.
            dThour = Convert.ToDateTime(datahora);

            Nullable<DateTime> dtNull;
            dtNull = dThour;

            m_WatchComm.SetDateTimeAndDST(dtNull, null, null);

            return true;
        }

        //relógio
        //IP
        //id do relógio (5 dígitos - 2 aleatório + 3 id)
        public bool coletaPorIP(string ip, string path, string name, string id)
        {
            //conecta com o relógio
            Conect(id, ip);

            //coleta marcacoes
            ArrayList collection;
            // Any failure while collecting or writing is rethrown as a plain Exception that
            // carries only the original message. This includes a collected item that is not an
            // AbstractPunchMessage.
            try
            {
                collection = m_WatchComm.CollectAll();

                // When nothing was collected, no file is created; otherwise lines are appended to
                // whatever the file already holds.
                if (collection.Count > 0)
                {
                    StreamWriter sw = new StreamWriter(path + "\\" + name, true);
                    string id_busca;
                    string sLinha;

                    foreach (AbstractPunchMessage message in collection)
                    {
                        id_busca = message.ID.ToString();

                        // One line per punch: 0, the punch ID padded to 12 digits, the date as
                        // yyMMdd, the 24-hour hour, the minute, then the clock id split into its
                        // first two and next three characters. For ID 42 and id "12345" this gives
                        // 0,000000000042,<yyMMdd>,<HH>,<mm>,12,345.
                        sLinha = "0,";
                        sLinha = sLinha + id_busca.PadLeft(12, Convert.ToChar("0")) + ",";
                        sLinha = sLinha + message.Date.ToString("yyMMdd") + ",";
                        sLinha = sLinha + message.Date.ToString("HH") + ",";
                        sLinha = sLinha + message.Date.ToString("mm") + ",";
                        // Uses id as passed, untrimmed, unlike the copy Conect trimmed, so leading
                        // spaces shift both parts of the split.
                        sLinha = sLinha + id.Substring(0, 2) + ",";
                        sLinha = sLinha + id.Substring(2, 3);

                        sw.WriteLine(sLinha);
                        sw.Flush();
                    }
                    sw.Close();
                    sw.Dispose();                    
                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao coletar marcações do relógio " + e.Message);
            }
        }

        //coleta marcações
        //PI - Path Arquivo Entrada 
        //NI - Nome Arquivo Entrada
        //PO - Path Arquivo Saída
        //NO - Nome Arquivo Saída
        public bool coletaPorDriver(string pathIn, string nameIn, string pathOut, string nameOut)
        {
            // Copies the input line by line onto the end of the output without parsing it; a
            // missing input is reported before the output file is opened.
            if (!File.Exists(pathIn + "\\" + nameIn))
            {
                throw new Exception("O arquivo " + pathIn + "\\" + nameIn + "não existe.");
            }
            StreamWriter comout = new StreamWriter(pathOut + "/" + nameOut, true);
            StreamReader comin = new StreamReader(pathIn + "/" + nameIn);
            while (comin.Peek() >= 0)
            {
                string aux = comin.ReadLine();
                comout.WriteLine(aux);
                comout.Flush();
            }
            comin.Close();
            comin.Close();
            comout.Close();
            comout.Dispose();
            return true;
        }

    }
}
