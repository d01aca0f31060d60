/*
 * Holds a name, a description and an employee id. The constructor starts both strings empty and
 * the id at zero, so the getters return non-null strings unless a caller sets null. The setters
 * check nothing.
 */
namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class EmpregadosInvalidos
    {
        private string _nome;
        private string _descricao;
        private int _empregadoId;

        public EmpregadosInvalidos()
        {
            _nome = string.Empty;
            _descricao = string.Empty;
            _empregadoId = 0;
        }

        public string Nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
            }
        }
        public string Descricao
        {
            get
            {
                return _descricao;
            }
            set
            {
                _descricao = value;
            }
        }
        public int empregadoId
        {
            get
            {
                return _empregadoId;
            }
            set
            {
                _empregadoId = value;
            }
        }
    }

}
