/*
 * Builds the figures for a dashboard by reading beneficiaries, insurance links, clinic visits,
 * exams, appointments, stock, purchase orders and surgery schedules through the injected services.
 * Each method works on its own: it either opens a repository session in a using block and
 * materializes a grouped or filtered query before the session closes, or calls a service's
 * Consulta. It then returns a list of view models, a string-to-count dictionary or an anonymous
 * object. The surgery counters call AtualizarStatusCirurgias on the surgery-schedule service
 * before reading, so their status filters see whatever that call leaves in place. No state is
 * shared between calls other than the services given to the constructor.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Holds no mutable state of its own, so one instance can serve repeated dashboard requests;
    /// every result is recomputed from the data on each call.
    /// </summary>
    public class ServicoDashboard
    {
        /// <summary>
        /// Each readonly field is set once in the constructor and never reassigned; methods open
        /// sessions through a field's Repositorio or call its Consulta overloads.
        /// </summary>
        private readonly ServicoBeneficiarioConvenio _servicoBeneficiarioConvenio;
        private readonly ServicoBeneficiario _servicoBeneficiario;
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        private readonly ServicoAtendimentoClinicaExame _servicoAtendimentoClinicaExame;
        private readonly ServicoAgenda _servicoAgenda;
        private readonly ServicoListaEspera _servicoListaEspera;
        private readonly ServicoEstoqueDespesa _servicoEstoqueDespesa;
        private readonly ServicoPedidoCompra _servicoPedidoCompra;
        private readonly ServicoSalaCirurgica _servicoSalaCirurgica;
        private readonly ServicoAgendaCirurgica _servicoAgendaCirurgica;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoDashboard(ServicoBeneficiarioConvenio servicoBeneficiarioConvenio, ServicoBeneficiario servicoBeneficiario, ServicoAtendimentoClinica servicoAtendimentoClinica, ServicoAtendimentoClinicaExame servicoAtendimentoClinicaExame, ServicoAgenda servicoAgenda, ServicoListaEspera servicoListaEspera, ServicoEstoqueDespesa servicoEstoqueDespesa, ServicoPedidoCompra servicoPedidoCompra, ServicoSalaCirurgica servicoSalaCirurgica, ServicoAgendaCirurgica servicoAgendaCirurgica, ServicoUsuarioMed servicoUsuarioMed)
        {
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;
            _servicoBeneficiario = servicoBeneficiario;
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
            _servicoAtendimentoClinicaExame = servicoAtendimentoClinicaExame;
            _servicoAgenda = servicoAgenda;
            _servicoListaEspera = servicoListaEspera;
            _servicoEstoqueDespesa = servicoEstoqueDespesa;
            _servicoPedidoCompra = servicoPedidoCompra;
            _servicoSalaCirurgica = servicoSalaCirurgica;
            _servicoAgendaCirurgica = servicoAgendaCirurgica;
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        /// <summary>
        /// Counts beneficiaries per Sexo value, with one entry per distinct value including null.
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornaEstatisticaGenero()
        {
            var list = new List<ViewModels.EstatisticaViewModel>();
            using (var ctx = _servicoBeneficiario.Repositorio.AbrirSessao())
            {
                var quantidadesPorSexo = ctx.GetRepositorioConsulta<Beneficiario>().Consulta().GroupBy(x => x.Sexo).Select(sexo => new 
                { 
                    sexo = sexo.Key,
                    quant = sexo.Count() 
                }).ToList();

                foreach (var item in quantidadesPorSexo)
                {
                    var genero = new ViewModels.EstatisticaViewModel();
                    genero.SexoBeneficiario = item.sexo is null ? "Não Cadastrado" : item.sexo.ToString();
                    genero.QuantidadeSexo = item.quant;
                    list.Add(genero);
                }
            }

            using (var ctx = _servicoBeneficiario.Repositorio.AbrirSessao())
            {
                // Groups every beneficiary by Sexo. A group with a null key is labelled "Não
                // Cadastrado", and any other key is cast to int and passed to RetornaSexo. For
                // example, three beneficiaries with no sex recorded and five with one value give
                // two entries, with counts 3 and 5.
                return ctx.GetRepositorioConsulta<Beneficiario>().Consulta()
                    .GroupBy(x => x.Sexo)
                    .Select(sexo => new ViewModels.EstatisticaViewModel
                    {
                        SexoBeneficiario = sexo.Key != null ? RetornaSexo((int)sexo.Key) : "Não Cadastrado",
                        QuantidadeSexo = sexo.Count()
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Casts the raw int back to the Sexo enum and returns the text from the GetDescription
        /// extension; an int that matches no member still casts without error.
        /// </summary>
        private string RetornaSexo(int value)
        {
            return ((Sexo)value).GetDescription();
        }

        /// <summary>
        /// Returns at most four insurance plans, ranked by how many beneficiary links each has,
        /// most first.
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornaEstatisticaConvenios()
        {
            List<ViewModels.EstatisticaViewModel> list;
            using (var ctx = _servicoBeneficiarioConvenio.Repositorio.AbrirSessao())
            {
                // Grouping is by the plan's Nome rather than its entity, so two plans with the
                // same name are counted together as one entry.
                var dados = ctx.GetRepositorioConsulta<BeneficiarioConvenio>().Consulta()
                    .GroupBy(x => x.Convenio.Nome)
                    .Select(nome => new
                    {
                        nomeConvenio = nome.Key,
                        quantidadeConvenio = nome.Count()
                    }).OrderByDescending(resultado => resultado.quantidadeConvenio);

                // Take(4) is applied after the descending sort, so only the four largest counts
                // survive. ToList runs the query before the using block disposes the session.
                list = dados.Select(resultado => new ViewModels.EstatisticaViewModel
                {
                    NomeConvenio = resultado.nomeConvenio,
                    QuantidadeConvenio = resultado.quantidadeConvenio
                }).Take(4).ToList();
            }
            return list;
        }

        /// <summary>
        /// Lists up to six stock entries whose StatusEstoque is EstoqueBaixo, smallest
        /// QuantidadeAtual first. Each entry carries the expense description, the current quantity
        /// and the stock description.
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornoEstoque()
        {
            List<ViewModels.EstatisticaViewModel> list;
            using (var ctx = _servicoEstoqueDespesa.Repositorio.AbrirSessao())
            {
                var dadosEstoque = ctx.GetRepositorioConsulta<EstoqueDespesa>().Consulta()
                                   .Where(x => x.StatusEstoque == StatusEstoque.EstoqueBaixo)
                                   .OrderBy(x => x.QuantidadeAtual)
                                   .Select(x => new ViewModels.EstatisticaViewModel()
                                   {
                                       DespesaDescricao = x.Despesa.Descricao,
                                       EstoqueQuantidadeAtual = x.QuantidadeAtual,
                                       EstoqueDescricao = x.Estoque.Descricao,
                                   }).Take(6).ToList();

                list = dadosEstoque;
            }

            return list;
        }

        /// <summary>
        /// Lists up to six purchase orders with status Entregue, earliest DataEntrega first.
        /// DataEntrega is cast to DateTime in the projection to fill PedidoCompraDataEntrega.
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornoPedidoCompra()
        {
            List<ViewModels.EstatisticaViewModel> list;
            using (var ctx = _servicoPedidoCompra.Repositorio.AbrirSessao())
            {
                var dadosEstoque = ctx.GetRepositorioConsulta<PedidoCompra>().Consulta()
                                   .Where(x => x.StatusPedido == StatusPedido.Entregue)
                                   .OrderBy(x => x.DataEntrega)
                                   .Select(x => new ViewModels.EstatisticaViewModel()
                                   {
                                       PedidoCompraMaterial = x.Despesa.Descricao,
                                       PedidoCompraQuantidade = x.Quantidade,
                                       PedidoCompraDataEntrega = (DateTime)x.DataEntrega
                                   }).Take(6).ToList();

                list = dadosEstoque;
            }

            return list;
        }

        /// <summary>
        /// Counts the appointments of the professional whose UsuarioMed.Id equals contratadoId, one
        /// entry per StatusAgendamento value, highest count first. No limit is applied, so every
        /// status present appears.
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornaStatusAgendamento(long contratadoId)
        {
            List<ViewModels.EstatisticaViewModel> list;
            using (var ctx = _servicoAgenda.Repositorio.AbrirSessao())
            {
                var uniqueStatusAgendamento = ctx.GetRepositorioConsulta<Agenda>().Consulta()
                                              .Where(x => x.UsuarioMed.Id == contratadoId)
                                              .GroupBy(x => x.StatusAgendamento)
                                              .Select(value => new
                                              {
                                                  valueAgendamentoStatus = value.Key,
                                                  quantidadeAgendamentoStatus = value.Count()
                                              })
                                              .OrderByDescending(resultado => resultado.quantidadeAgendamentoStatus); ;

                list = uniqueStatusAgendamento.Select(resultado => new ViewModels.EstatisticaViewModel
                {
                    StatusAgendamento = resultado.valueAgendamentoStatus,
                    QuantidadeStatusAgendamento = resultado.quantidadeAgendamentoStatus
                }).ToList();
            }
            return list;
        }

        /// <summary>
        /// Classifies clinic visitors as recurring or new. The two seed entries must stay in this
        /// order, because the loop below writes to index 0 for "Recorrente" and index 1 for "Novo".
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornaEstatisticaTipoBeneficiario()
        {
            var list = new List<ViewModels.EstatisticaViewModel>();

            var item = new ViewModels.EstatisticaViewModel()
            {
                TipoBeneficiario = "Recorrente",
                QuantidadeTipoBeneficiario = 0
            };
            list.Add(item);
            item = new ViewModels.EstatisticaViewModel()
            {
                TipoBeneficiario = "Novo",
                QuantidadeTipoBeneficiario = 0
            };
            list.Add(item);

            using (var ctx = _servicoAtendimentoClinica.Repositorio.AbrirSessao())
            {
                // Visits are grouped by the beneficiary's Nome, not by entity, so different people
                // sharing a name count as one visitor. Only the group sizes are kept.
                var uniqueBeneficiarios = ctx.GetRepositorioConsulta<AtendimentoClinica>().Consulta()
                                                                                          .GroupBy(x => x.Beneficiario.Nome)
                                                                                          .Select(nome => new 
                                                                                          { 
                                                                                              quantidade = nome.Count() 
                                                                                          }).ToList();

                foreach (var qtdAtendimento in uniqueBeneficiarios)
                {
                    // A name with two or more visits counts as recurring and a name with one
                    // counts as new. For example, names with 3, 1 and 2 visits give Recorrente 2
                    // and Novo 1. Every group has at least one visit, so each name lands in
                    // exactly one bucket.
                    if (qtdAtendimento.quantidade >= 2)
                    {
                        list[0].QuantidadeTipoBeneficiario += 1;
                    }
                    else
                    {
                        list[1].QuantidadeTipoBeneficiario += 1;
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Returns the five most requested exams by number of AtendimentoClinicaExame rows, grouped
        /// by exam Descricao.
        /// </summary>
        public List<ViewModels.EstatisticaViewModel> RetornaEstatisticaExame()
        {
            List<ViewModels.EstatisticaViewModel> list;
            using (var ctx = _servicoAtendimentoClinicaExame.Repositorio.AbrirSessao())
            {
                var dados = ctx.GetRepositorioConsulta<AtendimentoClinicaExame>().Consulta()
                    .GroupBy(x => x.Exame.Descricao)
                    .Select(descricao => new ViewModels.EstatisticaViewModel()
                    {
                        DescricaoExame = StringTools.FromCamelToPascalCase(descricao.Key.ToLower()),
                        QuantidadeExame = descricao.Count()
                    })
                    .OrderByDescending(resultado => resultado.QuantidadeExame)
                    .Take(5)
                    .ToList();
                list = dados;
            }
            return list;
        }

        /// <summary>
        /// Returns a list of anonymous {date, count} objects typed as object, one per normalized
        /// visit date in the range. Callers can only serialize or reflect over it.
        /// </summary>
        public object RetornaAtendimentoPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive against the full DataAtendimento value, time of day
            // included.
            var atendimentos = _servicoAtendimentoClinica.Consulta(x => x.DataAtendimento >= dataInicial
            && x.DataAtendimento <= dataFinal);

            foreach (var atendimento in atendimentos)
            {
                // Overwrites DataAtendimento on each loaded entity with its ClearTime() value. The
                // grouping below is keyed on these rewritten values, not on the original
                // timestamps.
                atendimento.DataAtendimento = atendimento.DataAtendimento.ClearTime();
            }

            // The date range is checked a second time, now against the normalized keys. Each
            // surviving group is formatted as "yyyy-MM-dd" together with the number of visits that
            // share that key.
            return atendimentos.GroupBy(x => x.DataAtendimento).Where(dataAtendimento => dataAtendimento.Key >= dataInicial
            && dataAtendimento.Key <= dataFinal).Select(dataAtendimento => new { date = dataAtendimento.Key.ToString("yyyy-MM-dd"), count = dataAtendimento.Count() }).ToList();
        }

        /// <summary>
        /// Counts today's appointments for the professional with the given UsuarioMed.Id. The
        /// result is wrapped as an anonymous {count} object.
        /// </summary>
        public object RetornaDadosAtendimento(long contratadoId)
        {
            var dataAtual = DateTime.Now.StartOfDay();
            int qtdAtendimentoHoje = 0;

            using (var session = _servicoAgenda.Repositorio.AbrirSessao())
            {
                // The window runs from DateTime.Now.StartOfDay() through EndOfDay() of that same
                // value, both inclusive, and is applied to Inicio.
                qtdAtendimentoHoje = session.GetRepositorioConsulta<Agenda>().Consulta()
                                     .Where(x => x.Inicio >= dataAtual && x.Inicio <= dataAtual.EndOfDay() && x.UsuarioMed.Id == contratadoId)
                                     .Count();
            }

            return new { count = qtdAtendimentoHoje };
        }

        /// <summary>
        /// Lists upcoming confirmed surgeries in active rooms, reduced to one entry per room name.
        /// </summary>
        public List<ViewModels.CirurgiaViewModel> GetProximasCirurgias()
        {
            List<ViewModels.CirurgiaViewModel> lst;
            using (var ctx = _servicoAgendaCirurgica.Repositorio.AbrirSessao())
            {
                // Filtering and ordering happen in the query. The SalaCirurgica null check keeps
                // x.SalaCirurgica.Status and Nome from being read on surgeries that have no room.
                var uniqueAgendaCirurgica = ctx.GetRepositorioConsulta<AgendaCirurgica>().Consulta()
                    .OrderBy(x => x.DataPrevistaInicio)
                    .Where(x => x.DataPrevistaInicio > DateTime.Now
                                && x.SalaCirurgica != null
                                && x.SalaCirurgica.Status == StatusSalaCirurgica.Ativo
                                && x.StatusAgendaCirurgica == StatusAgendaCirurgica.Confirmada)
                    .Select(x => new ViewModels.CirurgiaViewModel()
                    {
                        Id = x.Id,
                        Sala = x.SalaCirurgica.Nome,
                        Profissional = x.Profissional.Nome,
                        Inicio = x.DataPrevistaInicio,
                        Fim = x.DataPrevistaFim
                    })
                    .AsEnumerable()// Volta para LINQ-to-Objects
                    .DistinctPor(x => x.Sala);

                lst = uniqueAgendaCirurgica.ToList();
            }
            return lst;
        }

        /// <summary>
        /// For each active room, finds the confirmed surgery whose planned window contains the
        /// current moment. This issues one schedule query per active room.
        /// </summary>
        public List<ViewModels.CirurgiaViewModel> GetCirurgiasEmAndamento()
        {
            var salas = _servicoSalaCirurgica.Consulta(x => x.Status == StatusSalaCirurgica.Ativo);

            var result = new List<ViewModels.CirurgiaViewModel>();
            // The item is only a scratch holder. A fresh CirurgiaViewModel is built from its
            // values for each Add, so the results do not share one instance.
            var item = new ViewModels.CirurgiaViewModel();

            foreach (var sala in salas)
            {
                // Ordering by DataPrevistaInicio descending means that when windows overlap, the
                // surgery with the latest start is picked. Both window ends are inclusive against
                // DateTime.Now.
                var cirurgiaEmAndamento = _servicoAgendaCirurgica.Consulta(x => x.SalaCirurgica == sala, x => x.DataPrevistaInicio, TipoOrdenacao.Decrescente)                
                    .FirstOrDefault(x => x.DataPrevistaFim >= DateTime.Now && x.DataPrevistaInicio <= DateTime.Now && x.StatusAgendaCirurgica == StatusAgendaCirurgica.Confirmada);

                if(cirurgiaEmAndamento != null)
                {
                    item.Id = cirurgiaEmAndamento.Id;
                    item.Sala = cirurgiaEmAndamento.SalaCirurgica.Nome;
                    item.Inicio = cirurgiaEmAndamento.DataPrevistaInicio;
                    item.Fim = cirurgiaEmAndamento.DataPrevistaFim;
                    item.Profissional = cirurgiaEmAndamento.Profissional.Nome;
                    item.Paciente = cirurgiaEmAndamento.PacienteNome;
                    result.Add(new ViewModels.CirurgiaViewModel(item.Id, item.Profissional, item.Paciente, item.Sala, item.Inicio, item.Fim));
                }
            }
            return result;
        }

        /// <summary>
        /// Counts non-cancelled surgeries per room from the first day of the current month onward,
        /// with no upper date limit. The result is keyed by room name.
        /// </summary>
        public Dictionary<string, int> CirurgiasBySalaPorPeriodo()
        {
            _servicoAgendaCirurgica.AtualizarStatusCirurgias();

            var resultado = new Dictionary<string, int>();

            var inicioMesAtual = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var cirurgias = _servicoAgendaCirurgica
                .Consulta(x =>
                x.StatusAgendaCirurgica != StatusAgendaCirurgica.Cancelada &&
                _servicoSalaCirurgica.Consulta().Contains(x.SalaCirurgica) &&
                x.DataPrevistaInicio >= inicioMesAtual )
                .OrderBy(x => x.SalaCirurgica.Nome)
                .GroupBy(x => x.SalaCirurgica);

            foreach (var cirurgia in cirurgias)
            {
                // Each group has at least one surgery, so FirstOrDefault is never null here.
                // Dictionary.Add throws ArgumentException if two distinct room entities share the
                // same Nome.
                resultado.Add(cirurgia.FirstOrDefault().SalaCirurgica.Nome, cirurgia.Count());
            }


            return resultado;
        }

        /// <summary>
        /// Returns three fixed keys, qtdSalasOcupadas, qtdSalasLivres and qtdTotalSalas. The total
        /// counts only rooms whose Status is Ativo.
        /// </summary>
        public Dictionary<string, int> GetEstatisticasSalaCirurgica()
        {
            var result = new Dictionary<string, int>();

            var qtdSalas = _servicoSalaCirurgica.Consulta(x => x.Status == StatusSalaCirurgica.Ativo).Count;
            var qtdSalasOcupadas = 0;
            var qtdSalasLivres = 0;

            result.Add("qtdSalasOcupadas", qtdSalasOcupadas);
            result.Add("qtdSalasLivres", qtdSalasLivres);
            result.Add("qtdTotalSalas", qtdSalas);

            return result;
        }

        /// <summary>
        /// Counts non-cancelled surgeries per status after AtualizarStatusCirurgias has run. The
        /// dictionary keys are display labels in Portuguese.
        /// </summary>
        public Dictionary<string, int> GetEstatisticasStatusAgendaCirurgica()
        {
            _servicoAgendaCirurgica.AtualizarStatusCirurgias();

            var agendaCirurgicas = _servicoAgendaCirurgica.Consulta(x => x.StatusAgendaCirurgica != StatusAgendaCirurgica.Cancelada);
            var emAnalise = 0;
            var pendente = 0;
            var aguardandoInfo = 0;
            var aguardandoMat = 0;
            var aguardandoAut = 0;
            var confirmada = 0;
            var concluida = 0;

            // Only the seven statuses tested here are counted; a surgery with any other status is
            // skipped. For example, two Pendente and one Concluida give Pendente 2 and Concluída
            // 1.
            foreach (var cirurgia in agendaCirurgicas)
            {
                if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.AguardandoAutorizacao)
                {
                    aguardandoAut++;
                }
                else if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.AguardandoInformacoes)
                {
                    aguardandoInfo++;
                }
                else if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.AguardandoMateriais)
                {
                    aguardandoMat++;
                }
                else if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.Pendente)
                {
                    pendente++;
                }
                else if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.EmAnalise)
                {
                    emAnalise++;
                }
                else if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.Confirmada)
                {
                    confirmada++;
                }
                else if (cirurgia.StatusAgendaCirurgica == StatusAgendaCirurgica.Concluida)
                {
                    concluida++;
                }
            }

            // All seven keys are always present, even with a count of 0, so callers can read any
            // label without checking for it first.
            return new Dictionary<string, int>
            {
                { "Pendente", pendente },
                { "Em Análise", emAnalise },
                { "Aguardando Informações", aguardandoInfo },
                { "Aguardando Materiais", aguardandoMat },
                { "Aguardando Autorização", aguardandoAut },
                { "Confirmada", confirmada },
                { "Concluída", concluida },
            };
        }

        public Dictionary<string, int> GetEstatisticasSexoAgendaCirurgica()
        {
            _servicoAgendaCirurgica.AtualizarStatusCirurgias();

            // Only completed surgeries whose planned start falls in the current month of the
            // current year are counted.
            var cirurgias = _servicoAgendaCirurgica.Consulta(x => x.StatusAgendaCirurgica == StatusAgendaCirurgica.Concluida && x.DataPrevistaInicio.Month == DateTime.Now.Month && x.DataPrevistaInicio.Year == DateTime.Now.Year);

            int masculino = 0;
            int feminino = 0;

            // Surgeries whose Sexo is neither Masculino nor Feminino are counted in neither key.
            // That is why the two values can add up to less than the number of surgeries found.
            foreach (var cirurgia in cirurgias)
            {
                if (cirurgia.Sexo == Sexo.Masculino)
                {
                    masculino++;
                }
                else if (cirurgia.Sexo == Sexo.Feminino)
                {
                    feminino++;
                }
            }

            return new Dictionary<string, int>
            {
                { "Homem", masculino },
                { "Mulher", feminino }
            };
        }

        /// <summary>
        /// Counts completed surgeries of the current month and year by PeriodoDia, using the same
        /// filter as the sex statistics after AtualizarStatusCirurgias.
        /// </summary>
        public Dictionary<string, int> GetEstatisticasPeriodoAgendaCirurgica()
        {
            _servicoAgendaCirurgica.AtualizarStatusCirurgias();

            var cirurgias = _servicoAgendaCirurgica.Consulta(x => x.StatusAgendaCirurgica == StatusAgendaCirurgica.Concluida && x.DataPrevistaInicio.Month == DateTime.Now.Month && x.DataPrevistaInicio.Year == DateTime.Now.Year);

            int manha = 0;
            int tarde = 0;
            int noite = 0;

            // A PeriodoDia other than Manha, Tarde or Noite is ignored. The returned dictionary
            // always holds all three labels, with 0 where nothing matched.
            foreach (var cirurgia in cirurgias)
            {
                if (cirurgia.PeriodoDia == PeriodoDia.Manha)
                {
                    manha++;
                }
                else if (cirurgia.PeriodoDia == PeriodoDia.Tarde)
                {
                    tarde++;
                }
                else if (cirurgia.PeriodoDia == PeriodoDia.Noite)
                {
                    noite++;
                }
            }

            return new Dictionary<string, int>
            {
                { "Manhã", manha },
                { "Tarde", tarde },
                { "Noite", noite }
            };
        }
    }
}
