/*
 * Auto-properties for a device tied to a REP via RepId; only Tecnologia is nullable, so unset it
 * reads null, not 0.
 */
using System;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class LeitorDispositivo
    {
        public LeitorDispositivo(){}

        public Int32 LeitorId { get; set; }
        public Int32 LeitorSeniorId { get; set; }
        public String Descricao { get; set; }
        public Int32 RepId { get; set; }
        public Int32 IdTecnologiaBio { get; set; }
        public Nullable<Int16> Tecnologia { get; set; }
    }
}
