/*
 * Reads an employee-registration line and rewrites it with a CPF in place of the 12-character pis
 * field. The CPF is chosen in order. If pis starts with "8", it comes from formarCPF. Otherwise,
 * if ValidaCPF accepts the last 11 characters, those characters are used. Otherwise it comes from
 * the employee in lstEmpregado whose Pis, with dots and dashes removed, equals pis. When that
 * lookup finds nobody, or finds no CPF of at least 11 characters, erro gets a message and
 * pis.Substring(1) is used, so the line is still produced.
 */
using System;
using System.Linq;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Entidade.AFD
{
    public class AFDRegistroEmpregado : AFDAbstract
    {
        public DateTime dataGravacao { get; set; }
        public string tipoOperacao { get; set; }
        public string pis { get; set; }
        public string nomeEmpregado { get; set; }
        public override void formarObjeto(string linha)
        {
            // Needs at least 87 characters: time at 10–21, operation at 22, pis at 23–34 and name
            // at 35–86.
            dataGravacao = extrairDataHora(linha.Substring(10, 12));
            tipoOperacao = linha.Substring(22, 1);
            pis = linha.Substring(23, 12);
            nomeEmpregado = linha.Substring(35, 52);
        }

        public override string formarAFD671()
        {
            Empregado emp;
            if (pis.Substring(0, 1) == "8")
            {
                emp = new Empregado();
                emp.Cpf = formarCPF(pis.Substring(0));
            }
            else if (ValidaCPF(pis.Substring(1)))
            {
                emp = new Empregado();
                emp.Cpf = pis.Substring(1); ;

            }
            else
            {
                // The match is exact, so a stored Pis must have the same 12 digits, leading zeros
                // included, once its dots and dashes are removed.
                emp = lstEmpregado.Find(a => a.Pis.Replace(".", "").Replace("-", "") == pis);
                if (emp == null)
                {
                    erro = $"O empregado de pis {pis} não está cadastrado, você precisa cadastrar este empregado para gerar o arquivo corretamente";
                    emp = new Empregado();
                    emp.Cpf = pis.Substring(1);
                }
                else if (emp.Cpf == null || emp.Cpf.Length < 11)
                {
                    erro = $"O empregado de pis {pis} nome {nomeEmpregado} não possuí CPF cadastrado, você precisa cadastrar este empregado para gerar o arquivo corretamente";
                    // A CPF that is null or shorter than 11 characters is replaced here, so the
                    // PadLeft below never sees null on this path.
                    emp.Cpf = pis.Substring(1);
                }

            }


            StringBuilder strL = new StringBuilder();
            strL.Append(nsr);
            strL.Append(tipo.ToString());
            strL.Append(dataGravacao.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            strL.Append(tipoOperacao);
            // For example, pis "012345678901" gives Substring(1) "12345678901", which is already
            // 11 digits and passes unchanged.
            strL.Append(emp.Cpf.PadLeft(11, '0'));
            strL.Append(" ");
            strL.Append(nomeEmpregado.PadRight(52));
            strL.Append("    ");
            strL.Append(cpfResponsavel.PadLeft(11, '0'));
            // The CRC16 is computed over every preceding field, from nsr through cpfResponsavel.
            strL.Append(CRC16(strL.ToString()));

            return strL.ToString();
        }
    }
}
