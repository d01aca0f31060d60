/*
 * Builds the fixed 21-byte BioPoint card-list payload from Card. Bytes 0 to 9 hold the card code
 * as right-aligned BCD, byte 10 is zero, and byte 11 holds the message and way digits. The bytes
 * just below 14 hold the journey value, bytes 14 to 16 hold counter-access digit pairs, bytes 17
 * to 19 hold the password, and byte 20 holds the retain-in-safe flag.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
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
            byte[] retByte = new byte[BIOPOINT_CARD_LIST_SIZE];

            // Card.Code goes through Convert.ToInt64 first, so it must convert to a whole number
            // or this throws.
            byte[] convertedCard = Util.Int64ToBCD(Convert.ToInt64(Card.Code));

            Array.Reverse(convertedCard);

            byte j = 0x00; 

            for (int i = 10 - convertedCard.Length; i < 10; i++)
            {
                if (convertedCard.Length > j)
                {
                    retByte[i] = convertedCard[j];
                }
                else
                {
                    retByte[i] = 0x20;
                }

                j++;
            }

            retByte[10] = 0x00;
            // The two values are joined as text and parsed as one byte; for example, Message 1 and
            // Way 2 give "12" and so 12. A joined value above 255 throws OverflowException.
            retByte[11] = System.Convert.ToByte(Card.Message.ToString() + Card.Way.ToString());
            // Byte 11 is then replaced by the first byte of the BCD form of that number.
            retByte[11] = Util.Int64ToBCD(retByte[11])[0];

            convertedCard = Util.Int64ToBCD(Card.Jornada);

            Array.Reverse(convertedCard);

            // Right-aligns the reversed journey BCD bytes so that they end at index 13; for
            // example, two bytes land at indexes 12 and 13.
            Array.Copy(convertedCard, 0, retByte, 14 - convertedCard.Length, convertedCard.Length);
            // Each of bytes 14 to 16 joins two counter digits as text, so counters 3 and 4 give
            // the number 34, and stores the first BCD byte of the result.
            retByte[14] = Util.Int64ToBCD(System.Convert.ToInt64(Card.CounterAccess.Counter_Access1.ToString() + Card.CounterAccess.Counter_Access2.ToString()))[0];
            retByte[15] = Util.Int64ToBCD(System.Convert.ToInt64(Card.CounterAccess.Counter_Access3.ToString() + Card.CounterAccess.Counter_Access4.ToString()))[0];
            retByte[16] = Util.Int64ToBCD(System.Convert.ToInt64(Card.CounterAccess.Counter_Access5.ToString() + Card.CounterAccess.Counter_Access6.ToString()))[0];
            convertedCard = new byte[3];

            convertedCard =  Util.Int64ToBCD(Card.PassWord);

            Array.Reverse(convertedCard);

            j = 0x00;

			// Password bytes end at index 19, and a password of 0 leaves indexes 17 to 19 at zero.
			for (int i = 3 - convertedCard.Length; i < 3; i++)
			{
                if (convertedCard.Length > j && Card.PassWord != 0)
				{
                    retByte[i + 17] = convertedCard[j];
				}
				else
				{
                    retByte[i + 17] = (byte)0x00;
				}

				j++;
			}

			// 0x01 when the card is kept in the safe, otherwise 0x00.
			retByte[20] = (byte) ((Card.RetainInSafe) ? 0x01 : 0x00);

			return retByte;
        }
    }    
}
