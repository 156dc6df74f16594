/*
 * Stores and checks SalaCirurgica records through the generic CRUD base. Valida stops a room
 * stored as Ativo from being set to Inativo while any AgendaCirurgica for it is Confirmada. It
 * passes every other case to the base validation. GetHorariosLimite merges the hour, weekday and
 * interval settings of all rooms into one set of outer limits.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
	public class ServicoSalaCirurgica : ServicoCrud<SalaCirurgica>
	{
		public ServicoSalaCirurgica(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
		{
		}
		public override bool Valida(SalaCirurgica entidade)
		{
			// Finds a room only when the stored record is Ativo, so the agenda check runs only on
			// an Ativo to Inativo change.
			var sala = Consulta().FirstOrDefault(x => x.Id == entidade.Id && x.Status == StatusSalaCirurgica.Ativo);
			if (sala != null &&
				entidade.Status == StatusSalaCirurgica.Inativo)
			{
				using (var sessao = Repositorio.AbrirSessao())
				{
					try
					{
						var agendaConfirmada = sessao.GetRepositorioConsulta<AgendaCirurgica>()
							.Consulta()
							.FirstOrDefault(x => x.SalaCirurgica == sala && x.StatusAgendaCirurgica == StatusAgendaCirurgica.Confirmada);
						if (agendaConfirmada != null)
						{
							Mensagens.Add("Sala não pode ser inativada pois há cirurgias confirmadas nesta sala.");
							return false;
						}
					}
					catch (Exception ex)
					{
						// On a query error the session is rolled back, the error is translated
						// into messages, and the entity is refused.
						sessao.RollBackTransacao();
						TryTranslateErrorDataBase(entidade, ex);
						return false;
					}
					
				} 
			}

			return base.Valida(entidade);
		}
		public HorariosLimiteViewModel GetHorariosLimite()
		{
			try
			{
				var todasSalas = Consulta();

				// With no rooms the method returns null, so callers must handle a missing result.
				if (todasSalas.Count > 0)
				{
					// Each bound is taken on its own across all rooms, so rooms open 07:00–12:00
					// and 08:00–18:00 give 07:00–18:00.
					var horarioInicial = todasSalas.Min(x => x.HoraInicialDia.TimeOfDay);
					var horarioFinal = todasSalas.Max(x => x.HoraFinalDia.TimeOfDay);
					var horaInicialDiaTrabalho = todasSalas.Min(x => x.HoraInicialDiaTrabalho.TimeOfDay);
					var horaFinalDiaTrabalho = todasSalas.Max(x => x.HoraFinalDiaTrabalho.TimeOfDay);
					// Both weekday bounds are the enum value minus one, so a minimum of 2 gives 1.
					var inicioSemanaTrabalho = (int)todasSalas.Min(x => x.InicioSemanaTrabalho) - 1;
					var fimSemanaTrabalho = (int)todasSalas.Max(x => x.FimSemanaTrabalho) - 1;
					var intervaloTempo = (int)todasSalas.Max(x => x.IntervaloTempo);

					return new HorariosLimiteViewModel(horarioInicial, horarioFinal, horaInicialDiaTrabalho, horaFinalDiaTrabalho, inicioSemanaTrabalho, fimSemanaTrabalho, intervaloTempo);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				// Rethrows a plain Exception that carries only the original message.
				throw new Exception(ex.Message);
			}

		}
	}
}
