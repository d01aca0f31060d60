using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Activation message.
    /// </summary>
    class GenericActivation : AbstractMessage
    {
        /// <summary>
        /// Message size in bytes
        /// </summary>
        public const int GENERIC_ACTIVATION_MESSAGE_SIZE = 2;

        private bool active; // ativo/desativado
        private bool controlled; // Controlado pelo DMP light/DMP
        // Getters e setters
        public bool Active
        {
            set { active = value; }
            get { return active; }
        }


        public bool Controlled
        {
            set { controlled = value; }
            get { return controlled; }
        }


        #region Constructors

        /// <summary>
        /// Constructor using parameters
        /// </summary>
        /// <param name="active">Watch state</param>
        /// <param name="controlled">Control information</param>
        public GenericActivation(bool active, bool controlled)
            : base(MessageType.Activation)
        {
            this.active = active;
            this.controlled = controlled;
        }

        /// <summary>
        /// Constructor using no parameters.
        /// </summary>
        public GenericActivation()
            : base(MessageType.Activation)
        {
        }
        #endregion

        /// <summary>
        /// Only the active flag is printed; controlled is left out.
        /// </summary>
        public override string ToString()
        {
            String returnString = "Activation ";

            returnString += "\nActive: " + active.ToString();

            return returnString;
        }



        /// <summary>
        /// Two bytes, each 1 or 0: byte 0 is the active flag, byte 1 is the controlled flag.
        /// </summary>
        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_ACTIVATION_MESSAGE_SIZE];

            if (active)
            {
                data[0] = (byte)1;
            }
            else
            {
                data[0] = (byte)0;
            }
            

            if (controlled)
            {
                data[1] = (byte)1;
            }
            else
            {
                data[1] = (byte)0;
            }
            

            return data;
        }


        /// <summary>
        /// Gets the size of the message packet
        /// </summary>
        /// <returns>Message's packet size</returns>
        public override int GetSize()
        {
            return GENERIC_ACTIVATION_MESSAGE_SIZE;
        }
    }
}
