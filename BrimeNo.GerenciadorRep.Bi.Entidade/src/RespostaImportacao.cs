using System;
using System.Collections.Generic;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    /// <summary>
    /// Summary of one employee import. It holds the outcome, the import, change and delete
    /// counters, the line and field flagged with an error, and the lists of rejected PIS and CPF
    /// values.
    /// </summary>
    public class RespostaImportacao
    {
        #region ATRIBUTOS
        TipoResposta _status;
        /// <summary>
        /// The counters start at 0 and are filled by the importer. Nothing here ties them to the
        /// number of lines read.
        /// </summary>
        Int32 _numeroEmpregadosImportados;
        Int32 _numeroEmpregadosAlterados;
        Int32 _numeroEmpregadosExcluidos;
        /// <summary>
        /// Both line numbers read 0 until assigned. This class does not define whether line
        /// numbering starts at 0 or 1.
        /// </summary>
        Int32 _linhaComErro;
        Int32 _linhaRepetida;
        /// <summary>
        /// An enum field, so it reads the TipoCampoLinha member with value 0 until assigned.
        /// </summary>
        TipoCampoLinha _campoComErro;




        /// <summary>
        /// A propriedade armazena o status de resposta  da importacao
        /// </summary>
        public TipoResposta Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// A propriedade armazena a quantidade de empregados importados durante a importacao
        /// </summary>
        public Int32 NumeroEmpregadosImportados
        {
            get { return _numeroEmpregadosImportados; }
            set { _numeroEmpregadosImportados = value; }
        }
        /// <summary>
        /// A propriedade armazena a quantidade de empregados alterados durante a importacao
        /// </summary>
        public Int32 NumeroEmpregadosAlterados
        {
            get { return _numeroEmpregadosAlterados; }
            set { _numeroEmpregadosAlterados = value; }
        }
        /// <summary>
        /// A propriedade armazena a quatidade de empregados excluidos durante a importacao
        /// </summary>
        public Int32 NumeroEmpregadosExcluidos
        {
            get { return _numeroEmpregadosExcluidos; }
            set { _numeroEmpregadosExcluidos = value; }
        }
        /// <summary>
        /// A propriedade armazena o numero da linha onde foi encontrado o erro durante a leitura do arquivo texto recebido na importacao
        /// </summary>
        public Int32 LinhaComErro
        {
            get { return _linhaComErro; }
            set { _linhaComErro = value; }
        }
        /// <summary>
        /// A propriedade armazena o numero da linha onde foi encontrado o erro related (CPF $ PIS) durante a leitura do arquivo texto recebido na importacao
        /// </summary>
        public Int32 LinhaRepetida
        {
            get { return _linhaRepetida; }
            set { _linhaRepetida = value; }
        }
        /// <summary>
        /// A propriedade armazena o campo onde foi encontrado o erro durante a leitura do arquivo texto recebido na importacao
        /// </summary>
        public TipoCampoLinha CampoComErro
        {
            get { return _campoComErro; }
            set { _campoComErro = value; }
        }
        /// <summary>
        /// A propriedade armazena a lista com os PIS invalidos caso aconteca
        /// </summary>
        public List<string> LstPisInvalidos
        {
            get { return _lstPisInvalidos; }
            set { _lstPisInvalidos = value; }
        }
        /// <summary>
        /// A propriedade armazena a lista com os CPF invalidos caso aconteca
        /// </summary>
        public List<string> LstCpfInvalidos
        {
            get { return _lstCpfInvalidos; }
            set { _lstCpfInvalidos = value; }
        }
        /// <summary>
        /// Both lists are created together with the object, so callers can add to them without a
        /// null check. They become null only if a setter is given null.
        /// </summary>
        private List<string> _lstPisInvalidos = new List<string>();
        private List<string> _lstCpfInvalidos = new List<string>();


        #endregion
    }
}
