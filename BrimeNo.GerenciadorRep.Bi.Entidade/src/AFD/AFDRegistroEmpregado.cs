/*
 * Reads an employee record line, works out a CPF for the employee and writes the record in another
 * fixed-width layout ended by a CRC16 value. formarAFD671 needs pis and nomeEmpregado from
 * formarObjeto, and it needs lstEmpregado when the CPF has to be looked up.
 */
using System;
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
            // The line must hold at least 87 characters: pis is the 12 characters at 23 and the
            // name is the 52 at 35.
            dataGravacao = extrairDataHora(linha.Substring(10, 12));
            tipoOperacao = linha.Substring(22, 1);
            pis = linha.Substring(23, 12);
            nomeEmpregado = linha.Substring(35, 52);
        }

        public override string formarAFD671()
        {
            Empregado empregadoLocal;
            // A leading 8 sends the whole 12-character pis to formarCPF. Otherwise its last 11
            // characters are checked as a CPF with ValidaCPF.
            if (pis.Substring(0, 1) == "8")
            {
                empregadoLocal = new Empregado();
                empregadoLocal.Cpf = formarCPF(pis.Substring(0));
            }
            else if (ValidaCPF(pis.Substring(1)))
            {
                empregadoLocal = new Empregado();
                empregadoLocal.Cpf = (pis.Substring(1)); 
            }
            else
            {
                // The stored Pis, with dots and dashes removed, must equal the raw 12-character
                // field. If no employee matches, or the match has a CPF under 11 characters, erro
                // is set and the last 11 characters of pis are used as the CPF. The line is still
                // built. In the second case, the employee object held in lstEmpregado gets that
                // Cpf.
                empregadoLocal = lstEmpregado.Find(a => a.Pis.Replace(".", "").Replace("-", "") == pis);
                if (empregadoLocal == null)
                {
                    erro = string.Format("O empregado de pis {0} não está cadastrado, você precisa cadastrar este empregado para gerar o arquivo corretamente", pis);
                    empregadoLocal = new Empregado();
                    empregadoLocal.Cpf = (pis.Substring(1));
                }
                else if(empregadoLocal.Cpf == null || empregadoLocal.Cpf.Length < 11)
                {
                    erro = string.Format("O empregado de pis {0} nome {1} não possuí CPF cadastrado, você precisa cadastrar este empregado para gerar o arquivo corretamente", pis, nomeEmpregado);
                    empregadoLocal.Cpf = (pis.Substring(1));
                }
            }
            StringBuilder sbRetorno = new StringBuilder();
            sbRetorno.Append(nsr);
            sbRetorno.Append(tipo.ToString()) ;
            sbRetorno.Append(dataGravacao.ToString("yyyy-MM-ddTHH:mm:00") + gmt);
            sbRetorno.Append(tipoOperacao);
            sbRetorno.Append(empregadoLocal.Cpf.PadLeft(11, '0'));
            sbRetorno.Append(" ");
            sbRetorno.Append(nomeEmpregado.PadRight(52));
            sbRetorno.Append("    ");
            sbRetorno.Append(cpfResponsavel.PadLeft(11, '0'));
            sbRetorno.Append(CRC16(sbRetorno.ToString()));
            return sbRetorno.ToString();
        }
    }
}
