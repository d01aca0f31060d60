/*
 * Carries the outcome for one employee: a Pis string, a MsgInclusao text and an integer Retorno
 * code, all settable after construction.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class ResultadoAtualizacaoEmpregados
    {

        #region Variáveis, Propriedades e Construtores

        private string _pis;
        private string _msgInclusao;
        private int _retorno;

        public ResultadoAtualizacaoEmpregados()
        {
            
        }

        /// <summary>
        /// The arguments are assigned out of field order: statusProcesso goes to MsgInclusao, pis
        /// to Pis and IDMenssagem to Retorno. No value is checked, so nulls pass through unchanged.
        /// </summary>
        public ResultadoAtualizacaoEmpregados(string statusProcesso, string pis, int IDMenssagem)
        {
            _msgInclusao = statusProcesso;
            _pis = pis;
            _retorno = IDMenssagem;
        }

        public string Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        public string MsgInclusao
        {
            get { return _msgInclusao; }
            set { _msgInclusao = value; }
        }

        public int Retorno
        {
            get { return _retorno; }
            set { _retorno = value; }
        }

        #endregion
    }
}
