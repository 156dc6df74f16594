/*
 * Validates a clinic agenda before it is saved. The description must be unique regardless of case,
 * there must be at least one professional and no repeats, and there must be at least one day. Time
 * intervals within each weekday must not overlap. For online agendas, no professional may already
 * sit in another online agenda. The method also writes derived values into the entity: Sinonimo,
 * and an Index on each day. Errors accumulate without stopping the checks, and the base
 * validations run last.
 */
using System.Linq;
using System.Threading.Tasks;

using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.Clinic.Domain.Validation;


public class ValidatorUsuarioClinicAgenda : Validator<UsuarioClinicAgenda>
{
    public ServiceUsuarioClinicAgenda Service;
    public ServiceAgendaProfissional ServiceAgendaProfissional;

    protected override async Task DefaultValidations(ValidatorResult result, UsuarioClinicAgenda entity)
    {
        // Excluding the entity's own Id lets an existing agenda keep its description on update;
        // both sides are upper-cased, so "Manha" and "MANHA" clash.
        if (await Service.Get(x => x.Descricao.ToUpper() == entity.Descricao.ToUpper() && x.Id != entity.Id) != null)
        {
            result.AddError("validation.usuarioClinicAgenda.agenda.existente", property: "Descricao");
        }

        if (entity.Profissionais.Count == 0)
        {
            result.AddError("validation.usuarioClinicAgenda.profissionais.min", property: "Profissionais");
        }

        // With one professional named P and description D, Sinonimo becomes "P - D". With zero or
        // several professionals, it is just D.
        if (entity.Profissionais.Count == 1)
        {
            entity.Sinonimo = entity.Profissionais.FirstOrDefault().Profissional.Nome + " - " + entity.Descricao;
        }
        else
        {
            entity.Sinonimo = entity.Descricao;
        }

        //Profissional repetido
        var grupo = entity.Profissionais.GroupBy(x => x.Profissional).Where(y => y.Count() > 1).ToList();

        // Grouping relies on Profissional equality. Each professional listed more than once yields
        // one error, with its name prefixed to the message key.
        foreach (var p in grupo)
        {
            result.AddError(p.Key.Nome + " validation.usuarioClinicAgenda.profissionais.repetido", property: "Profissionais");
        }


        if (entity.AgendaOnline)
        {
            //Regra de um profissional em uma agenda online por vez.
            foreach (var profissional in entity.Profissionais)
            {
                // The agenda's own links are excluded, so re-saving an online agenda does not
                // match itself.
                if (await ServiceAgendaProfissional.Get(x => x.Profissional.Id == profissional.Profissional.Id && x.UsuarioClinicAgenda.Id != entity.Id && x.UsuarioClinicAgenda.AgendaOnline) != null)
                {
                    result.AddError(profissional.Profissional.Nome + " validation.usuarioClinicAgenda.agendaOnline.existente", property: "Profissionais");
                }
            }
        }

        if (entity.Dias.Count == 0)
        {
            result.AddError("validation.usuarioClinicAgenda.dias.min");
        }



        // Index numbers the entries of each weekday 1, 2, … in list order, not in time order.
        foreach (var diaGrupo in entity.Dias.GroupBy(x => x.DiaSemana).ToList())
        {
            var count = 0;
            foreach (var dia in diaGrupo)
            {
                count++;
                dia.Index = count;
            }

            // Sorting by start and then end lets each interval be compared only with its
            // neighbours.
            var intervalos = diaGrupo.OrderBy(x => x.HoraInicial).ThenBy(x => x.HoraFinal).ToList();
            foreach (var intervalo in intervalos)
            {
                // Neighbours are the adjacent entries in time order, whatever their list order.
                var posicao = intervalos.FindIndex(x => ReferenceEquals(x, intervalo));
                var anterior = posicao > 0 ? intervalos[posicao - 1] : null;
                var posterior = posicao < intervalos.Count - 1 ? intervalos[posicao + 1] : null;

                // Only the time of day is compared, so the date parts are ignored; for example,
                // 10:00–10:00 or 11:00–09:00 is invalid.
                if (intervalo.HoraInicial.TimeOfDay >= intervalo.HoraFinal.TimeOfDay)
                {
                    result.AddError("validation.usuarioClinicAgenda.intervalos.dias.invalido");
                }

                if (anterior != null)
                {
                    // Touching intervals count as overlapping: 08:00–12:00 followed by 12:00–14:00
                    // fails, because 12:00 >= 12:00.
                    if (anterior.HoraFinal.TimeOfDay >= intervalo.HoraInicial.TimeOfDay)
                        result.AddError("validation.usuarioClinicAgenda.dias.intervalos.invalido");
                }

                if (posterior != null)
                {
                    if (posterior.HoraInicial.TimeOfDay <= intervalo.HoraFinal.TimeOfDay)
                        result.AddError("validation.usuarioClinicAgenda.dias.intervalos.invalido");
                }
            }
        }

        await base.DefaultValidations(result, entity);

    }
}
