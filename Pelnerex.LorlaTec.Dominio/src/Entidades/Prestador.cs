/*
 * Domain aggregate for a provider, extending UsuarioMed with a Cnpj, lists of ContratadoConvenio
 * and ContratadoSecretaria that the constructor starts empty, and service groups and stocks. The
 * Add methods link a new item back to this provider and append it. The query methods join
 * service-group descriptions, pick one convenio link by id or by lowest Id, and return a Clone
 * whose Convenios are filtered to one operator code.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Validacoes;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Prestador : UsuarioMed, IAggregateRoot
    {
        public Prestador() : base()
        {
            Convenios = new List<ContratadoConvenio>();
            Secretarias = new List<ContratadoSecretaria>();
        }

        /// <summary>
        /// Inclui novo convênio para o prestador.
        /// </summary>
        public ContratadoConvenio AddConvenio(Convenio convenio, string codigoNaOperadora, int retornoDias)
        {
            // Recreates the list if it was set to null; no duplicate check is made.
            if (Convenios == null)
                Convenios = new List<ContratadoConvenio>();

            var c = new ContratadoConvenio() { Contratado = this, Convenio = convenio, CodigoNaOperadora = codigoNaOperadora, RetornoDias = retornoDias };
            Convenios.Add(c);
            return c;
        }

        /// <summary>
        /// Inclui secretária que atenderá em nome do prestador.
        /// </summary>
        public ContratadoSecretaria AddSecretaria(Secretaria secretaria)
        {
            if (Secretarias == null)
                Secretarias = new List<ContratadoSecretaria>();

            var c = new ContratadoSecretaria() { Contratado = this, Secretaria = secretaria };
            Secretarias.Add(c);
            return c;
        }

        /// <summary>
        /// Retorna todos os serviçoes separados por vírgula, referente ao prestador.
        /// </summary>
        public string Servicos()
        {
            var s = string.Empty;
            // GrupoServicos is not initialised by the constructor, so it must be loaded before
            // this call. The first description is taken as is and later ones get a ", " prefix, so
            // groups A and B give "A, B"; an empty list gives an empty string.
            foreach (var item in GrupoServicos)
            {
                if (string.IsNullOrWhiteSpace(s))
                {
                    s = item.GrupoServico.Descricao;
                    continue;
                }

                s += ", " + item.GrupoServico.Descricao;
            }

            return s;
        }

        /// <summary>
        /// Retorna uma cópia do prestador apenas com os convênios do código na operadora.
        /// </summary>
        public Prestador GetPrestadorCodigoNaOperadora(string codigoNaOperadora)
        {
            var prestador = this.Clone();
            // Only the Convenios of the returned object is replaced, with a new filtered list that
            // is empty when no code matches.
            prestador.Convenios = prestador.Convenios.Where(x => x.CodigoNaOperadora == codigoNaOperadora).ToList();
            return prestador;
        }

        /// <summary>
        /// Retorna o vínculo do prestador com o convênio informado, ou o primeiro cadastrado.
        /// </summary>
        public ContratadoConvenio GetContratadoConvenio(long? convenioId = null)
        {
            // Without an id, the link with the smallest Id is returned; with an id that is not
            // linked, the result is null.
            if (convenioId.HasValue)
                return Convenios.FirstOrDefault(x => x.Convenio.Id == convenioId);
            else
                return Convenios.OrderBy(x => x.Id).FirstOrDefault();
        }

        [TamanhoString(20)]
        public string Cnpj { get; set; }
        [NaoSerializarOData]
        public IList<ContratadoSecretaria> Secretarias { get; set; }
        public bool UtilizarProfissionalExecutante { get; set; }
        [NaoSerializarOData]
        public IList<PrestadorGrupoServico> GrupoServicos { get; set; }
        [NaoSerializarOData]
        public IList<Estoque> Estoques { get; set; }
        public bool UnidadeAtendimento { get; set; }
    }
}
