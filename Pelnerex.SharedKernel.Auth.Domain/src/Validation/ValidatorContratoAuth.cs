/*
 * Checks a ContratoAuth before saving and also changes it. On every save it queries stored
 * contracts through Service for uniqueness, checks period and plan rules, and flags duplicate
 * profile names. On insert it also fills in the database name, ensures an administrator profile
 * and assigns a new token. Errors go into ValidatorResult instead of being thrown, and both
 * overrides end by calling the base validator.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Services;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Validation
{
	public class ValidatorContratoAuth : Validator<ContratoAuth>
	{
		public ServiceContratoAuth Service { get; set; }

		protected override async Task DefaultValidations(ValidatorResult result, ContratoAuth entity)
		{
			// Other contracts count here only when their app is of type Linha, so a Linha app may
			// have just one contract.
			var existente = await Service.GetAll(x => x.AppAuth.Id == entity.AppAuth.Id && (x.AppAuth.TipoApp == Model.Enums.TipoApp.Linha && x.Id != entity.Id));
			if (existente.Any())
            {
				result.AddError("validation.contratoAuth.auth.unico");
            }

			if (entity.Periodo.Fim != null)
            {
				if (entity.Periodo.Fim < entity.Periodo.Inicio)
				{
					result.AddError("validation.contratoAuth.periodo.invalido", entity.Periodo.Inicio + "-" + entity.Periodo.Fim, "Fim");
				}
				// Any end date marks the contract Inativo, even when the period is also reported
				// invalid; a plan inclusion below can overwrite this with Experiencia.
				entity.StatusContrato = StatusContratoAuth.Inativo;
			}
			if (entity.PlanoAuth is not null && entity.Periodo.Fim != null)
			{
				if(entity.PlanoAuth.VigenciaMinimaDias > entity.Periodo.TotalDias())
				{
					result.AddError("validation.contratoAuth.vigencia.minima", entity.Periodo.Fim.ToString(), "Fim");
				}
			}
			// The stored version is compared with the incoming entity to see whether the plan is
			// being added, changed or removed; the ?. check allows it to be null.
			var contrato = await Service.Get(entity.Id);
			if(entity.PlanoAuth is null && contrato?.PlanoAuth is not null)
            {
				result.AddError("validation.obrigatorio", null, "PlanoAuth");
            }
			else
			if (entity.EstaIncluindoPlano(contrato))
			{
				// Adding or changing a plan restarts the adjustment tracking and copies the
				// current user count for processing.
				entity.DataUltimaAlteracaoPlano = DateTime.Now;
				entity.DataUltimoReajuste = DateTime.Now;
				entity.ReajusteAcumulado = 0;
				entity.QuantidadeUsuariosProcessamento = entity.QuantidadeUsuarios;
                if (entity.PlanoAuth.ExperienciaDias > 0)
                {
					entity.StatusContrato = StatusContratoAuth.Experiencia;
				}
			}
			else if (entity.EstaAlterandoPlano(contrato))
			{
				entity.DataUltimaAlteracaoPlano = DateTime.Now;
				entity.DataUltimoReajuste = DateTime.Now;
				entity.ReajusteAcumulado = 0;
				entity.QuantidadeUsuariosProcessamento = entity.QuantidadeUsuarios;
				// The check uses the stored change date, not the one just set. For example, a
				// previous change in March blocks another change in the same March, but a change
				// in April is allowed.
				if (contrato.DataUltimaAlteracaoPlano is not null && contrato.DataUltimaAlteracaoPlano.Value.Month == DateTime.Now.Month && contrato.DataUltimaAlteracaoPlano.Value.Year == DateTime.Now.Year)
				{
					result.AddError("validation.contratoAuth.plano.mudanca.2x.mes", contrato.Periodo.Fim.ToString(), "Fim");
				}

			}

			// Names are grouped without regard to case, so "Admin" and "admin" form one group of
			// two and are reported under the key "admin".
			var perfisDuplicados = entity.Perfis.GroupBy(x => x.Nome.ToLower()).ToList();
			foreach(var perfilDuplicado in perfisDuplicados)
            {
				if(perfilDuplicado.Count() > 1)
                {
					result.AddError("validation.contratoAuth.perfilAuth.duplicado", 
						   string.Join(",", entity.Perfis.Select(s => s.Nome).ToList()), perfilDuplicado.Key);
				}
            }
			// Unlike the Linha check, this applies to every app type: at most one contract per app
			// and client pair.
			var similiares = await Service.GetAll(x => x.AppAuth.Id == entity.AppAuth.Id
													  && x.ClienteAuth.Id == entity.ClienteAuth.Id
													  && (x.Id != entity.Id));
			if (similiares.Any())
			{
				result.AddError("validation.contratoAuth.duplicado");
			}
			if(entity.PlanoAuth != null && entity.PlanoAuth.StorageMaximoUso < entity.StorageUso)
            {
				result.AddError("validation.contratoAuth.storageUso.limite", entity.StorageUso.ToString(), "StorageUso");
			}
			if (entity.ContratoDefaultApp)
            {
				// Only one contract per app may be the default.
				var contratoExiste = await Service.Get(x => x.AppAuth.Id == entity.AppAuth.Id && x.ContratoDefaultApp && x.Id != entity.Id);
				if (contratoExiste != null)
				{
					result.AddError("validation.contratoAuth.contratoDefaultApp.unique");
				}
			}
			await base.DefaultValidations(result, entity);
		}
		protected override Task InsertValidations(ValidatorResult result, ContratoAuth entity)
		{
			if (String.IsNullOrWhiteSpace(entity.DataBase))
			{
				entity.DataBase = StringHelper.GetDataBaseName(entity.AppAuth.Nome, entity.ClienteAuth.CnpjCpf);
			}
			// This name comparison is case-sensitive, unlike the duplicate check.
			if (!entity.Perfis.Any() || !entity.Perfis.Any(x => x.Nome == PerfilAuth.NomePerfilAdminiistrador))
			{
				entity.AddPerfil(PerfilAuth.NomePerfilAdminiistrador, true, false);
			}
			// Each insert gets a freshly generated token.
			entity.TokenUrl = Guid.NewGuid().ToString();
			return base.InsertValidations(result, entity);
		}
	}


}
