/*
 * Reads four settings blocks through a chain of requests: the first query's reply triggers the REP
 * client request, that reply triggers the DNS request, and that reply triggers the Nitgen
 * adjustment request. Each reply's raw bytes are stored in a field until the last one arrives,
 * when Notificar decodes them all into one event argument. Notificar needs all three stored
 * blocks, so the replies must arrive in chain order. An envelope that matches none of the four
 * group and command pairs is ignored here.
 */
using System;
using System.Text;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the settings of a REP Plus: general settings (daylight saving, passwords, card
    /// formats), REP client, server name and DNS, and the Nitgen reader adjustment. Each reply
    /// holds the bytes of the message that sets it, so the entities decode them; the settings
    /// event comes before the final notification.
    /// </summary>
    public class GerenciadorConfigSolicitarConfigGeraisREPRepPlus : TarefaConsultaRepPlus
    {
        /// <summary>
        /// Read three times in Notificar: for the clock, for both card formats and for the
        /// passwords.
        /// </summary>
        private byte[] _configGerais;
        private byte[] _repClient;
        /// <summary>
        /// Byte 2 is the connection type, bytes 3 to 514 the server name and bytes 515 to 518 the
        /// DNS address.
        /// </summary>
        private byte[] _dns;

        public event EventHandler<NotificarRegistrosConfiguracoesEventArgs> OnNotificarConfiguracoesParaSdk;

        public static GerenciadorConfigSolicitarConfigGeraisREPRepPlus getInstance(RepBase rep, bool chamadaSDK)
        {
            GerenciadorConfigSolicitarConfigGeraisREPRepPlus gerenciador = new GerenciadorConfigSolicitarConfigGeraisREPRepPlus(rep);
            gerenciador.ChamadaSDK = chamadaSDK;
            return gerenciador;
        }

        public GerenciadorConfigSolicitarConfigGeraisREPRepPlus(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepPlus();
        }

        /// <summary>
        /// 15/101: daylight saving (10 packed bytes from byte 2), passwords (9 from byte 12) and
        /// card formats (35 from byte 21); 15/104: REP client; 15/117: name flag, 512-byte server
        /// name and 4-byte DNS; 19/103: the reader's identification, verification, filter, capture,
        /// time-out and LFD from byte 3.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] d = envelope.MsgAplicacaoEmBytes;
            // This reply is matched as the request's command code plus 100.
            if (envelope.Grp == GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS && envelope.Cmd == CMDConstRepPlus.CMD_SOLICITA_CONFIG_GERAIS + 100)
            {
                _configGerais = d;
                // Only one request is outstanding at a time, so the fields fill in a fixed order.
                EnviarMensagem(new MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepClientRepPlus());
            }
            else if (envelope.Grp == GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS && envelope.Cmd == CMDConstRepPlus.CMD_SOLICITA_CONFIG_GERAIS_REP_CLIENT + 100)
            {
                _repClient = d;
                EnviarMensagem(new MsgTCPAplicacaoSolicitaConfiguracoesGeraisRepClientDNSRepPlus());
            }
            else if (envelope.Grp == GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS && envelope.Cmd == CMDConstRepPlus.CMD_RESP_SOLICITA_CONFIG_GERAIS_CLIENT_DNS)
            {
                _dns = d;
                // Only the Nitgen adjustment is requested; the LC reader's settings are not read.
                EnviarMensagem(new MsgTCPAplicacaoSolicitaConfiguracoesGeraisAjusteBiometricoRepPlus(GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES,
                    CMDConstRepPlus.CMD_CONFIG_CONFIG_AJUSTE_BIO_NITGEN));
            }
            else if (envelope.Grp == GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES && envelope.Cmd == CMDConstRepPlus.CMD_RESP_SOLICITA_CONFIG_AJUSTE_BIO_NITGEN)
            {
                // Last step of the chain; it assumes all three earlier blocks have been stored.
                Notificar(d);
            }
        }

        private void Notificar(byte[] bio)
        {
            NotificarRegistrosConfiguracoesEventArgs args = new NotificarRegistrosConfiguracoesEventArgs();
            args.EntRelogio = new Relogio(_configGerais);
            args.EntFormatoBarras = new FormatoCartao(_configGerais, 0);
            args.EntFormatoProx = new FormatoCartao(_configGerais, 1);
            // Built from the general block only to lift its three passwords onto the entity built
            // from the REP client block.
            Entidade.RepBase senhas = new Entidade.RepBase(_configGerais, 0);
            Entidade.RepBase rep = new Entidade.RepBase(_repClient, 1);
            rep.SenhaComunic = senhas.SenhaComunic;
            rep.SenhaBio = senhas.SenhaBio;
            rep.SenhaRelogio = senhas.SenhaRelogio;
            // The key and port come from the connection's own RepBase, not from any reply.
            rep.ChaveComunicacao = _rep.ChaveComunicacao;
            rep.Porta = _rep.Porta;
            rep.TipoConexaoDNS = _dns[2];
            // Trailing NULs are trimmed, so "srv" followed by 509 zero bytes gives "srv".
            rep.nomeServidor = Encoding.Default.GetString(_dns, 3, 512).TrimEnd('\0');
            rep.DNS = string.Format("{0}.{1}.{2}.{3}", _dns[515], _dns[516], _dns[517], _dns[518]);
            args.EntRepBase = rep;
            AjusteBiometrico ajuste = new AjusteBiometrico();
            // Reply order is identification, verification, filter, capture, time-out, LFD, unlike
            // the order the setting message takes them.
            ajuste.BioIdent = bio[3];
            ajuste.BioVerif = bio[4];
            ajuste.BioFiltro = bio[5];
            ajuste.BioCaptura = bio[6];
            ajuste.BioTimeOut = bio[7];
            ajuste.BioLFD = bio[8];
            args.EntAjusteBio = ajuste;
            EventHandler<NotificarRegistrosConfiguracoesEventArgs> handler = OnNotificarConfiguracoesParaSdk;
            if (handler != null)
            {
                handler(this, args);
            }
            FinalizarComSucesso("Configurações recebidas.");
        }
    }
}
