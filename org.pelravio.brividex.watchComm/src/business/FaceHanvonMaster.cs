/*
 * Holds one person's record for a Hanvon Master face device (id, name, badge number, password,
 * face bitmap file name and entry or exit type) as plain COM-visible properties. It also converts
 * badge numbers between a hex serial and decimal text. The two conversion methods mirror each
 * other: with the same invert flag, a decimal turned into a serial and back gives the same decimal
 * for values of up to four bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Classe que representa o aparelho Hanvon Master
    /// </summary>
    [Guid("B077801D-E286-40D7-9481-8FFA7E611F0B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FaceHanvonMaster
    {
        /// <summary>
        /// ID
        /// </summary>
        private int _id;
        /// <summary>
        /// Nome
        /// </summary>
        private string _name;
        /// <summary>
        /// Número de crachá
        /// </summary>
        private string _cardNumber;
        /// <summary>
        /// Senha
        /// </summary>
        private string _password;
        /// <summary>
        /// Nome do arquivo que possui o mapa de bytes da face em BMP
        /// </summary>
        private string _face;
        /// <summary>
        /// Tipo de marcação, entrada ou saida
        /// </summary>
        private FaceHanvonMasterEnterType _enterType;

        /// <summary>
        /// Identifier of the record, stored as given with no range check.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Nome
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Número de crachá
        /// </summary>
        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                _cardNumber = value;
            }
        }

        /// <summary>
        /// Senha
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        /// <summary>
        /// Nome do arquivo que possui o mapa de bytes da face em BMP
        /// </summary>
        public string Face
        {
            get
            {
                return _face;
            }
            set
            {
                _face = value;
            }
        }

        /// <summary>
        /// Tipo de marcação, entrada ou saida
        /// </summary>
        public FaceHanvonMasterEnterType
            EnterType
        {
            get { return _enterType; }
            set { _enterType = value; }
        }
  
        /// <summary>
        /// Turns a hex serial into decimal text. With invert the byte order is reversed first, so
        /// "0x1234" gives "873594880" (0x34120000); without invert it gives "4660".
        /// </summary>
        internal string ConvertSerialToDecimal(string hexcard, bool invert)
        {
            string aux;
            int i;
            string aux2;
            try
            {
                // Both prefix spellings are removed wherever they occur, leaving bare hex digits.
                hexcard = hexcard.Replace("0X", "");
                hexcard = hexcard.Replace("0x", "");
                aux = "";
                // An odd digit count gets a leading zero so the string splits into whole bytes.
                if (hexcard.Length % 2 != 0)
                {
                    hexcard = "0" + hexcard;
                }
                // Walks backwards two digits at a time and appends each byte pair, so "1234"
                // becomes "3412"; an empty input leaves aux empty.
                for (i = hexcard.Length - 1; i > 0; i -= 2)
                {
                    aux += (hexcard[i - 1]);
                    aux += (hexcard[i]);
                }
                // Right padding keeps the reversed bytes in the high positions of a four-byte
                // value.
                if (invert)
                {
                    aux = aux.PadRight(8, '0');
                }
                else
                {
                    // Without invert the reversed text is discarded and the original digits are
                    // left-padded instead.
                    aux = hexcard;
                    aux = aux.PadLeft(8, '0');
                }

                // Non-hex characters make the parse fail, and more than 16 digits overflow a long.
                aux2 = long.Parse(aux, System.Globalization.NumberStyles.HexNumber).ToString();
            }
            catch (Exception e)
            {
                // Any failure, including a null input, is rethrown as a plain Exception with the
                // same message.
                throw new Exception(e.Message, e.InnerException);
            }

            return aux2;
        }

        /// <summary>
        /// Reverse of ConvertSerialToDecimal: "4660" gives "0X34120000" with invert and
        /// "0X00001234" without.
        /// </summary>
        internal string ConvertDecimalToSerial(string cardnum, bool invert)
        {
            string card;
            string aux;
            string retorno;
            try
            {
                // A non-numeric or out-of-range decimal fails here and reaches the catch below.
                card = long.Parse(cardnum).ToString("X");
                aux = "";
                
                // Pads to an even digit count so the reversal below moves whole bytes.
                if (card.Length%2 != 0)
                {
                    card = "0" + card;
                }
                
                if (invert)
                {
                    for (int i = card.Length - 1; i > 0; i -= 2)
                    {
                        aux += (card[i - 1]);
                        aux += (card[i]);
                    }
                    aux = aux.PadRight(8, '0');
                }
                else
                {
                    aux = card;
                    aux = aux.PadLeft(8, '0');
                }
                // The prefix stays as uppercase "0X" while the hex digits are lowercased.
                aux = "0X" + aux.ToLower();

                retorno = aux;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
            return retorno;
        }
    }
}
