/*
 * Stores and checks Exame records through the generic CRUD base. Valida first calls GeraSinonimo
 * on the entity, then rejects a zero delivery time or a repeated pairing of procedure code and
 * Convenio, recording one message keyed by the camel-cased property name. Lookups find an exam by
 * its code, or collect the exams linked to one fixed procedure code through the exam-procedure
 * service.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
	public class ServicoExame : ServicoCrud<Exame>
	{
		private readonly ServicoExameProcedimento _servicoExameProcedimento;
		public ServicoExame(IRepositorioHelper repositorioHelper, ServicoExameProcedimento servicoExameProcedimento) : base(repositorioHelper)
		{
			_servicoExameProcedimento = servicoExameProcedimento;
		}
		public override bool Valida(Exame entidade)
		{
			// GeraSinonimo runs before any check, so the entity is changed even when validation
			// then fails.
			entidade.GeraSinonimo();
			// Only exactly zero is rejected here.
			if (entidade.TempoEntregaHoras == 0)
			{
				Mensagens.Add(StringTools.FromPascalToCamelCase(entidade.GetPropertyName(x => x.TempoEntregaHoras)), "Tempo da entrega inválido!");
				return false;
			} 
			// When Procedimentos is null, the null-conditional comparison is false and the
			// duplicate check is skipped.
			if (entidade.Procedimentos?.Count > 0)
			{
				//Não pode existir estes mesmo grupos Procedimento e Convenio nesse Exame
				var procedimentoDuplicado = entidade.Procedimentos.GroupBy(x => new { x.Procedimento.Codigo, x.Convenio })
					.Where(g => g.Count() > 1)
					.Select(g => g.Key).ToList();
				// Two links with the same procedure code and the same Convenio form one group of
				// two, so that pair is reported once.
				if (procedimentoDuplicado.Count > 0)
				{
					// Builds one comma-separated text of every duplicated pair, with no comma
					// before the first.
					string _procedimentoRepetido = null;
					foreach (var item in procedimentoDuplicado)
					{
						if (_procedimentoRepetido == null)
							_procedimentoRepetido = $"{item.Codigo} vinculado com {item.Convenio.Nome}";
						else
							_procedimentoRepetido += $", {item.Codigo} vinculado com {item.Convenio.Nome}";
					}
					Mensagens.Add(StringTools.FromPascalToCamelCase(entidade.GetPropertyName(x => x.Procedimentos)), $"Procedimentos {_procedimentoRepetido} duplicados!");
					return false;
				}
			}
			return true;
		}
		public Exame Retorna(string codigo)
		{
			// Gives null when no exam has the code, and the first match when several do.
			return Consulta(x => x.Codigo == codigo).FirstOrDefault();
		}
		public List<Exame> RetornaProcedimentoConsulta()
		{
			// Returns one entry per matching link, so an exam linked to this code under two
			// Convenios appears twice.
			return _servicoExameProcedimento.Consulta(x => x.Procedimento.Codigo == "10101012").Select(y => y.Exame).ToList();
		}
	}
}
