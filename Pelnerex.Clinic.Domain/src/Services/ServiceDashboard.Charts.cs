/*
 * Builds the data behind the clinic dashboard charts. Each public method opens its own repository
 * session on _connection. It then queries beneficiaries, appointments (Agenda) or import records,
 * and folds the results into a ChartCategoriesDto, whose Categories list lines up position by
 * position with one or more Series lists of nullable decimals. The methods share only the injected
 * _helperRepository, _connection, _auth and _prestadorPerfilRepository, so they can be called in
 * any order. The appointment charts limit non-supervisors to the companies in their permission
 * list. The import-based charts match e-mail addresses lower-cased against beneficiary e-mails,
 * and one method returns upcoming birthdays as a plain list.
 */
using Pelnerex.Clinic.Domain.Model.DTO;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Auth.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public partial class ServiceDashboard
    {
        /// <summary>
        /// Returns up to 15 beneficiaries whose birthday falls from today through the next 15 days,
        /// soonest month first. Each birthday is moved into year 4, a leap year, so a 29 February
        /// birth date still builds a valid DateTime.
        /// </summary>
        public async Task<IList<Beneficiario>> ObterAniversariantes()
        {
            DateTime dataInicio = new DateTime(4, DateTime.Now.Month, DateTime.Now.Day);
            // The window is today plus 15 days, e.g. 20 June gives 20 June to 5 July. A window
            // that starts in late December runs into year 5, while birthdays stay in year 4, so
            // each birthday is also tried one year later.
            DateTime dataFim = dataInicio.AddDays(15);
            var ret = new List<Beneficiario>();

            // The session is disposed when the using block ends, so every query, including the
            // await on repo.List, has to finish inside it.
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();
                // The database filter works on months only. It keeps months between the start and
                // end month, or, when the window wraps past December (end month smaller than start
                // month), months at or after the start or at or before the end. For 25 Dec, the
                // end is 9 Jan of year 5, so months 12 and 1 pass. The exact day test is done in
                // memory below. Only the fields the birthday list needs are projected, including
                // each plan's id and name.
                var list = await repo.List(
                repo.Query.Where(x =>
                (x.DataNascimento.Value.Month >= dataInicio.Month
                && x.DataNascimento.Value.Month <= dataFim.Month)
                || (dataFim.Month < dataInicio.Month
                && (x.DataNascimento.Value.Month >= dataInicio.Month || x.DataNascimento.Value.Month <= dataFim.Month))
                ).Select(x => new Beneficiario
                {
                    Id = x.Id,
                    Nome = x.Nome,
                    DataNascimento = x.DataNascimento,
                    Email = x.Email,
                    Convenios = x.Convenios.Select(y => new BeneficiarioConvenio
                    {
                        Id = y.Id,
                        Convenio = new Convenio
                        {
                            Id = y.Convenio.Id,
                            Nome = y.Convenio.Nome
                        }
                    }).ToList()
                }));


                foreach (var item in list)
                {
                    // The birthday is rebuilt in year 4 so it compares directly with dataInicio
                    // and dataFim.
                    var ani = new DateTime(4, item.DataNascimento.Value.Month, item.DataNascimento.Value.Day);

                    // Trace for a wrapped window, 25 Dec year 4 to 9 Jan year 5. A birthday on 3
                    // Jan gives 3 Jan year 4, which is before the start. Its AddYears(1) value, 3
                    // Jan year 5, lies inside the window, so the beneficiary is added.
                    if ((ani >= dataInicio && ani <= dataFim) || (ani.AddYears(1) >= dataInicio && ani.AddYears(1) <= dataFim))
                    {
                        ret.Add(item);
                    }
                }

                //Ordena
                ret = ret.OrderBy(x => (x.DataNascimento.Value.Month + 12 - dataInicio.Month) % 12).
                        ThenBy(x => x.DataNascimento.Value.Day).Take(15).ToList();
            }

            // The list was sorted by months elapsed since the start month, (month + 12 -
            // startMonth) % 12. With a December start, December birthdays get 0 and January ones
            // get 1. Ties are sorted by day, and only the first 15 are kept.
            return ret;

        }
        /// <summary>
        /// Categories get one label per Inativo group, and Series holds the count of each group in
        /// the same order.
        /// </summary>
        public async Task<ChartCategoriesDto> BeneficiarioPorStatusChart()
        {
            // No ordering is applied to the groups, so "Ativos" may come before or after
            // "Inativos", depending on the order the query returns them.
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();
                // Grouping runs in the database, giving at most two (flag, count) tuples. An empty
                // table gives empty Categories and Series.
                var list = await
                repo.Query.GroupBy(x => x.Inativo).
                Select(x => Tuple.Create(x.Key, x.Count())).ToListAsync();

                return new ChartCategoriesDto
                {
                    Categories = list.Select(x =>
                    {
                        // A false Inativo flag is labelled "Ativos" and a true one "Inativos".
                        if (!x.Item1)
                            return "Ativos";
                        else
                            return "Inativos";
                    }).ToList(),
                    Series = list.Select(x => (decimal?)x.Item2).ToList()
                };
            }
        }

        /// <summary>
        /// Counts appointments dated within [inicio, fim], both ends inclusive, by the gender of
        /// each appointment's patient.
        /// </summary>
        public async Task<ChartCategoriesDto> AgendamentoPorGenero(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {
                // Loads the logged-in provider profile by _auth.UserId. Its IsSupervisor flag and
                // ListPermissoes company ids decide which appointments are counted.
                var usuarsioLogado = await _prestadorPerfilRepository.GetForChart(_auth.UserId);

                if (!usuarsioLogado.IsSupervisor)
                {
                    // A non-supervisor with an empty permission list gets a single "teste"
                    // category with a 0 value, and no appointment query is run.
                    if (usuarsioLogado.ListPermissoes.Count() == 0)
                    {
                        return new ChartCategoriesDto
                        {

                            Categories = new List<string>
                                {
                                    "teste"
                                },
                            Series = new List<decimal?>
                                {
                                    0
                                }
                        };

                    }
                }

                var agRange = helper.GetQueryRepository<Agenda>();
                // Every appointment in the range is loaded into memory before the company filter
                // is applied.
                var agendas = await agRange.Query.Where(x =>
                x.DataAgenda >= inicio && x.DataAgenda <= fim).ToListAsync();

                if (!usuarsioLogado.IsSupervisor)
                {
                    // For non-supervisors, appointments with no IdEmpresa, or with a company
                    // outside ListPermissoes, are dropped. Supervisors keep all of them.
                    agendas = agendas.Where(x => x.IdEmpresa != null && usuarsioLogado.ListPermissoes.Contains(x.IdEmpresa.Value)).ToList();

                }
                // ids keeps one entry per appointment, duplicates included. A patient with three
                // appointments in the range therefore counts three times in the loop below.
                var ids = agendas.Select(x => x.IdPaciente).ToList();
                var beneficiarioRepo = helper.GetQueryRepository<Beneficiario>();
                // Only Id and Genero are loaded for the patients, which is all the tally needs.
                var pacientes = await beneficiarioRepo.Query.Where(x => ids.Contains(x.Id)).
                Select(x => new Beneficiario { Id = x.Id, Genero = x.Genero }).ToListAsync();

                var masculino = 0;
                var feminino = 0;

                foreach (var item in ids)
                {
                    var p = pacientes.FirstOrDefault(x => x.Id == item);
                    // Appointments whose patient is not found or has no gender are skipped. The
                    // two totals can therefore add up to less than the number of appointments.
                    if (p is null || p.Genero is null)
                    {
                        continue;
                    }
                    else if (p.Genero == Genero.Masculino)
                    {
                        masculino += 1;
                    }
                    else
                    {
                        // Any non-null gender other than Masculino is counted as feminine here.
                        feminino += 1;
                    }
                }


                return new ChartCategoriesDto
                {

                    Categories = new List<string>
                    {
                        "Masculinos",
                        "Femininos"
                    },
                    Series = new List<decimal?>
                    {
                        masculino,
                        feminino
                    }
                };
            }
        }
        /// <summary>
        /// Counts all beneficiaries by gender. The grouping runs in the database, and a null gender
        /// key becomes Genero.Null.
        /// </summary>
        public async Task<ChartCategoriesDto> BeneficiarioPorGenero()
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();
                var list = await
                repo.Query.GroupBy(x => x.Genero).
                Select(x => Tuple.Create(x.Key ?? Genero.Null, x.Count())).ToListAsync();

                // The three categories are fixed in this order. Each value is a Sum over the
                // matching groups, so a missing group gives 0, and a stored Genero.Null group and
                // the null-key group are added together. Any other Genero value is counted in none
                // of the three.
                return new ChartCategoriesDto
                {
                    Categories = new List<string>
                    {
                        "Não informado",
                        "Masculino",
                        "Feminino"
                    },
                    Series = new List<decimal?>
                    {
                        list.Where(x=>x.Item1==Genero.Null).Sum(x=>x.Item2),
                        list.Where(x=>x.Item1==Genero.Masculino).Sum(x=>x.Item2),
                        list.Where(x=>x.Item1==Genero.Feminino).Sum(x=>x.Item2),
                    }
                };
            }
        }

        public async Task<ChartCategoriesDto> BeneficiarioPorFaixaEtaria()
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();
                // The first query counts beneficiaries by whether a birth date is present. Only
                // the false group is used, as the "não informada" total.
                var list = await repo.Query.GroupBy(x => x.DataNascimento.HasValue)
                    .Select(x => Tuple.Create(x.Key, x.Count())).ToListAsync();

                var repo2 = helper.GetQueryRepository<Beneficiario>();
                // The second query groups by exact birth date, so each tuple holds a date and the
                // number of beneficiaries born on it.
                var list2 = await repo2.Query.GroupBy(x => x.DataNascimento.Value).
                        Select(x => Tuple.Create(x.Key, x.Count())).ToListAsync();

                var categorias = new List<string>();
                var series = new List<decimal?>();
                // "não informada" is always the first category, even when its count is 0. The age
                // buckets follow in the order they are first met.
                categorias.Add("não informada");
                series.Add(list.Where(x => x.Item1 == false).Sum(x => x.Item2));

                // Each tuple holds the later bound first and the earlier bound second, so the
                // calls below pass (earlier, later). For example, on 1 Jan 2030, opt1 covers
                // births from 1 Jan 2012 to 1 Jan 2019. Ages under 11 match no bucket and are
                // dropped. Whether the edges are inclusive depends on IsBetweenDateTime.
                var opt1 = Tuple.Create(DateTime.Now.AddYears(-11), DateTime.Now.AddYears(-18));
                // On 1 Jan 2030, opt2 spans births from 1 Jan 2004 to 1 Jan 2012. opt3 spans 1990
                // to 2004, and opt4 spans 1970 to 1990.
                var opt2 = Tuple.Create(DateTime.Now.AddYears(-18), DateTime.Now.AddYears(-26));
                var opt3 = Tuple.Create(DateTime.Now.AddYears(-26), DateTime.Now.AddYears(-40));
                var opt4 = Tuple.Create(DateTime.Now.AddYears(-40), DateTime.Now.AddYears(-60));
                // The second bound is 197 years back, so the "over 60" bucket covers any birth
                // date from then up to now minus 60 years.
                var opt5 = Tuple.Create(DateTime.Now.AddYears(-60), DateTime.Now.AddYears(-197));
                // A bucket is created only when a date falls in it. Buckets with no matching date
                // are absent, not 0, and the order of the buckets follows the order of list2.
                foreach (var item in list2)
                {
                    // The buckets are tested from youngest to oldest, and continue stops at the
                    // first match. A date exactly on a shared edge, such as now minus 18 years,
                    // goes to the younger bucket if IsBetweenDateTime includes both edges.
                    if (item.Item1.IsBetweenDateTime(opt1.Item2, opt1.Item1))
                    {
                        if (!categorias.Contains("11 a 17 Anos"))
                        {

                            categorias.Add("11 a 17 Anos");
                            series.Add(0);
                        }

                        // Categories and series grow together, so the index of a label is also the
                        // index of its count.
                        var idxOp1 = categorias.IndexOf("11 a 17 Anos");
                        // The group count for that birth date is added, not 1, because each list2
                        // entry stands for every beneficiary born that day.
                        series[idxOp1] = series[idxOp1] + item.Item2;
                        continue;
                    }
                    if (item.Item1.IsBetweenDateTime(opt2.Item2, opt2.Item1))
                    {
                        if (!categorias.Contains("18 a 25 Anos"))
                        {

                            categorias.Add("18 a 25 Anos");
                            series.Add(0);
                        }

                        var idxOp2 = categorias.IndexOf("18 a 25 Anos");
                        series[idxOp2] = series[idxOp2] + item.Item2;
                        continue;
                    }
                    if (item.Item1.IsBetweenDateTime(opt3.Item2, opt3.Item1))
                    {
                        if (!categorias.Contains("26 a 39 Anos"))
                        {

                            categorias.Add("26 a 39 Anos");
                            series.Add(0);
                        }

                        var idxOp3 = categorias.IndexOf("26 a 39 Anos");
                        series[idxOp3] = series[idxOp3] + item.Item2;
                        continue;
                    }
                    if (item.Item1.IsBetweenDateTime(opt4.Item2, opt4.Item1))
                    {
                        if (!categorias.Contains("40 a 59 Anos"))
                        {

                            categorias.Add("40 a 59 Anos");
                            series.Add(0);
                        }

                        var idxOp4 = categorias.IndexOf("40 a 59 Anos");
                        series[idxOp4] = series[idxOp4] + item.Item2;
                        continue;
                    }
                    // Dates older than the opt5 bound, or later than now minus 11 years, match no
                    // bucket and are not counted.
                    if (item.Item1.IsBetweenDateTime(opt5.Item2, opt5.Item1))
                    {
                        if (!categorias.Contains("Acima de 60 Anos"))
                        {

                            categorias.Add("Acima de 60 Anos");
                            series.Add(0);
                        }

                        var idxOp5 = categorias.IndexOf("Acima de 60 Anos");
                        series[idxOp5] = series[idxOp5] + item.Item2;
                        continue;
                    }
                }
                return new ChartCategoriesDto
                {
                    Categories = categorias,
                    Series = series
                };
            }
        }

        /// <summary>
        /// Counts beneficiaries per plan (Convenio) name across the whole table.
        /// </summary>
        public async Task<ChartCategoriesDto> BeneficiarioPorPlano()
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();
                // The dictionary is keyed by patient id, so patients who share a name stay
                // separate.
                var list = await repo.Query.
                    Select(x => new { Id = x.Id, Nome = x.Nome, Convenios = x.Convenios.Select(x => x.Convenio.Nome) })
                    .ToDictionaryAsync(x => x.Id, x => x.Convenios);

                var categorias = new List<string>();
                var series = new List<decimal?>();
                // The category order follows the order in which Distinct first meets each plan
                // name in the dictionary.
                var listaConveniosUnicos = list.Select(x => x.Value).SelectMany(x => x).Distinct();

                foreach (var item in listaConveniosUnicos)
                {
                    if (!categorias.Contains(item))
                    {
                        categorias.Add(item);
                        series.Add(0);
                    }
                }
                // Every plan entry of a patient adds 1. A patient with two plans counts once under
                // each, and a patient whose plan appears twice counts twice under it.
                foreach (var item in list)
                {
                    var catBene = item.Value;
                    foreach (var cat in catBene)
                    {

                        // The index is always found, because the categories were built from these
                        // same plan names.
                        var idx = categorias.IndexOf(cat);
                        series[idx] = series[idx] + 1;
                    }
                }
                return new ChartCategoriesDto
                {
                    Categories = categorias,
                    Series = series
                };
            }
        }

        /// <summary>
        /// Counts patients with booked appointments (IsAgendamento) in [inicio, fim] by their first
        /// plan. The permission rules are the same as in AgendamentoPorGenero.
        /// </summary>
        public async Task<ChartCategoriesDto> AgendamentoPorPlano(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {
                var usuarsioLogado = await _prestadorPerfilRepository.GetForChart(_auth.UserId);

                if (!usuarsioLogado.IsSupervisor)
                {
                    if (usuarsioLogado.ListPermissoes.Count() == 0)
                    {
                        return new ChartCategoriesDto
                        {

                            Categories = new List<string>
                                {
                                    "teste"
                                },
                            Series = new List<decimal?>
                                {
                                    0
                                }
                        };
                    }
                }

                var agRange = helper.GetQueryRepository<Agenda>();
                // Only rows flagged IsAgendamento are loaded, unlike the gender chart, which takes
                // every Agenda row in the range.
                var agendas = await agRange.Query.Where(x =>
                    x.DataAgenda >= inicio && x.DataAgenda <= fim && x.IsAgendamento).ToListAsync();


                if (!usuarsioLogado.IsSupervisor)
                {
                    // Non-supervisors keep only the appointments whose company is in their
                    // permission list. Rows without a company are removed.
                    agendas = agendas.Where(x => x.IdEmpresa != null && usuarsioLogado.ListPermissoes.Contains(x.IdEmpresa.Value)).ToList();
                }

                //Já vem filtrado aqui
                var ids = agendas.Select(x => x.IdPaciente).ToList();
                var beneficiarioRepo = helper.GetQueryRepository<Beneficiario>();
                // The Contains query returns each patient once, however many appointments they
                // have. This chart therefore counts patients, not appointments.
                var pacientes = await beneficiarioRepo
                    .Query.Where(x => ids.Contains(x.Id))//Lista já filtrada pela agenda
                        .Select(x => new Beneficiario
                        {
                            Id = x.Id,
                            Nome = x.Nome,
                            Convenios = x.Convenios.Select(y => new BeneficiarioConvenio
                            {
                                Convenio = new Convenio
                                {
                                    Nome = y.Convenio.Nome
                                }
                            }).ToList()
                        })
                        .ToListAsync();

                var categorias = new List<string>();
                var series = new List<decimal?>();

                foreach (var item in pacientes)
                {

                    // Only the first plan in Convenios counts. Patients with no plan are skipped.
                    if (!item.Convenios.Any())
                    {
                        continue;
                    }
                    // A plan name seen for the first time is added with a count of 1. Later
                    // patients with the same name increment that position. Categories keep
                    // first-seen order.
                    if (!categorias.Contains(item.Convenios.First().Convenio.Nome))
                    {
                        categorias.Add(item.Convenios.First().Convenio.Nome);
                        series.Add(1);
                    }
                    else
                    {
                        var indx = categorias.IndexOf(item.Convenios.First().Convenio.Nome);

                        series[indx] = series[indx] + 1;
                    }
                }


                // The result gets new lists copied from categorias and series.
                return new ChartCategoriesDto
                {

                    Categories = new List<string>(categorias
                    ),
                    Series = new List<decimal?>(series
                    )
                };
            }
        }

        /// <summary>
        /// Uses the import reports dated within [inicio, fim] and their empty import rows (Vazio
        /// true). It splits the distinct lower-cased e-mails of those rows into ones with no
        /// matching beneficiary and ones with a match.
        /// </summary>
        public async Task<ChartCategoriesDto> UsuariosForaDoAR(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();

                // The projection keeps only the empty rows of each report. The date filter is
                // applied after the projection, on the projected Data.
                var importacoes = await helper.GetQueryRepository<RelatorioImportacao>().Query.
                          Select(x => new
                          {
                              Id = x.Id,
                              Data = x.DataRelatorio,
                              ArquivoVazios = x.DadosImportacoes.Where(y => y.Vazio == true)
                          }).
                    Where(x => x.Data >= inicio && x.Data <= fim).ToListAsync();

                var listaEmails = new List<string>();

                foreach (var item in importacoes)
                {
                    foreach (var item2 in item.ArquivoVazios)
                    {
                        // Repeated e-mails are kept here. The Distinct calls below remove them
                        // before counting.
                        listaEmails.Add(item2.Email.ToLower());
                    }
                }

                // The database returns the distinct lower-cased e-mails of beneficiaries that
                // match an empty-row e-mail.
                var beneficiarios = await repo.Query.Where(x => listaEmails.Contains(x.Email.ToLower())
                ).Select(x => x.Email.ToLower()).Distinct().ToListAsync();

                var ret = new ChartCategoriesDto();

                {
                    ret.Categories = new List<string>
                    {
                        "Sim",
                        "Não"
                    };
                    // "Sim" counts the distinct e-mails with no beneficiary, and "Não" counts the
                    // rest. For import e-mails a, a, b, c and beneficiaries a, b, Sim is 1 (c) and
                    // Não is 2.
                    ret.Series = new List<decimal?>
                    {
                        listaEmails.Distinct().Except(beneficiarios).Count(),
                        listaEmails.Distinct().Except(
                            listaEmails.Distinct().Except(beneficiarios)
                            ).Count()
                    };
                }

                return ret;

            }
        }

        /// <summary>
        /// Like UsuariosForaDoAR, but it takes every import row by DataArquivo in the range, not
        /// only the empty ones, and compares against all beneficiary e-mails.
        /// </summary>
        public async Task<ChartCategoriesDto> UsuariosForaDoAR2(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repo = helper.GetQueryRepository<Beneficiario>();

                // The import e-mails are made distinct without lower-casing, so "A@x" and "a@x"
                // stay as two entries.
                var listaEmails = (await helper.GetQueryRepository<DadoImportacao>().Query.
                    Where(x => x.DataArquivo >= inicio && x.DataArquivo <= fim).
                    Select(x => x.Email).Distinct().ToListAsync()
                    ).Distinct().ToList();
                // Loads every non-empty beneficiary e-mail, lower-cased and made distinct in
                // memory.
                var beneficiarios = (await repo.Query.Where(
                    x => x.Email != null && x.Email != string.Empty
                ).Select(x => x.Email.ToLower()).ToListAsync()).Distinct().ToList();

                // Each import e-mail is lower-cased before the lookup. With imports "A@x" and
                // "a@x" and a beneficiary "a@x", neither is an inconsistency, and Não becomes 2.
                var listaInconssitencias = listaEmails.Where(x =>
                    !beneficiarios.Contains(x.ToLower())).ToList();

                var ret = new ChartCategoriesDto();
                {
                    ret.Categories = new List<string>
                    {
                        "Sim",
                        "Não"
                    };
                    // Sim plus Não always equals the number of entries in listaEmails.
                    ret.Series = new List<decimal?>
                    {
                        listaInconssitencias.Count(),
                        listaEmails.Count() - listaInconssitencias.Count()
                    };
                }

                return ret;

            }
        }

        /// <summary>
        /// Finds the beneficiaries whose lower-cased e-mail appears in imports dated within
        /// [inicio, fim]. It then counts three availability flags of their DisponebilidadeModel.
        /// </summary>
        public async Task<ChartCategoriesDto> UsuariosStatus(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {
                // The lower-cased e-mails are made distinct once in the query and again in memory.
                var listaEmails = (await helper.GetQueryRepository<DadoImportacao>().Query.
                    Where(x => x.DataArquivo >= inicio && x.DataArquivo <= fim).
                    Select(x => x.Email.ToLower()).Distinct().ToListAsync()).Distinct().ToList();


                var repo = helper.GetQueryRepository<Beneficiario>();
                var benficiariosDetalhados = (await repo.Query.Where(
                    x => x.Email != null && x.Email != string.Empty && listaEmails.Contains(x.Email.ToLower())
                ).Select(x => new
                {
                    Email = x.Email,
                    Disponibilidade = x.DisponebilidadeModel,
                }).ToListAsync()).ToList();


                var ret = new ChartCategoriesDto();
                {
                    ret.Categories = new List<string>
                    {
                        "Beneficiarios com novas Visitas",
                        "Beneficiarios esperando liberação",
                        "Beneficiarios sem disponibilidade"
                    };
                    // Each count is independent, so one beneficiary can appear in several
                    // categories or in none. The values keep the order of the categories above.
                    ret.Series = new List<decimal?>
                    {
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.InativaMudancaEndereco).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.InativaAguardandoLiberacao).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.TemDisponibilidade==false).Count()
                    };
                }
                return ret;

            }
        }

        /// <summary>
        /// Same selection as UsuariosStatus, with seven availability categories.
        /// </summary>
        public async Task<ChartCategoriesDto> UsuariosStatus2(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {
                var listaEmails = (await helper.GetQueryRepository<DadoImportacao>().Query.
                    Where(x => x.DataArquivo >= inicio && x.DataArquivo <= fim).
                    Select(x => x.Email.ToLower()).Distinct().ToListAsync()).Distinct().ToList();


                var repo = helper.GetQueryRepository<Beneficiario>();
                var benficiariosDetalhados = (await repo.Query.Where(
                    x => x.Email != null && x.Email != string.Empty && listaEmails.Contains(x.Email.ToLower())
                ).Select(x => new
                {
                    Email = x.Email,
                    Disponibilidade = x.DisponebilidadeModel,
                }).ToListAsync()).ToList();

                var ret = new ChartCategoriesDto();
                {
                    ret.Categories = new List<string>
                    {
                        "Beneficiarios com status pendente*",
                        "Beneficiarios com novas Visitas",
                        "Beneficiarios temporariamente pausados",
                        "Beneficiarios definitivamente suspensos",
                        "Beneficiarios esperando liberação",
                        "Beneficiarios sem disponibilidade",
                        "Beneficiarios que confirmaram compromisso",
                    };
                    // Each entry counts the flag at the same position in Categories, and the
                    // counts can overlap. "Pendente" is a case-insensitive substring match on
                    // StatusBeneficiario, because the status is upper-cased first.
                    ret.Series = new List<decimal?>
                    {

                        benficiariosDetalhados.Where(x=>x.Disponibilidade.StatusBeneficiario.ToUpper().Contains("PENDENTE")).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.InativaMudancaEndereco).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.InativaPorPeriodo).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.InativoDefinitivo).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.InativaAguardandoLiberacao).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.TemDisponibilidade==false).Count(),
                        benficiariosDetalhados.Where(x=>x.Disponibilidade.ConfirmouCompromisso).Count()
                    };
                }
                return ret;

            }
        }

        /// <summary>
        /// Charts, for each e-mail in the MediaPropensaoAgendamento of the first report in the
        /// period, the name of the matching beneficiary and that e-mail's value.
        /// </summary>
        public async Task<ChartCategoriesDto> UsuariosCompromisso(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repoImp = helper.GetQueryRepository<RelatorioImportacao>();
                // If no report is in the period, FirstOrDefaultAsync returns null and an empty
                // chart is returned.
                var media = await repoImp.Query.Where(x => x.DataRelatorio >= inicio && x.DataRelatorio <= fim).Select(x => x.MediaPropensaoAgendamento).FirstOrDefaultAsync();
                if (media == null)
                {
                    return new ChartCategoriesDto { Categories = new List<string>(), Series = new List<decimal?>() };
                }
                // The report's pairs are copied into a dictionary, so each e-mail key appears
                // once. Keys are compared with lower-cased beneficiary e-mails, so a key that is
                // not in lower case matches no beneficiary.
                var listaEmails = media.ToDictionary(x => x.Key, x => x.Value);

                var repo = helper.GetQueryRepository<Beneficiario>();
                // This only builds the query. Each FirstOrDefaultAsync in the loop runs it again,
                // so the loop makes one database call per e-mail.
                var beneficiarios = repo.Query.Where(x => listaEmails.Keys.Contains(x.Email.ToLower()))
                    .Select(x => Tuple.Create(x.Email.ToLower(), x.Nome)).Distinct();
                var ret = new ChartCategoriesDto();
                {
                    ret.Categories = new List<string>();
                    ret.Series = new List<decimal?>();
                    foreach (var item in listaEmails)
                    {
                        var info = (await beneficiarios.FirstOrDefaultAsync(x => x.Item1 == item.Key));
                        // E-mails with no beneficiary are skipped, which keeps Categories and
                        // Series the same length.
                        if (info == null)
                        {
                            continue;
                        }
                        // The category is the beneficiary's name, so two beneficiaries with the
                        // same name give repeated labels.
                        ret.Categories.Add(info.Item2);
                        ret.Series.Add(item.Value);

                    }
                }

                return ret;

            }
        }

        /// <summary>
        /// For the first report in the period, groups its import rows by the year and month of
        /// DataImportacao, and counts the matching beneficiaries in four availability buckets per
        /// month.
        /// </summary>
        public async Task<ChartCategoriesDto> BeneficiarioPorStatusPorMes(DateTime inicio, DateTime fim)
        {
            using (var helper = _helperRepository.OpenSession(_connection))
            {

                var repoImp = helper.GetQueryRepository<RelatorioImportacao>();
                var categorias = new List<string>();
                var series1 = new List<decimal?>();
                var series2 = new List<decimal?>();
                var series3 = new List<decimal?>();
                var series4 = new List<decimal?>();
                var repo = helper.GetQueryRepository<Beneficiario>();

                // This reads the first report in the period, and so does rel below. If none
                // exists, an empty chart is returned.
                var media = await repoImp.Query.Where(x => x.DataRelatorio >= inicio && x.DataRelatorio <= fim).
                Select(x => x.MediaPropensaoAgendamento).FirstOrDefaultAsync();
                if (media == null)
                {
                    // The four lists go into Series2 to Series5, in the same layout as the normal
                    // result. Categories stays empty.
                    return new ChartCategoriesDto { Categories = categorias, Series2 = series1, Series3 = series2, Series4 = series3, Series5 = series4 };
                }
                var listaEmails = media.ToDictionary(x => x.Key, x => x.Value);
                // Only the report's import rows whose lower-cased e-mail is a key of listaEmails
                // are kept, each with the year and month of its import date.
                var rel = await repoImp.Query.Where(x => x.DataRelatorio >= inicio && x.DataRelatorio <= fim)
                    .Select(x => new
                    {
                        Data = x.DataRelatorio,
                        Itens = x.DadosImportacoes.Where(y =>
                                listaEmails.Keys.Contains(y.Email.ToLower())
                                ).Select(y => new
                                {
                                    Email = y.Email,
                                    Resposta = y.ClienteRespondeu,
                                    Mes = y.DataImportacao.Value.Month,
                                    Ano = y.DataImportacao.Value.Year
                                }),
                    }).FirstOrDefaultAsync();

                // Loads each matching beneficiary's lower-cased e-mail with its availability
                // model. These pairs are looked up per import row below.
                var beneficiarios = await repo.Query.Where(x => listaEmails.Keys.Contains(x.Email.ToLower()))
                    .Select(x => Tuple.Create(x.Email.ToLower(), x.DisponebilidadeModel)).Distinct().ToListAsync();


                foreach (var item in rel.Itens)
                {
                    // item.Email is lower-cased here so it matches the lower-cased keys.
                    var info = beneficiarios.FirstOrDefault(x => x.Item1 == item.Email.ToLower())?.Item2;
                    if (info == null)
                    {
                        continue;
                    }
                    // The label is year-month without zero padding, for example "2030-3". Months
                    // appear in first-seen order and are not sorted.
                    var cat = item.Ano + "-" + item.Mes;
                    if (!categorias.Contains(cat))
                    {
                        categorias.Add(cat);
                        // All four series get a 0 for a new month, so every series stays as long
                        // as categorias.
                        series1.Add(0);
                        series2.Add(0);
                        series3.Add(0);
                        series4.Add(0);
                    }
                    var idx = categorias.IndexOf(cat);
                    // Each row adds to exactly one bucket, checked in this order: available, then
                    // any temporary inactive flag, then confirmed commitment, and otherwise the
                    // fourth bucket.
                    if (info.TemDisponibilidade)
                    {
                        series1[idx] = series1[idx] + 1;

                        continue;
                    }
                    if (info.InativaPorPeriodo || info.InativaMudancaEndereco || info.InativaAguardandoLiberacao)
                    {
                        series2[idx] = series2[idx] + 1;
                        continue;
                    }
                    if (info.ConfirmouCompromisso)
                    {
                        series3[idx] = series3[idx] + 1;
                        continue;
                    }
                    series4[idx] = series4[idx] + 1;
                    continue;

                }
                var ret = new ChartCategoriesDto();
                {
                    ret.Categories = categorias;
                    // Series is left null on purpose, so callers read the monthly buckets from
                    // Series2 to Series5, which line up with Categories.
                    ret.Series = null;
                    ret.Series2 = series1;
                    ret.Series3 = series2;
                    ret.Series4 = series3;
                    ret.Series5 = series4;
                }

                return ret;

            }
        }
    }
}
