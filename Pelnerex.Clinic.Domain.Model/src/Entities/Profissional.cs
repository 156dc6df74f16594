/*
 * Extends UsuarioClinic with a Cpf passed through RemoveMask, ConselhoProfissional fields, a birth
 * date, and ProfissionalCbo and ContratadoSecretaria lists. AddConvenio and AddCbo create link
 * entities pointing back to this instance and append them, creating the list first if it is null.
 * GetContratadoConvenio and GetCboPrincipal read those lists back, while FirstName and LastName
 * split Nome on single spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Profissional : UsuarioClinic
    {
        private string _cpf;

        [TamanhoString(20)]
        public string Cpf
        {
            get
            {
                return _cpf;
            }
            set
            {
                // The raw value is stored only briefly, since SetCpf replaces it, so the getter
                // returns RemoveMask's result.
                _cpf = value;
                SetCpf(value);
            }
        }
        public ConselhoProfissional ConselhoProfissional { get; set; }
        [TamanhoString(50)]
        public string NumeroConselhoProfissional { get; set; }
        public Uf UfConselho { get; set; }
        public DateTime? DataNascimento { get; set; }
        public IList<ProfissionalCbo> Cbos { get; set; } = new List<ProfissionalCbo>();
        public IList<ContratadoSecretaria> Secretarias { get; set; } = new List<ContratadoSecretaria>();

        public Profissional()
        {

        }


        private void SetCpf(string value)
        {
            _cpf = value.RemoveMask();
        }

        public ContratadoConvenio AddConvenio(Convenio convenio, string codigoNaOperadora, int retornoDias = 0)
        {
            if (this.Convenios == null)
            {
                this.Convenios = new List<ContratadoConvenio>();
            }

            ContratadoConvenio contratadoConvenio = new ContratadoConvenio()
            {
                Contratado = this,
                Convenio = convenio,
                CodigoNaOperadora = codigoNaOperadora,
                RetornoDias = retornoDias
            };

            this.Convenios.Add(contratadoConvenio);

            return contratadoConvenio;
        }

        /// <summary>
        /// With an id, returns the first link whose Convenio.Id matches, or null if none does.
        /// Without an id, returns the link with the lowest Id. Convenios must already be non-null
        /// here.
        /// </summary>
        public ContratadoConvenio GetContratadoConvenio(long? convenioId = null)
        {
            if (convenioId != null)
            {
                return this.Convenios.FirstOrDefault(x => x.Convenio.Id == convenioId);
            }

            return this.Convenios.OrderBy(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// With two or more entries, only an entry flagged Principal is returned, otherwise null.
        /// With exactly one entry, that entry is returned even if unflagged, and with none the
        /// result is null.
        /// </summary>
        public Cbo GetCboPrincipal()
        {
            if (this.Cbos.Count > 1)
            {
                return this.Cbos.FirstOrDefault(x => x.Principal)?.Cbo;
            }

            return this.Cbos.FirstOrDefault()?.Cbo;
        }

        /// <summary>
        /// Returns everything before the last space-separated word. "Ana Maria Souza" gives "Ana
        /// Maria", and a single word returns the whole name.
        /// </summary>
        public string FirstName()
        {
            if (string.IsNullOrWhiteSpace(this.Nome))
            {
                return null;
            }

            string[] parts = this.Nome.Split(" ");

            if (parts.Length == 1)
            {
                return this.Nome;
            }

            return string.Join(" ", parts.Take(parts.Length - 1));
        }

        /// <summary>
        /// Returns the last space-separated word, or null for a one-word name. A trailing space
        /// leaves an empty last part, so "Ana " gives an empty string.
        /// </summary>
        public string LastName()
        {
            if (string.IsNullOrWhiteSpace(this.Nome))
            {
                return null;
            }

            string[] parts = this.Nome.Split(" ");

            if (parts.Length == 1)
            {
                return null;
            }

            return parts.LastOrDefault();
        }

        /// <summary>
        /// Principal stays false on the new link. Once there are two or more entries,
        /// GetCboPrincipal returns null until one of them is flagged.
        /// </summary>
        public void AddCbo(Cbo cbo)
        {
            if (this.Cbos == null)
            {
                this.Cbos = new List<ProfissionalCbo>();
            }

            ProfissionalCbo cboProfissional = new ProfissionalCbo()
            {
                Profissional = this,
                Cbo = cbo
            };

            this.Cbos.Add(cboProfissional);
        }
    }
}
