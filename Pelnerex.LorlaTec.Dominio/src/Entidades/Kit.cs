/*
 * A kit bundles procedures and exams under a Codigo tagged Unico and a Descricao. KitProcedimento
 * and KitExame rows point back to it through their Kit property. UsuarioMed and Sinonimo are
 * optional.
 */
using System.Collections.Generic;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Fenbetec.Dominio.Agregacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Kit : EntidadeBase, IAggregateRoot
    {
        public Kit() { }

        [Obrigatorio, TamanhoString(10), Unico(false), ExibirAuditoria]
        public string Codigo { get; set; }

        [Obrigatorio, TamanhoString(100)]
        public string Descricao { get; set; }

        /// <summary>
        /// The constructor does not initialise this list or Exames, so both stay null until
        /// something assigns them.
        /// </summary>
        [NaoSerializarOData]
        public IList<KitProcedimento> Procedimentos { get; set; }

        [NaoSerializarOData]
        public IList<KitExame> Exames { get; set; }

        public UsuarioMed UsuarioMed { get; set; }
        [TamanhoString(100)]
        public string Sinonimo { get; set; }
    }
}
