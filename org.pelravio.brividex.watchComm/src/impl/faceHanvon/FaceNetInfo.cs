namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    /// <summary>
    /// Informações da Rede para FaceHanvon
    /// </summary>
    internal class FaceNetInfo
    {
        /// <summary>
        /// Atributo que armazena o IP par FaceHanvon
        /// </summary>
        private string _ip;
        /// <summary>
        /// Atributo que armazena a mascara de rede par FaceHanvon
        /// </summary>
        private string _mask;
        /// <summary>
        /// Atributo que armazena o gateway de rede par FaceHanvon
        /// </summary>
        private string _gateway;
        /// <summary>
        /// Atributo que armazena a chave de comunicação par FaceHanvon
        /// </summary>
        private string _commukey;

        /// <summary>
        /// Chave de Comuinicação de FaceHanvon
        /// </summary>
        public string Commukey
        {
            get { return _commukey; }
            set { _commukey = value; }
        }
        /// <summary>
        /// Gateway de FaceHanvon
        /// </summary>
        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }
        /// <summary>
        /// Máscara de Rede de FaceHanvon
        /// </summary>
        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }
        /// <summary>
        /// IP do FaceHanvon
        /// </summary>
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        /// <summary>
        /// The empty constructor leaves all four strings null until they are set.
        /// </summary>
        public FaceNetInfo()
        { }
    }



}
