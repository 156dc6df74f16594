/*
 * A reference entry with a code, a Sigla of at most 20 characters and a Nome, each tagged
 * Unico(false).
 */
using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ConselhoProfissional : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public ConselhoProfissional()
        {
        }

        [Obrigatorio]
        [Unico(false)]
        public int Codigo { get; set; }
        
        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(20)]
        [ExibirAuditoria]
        public string Sigla { get; set; }

        [Obrigatorio]
        [Unico(false)]
        [TamanhoString(255)]
        public string Nome { get; set; }

        public bool isCRM()
        {
            // ToUpper makes the check ignore case, so "crm" matches; a null Sigla throws here.
            return Sigla.ToUpper() == "CRM";
        }
    }
}
