/*
 * Holds an equipment's network address, serial, MAC address, model, firmware identifiers and
 * reseller name as a plain data object, with no behaviour of its own. Each public property reads
 * and writes its own private field directly, with no validation, conversion or shared state.
 * Callers fill it through the setters in any order.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ConfigFabricaREP
    {
        private String _ipAddress;
		public String IPAddress
		{
			get { return _ipAddress; }
			set { _ipAddress = value; }
		}
		private String _serial;
		
		public String Serial
		{
			get { return _serial; }
			set { _serial = value; }
		}
		private String _macAddress;

        public String MACAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }
		/// <summary>
		/// An int, so an instance that never sets it reports 0 rather than null.
		/// </summary>
		private int _tipoEquipamento;
		
		public int TipoEquipamento
		{
			get { return _tipoEquipamento; }
			set { _tipoEquipamento = value; }
		}
		private String _modeloRep;

        public String ModeloRep
        {
            get { return _modeloRep; }
            set { _modeloRep = value; }
        }
		private String _versaoProx;
		
		public String VersaoProx
		{
			get { return _versaoProx; }
			set { _versaoProx = value; }
		}
		private String _idMRP;
		
		public String IDMRP
		{
			get { return _idMRP; }
			set { _idMRP = value; }
		}
		private String _idFW;
		
		public String IDFW
		{
			get { return _idFW; }
			set { _idFW = value; }
		}
		private String _nomeRevenda;
		
		public String NomeRevenda
		{
			get { return _nomeRevenda; }
			set { _nomeRevenda = value; }
		}
		private String _descricaoModeloLB;
		
		public String DescricaoModeloLB
		{
			get { return _descricaoModeloLB; }
			set { _descricaoModeloLB = value; }
		}
		/// <summary>
		/// Starts false until set, so an unset flag cannot be told apart from an explicit false.
		/// </summary>
		private Boolean _FWInova4;
		
		public Boolean FWInova4
		{
			get { return _FWInova4; }
			set { _FWInova4 = value; }
		}
	
    }
}
