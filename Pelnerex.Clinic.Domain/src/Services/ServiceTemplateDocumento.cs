/*
 * Serves document templates through the shared CRUD base, limiting OData reads to what the current
 * user's base profile may see. GetOdata looks up the current user's profile and builds an extra
 * filter clause. It wraps any existing filter in parentheses, appends the clause and passes the
 * rebuilt query string to the base implementation. GetTemplatesByContratado queries the repository
 * in its own session and returns slim projections. Both treat a template with no contratado as
 * global.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.OData;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceTemplateDocumento : ServiceCrud<TemplateDocumento>
    {
        private readonly ServiceUsuarioClinic<UsuarioClinic> _serviceUsuarioClinic;

        public ServiceTemplateDocumento(
            IHelperRepository helperRepository,
            ValidatorTemplateDocumento validator,
            AppSettings appSettings,
            ITokenProvider tokenProvider,
            ServiceUsuarioClinic<UsuarioClinic> serviceUsuarioClinic)
            : base(helperRepository, validator, appSettings, tokenProvider)
        {
            _serviceUsuarioClinic = serviceUsuarioClinic;
            // Gives the validator a back-reference to this service.
            validator.Service = this;
        }

        public override async Task<JsonElement> GetOdata(string odata, bool all = false)
        {
            var usuarioPerfilAuth = await _serviceUsuarioClinic.GetCurrentUsuarioPerfil();
            var odataParts = new ODataParts(odata);
            // An empty complement leaves the caller's filter untouched; Administrador and any
            // unrecognised profile keep it empty.
            var complement = "";

            switch (usuarioPerfilAuth.PerfilAuth.GetNamePerfilBase())
            {
                case "Profissional": // PERFIL DE PROFISSIONAL SEMPRE VÊ OS GLOBAIS + OS PRÓPRIOS
                    // For user id 7 and filter "descricao eq 'x'", the final filter becomes
                    // "(descricao eq 'x') and (contratado/usuarioId eq 7 or contratado eq null)".
                    // With no filter, only a leading space is prepended.
                    complement = $"{(string.IsNullOrWhiteSpace(odataParts.Filter) ? " " : " and ")}(contratado/usuarioId eq {usuarioPerfilAuth.UsuarioAuth.Id} or contratado eq null)";
                    break;
                case "Secretaria": // PERFIL DE SECRETÁRIA SEMPRE VÊ OS GLOBAIS + OS PRÓPRIOS E DE SEUS CONTRATANTES
                    complement = $"{(string.IsNullOrWhiteSpace(odataParts.Filter) ? " " : " and ")}";
                    // Finds the professionals this secretary works for through
                    // ContratadoSecretaria, projecting only their ids.
                    using (var session = HelperRepository.OpenSession(Connection))
                    {
                        var query = session.GetQueryRepository<ContratadoSecretaria>();
                        var profissionaisEncontrados = (await query.List<Profissional>(query.Query
                            .Where(x => x.Secretaria.UsuarioId == usuarioPerfilAuth.UsuarioAuth.Id)
                            .Select(x => new Profissional { Id = x.Contratado.Id })
                        )).ToList();
                        // The first id opens the parenthesis and later ids are or-chained; the
                        // closing step adds the global case and the closing parenthesis. For ids 3
                        // and 5 the clause is "(contratado/id eq 3 or contratado/id eq 5 or
                        // contratado eq null)"; with none found it is "(contratado eq null)".
                        for (var i = 0; i < profissionaisEncontrados.Count; i++)
                        {
                            if (i == 0)
                                complement += $"(contratado/id eq {profissionaisEncontrados[i].Id}";
                            else
                                complement += $" or contratado/id eq {profissionaisEncontrados[i].Id}";
                        }
                        complement += profissionaisEncontrados.Count == 0
                            ? "(contratado eq null)"
                            : " or contratado eq null)";
                    }
                    break;
                case "Administrador":
                default:
                    break;
            }

            // Parenthesising the caller's filter keeps any "or" inside it from binding to the
            // appended "and".
            if (!string.IsNullOrEmpty(complement) && !string.IsNullOrWhiteSpace(odataParts.Filter))
                odataParts.Filter = $"({odataParts.Filter})";

            odataParts.Filter += complement;
            odata = odataParts.ToQueryString();

            return await base.GetOdata(odata, all);
        }

        public async Task<IList<TemplateDocumento>> GetTemplatesByContratado(
            long contratadoId,
            TipoDocumentoAtendimento? tipoDocumento)
        {
            using (var session = HelperRepository.OpenSession(Connection))
            {
                var query = session.GetQueryRepository<TemplateDocumento>();
                // When tipoDocumento is given, templates must also match it by integer value;
                // otherwise every type is returned. In both cases global templates are included
                // and results are ordered by Descricao.
                var queryableResult = tipoDocumento.HasValue
                    ? query.Query.Where(x =>
                        (x.Contratado.Id == contratadoId
                         || x.Contratado == null)
                        && ((int)x.TipoDocumento) == ((int)tipoDocumento))
                    .OrderBy(x => x.Descricao)
                    : query.Query.Where(x =>
                        x.Contratado.Id == contratadoId
                        || x.Contratado == null)
                    .OrderBy(x => x.Descricao);

                // The results are listed inside the session before it is disposed. Only id, dates,
                // description and type are copied, so every other property of the returned
                // entities keeps its default value.
                return await query.List<TemplateDocumento>(queryableResult.Select(x => new TemplateDocumento
                {
                    Id = x.Id,
                    DataInclusao = x.DataInclusao,
                    DataAlteracao = x.DataAlteracao,
                    Descricao = x.Descricao,
                    TipoDocumento = x.TipoDocumento,
                }));
            }
        }
    }
}
