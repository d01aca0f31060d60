/*
 * Builds the two-byte card-configuration payload: the card ID length followed by a 1/0 flag for
 * HasChecking.
 */
using System;
using System.Windows.Forms;
using org.pelravio.brividex.watchComm.api;


namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    class MiniPointConfigureCardMessage : AbstractMessage
    {
        public const int MINIPOINT_CONFIGURE_CARD_MESSAGE_SIZE = 2;

        private uint idLength;
        private bool hasChecking;

        public uint IDLength
        {
            set
            {
                // Only 4 through 16 inclusive are accepted, so the length always fits in one byte.
                // If the setter is never called, idLength stays 0 and GetData writes 0.
                if (value >= 4 && value<=16)
                {
                    idLength = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Valid id length range is between 4 and 16.");
                }
            }
            get
            {
                return idLength;
            }
        }

        public bool HasChecking
        {
            set
            {
                hasChecking = value;
            }
            get
            {
                return hasChecking;
            }
        }

        public override byte[] GetData()
        {
            byte[] retorno = new byte[MINIPOINT_CONFIGURE_CARD_MESSAGE_SIZE];
            // The cast cannot lose data because the setter caps the value at 16; byte 1 below is
            // the flag, 1 for true and 0 for false.
            retorno[0] = (byte)idLength;
            if (hasChecking)
            {
                retorno[1] = 1;
            }
            else
            {
                retorno[1] = 0;
            }
            return retorno;
        }

        public override int GetSize()
        {
            return MINIPOINT_CONFIGURE_CARD_MESSAGE_SIZE;
        }
    }
    
}
