/*
 * Extends UsuarioClinic with a Cnpj and a flag for using the executing professional. It adds
 * helpers that create ContratadoConvenio and ContratadoSecretaria links pointing back to this
 * instance and attach them to its lists, and a lookup that picks one of its convenio links.
 */
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Prestador : UsuarioClinic
    {
        [TamanhoString(20)]
        public string Cnpj { get; set; }

        public bool UtilizarProfissionalExecutante { get; set; }

        /// <summary>
        /// Creates the list if it is null, then appends and returns a new link. No check prevents
        /// the same convenio from being added twice.
        /// </summary>
        public ContratadoConvenio AddConvenio(Convenio convenio, string codigoNaOperadora, int retornoDias)
        {
            if (this.Convenios == null) this.Convenios = new List<ContratadoConvenio>();

            var convenioPrestador = new ContratadoConvenio()
            {
                Contratado = this,
                Convenio = convenio,                
                CodigoNaOperadora = codigoNaOperadora,
                RetornoDias = retornoDias
            };
            this.Convenios.Add(convenioPrestador);

            return convenioPrestador;
        }

        public ContratadoSecretaria AddSecretaria(Secretaria secretaria)
        {
            if (this.Secretarias == null) this.Secretarias = new List<ContratadoSecretaria>();

            var prestadorSecretaria = new ContratadoSecretaria()
            {
                Contratado = this,
                Secretaria = secretaria
            };

            this.Secretarias.Add(prestadorSecretaria);

            return prestadorSecretaria;
        }

        /// <summary>
        /// Requires Convenios to be non-null, because it has no null guard. With an id it returns
        /// the first link whose Convenio.Id matches, or null if none does. Without an id it returns
        /// the link with the lowest Id. For example, with links whose Ids are 7 and 3 it returns
        /// the one with Id 3.
        /// </summary>
        public ContratadoConvenio GetContratadoConvenio(long? convenioId = null)
        {
            if (convenioId != null)
                return this.Convenios.FirstOrDefault(x => x.Convenio.Id == convenioId);

            return this.Convenios.OrderBy(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Starts as an empty list. AddSecretaria still recreates it if it was later set to null.
        /// </summary>
        public IList<ContratadoSecretaria> Secretarias { get; set; } = new List<ContratadoSecretaria>();
    }
}
