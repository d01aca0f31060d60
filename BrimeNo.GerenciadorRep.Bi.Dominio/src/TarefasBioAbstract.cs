using System.Collections.Generic;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Base of the tasks that handle biometric users as a list: the caller loads the list and the
    /// process, starts it, and reads the processed list back after the final notification.
    /// </summary>
    public abstract class TarefasBioAbstract : TarefaAbstrata
    {
        protected ProcessoTemplates _processo = ProcessoTemplates.NENHUM_PROCESSO;
        protected List<UsuarioBio> _listaParaProcessar = new List<UsuarioBio>();
        protected List<UsuarioBio> _listaProcessada = new List<UsuarioBio>();

        public void CarregaListaSdkParaProcessar(ProcessoTemplates processo, List<UsuarioBio> lista)
        {
            _processo = processo;
            _listaParaProcessar = new List<UsuarioBio>(lista);
        }

        public void CarregaListaSdkProcessada(ref List<UsuarioBio> lista, ProcessoTemplates processo)
        {
            if (processo == _processo)
            {
                lista = new List<UsuarioBio>(_listaProcessada);
            }
        }

        public void IniciarProcesso(ProcessoTemplates processo)
        {
            _processo = processo;
            IniciarProcesso();
        }
    }
}
