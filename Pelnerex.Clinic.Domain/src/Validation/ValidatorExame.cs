/*
 * Checks an Exame before it is saved, and fills in parts of it. After the base checks, it rejects
 * a Codigo already used by another exam and a non-blank Descricao already used by another exam. It
 * also rejects repeated procedure and insurer pairs and pass-on values above the base value. When
 * the exam has no procedures at all, it attaches a generic procedure with a Balcao-type insurer.
 */
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.Helpers;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

namespace Pelnerex.Clinic.Domain.Validation
{
    public class ValidatorExame : Validator<Exame>
    {
        public ServiceExame Service { get; set; }
        public ServiceProcedimento ServiceProcedimento { get; set; }
        public ServiceConvenio ServiceConvenio { get; set; }
        protected override async Task DefaultValidations(ValidatorResult result, Exame entity)
        {
            await base.DefaultValidations(result, entity);

            // The x.Id != entity.Id condition leaves out the record being validated, so saving an
            // existing exam with its own unchanged code does not count as a clash.
            if (!(await Service.Get(x => x.Codigo == entity.Codigo && x.Id != entity.Id)).IsNullOrDefault())
            {
                result.AddError("validation.exame.codigo.existente");
            }

            if(!string.IsNullOrWhiteSpace(entity.Descricao))
            {
                // Both sides are upper-cased, so "abc" and "ABC" count as the same description.
                if (!(await Service.Get(x => x.Descricao.ToUpper() == entity.Descricao.ToUpper() && x.Id != entity.Id)).IsNullOrDefault())
            {
                    result.AddError("validation.exame.descricao.existente");
                }
            }
            else
            {
                // A blank or whitespace-only description is stored as null rather than as spaces.
                entity.Descricao = null;
            }


            // The key is an anonymous type holding both members, so two rows clash only when both
            // Procedimento and Convenio compare equal. Each repeated pair gives one error, however
            // many times it repeats.
            var duplicates = entity.Procedimentos
            .GroupBy(x => new { x.Procedimento, x.Convenio})
            .Where(y => y.Count() > 1)
            .Select(z => z.Key)
            .ToList();

            if (duplicates.Count > 0)
            {
                foreach (var g in duplicates)
                {
                    result.AddError("Procedimento " + g.Procedimento.Sinonimo + " vinculado com " + g.Convenio.Nome + " está repetido");
                }
            }

            foreach(var p in entity.Procedimentos)
            {
                // Equal values pass: with Valor 100, a ValorRepasse of 100 is accepted and 100.01
                // is rejected.
                if(p.ValorRepasse > p.Valor)
                {
                    result.AddError(p.Convenio.Nome+ " - "+ p.Procedimento.Sinonimo+ " o valor do repasse não pode ser maior que o valor base");
                }
            }

            // This runs last, so the generic link added here is not put through the duplicate and
            // pass-on checks above. If either lookup finds nothing, the exam stays without
            // procedures and no error is added.
            if(entity.Procedimentos.Count == 0)
            {
                var procedimentoGenerico = await ServiceProcedimento.Get(x=> x.Codigo == "99999999");
                var convenioGenerico = await ServiceConvenio.Get(x => x.TipoConvenio == TipoConvenio.Balcao);

                if(!procedimentoGenerico.IsNullOrDefault() && !convenioGenerico.IsNullOrDefault())
                {
                    entity.AddProcedimento(procedimentoGenerico, convenioGenerico);
                }
            }
        }
    }
}
