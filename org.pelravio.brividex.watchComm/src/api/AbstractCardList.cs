namespace org.pelravio.brividex.watchComm.api {
    using org.pelravio.brividex.watchComm.business;

    using System.Runtime.InteropServices;

    /// <summary>
    /// Abstract to manage a card list.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("D971B90E-FE20-4a03-971F-6AC489931947")]
    public abstract class AbstractCardList : AbstractMessage {

        /// <summary>
        /// Card
        /// </summary>
        private Card _Card;

        /// <summary>
        /// Card
        /// </summary>
        public Card Card {
            // The card is stored as given. The parameterless constructor leaves it null.
            get { return _Card; }
            set { _Card = value; }
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        protected AbstractCardList() {
        }
    }
}
