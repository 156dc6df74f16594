/*
 * Professional user, derived from UsuarioMed, holding specialties as ProfissionalCbo links,
 * Convenio contracts as ContratadoConvenio links and assigned secretaries as ContratadoSecretaria
 * links. Each Add method creates the link, points it back at this instance, appends it (first
 * creating the list if it is null) and returns it, with no duplicate check. Each Get method picks
 * a link by the related id, or takes the one with the lowest Id when no id is given.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Profissional : UsuarioMed, IAggregateRoot
    {
        public Profissional()
        {
            Cbos = new List<ProfissionalCbo>();
            Convenios = new List<ContratadoConvenio>();
            Secretarias = new List<ContratadoSecretaria>();
        }

        

        /// <summary>
        /// This convenience constructor registers one operator code for the given Convenio, with
        /// the default 30 RetornoDias.
        /// </summary>
        public Profissional(string nome, string codigoNaOperadora, Convenio convenio)
        {
            Nome = nome;
            Cbos = new List<ProfissionalCbo>();
            Convenios = new List<ContratadoConvenio>();
            Secretarias = new List<ContratadoSecretaria>();

            AddConvenio(convenio, codigoNaOperadora);
        }

        public ProfissionalCbo AddEspecialidade(Cbo cbo)
        {
            if (Cbos == null)
            {
                Cbos = new List<ProfissionalCbo>();
            }

            ProfissionalCbo novo = new ProfissionalCbo
            {
                Profissional = this,
                Cbo = cbo
            };
            Cbos.Add(novo);
            return novo;
        }

        /// <summary>
        /// retornoDias defaults to 30 when it is omitted.
        /// </summary>
        public ContratadoConvenio AddConvenio(Convenio convenio, string codigoNaOperadora, int retornoDias = 30)
        {
            if (Convenios == null)
            {
                Convenios = new List<ContratadoConvenio>();
            }

            ContratadoConvenio novo = new ContratadoConvenio
            {
                Contratado = this,
                Convenio = convenio,
                CodigoNaOperadora = codigoNaOperadora,
                RetornoDias = retornoDias
            };
            Convenios.Add(novo);
            return novo;
        }

        public ContratadoSecretaria AddSecretaria(Secretaria secretaria)
        {
            if (Secretarias == null)
            {
                Secretarias = new List<ContratadoSecretaria>();
            }
            
            ContratadoSecretaria novo = new ContratadoSecretaria
            {
                Contratado = this,
                Secretaria = secretaria
            };
            Secretarias.Add(novo);
            return novo;
        }

        public ContratadoConvenio GetContratadoConvenio(long? convenioId = new long?())
        {
            if (!convenioId.HasValue)
            {
                // With no id, the link with the smallest Id is returned, or null when the list is
                // empty.
                return Convenios
                    .OrderBy(x => x.Id)
                    .FirstOrDefault();
            }
            else
            {
                // Links are matched on the related Convenio's Id. The first match in list order is
                // returned, or null if none matches.
                return Convenios
                .FirstOrDefault(x => x.Convenio.Id == convenioId);
            }
        }

        /// <summary>
        /// Same selection rule as GetContratadoConvenio, applied to Cbos and matched on the related
        /// Cbo's Id.
        /// </summary>
        public ProfissionalCbo GetProfissionalCbo(long? cboId = new long?())
        {
            if (!cboId.HasValue)
			{
                return Cbos
                    .OrderBy(x => x.Id)
                    .FirstOrDefault();
            }
            else
			{
                return Cbos
                    .FirstOrDefault(x => x.Cbo.Id == cboId);
            }
        }
                              
        /// <summary>
        /// Joins the Cbo descriptions with ", " in list order, e.g. A and B give "A, B", and an
        /// empty list yields an empty string. If the text so far is blank, the next description
        /// starts the string without a separator.
        /// </summary>
        public string Especialidades()
        {
            string retorno = string.Empty;
            foreach (var especialidade in Cbos)
            {
                if (string.IsNullOrWhiteSpace(retorno))
                {
                    retorno = especialidade.Cbo.Descricao;
                }
                else
                {
                    retorno = retorno + ", " + especialidade.Cbo.Descricao;
                }
            }

            return retorno;
        }

        public Profissional GetProfissionalCodigoNaOperadora(string codigoNaOperadora)
        {
            // The method returns the result of Clone, with its Convenios narrowed to the links
            // whose CodigoNaOperadora matches exactly. A code with no match leaves that list
            // empty.
            var usuarioMed = this.Clone();
            
            usuarioMed.Convenios = usuarioMed.Convenios.Where(x => x.CodigoNaOperadora == codigoNaOperadora).ToList();

            return usuarioMed;
        }


        /// <summary>
        /// This check guards against a null Cbos, whereas Especialidades and GetProfissionalCbo
        /// read Cbos directly.
        /// </summary>
        public bool TemCbo()
        {
            return (Cbos != null) && Cbos.Any();
        }

        [TamanhoString(20)]
        public string Cpf { get; set; }

        public ConselhoProfissional ConselhoProfissional { get; set; }

        [TamanhoString(50)]
        public string NumeroConselhoProfissional { get; set; }

        public Uf UfConselho { get; set; }

        [NaoSerializarOData]
        public IList<ProfissionalCbo> Cbos { get; set; }

        [NaoSerializarOData]
        public IList<ContratadoSecretaria> Secretarias { get; set; }
    }
}
