using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Factory data for one REP. It holds the IP address, serial, MAC address, equipment type,
    /// model, firmware identifiers, reseller name and biometric reader model.
    /// </summary>
    public class ConfigFabricaREP
    {
        #region ATRIBUTOS

        /// <summary>
        /// IPAddress and MACAddress are plain strings. No format is checked, so any text is stored
        /// as given.
        /// </summary>
        String _ipAddress;
        String _serial;
        String _macAddress;
        /// <summary>
        /// An int code that reads 0 until assigned. Its meaning is not defined in this class.
        /// </summary>
        Int32 _tipoEquipamento;
        String _modeloRep;
        String _versaoProx;
        String _idMRP;
        String _idFW;
        String _nomeRevenda;
        String _descricaoModeloLB;
        /// <summary>
        /// Reads false until assigned.
        /// </summary>
        Boolean _FWInova4;


        /// <summary>
        /// A propriedade armazena o endereco IP.
        /// </summary>
        public String IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        /// <summary>
        /// A propriedade armazena o Serial
        /// </summary>
        public String Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        /// <summary>
        /// A propriedade armazena o Endereço Físico
        /// </summary>
        public String MACAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }


        /// <summary>
        ///A propriedade armazena o tipo do Equipamento
        /// </summary>
        public Int32 TipoEquipamento
        {
            get { return _tipoEquipamento; }
            set { _tipoEquipamento = value; }
        }

        /// <summary>
        ///A propriedade armazena o modelo do REP
        /// </summary>
        public String ModeloRep
        {
            get { return _modeloRep; }
            set { _modeloRep = value; }
        }

        /// <summary>
        ///A propriedade armazena a versao ProX
        /// </summary>
        public String VersaoProx
        {
            get { return _versaoProx; }
            set { _versaoProx = value; }
        }

        /// <summary>
        ///A propriedade armazena o IDMRP
        /// </summary>
        public String IDMRP
        {
            get { return _idMRP; }
            set { _idMRP = value; }
        }

        /// <summary>
        ///A propriedade armazena o IDFW
        /// </summary>
        public String IDFW
        {
            get { return _idFW; }
            set { _idFW = value; }
        }


        /// <summary>
        ///A propriedade armazena o nome da Revenda
        /// </summary>
        public String NomeRevenda
        {
            get { return _nomeRevenda; }
            set { _nomeRevenda = value; }
        }


        /// <summary>
        ///A propriedade armazena a descrição do modelo do Leitor Biomerico
        /// </summary>
        public String DescricaoModeloLB
        {
            get { return _descricaoModeloLB; }
            set { _descricaoModeloLB = value; }
        }

        /// <summary>
        ///A propriedade armazena true|false
        /// </summary>
        public Boolean FWInova4
        {
            get { return _FWInova4; }
            set { _FWInova4 = value; }
        }
        #endregion
    }
}
