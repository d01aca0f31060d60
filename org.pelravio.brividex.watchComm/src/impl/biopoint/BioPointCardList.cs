/*
 * Builds the 21-byte BioPoint card record from the Card inherited from AbstractCardList: card
 * code, a zero template byte, a byte combining message and way, the journey, three counter bytes,
 * the password and a retain flag. GetSize reports the same 21.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{ 
    /// <summary>
    /// Summary description for BioPointCardList.
    /// </summary>
    [Guid("87115F94-9FB9-47eb-8D7D-7CC385500817")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class BioPointCardList : AbstractCardList
    {
        public const int BIOPOINT_CARD_LIST_SIZE = 21;
   
        public override int GetSize()
        {
            return BIOPOINT_CARD_LIST_SIZE;
        }

        public override byte[] GetData()
        {
            byte[] cardListArea = new byte[BIOPOINT_CARD_LIST_SIZE];

            // Card.Code must convert to a 64-bit integer; its reversed encoding is written
            // right-aligned so its last byte lands at index 9, with zeros from the new array to
            // its left.
            byte[] bcdCardCode = Util.Int64ToBCD(System.Convert.ToInt64(Card.Code));
            Array.Reverse(bcdCardCode);
            byte x = 0;
            for (int i = 10 - bcdCardCode.Length; i < 10; i++)
            {
                if (bcdCardCode.Length > x)
                {
                    cardListArea[i] = bcdCardCode[x];
                }
                else
                {
                    cardListArea[i] = 0x20;//espaço
                }
                x++;
            }

            // TEMPLATE
            cardListArea[10]=0x00;
            
            // # identificador cartão                                                
            cardListArea[11] = System.Convert.ToByte(Card.Message.ToString() + Card.Way.ToString());
            // Message and Way are joined as text and read as one number, so 1 and 2 give "12"; 12
            // then goes through Util.Int64ToBCD and its first byte replaces the raw value. A
            // joined value above 255 makes Convert.ToByte throw.
            cardListArea[11] = Util.Int64ToBCD(cardListArea[11])[0];

            //# Jornada
            bcdCardCode = Util.Int64ToBCD(Card.Jornada);
            Array.Reverse(bcdCardCode);
            // The reversed journey encoding is copied so that its last byte lands at index 13.
            Array.Copy(bcdCardCode, 0, cardListArea, (14 - bcdCardCode.Length), bcdCardCode.Length);

            // Contador
            cardListArea[14] = Util.Int64ToBCD(System.Convert.ToInt64(Card.CounterAccess.Counter_Access1.ToString() + Card.CounterAccess.Counter_Access2.ToString()))[0];
            // Each counter byte joins two counters as text, in the same way that byte 14 comes
            // from Counter_Access1 and Counter_Access2.
            cardListArea[15] = Util.Int64ToBCD(System.Convert.ToInt64(Card.CounterAccess.Counter_Access3.ToString() + Card.CounterAccess.Counter_Access4.ToString()))[0];
            cardListArea[16] = Util.Int64ToBCD(System.Convert.ToInt64(Card.CounterAccess.Counter_Access5.ToString() + Card.CounterAccess.Counter_Access6.ToString()))[0];

            #region Senha
            bcdCardCode = new byte[3];
            bcdCardCode = Util.Int64ToBCD(Card.PassWord);
            Array.Reverse(bcdCardCode);
            x = 0;
            // The password goes right-aligned into bytes 17 to 19; a password of 0 leaves all
            // three bytes as zero.
            for (int i = 3 - bcdCardCode.Length; i < 3; i++)
            {
                if (bcdCardCode.Length > x && Card.PassWord != 0)
                {
                    cardListArea[i+17] = bcdCardCode[x];
                }
                else
                {
                    cardListArea[i+17] = 0x00;
                }
                x++;
            }
            #endregion

            // # Retém na urna
            cardListArea[20] = (Card.RetainInSafe == true) ? (byte)0x01 : (byte)0x00;

            return cardListArea;
        }
    }
}
