/*
 * Message that asks for one card to be removed from a card list; GetData packs the card code into
 * a fixed 10-byte field filled from the right, and GetSize reports that length.
 */
using System;
using System.Linq;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    class GenericRemoveItemCardList : AbstractMessage
    {
        public long Code { get; set; }
        int GENERIC_REMOVE_ITEM_CARD_LIST_SIZE = 10;

        public GenericRemoveItemCardList(long codeCard) : base(MessageType.RemoveItemCardList) 
        {
            this.Code = codeCard;        
        }

        public GenericRemoveItemCardList(): base(MessageType.RemoveItemCardList)
        {
            
        }

        public override string ToString()
        {
            String retorno = "Remove Item CardList ";
            retorno += "\nId Card: " + Code.ToString();
            return retorno;
        }

        public override byte[] GetData()
        {
            // Slots that are not written stay 0, because a new byte array starts zeroed.
            byte[] ID_REMOVE_ITEM_CARD= new byte[GENERIC_REMOVE_ITEM_CARD_LIST_SIZE];
            byte[] cardCode = Util.Int64ToBCD(this.Code);
            // The converted bytes go in reverse order into the last cardCode.Length slots: with
            // three returned bytes a, b, c, the loop runs i from 7 to 9 and stores c, b, a there,
            // leaving indexes 0 to 6 as zero.
            Array.Reverse(cardCode);
            byte j = 0;
            for (int i = GENERIC_REMOVE_ITEM_CARD_LIST_SIZE - cardCode.Length; i < GENERIC_REMOVE_ITEM_CARD_LIST_SIZE; i++)
            {
                if (cardCode.Length > j)
                    ID_REMOVE_ITEM_CARD[i] = cardCode[j];
                else
                    ID_REMOVE_ITEM_CARD[i] = 0x20;
                j++;
            }

            return ID_REMOVE_ITEM_CARD;
        }

        public override int GetSize()
        {
            return GENERIC_REMOVE_ITEM_CARD_LIST_SIZE ;
        }
    }
}
