/*
 * Flat report row that places an employee's identity (name, PIS, CPF) beside the employer's
 * company name, CNPJ/CPF and CEI, so one row carries both without further lookups. Every member is
 * a plain get/set over a private field with no checks. The four numeric identifiers are UInt64 and
 * string fields start as null.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RelatorioEmpregados
    {
        Int32 _empregadoId;
        String _nome;
        String _pis;
        String _cpf;
        /// <summary>
        /// Cartao, CartaoBarras, CartaoProx and Teclado are UInt64, so an unset number reads as 0
        /// and negative values cannot be stored.
        /// </summary>
        UInt64 _cartao;
        String _empregadorRazaoSocial;
        /// <summary>
        /// One string holds either a CNPJ or a CPF; nothing here records which of the two it is.
        /// </summary>
        String _empregadorCNPJCPF;
        String _empregadorCEI;
        UInt64 _cartaoBarras;
        UInt64 _cartaoProx;
        UInt64 _teclado;
        /// <summary>
        /// Rep is text here, unlike the integer RepId used by LeitorDispositivo and RegistroAFD.
        /// </summary>
        String _rep;

        public RelatorioEmpregados() { }


        public Int32 EmpregadoId
        {
            get { return _empregadoId; }
            set { _empregadoId = value; }
            
        }

        public String Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public String Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        public String Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
        }

        public UInt64 Cartao
        {
            get { return _cartao; }
            set { _cartao = value; }
        }
        public UInt64 CartaoBarras
        {
            get { return _cartaoBarras; }
            set { _cartaoBarras = value; }
        }
        public UInt64 CartaoProx
        {
            get { return _cartaoProx; }
            set { _cartaoProx = value; }
        }
        public UInt64 Teclado
        {
            get { return _teclado; }
            set { _teclado = value; }
        }

        public String EmpregadorRazaoSocial
        {
            get { return _empregadorRazaoSocial; }
            set { _empregadorRazaoSocial = value; }
        }

        public String EmpregadorCNPJCPF
        {
            get { return _empregadorCNPJCPF; }
            set { _empregadorCNPJCPF = value; }
        }

        public String EmpregadorCEI
        {
            get { return _empregadorCEI; }
            set { _empregadorCEI = value; }
        }

        public String Rep
        {
            get { return _rep; }
            set { _rep = value; }
        }
    }
}
