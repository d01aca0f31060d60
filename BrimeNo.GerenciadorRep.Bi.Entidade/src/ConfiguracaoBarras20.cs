/*
 * Decodes a three-table barcode configuration from a byte array and compares two such
 * configurations. The byte constructor reads a flag at byte 2, then three 18-byte tables starting
 * at bytes 3, 21 and 39. Each table holds a digit count, sixteen digit bytes and a card type.
 * tipoPadraoGerenciador converts the type byte to the manager's numbering, and tipoPadraoRep
 * converts a manager code back.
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

        /// <summary>
        /// Leaves strings null, numbers 0 and the flag false until the properties are set one by
        /// one.
        /// </summary>
        public ConfiguracaoBarras20()
        {

        }

        /// <summary>
        /// dados must hold at least 57 bytes, because byte 56 is read, or an
        /// IndexOutOfRangeException is thrown; RepId is not taken from the bytes.
        /// </summary>
        public ConfiguracaoBarras20(byte[] dados)
        {
            ignorarFormatoPrincipal = dados[2] == 0 ? false : true;
            // A count byte of 255 is stored as 0, and any other value is kept, e.g. 12 stays 12.
            this.tab1QtdDigitos = dados[3] == 255 ? 0 : dados[3];
            this.tab1TipoCartao = tipoPadraoGerenciador(dados[20]);

            // The type is tested after conversion, so 3 and 4 are manager codes reached from
            // device bytes 1 and 2; for them a fixed digit map is stored and the sixteen digit
            // bytes are ignored.
            if (tab1TipoCartao == 3) //pis
            {
                this.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 20 11 12 13 14";
            }
            else if (tab1TipoCartao == 4) //cpf
            {
                this.tab1DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 17 18 19";
            }
            else
            {
                byte[] temp = new byte[16];
                Array.Copy(dados, 4, temp, 0, temp.Length);
                string tab1DigitosLidos = "";

                foreach (byte b in temp)
                {
                    // Each byte is written in decimal, padded to two digits, plus a space, e.g.
                    // bytes 1, 2, 15 give "01 02 15 "; PadLeft does not truncate, so a byte of 100
                    // or more gives three digits.
                    tab1DigitosLidos += b.ToString().PadLeft(2, '0') + " ";
                }

                // Drops the trailing space left by the loop.
                this.tab1DigitosLidos = tab1DigitosLidos.Substring(0, tab1DigitosLidos.Length - 1);
            }

            // Tables two and three repeat table one's steps with their own offsets: count at 21
            // and 39, digits from 22 and 40, type at 38 and 56.
            this.tab2QtdDigitos = dados[21] == 255 ? 0 : dados[21];
            this.tab2TipoCartao = tipoPadraoGerenciador(dados[38]);

            if (tab2TipoCartao == 3) //pis
            {
                this.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 20 11 12 13 14";
            }
            else if (tab2TipoCartao == 4) //cpf
            {
                this.tab2DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 17 18 19";
            }
            else
            {
                byte[] temp = new byte[16];
                Array.Copy(dados, 22, temp, 0, temp.Length);
                string tab2DigitosLidos = "";

                foreach (byte b in temp)
                {
                    tab2DigitosLidos += b.ToString().PadLeft(2, '0') + " ";
                }

                this.tab2DigitosLidos = tab2DigitosLidos.Substring(0, tab2DigitosLidos.Length - 1);
            }

            this.tab3QtdDigitos = dados[39] == 255 ? 0 : dados[39];
            this.tab3TipoCartao = tipoPadraoGerenciador(dados[56]);
            if (tab3TipoCartao == 3) //pis
            {
                this.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 20 11 12 13 14";
            }
            else if (tab3TipoCartao == 4) //cpf
            {
                this.tab3DigitosLidos = "00 00 00 00 00 00 00 00 00 00 00 00 00 17 18 19";
            }
            else
            {
                byte[] temp = new byte[16];
                Array.Copy(dados, 40, temp, 0, temp.Length);
                string tab3DigitosLidos = "";

                foreach (byte b in temp)
                {
                    tab3DigitosLidos += b.ToString().PadLeft(2, '0') + " ";
                }

                this.tab3DigitosLidos = tab3DigitosLidos.Substring(0, tab3DigitosLidos.Length - 1);
            }
        }

        /// <summary>
        /// Maps device card-type codes to manager codes: 1→3, 2→4, 3→6, 4→5, 5→9; any other value,
        /// such as 0 or 9, is returned unchanged.
        /// </summary>
        public int tipoPadraoGerenciador(int index)
        {
            switch (index)
            {
                case 1: //GR = pis
                    index = 3;
                    break;
                case 2: //GR = cpf
                    index = 4;
                    break;
                case 4: //GR = cartão
                    index = 5;
                    break;
                case 3: //GR = id_real
                    index = 6;
                    break;
                case 5: //GR = Sem Valor
                    index = 9;
                    break;


            }


            return index;

        }

        /// <summary>
        /// Maps manager codes to device codes: 3→1, 4→2, 5→4, 6→3, and both 8 and 9 → 5; other
        /// values pass through. Device codes 1 to 5 survive a round trip through both methods, e.g.
        /// 4→5→4.
        /// </summary>
        public int tipoPadraoRep(int index)
        {
            switch (index)
            {
                case 3: //Rep Define antes de ser enviado ao aplicativo = PIS, GR Define = PIs; //pis
                    index = 1;
                    break;
                case 4: //Rep Define antes de ser enviado ao aplicativo = CPF, GR Define = CPF; //cpf
                    index = 2;
                    break;
                case 5: //Rep Define antes de ser enviado ao aplicativo = Cartão Numérico, GR Define = Cartão Numérico; //cartao
                    index = 4;
                    break;
                case 6: //Rep Define antes de ser enviado ao aplicativo = Cartão ID_REAL, GR Define = ID_REAL; //id real
                    index = 3;
                    break;
                case 9: //Rep Define antes de ser enviado ao aplicativo = Cartão Numérico, GR Define = SEM Valor; //sem valor
                case 8: //Rep Define antes de ser enviado ao aplicativo = Cartão Numérico, GR Define = SEM Valor; //sem valor
                    index = 5;
                    break;


            }

            return index;

        }


        /// <summary>
        /// Two configurations are equal when all three tables match in type, count and digit text;
        /// RepId and ignorarFormatoPrincipal are not compared. obj is cast directly, so another
        /// type throws InvalidCastException, and null throws NullReferenceException on the first
        /// field read.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool strReturn = true;


            ConfiguracaoBarras20 aux = (ConfiguracaoBarras20)obj;

            if (this.tab1TipoCartao != aux.tab1TipoCartao || this.tab2TipoCartao != aux.tab2TipoCartao || this.tab3TipoCartao != aux.tab3TipoCartao)
                strReturn = false;

            if (this.tab1QtdDigitos != aux.tab1QtdDigitos || this.tab2QtdDigitos != aux.tab2QtdDigitos || this.tab3QtdDigitos != aux.tab3QtdDigitos)
                strReturn = false;

            if (this.tab1DigitosLidos != aux.tab1DigitosLidos || this.tab2DigitosLidos != aux.tab2DigitosLidos || this.tab3DigitosLidos != aux.tab3DigitosLidos)
                strReturn = false;

            return strReturn;
        }
    }
}
