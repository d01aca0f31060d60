using org.pelravio.brividex.watchComm.business;
using System.Text;
using System;


using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// This class implements the card configuration message
    /// </summary>
    internal class GenericSetConfigureCard : AbstractMessage
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public GenericSetConfigureCard(int idLenghtMinimum, int idLenghtMaximum, bool way, bool hasChecking)
            : base(MessageType.ConfigureCard)
        {
            this.idLenghtMinimum = idLenghtMinimum;
            this.idLenghtMaximum = idLenghtMaximum;
            this.way = way;
            this.hasChecking = hasChecking;
            this.formato = (way ? "V" : "") + new string('O', idLenghtMinimum) + new string('I', idLenghtMaximum - idLenghtMinimum) + (hasChecking ? "C" : "");
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public GenericSetConfigureCard()
            : base(MessageType.ConfigureCard)
        {
        }

        #region properties
        private int GENERIC_SET_CONFIGURE_CARD_SIZE;
        int idLenghtMaximum;
        int idLenghtMinimum;
      
        bool hasChecking;
        bool way;
        string formato;

        public int IdLenghtMinimum
        {
            get { return idLenghtMinimum; }
            set { idLenghtMinimum = value; }
        }
        public int IdLenghtMaximum
        {
            get { return idLenghtMaximum; }
            set { idLenghtMaximum = value; }
        }
        public bool HasChecking
        {
            get { return hasChecking; }
            set { hasChecking = value; }
        }
        public bool Way
        {
            get { return way; }
            set { way = value; }
        }
        public string Formato
        {
            get { return formato; }
            set { formato = value; }
        }
        #endregion

        /// <summary>
        /// Convert to string object
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            string msg = "Configurantion Card";
            msg += "\nId Lenght Minimum the Card: " + (this.idLenghtMinimum).ToString();
            msg += "\nId Lenght Maximum the Card: " + (this.idLenghtMaximum).ToString();
            msg += "\nHas Checking: " + (this.hasChecking).ToString();
            msg += "\nWay Checking: " + (this.way).ToString();
            return msg;
        }

        /// <summary>
        /// Retrieves the serialization representation of the message.
        /// </summary>
        /// <returns>The serialization representation of the message.</returns>
        public override byte[] GetData()
        {
            byte[] _generic_set_configure_card;

            // The output is one byte per character of Formato; the four-argument constructor
            // builds it from its fields, and after the parameterless one Formato must be set
            // before GetData or GetSize, or a NullReferenceException follows.
            _generic_set_configure_card = new byte[formato.Length];

            for (int i = 0; i < formato.Length; i++)
            {
                // Only the first ASCII byte of each character is kept; characters outside ASCII
                // become '?'.
                _generic_set_configure_card[i] = Encoding.ASCII.GetBytes(Formato.Substring(i, 1))[0];
            }
            this.GENERIC_SET_CONFIGURE_CARD_SIZE = formato.Length;
            return _generic_set_configure_card;
        }

        /// <summary>
        /// Gets the message size
        /// </summary>
        /// <returns></returns>
        public override Int32 GetSize()
        {
            // The size is recomputed from Formato on every call so it matches what GetData
            // produces.
            GENERIC_SET_CONFIGURE_CARD_SIZE = formato.Length;
            return GENERIC_SET_CONFIGURE_CARD_SIZE;
        }
    }
}
