/*
 * Builds a default UsuarioClinicSecaoProntuario configuration for a UsuarioClinic and saves it
 * through the ServiceCrud base service. The constructor passes the injected validator to the base
 * and then links it back to this service, so the two reference each other.
 * SetProntuarioConfiguracaoDefault first builds one Anamnese section with 36 ordered questions in
 * memory. It then inserts each section in list order, awaiting each base-class Insert call, and
 * returns the same list. Nothing here reads existing data first, so every call adds another full
 * set.
 */
#region using
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;

#endregion

namespace Pelnerex.Clinic.Domain.Services
{
    /// <summary>
    /// CRUD service for UsuarioClinicSecaoProntuario entities, which adds only the
    /// default-configuration seeding to what ServiceCrud provides.
    /// </summary>
    public class ServiceUsuarioClinicSecaoProntuario : ServiceCrud<UsuarioClinicSecaoProntuario>
    {
        /// <summary>
        /// All four dependencies go straight to the ServiceCrud base constructor, and the body
        /// below only adds the link from the validator back to this service.
        /// </summary>
        public ServiceUsuarioClinicSecaoProntuario(IHelperRepository helperRepository, ValidatorUsuarioClinicSecaoProntuario validator, AppSettings appSettings, ITokenProvider tokenProvider) : base(helperRepository, validator, appSettings, tokenProvider)
        {

            // Runs after the base constructor has already received the validator, so code the
            // validator runs before this assignment does not see this instance through Service.
            validator.Service = this;
        }

        /// <summary>
        /// Seeds one default section set for usuarioClinic and returns the section objects that
        /// were passed to Insert. usuarioClinic is not checked here, so a null value is simply
        /// stored on the section. Each Insert is awaited in turn, so the returned task completes
        /// only after the last insert finishes. An exception from any insert ends the method before
        /// the list is returned.
        /// </summary>
        public async Task<List<UsuarioClinicSecaoProntuario>> SetProntuarioConfiguracaoDefault(UsuarioClinic usuarioClinic)
        {
            // The list ends up holding one section, but the insert loop below handles any number.
            var secoes = new List<UsuarioClinicSecaoProntuario>();
            // The section gets Ordenacao 1, and its questions run from 1 to 36 without gaps: 16
            // Text, 15 Radio, 3 Checkbox, one ImcSc and one Cid.
            // TipoRespostaProntuarioConfiguracao is set on four questions as a semicolon-separated
            // option list. The two disease checkboxes (21 and 29) carry six entries each and
            // Hábitos (33) carries two. Estilo de vida (35) is the only Radio question with a
            // list, also of two entries, and every other question leaves it unset.
            secoes.Add(new UsuarioClinicSecaoProntuario()
            {
                Ordenacao = 1,
                UsuarioClinic = usuarioClinic,
                Descricao = "Anamnese",
                Perguntas = new List<UsuarioClinicSecaoProntuarioPergunta>()
                {
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=1, Descricao = "Evolução", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=2, Descricao = "IMC/SC", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.ImcSc},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=3, Descricao = "CID", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Cid},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=4, Descricao = "Queixa principal", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=5, Descricao = "História da moléstia atual", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=6, Descricao = "Pele", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=7, Descricao = "Cabeça", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=8, Descricao = "Olhos", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=9, Descricao = "Nariz", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=10, Descricao = "Ouvidos", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=11, Descricao = "Garganta", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=12, Descricao = "Sistema respiratório", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=13, Descricao = "Sistema Cardiovascular", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=14, Descricao = "Sistema Digestório", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=15, Descricao = "Sistema genito-urinário", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=16, Descricao = "Sistema linfo-hematopoiético", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=17, Descricao = "Sistema endócrino-metabólico", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=18, Descricao = "Neuro-psíquico", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=19, Descricao = "Sistema locomotor", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=20, Descricao = "Estado geral de saúde", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=21, Descricao = "Doenças Adulto", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Checkbox, TipoRespostaProntuarioConfiguracao="HAS;DM;Trombose;Dislipidemia;Câncer;Auto-imune" },
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=22, Descricao = "Outras Doenças", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=23, Descricao = "Medicações em uso", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=24, Descricao = "Hospitalizações, acidentes, traumatismos e cirurgias", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=25, Descricao = "Doenças mentais", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=26, Descricao = "Antecedentes reprodutivos", TipoRespostaProntuario= Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=27, Descricao = "Alergias", TipoRespostaProntuario= Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=28, Descricao = "Imunizações", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=29, Descricao = "Doença familiar", TipoRespostaProntuario= Model.ValueObjects.TipoRespostaProntuario.Checkbox, TipoRespostaProntuarioConfiguracao="HAS;DM;Trombose;Dislipidemia;Câncer;Auto-imune" },
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=30, Descricao = "Outras doenças na família", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=31, Descricao = "Fatores de risco para doenças endêmicas e epidêmicas", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=32, Descricao = "História Ocupacional", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=33, Descricao = "Hábitos", TipoRespostaProntuario= Model.ValueObjects.TipoRespostaProntuario.Checkbox, TipoRespostaProntuarioConfiguracao="Etilismo;Tabagismo" },
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=34, Descricao = "Outras drogas", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=35, Descricao = "Estilo de vida", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Radio, TipoRespostaProntuarioConfiguracao="Sedentarismo;Atividade física regular"},
                    new UsuarioClinicSecaoProntuarioPergunta(){Ordenacao=36, Descricao = "Queixas da vida sexual", TipoRespostaProntuario=Model.ValueObjects.TipoRespostaProntuario.Text}
                }
            });

            // Inserts run one at a time in list order, each awaited before the next starts, so
            // Insert is called in Ordenacao order. If one insert throws, the ones after it are not
            // attempted, and earlier ones are not undone here.
            foreach (var x in secoes)
            {
                // Only the section object is passed, and its Perguntas list travels with it as a
                // property of that same object.
                await Insert(x);
            }

            // Returns the same instances that were given to Insert, so any values Insert sets on
            // them are visible to the caller.
            return secoes;
        }

    }
}
