/*
 * Holds barcode reading settings for three tabs and builds them from a device byte buffer. Each
 * tab sits in an 18-byte block that starts at offset 3, 21 or 39: a digit-count byte, then 16
 * digit-position bytes, then a card-type byte. Card types are converted between device and manager
 * numbering by tipoPadraoGerenciador and tipoPadraoRep. Equals treats two settings as equal when
 * all three tabs match.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ConfiguracaoBarras20
    {
        public int RepId { get; set; }
        public bool ignorarFormatoPrincipal { get; set; }

        public string tab1DigitosLidos { get; set; }
        public int tab1QtdDigitos { get; set; }
        public int tab1TipoCartao { get; set; }

        public string tab2DigitosLidos { get; set; }
        public int tab2QtdDigitos { get; set; }
        public int tab2TipoCartao { get; set; }

        public string tab3DigitosLidos { get; set; }
        public int tab3QtdDigitos { get; set; }
        public int tab3TipoCartao { get; set; }

        public ConfiguracaoBarras20() {
        }

        /// <summary>
        /// dados needs at least 57 bytes, because the third tab's type byte is read at index 56.
        /// </summary>
        public ConfiguracaoBarras20(byte[] dados)
        {
            // Any nonzero byte at offset 2 turns this flag on.
            ignorarFormatoPrincipal = dados[2] != 0;

            // A count byte of 255 is stored as 0; any other value is kept, so 8 stays 8.
            tab1QtdDigitos = dados[3] != 255 ? dados[3] : 0;
            // The type byte at offset 20 comes right after the 16 digit bytes at offsets 4–19 and
            // is converted to manager numbering; for example, device 1 becomes 3.
            tab1TipoCartao = tipoPadraoGerenciador(dados[20]);
            // For manager types 3 and 4, a fixed digit string replaces the bytes read from the
            // buffer.
            if (tab1TipoCartao == 3)
                tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 20 11 12 13 14";
            else if (tab1TipoCartao == 4)
                tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 17 18 19";
            else {
                // Each of the 16 bytes is written in decimal, zero-padded to two characters and
                // followed by a space; bytes 1 and 12 give "01 12 ".
                byte[] dadosTemp = new byte[16];
                Array.Copy(dados, 4, dadosTemp, 0, dadosTemp.Length);
                string text = "";
                foreach (byte bt in dadosTemp)
                    text += bt.ToString().PadLeft(2, '0') + " ";
                // Removes the trailing space left by the loop.
                tab1DigitosLidos = text.Substring(0, text.Length - 1);
            }

            // Second tab, using the same layout shifted by 18: count at 21, digits at 22–37, type
            // at 38.
            tab2QtdDigitos = dados[21] != 255 ? dados[21] : 0;
            tab2TipoCartao = tipoPadraoGerenciador(dados[38]);
            if (tab2TipoCartao == 3)
                tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 20 11 12 13 14";
            else if (tab2TipoCartao == 4)
                tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 17 18 19";
            else {
                byte[] dadosTemp = new byte[16];
                Array.Copy(dados, 22, dadosTemp, 0, dadosTemp.Length);
                string text = "";
                foreach (byte bt in dadosTemp)
                    text += bt.ToString().PadLeft(2, '0') + " ";
                tab2DigitosLidos = text.Substring(0, text.Length - 1);
            }

            // Third tab: count at 39, digits at 40–55, type at 56.
            tab3QtdDigitos = dados[39] != 255 ? dados[39] : 0;
            tab3TipoCartao = tipoPadraoGerenciador(dados[56]);
            if (tab3TipoCartao == 3)
                tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 20 11 12 13 14";
            else if (tab3TipoCartao == 4)
                tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 17 18 19";
            else {
                byte[] dadosTemp = new byte[16];
                Array.Copy(dados, 40, dadosTemp, 0, dadosTemp.Length);
                string text = "";
                foreach (byte bt in dadosTemp)
                    text += bt.ToString().PadLeft(2, '0') + " ";
                tab3DigitosLidos = text.Substring(0, text.Length - 1);
            }


        }

        /// <summary>
        /// Converts device type codes to manager codes: 1→3, 2→4, 3→6, 4→5, 5→9. Any other value, 0
        /// included, is returned unchanged.
        /// </summary>
        public int tipoPadraoGerenciador(int index)
        {
            switch (index)
            {
                case 1:
                    return 3;
                case 2:
                    return 4;
                case 4:
                    return 5;
                case 3:
                    return 6;
                case 5:
                    return 9;
                default:
                    return index;
            }
        }

        /// <summary>
        /// Reverses tipoPadraoGerenciador. Both 8 and 9 map to 5, so 8 does not round-trip: 5
        /// converts back to 9.
        /// </summary>
        public int tipoPadraoRep(int index)
        {
            switch (index)
            {
                case 3:
                    return 1;
                case 4:
                    return 2;
                case 5:
                    return 4;
                case 6:
                    return 3;
                case 8:
                case 9:
                    return 5;
                default:
                    return index;
            }
        }

        /// <summary>
        /// Compares only the tab types, digit counts and digit strings; RepId and
        /// ignorarFormatoPrincipal are ignored. The direct cast throws for an argument of another
        /// type.
        /// </summary>
        public override bool Equals(object obj)
        {
            Boolean retorno = true;
            ConfiguracaoBarras20 configuracao = (ConfiguracaoBarras20)obj;
            if (tab1TipoCartao != configuracao.tab1TipoCartao || tab2TipoCartao != configuracao.tab2TipoCartao || tab3TipoCartao != configuracao.tab3TipoCartao)
                retorno = false;
            if (tab1QtdDigitos != configuracao.tab1QtdDigitos || tab2QtdDigitos != configuracao.tab2QtdDigitos || tab3QtdDigitos != configuracao.tab3QtdDigitos)
                retorno = false;
            if (tab1DigitosLidos != configuracao.tab1DigitosLidos || tab2DigitosLidos != configuracao.tab2DigitosLidos || tab3DigitosLidos != configuracao.tab3DigitosLidos)
                retorno = false;
            return retorno;
        }
    }
}
