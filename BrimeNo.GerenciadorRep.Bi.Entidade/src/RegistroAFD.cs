using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// One punch-log (AFD) record from a REP. It has no behaviour; it only carries values between
    /// layers.
    /// </summary>
    public class RegistroAFD
    {
        public RegistroAFD()
        {
        }

        #region ATRIBUTOS



        private Int32 _idRegistroAFD;
        private Int32 _nsr;
        /// <summary>
        /// Kept as text rather than DateTime, so no parsing or date check happens here. A malformed
        /// value is stored as given.
        /// </summary>
        private String _dtRegistro;
        private Int32 _tipoRegistro;
        private String _dadosRegistro;
        private Int32 _repId;
        private String _CPFResponsavel;
        private Int32 leitorSenior;

        /// <summary>
        /// A new record starts unprocessed (false).
        /// </summary>
        private bool processado;

        #endregion


        #region PROPRIEDADES

        /// <summary>
        /// A propriedade armazena um identificador do registro AFD
        /// </summary>
        public Int32 idRegistroAFD
        {
            get { return _idRegistroAFD; }
            set { _idRegistroAFD = value; }
        }

        /// <summary>
        /// A propriedade armazena o NSR do registro
        /// </summary>
        public Int32 NSR
        {
            get { return _nsr; }
            set { _nsr = value; }
        }
        /// <summary>
        /// A propriedade armazena a data do registro no formato YYYYMMDD
        /// </summary>
        public String dtRegistro
        {
            get { return _dtRegistro; }
            set { _dtRegistro = value; }
        }
        /// <summary>
        /// A propriedade armazena o tipo do registro
        /// </summary>
        public Int32 tipoRegistro
        {
            get { return _tipoRegistro; }
            set { _tipoRegistro = value; }
        }
        /// <summary>
        /// A propriedade armazena os dados do registro AFD
        /// </summary>
        public String dadosRegistro
        {
            get { return _dadosRegistro; }
            set { _dadosRegistro = value; }
        }

        /// <summary>
        /// A propriedade armazena o Id do REP para o qual o registro é referente
        /// </summary>
        public Int32 RepId
        {
            get { return _repId; }
            set { _repId = value; }
        }




        /// <summary>
        /// A propriedade armazena o CPF do responsavel pelo registro
        /// </summary>
        public String CPFResponsavel
        {
            get { return _CPFResponsavel; }
            set { _CPFResponsavel = value; }
        }

        public int LeitorSenior
        {
            get { return leitorSenior; }
            set { leitorSenior = value; }
        }
        public Boolean Processado
        {
            get { return processado; }
            set { processado = value; }
        }
        /// <summary>
        /// Reads DateTime.MinValue until assigned. Code that checks whether a record was ever sent
        /// should compare against that value.
        /// </summary>
        public DateTime UltimoEnvioSenior { get; set; }

        #endregion
    }
}
