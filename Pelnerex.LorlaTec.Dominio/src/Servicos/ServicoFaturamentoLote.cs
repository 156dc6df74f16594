/*
 * Exports one billing batch (FaturamentoLote) as either an XML batch of SP/SADT guides or a PDF.
 * GerarLoteXml loads the batch and builds the file name from the batch number and the convenio's
 * TISS version. It then requests a transaction sequence, looks up the provider code for the
 * contractor–convenio pair, queries the batch's guides and hands these inputs to the builder for
 * that version. Each of the four static builders maps every guide into that version's generated
 * classes, adds one row per executed procedure, computes the guide's totals from those rows and
 * serializes the whole object. The PDF path reuses the same load and guide query and passes both
 * to IServicoPdf. The class keeps no state between calls beyond the injected services.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Adds batch export to the generic query service for FaturamentoLote. Both public methods load
    /// the batch through the inherited Retorna and filter guides by the same batch id.
    /// </summary>
    public class ServicoFaturamentoLote : ServicoConsulta<FaturamentoLote>
    {
        /// <summary>
        /// Gives the transaction sequence number written into the XML header. GerarLoteXml calls it
        /// exactly once per call.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        /// <summary>
        /// Resolves the record that links the batch's contractor to its convenio. Its
        /// CodigoNaOperadora becomes the provider code in the XML header.
        /// </summary>
        private readonly ServicoContratadoConvenio _servicoContratadoConvenio;
        /// <summary>
        /// Both export paths query this service with the same filter on FaturamentoLote.Id to get
        /// the guides that make up the batch.
        /// </summary>
        private readonly ServicoGuiaSpSadt _servicoGuiaSpSadt;
        /// <summary>
        /// Used only by GerarFaturamentoLotePdf. The XML path serializes through ToXmlString
        /// instead.
        /// </summary>
        private readonly IServicoPdf _servicoPdf;
        private readonly ServicoProcedimentoSolicitado _servicoProcedimentoSolicitado;

        /// <summary>
        /// Stores each collaborator exactly as received and gives repositorioHelper to the base
        /// query service. No argument is checked for null here.
        /// </summary>
        public ServicoFaturamentoLote(IRepositorioHelper repositorioHelper,
            ServicoSequence servicoSequence,
            ServicoContratadoConvenio servicoContratadoConvenio,
            ServicoGuiaSpSadt servicoGuiaSpSadt,
            IServicoPdf servicoPdf,
            ServicoProcedimentoSolicitado servicoProcedimentoSolicitado) : base(repositorioHelper)
        {
            _servicoSequence = servicoSequence;
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoGuiaSpSadt = servicoGuiaSpSadt;
            _servicoPdf = servicoPdf;
            _servicoProcedimentoSolicitado = servicoProcedimentoSolicitado;
        }

        /// <summary>
        /// Returns either serialized XML or, for a version with no builder, a plain message string.
        /// Both come back as the same string type, so the result alone does not show which one it
        /// is. nomeArquivo is assigned before the version switch, so every return path sets it,
        /// including the message paths.
        /// </summary>
        public string GerarLoteXml(long faturamentoLoteId, out string nomeArquivo)
        {
            // Every later step reads from this batch: the number, the billing's contractor and
            // convenio, and the convenio's version. None of these navigation properties is checked
            // for null before use.
            var faturamentoLote = Retorna(faturamentoLoteId);
            // The name follows the convenio's version description, not the branch that runs. For
            // example, with NumeroLote 15 the name is "Lote15V", then that description, then
            // ".xml". An unsupported version therefore still gets a name.
            nomeArquivo = $"Lote{faturamentoLote.NumeroLote}V{faturamentoLote.Faturamento.Convenio.VersaoTiss.GetDescription()}.xml";
            // Requested before the switch, so it is also requested on calls that end in a
            // not-implemented message. The same value is passed to whichever builder runs.
            var sequencialTransacao = _servicoSequence.GetNextSequencialTransacao();
            // Keyed by the contractor id and the convenio id of the batch's billing. A null result
            // is tolerated below through the null-conditional on CodigoNaOperadora.
            var contratadoConvenio = _servicoContratadoConvenio.RetornaContratadoConvenio(faturamentoLote.Faturamento.Contratado.Id,faturamentoLote.Faturamento.Convenio.Id);
            // The guides are used in the order this query returns them. That order becomes the
            // order of guides in the XML, because each builder appends them one by one.
            var guiasSpSadt = _servicoGuiaSpSadt.Consulta(x => x.FaturamentoLote.Id == faturamentoLoteId);
            // Each supported case passes the same four inputs to the builder for its version. The
            // builders differ only in the generated namespace and in a few arguments.
            switch (faturamentoLote.Faturamento.Convenio.VersaoTiss)
            {
                // V30200 is a known enum value, but it has no builder. It returns a message naming
                // the version instead of XML.
                case VersaoTiss.V30200:
                    return $"Versão TISS: {VersaoTiss.V30200.GetDescription()} não implementada!";
                case VersaoTiss.V30201:
                    // If no contractor–convenio record is found, the ?. passes a null provider
                    // code into the header instead of failing here. The same applies to the three
                    // cases below.
                    return GerarLoteXmlTissV30201(faturamentoLote, guiasSpSadt, sequencialTransacao, contratadoConvenio?.CodigoNaOperadora);
                case VersaoTiss.V30301:
                   return GerarLoteXmlTissV30301(faturamentoLote, guiasSpSadt, sequencialTransacao, contratadoConvenio?.CodigoNaOperadora);
                case VersaoTiss.V30302:
                    return GerarLoteXmlTissV30302(faturamentoLote, guiasSpSadt, sequencialTransacao, contratadoConvenio?.CodigoNaOperadora);
                case VersaoTiss.V30303:
                    return GerarLoteXmlTissV30303(faturamentoLote, guiasSpSadt, sequencialTransacao, contratadoConvenio?.CodigoNaOperadora);
            }

            // Reached for any version value that no case above matches.
            return "Versão TISS: não implementada!";
        }

        /// <summary>
        /// Builds the V30303 batch in four steps: the header, one guide per GuiaSpSadt, one
        /// procedure row per executed procedure, and totals summed from those rows. It then
        /// serializes the whole object. Unlike the V30302, V30301 and V30201 builders, it reads the
        /// beneficiary card number through ?., so a guide without BeneficiarioConvenio writes a
        /// null card instead of throwing.
        /// </summary>
        private static string GerarLoteXmlTissV30303(FaturamentoLote faturamentoLote, List<GuiaSpSadt> guiasSpSadt, string sequencialTransacao, string codigoNaOperadora)
        {
            // The header gets the ENVIO_LOTE_GUIAS transaction type, the sequence and provider
            // code from GerarLoteXml, the convenio's RegistroAns, the CPF choice and a trailing
            // true. The V30301 and V30201 builders do not pass that true. guiasTISS starts empty
            // and receives its Items only after the loop.
            var lote = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.loteGuiasWS
            {
                cabecalho = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.RetornaCabecalhoTransacao(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.dm_tipoTransacao.ENVIO_LOTE_GUIAS, sequencialTransacao, codigoNaOperadora, faturamentoLote.Faturamento.Convenio.RegistroAns, Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ItemChoiceType.CPF, true),
                loteGuias = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_guiaLote
                {
                    numeroLote = faturamentoLote.NumeroLote,
                    guiasTISS = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_guiaLoteGuiasTISS()
                }
            };
            // Filled in input order. With no guides, Items becomes an empty array, not null.
            var listGuias = new List<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtGuia>();
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // The authorization number and date come from AtendimentoClinica. The executor
                // block is taken from the first executed procedure only. With no procedures,
                // FirstOrDefault gives null, and the ?. chain leaves CNES, code and name null. The
                // enum fields are converted from the domain enums' integer values, so renumbering
                // a domain enum changes what is written.
                var spsadtGuia = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtGuia
                {
                    cabecalhoGuia = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtGuiaCabecalhoGuia
                    {
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                        registroANS = faturamentoLote.Faturamento.Convenio.RegistroAns
                    },
                    dadosAutorizacao = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaSpSadt.AtendimentoClinica.NumeroGuiaOperadora,
                        dataAutorizacao = guiaSpSadt.AtendimentoClinica.DataAtendimento
                    },
                    dadosBeneficiario = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio?.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, false),
                    dadosSolicitante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        profissionalSolicitante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                            conselhoProfissional = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                            CBOS = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                        }
                    },
                    dadosSolicitacao = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                        indicacaoClinica = guiaSpSadt.IndicacaoClinica
                    },
                    dadosExecutante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtGuiaDadosExecutante
                    {
                        CNES = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Cnes,
                        contratadoExecutante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.CodigoNaOperadora,
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Nome
                        }
                    },
                    dadosAtendimento = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                        indicacaoAcidente = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                    }
                };
                // Rows are built before the guide's totals because those totals are summed from
                // the finished row array.
                var listProcedimentoExecutado = new List<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_procedimentoExecutadoSadt>();
                // The quantity is formatted with the invariant culture, so 1.5 is always written
                // as "1.5" whatever the server culture.
                foreach (var item in guiaSpSadt.ProcedimentosExecutados)
                {
                    // dataExecucao and horaInicial both take DataExecucaoInicial, and horaFinal
                    // takes DataExecucaoFinal. The table code from IntToEnumTabela decides which
                    // subtotal the row's valorTotal joins.
                    listProcedimentoExecutado.Add(new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = item.DataExecucaoInicial,
                        horaInicial = item.DataExecucaoInicial,
                        horaFinal = item.DataExecucaoFinal,
                        procedimento = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_procedimentoDados
                        {
                            codigoProcedimento = item.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = item.ProcedimentoSolicitado.Procedimento.Descricao,
                            codigoTabela = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.Util.IntToEnumTabela(item.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo)
                        },
                        quantidadeExecutada = item.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture),
                        valorUnitario = item.ValorUnitario,
                        valorTotal = item.ValorTotal
                    });
                }

                // Must be assigned before valorTotal is built, because every sum below reads
                // spsadtGuia.procedimentosExecutados.
                spsadtGuia.procedimentosExecutados = listProcedimentoExecutado.ToArray();
                // Each subtotal sums the rows whose table code matches one dm_tabela member.
                // valorTotalGeral sums every row. Rows 100 (Item22), 30 (Item19) and 20 (no listed
                // member) give valorProcedimentos 100, valorMateriais 30, valorDiarias 0,
                // valorMedicamentos 0 and valorTotalGeral 150. A guide with no rows gets zero
                // everywhere.
                spsadtGuia.valorTotal = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.ct_guiaValorTotal
                {
                    valorProcedimentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.dm_tabela.Item22).Sum(x => x.valorTotal),
                    valorDiarias = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.dm_tabela.Item18).Sum(x => x.valorTotal),
                    valorMateriais = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.dm_tabela.Item19).Sum(x => x.valorTotal),
                    valorMedicamentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303.dm_tabela.Item20).Sum(x => x.valorTotal),
                    valorTotalGeral = spsadtGuia.procedimentosExecutados.Sum(x => x.valorTotal)
                };
                // The guide is added only after its rows and totals are set, so each guide in the
                // list is complete.
                listGuias.Add(spsadtGuia);
            }

            // Items is set once, after the loop, from the collected guides.
            lote.loteGuias.guiasTISS.Items = listGuias.ToArray();

            // Serializes the whole batch, header included, into the string that GerarLoteXml
            // returns.
            return lote.ToXmlString();
        }

        /// <summary>
        /// Produces the same structure as the V30303 builder, using the V30302 generated classes.
        /// It also passes the trailing true to the header. It reads
        /// BeneficiarioConvenio.NumeroCartao without ?., so every guide must have a
        /// BeneficiarioConvenio.
        /// </summary>
        private static string GerarLoteXmlTissV30302(FaturamentoLote faturamentoLote, 
            List<GuiaSpSadt> guiasSpSadt, string sequencialTransacao, string codigoNaOperadora)
        {
            // The header and an empty guiasTISS container are created first. The container's Items
            // are assigned after all guides are built.
            var lote = new Ans.Tiss.Dominio.Entidades.TissV30302.loteGuiasWS
            {
                cabecalho = Ans.Tiss.Dominio.Entidades.TissV30302.Util.RetornaCabecalhoTransacao(Ans.Tiss.Dominio.Entidades.TissV30302.dm_tipoTransacao.ENVIO_LOTE_GUIAS, 
                    sequencialTransacao,codigoNaOperadora, faturamentoLote.Faturamento.Convenio.RegistroAns, Ans.Tiss.Dominio.Entidades.TissV30302.ItemChoiceType.CPF, true),
                loteGuias = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_guiaLote
                {
                    numeroLote = faturamentoLote.NumeroLote,
                    guiasTISS = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_guiaLoteGuiasTISS()
                }
            };
            // Guides are appended in the order of guiasSpSadt. An empty input serializes with an
            // empty guide list.
            var listGuias = new List<Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtGuia>();
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // Executor data repeats FirstOrDefault three times over ProcedimentosExecutados.
                // Each call returns the same first procedure, and all three fields are null when
                // there is none. The integer casts feed the V30302 Util parsers, which map domain
                // enum numbers to generated enum values.
                var spsadtGuia = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtGuia
                {
                    cabecalhoGuia = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtGuiaCabecalhoGuia
                    {
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                        registroANS = faturamentoLote.Faturamento.Convenio.RegistroAns
                    },
                    dadosAutorizacao = new Ans.Tiss.Dominio.Entidades.TissV30302.ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaSpSadt.AtendimentoClinica.NumeroGuiaOperadora,
                        dataAutorizacao = guiaSpSadt.AtendimentoClinica.DataAtendimento
                    },
                    dadosBeneficiario = Ans.Tiss.Dominio.Entidades.TissV30302.Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, false),
                    dadosSolicitante = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new Ans.Tiss.Dominio.Entidades.TissV30302.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = Ans.Tiss.Dominio.Entidades.TissV30302.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        profissionalSolicitante = new Ans.Tiss.Dominio.Entidades.TissV30302.ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                            conselhoProfissional = Ans.Tiss.Dominio.Entidades.TissV30302.Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = Ans.Tiss.Dominio.Entidades.TissV30302.Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                            CBOS = Ans.Tiss.Dominio.Entidades.TissV30302.Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                        }
                    },
                    dadosSolicitacao = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = Ans.Tiss.Dominio.Entidades.TissV30302.Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                        indicacaoClinica = guiaSpSadt.IndicacaoClinica
                    },
                    dadosExecutante = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtGuiaDadosExecutante
                    {
                        CNES = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Cnes,
                        contratadoExecutante = new Ans.Tiss.Dominio.Entidades.TissV30302.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.CodigoNaOperadora,
                            ItemElementName = Ans.Tiss.Dominio.Entidades.TissV30302.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Nome
                        }
                    },
                    dadosAtendimento = new Ans.Tiss.Dominio.Entidades.TissV30302.ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Ans.Tiss.Dominio.Entidades.TissV30302.Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                        indicacaoAcidente = Ans.Tiss.Dominio.Entidades.TissV30302.Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                    }
                };
                // Rows mirror the executed procedures one to one. The quantity text uses the
                // invariant culture.
                var listProcedimentoExecutado = new List<Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoExecutadoSadt>();
                // Each row copies one executed procedure. Its valorTotal is taken as stored, not
                // recomputed from quantity and unit value.
                foreach (var item in guiaSpSadt.ProcedimentosExecutados)
                {
                    // The start date fills both dataExecucao and horaInicial. The procedure's
                    // TabelaProcedimento.Codigo is mapped to the V30302 dm_tabela.
                    listProcedimentoExecutado.Add(new Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = item.DataExecucaoInicial,
                        horaInicial = item.DataExecucaoInicial,
                        horaFinal = item.DataExecucaoFinal,
                        procedimento = new Ans.Tiss.Dominio.Entidades.TissV30302.ct_procedimentoDados
                        {
                            codigoProcedimento = item.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = item.ProcedimentoSolicitado.Procedimento.Descricao,
                            codigoTabela = Ans.Tiss.Dominio.Entidades.TissV30302.Util.IntToEnumTabela(item.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo)
                        },
                        quantidadeExecutada = item.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture),
                        valorUnitario = item.ValorUnitario,
                        valorTotal = item.ValorTotal
                    });
                }

                // Fixed before the totals, which read this array rather than the local list.
                spsadtGuia.procedimentosExecutados = listProcedimentoExecutado.ToArray();
                // Subtotals group rows by table code. valorTotalGeral also counts rows whose code
                // matches none of the four members, so it can exceed the sum of the subtotals.
                spsadtGuia.valorTotal = new Ans.Tiss.Dominio.Entidades.TissV30302.ct_guiaValorTotal
                {
                    valorProcedimentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30302.dm_tabela.Item22).Sum(x => x.valorTotal),
                    valorDiarias = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30302.dm_tabela.Item18).Sum(x => x.valorTotal),
                    valorMateriais = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30302.dm_tabela.Item19).Sum(x => x.valorTotal),
                    valorMedicamentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30302.dm_tabela.Item20).Sum(x => x.valorTotal),
                    valorTotalGeral = spsadtGuia.procedimentosExecutados.Sum(x => x.valorTotal)
                };
                // The guide is complete here: header, authorization, beneficiary, requester,
                // request, executor, rows and totals.
                listGuias.Add(spsadtGuia);
            }

            // Assigned once after all guides are built. Until then, guiasTISS has no Items.
            lote.loteGuias.guiasTISS.Items = listGuias.ToArray();

            // The returned string is the whole V30302 batch, header included.
            return lote.ToXmlString();
        }

        /// <summary>
        /// Same structure as the newer builders, using the V30301 classes. The header call omits
        /// the trailing true argument, and the card number is read without ?., so a guide must have
        /// a BeneficiarioConvenio.
        /// </summary>
        private static string GerarLoteXmlTissV30301(FaturamentoLote faturamentoLote,
            List<GuiaSpSadt> guiasSpSadt, string sequencialTransacao, string codigoNaOperadora)
        {
            // The header uses the ENVIO_LOTE_GUIAS type with the sequence, provider code,
            // RegistroAns and CPF choice. The guide container stays empty until the end of the
            // method.
            var lote = new Ans.Tiss.Dominio.Entidades.TissV30301.loteGuiasWS
            {
                cabecalho = Ans.Tiss.Dominio.Entidades.TissV30301.Util.RetornaCabecalhoTransacao(Ans.Tiss.Dominio.Entidades.TissV30301.dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    sequencialTransacao, codigoNaOperadora, faturamentoLote.Faturamento.Convenio.RegistroAns, Ans.Tiss.Dominio.Entidades.TissV30301.ItemChoiceType.CPF),
                loteGuias = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_guiaLote
                {
                    numeroLote = faturamentoLote.NumeroLote,
                    guiasTISS = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_guiaLoteGuiasTISS()
                }
            };
            // Collects the V30301 guides in input order before they are placed in the container.
            var listGuias = new List<Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtGuia>();
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // The requester comes from ContratadoConvenioSolicitante and
                // ProfissionalSolicitante. The executor comes from the first executed procedure's
                // ContratadoConvenioExecutante. The council, UF, CBO, character, service type and
                // accident values all come from integer codes or casts converted by the V30301
                // Util methods.
                var spsadtGuia = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtGuia
                {
                    cabecalhoGuia = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtGuiaCabecalhoGuia
                    {
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                        registroANS = faturamentoLote.Faturamento.Convenio.RegistroAns
                    },
                    dadosAutorizacao = new Ans.Tiss.Dominio.Entidades.TissV30301.ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaSpSadt.AtendimentoClinica.NumeroGuiaOperadora,
                        dataAutorizacao = guiaSpSadt.AtendimentoClinica.DataAtendimento
                    },
                    dadosBeneficiario = Ans.Tiss.Dominio.Entidades.TissV30301.Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, false),
                    dadosSolicitante = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new Ans.Tiss.Dominio.Entidades.TissV30301.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = Ans.Tiss.Dominio.Entidades.TissV30301.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        profissionalSolicitante = new Ans.Tiss.Dominio.Entidades.TissV30301.ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                            conselhoProfissional = Ans.Tiss.Dominio.Entidades.TissV30301.Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = Ans.Tiss.Dominio.Entidades.TissV30301.Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                            CBOS = Ans.Tiss.Dominio.Entidades.TissV30301.Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                        }
                    },
                    dadosSolicitacao = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = Ans.Tiss.Dominio.Entidades.TissV30301.Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                        indicacaoClinica = guiaSpSadt.IndicacaoClinica
                    },
                    dadosExecutante = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtGuiaDadosExecutante
                    {
                        CNES = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Cnes,
                        contratadoExecutante = new Ans.Tiss.Dominio.Entidades.TissV30301.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.CodigoNaOperadora,
                            ItemElementName = Ans.Tiss.Dominio.Entidades.TissV30301.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Nome
                        }
                    },
                    dadosAtendimento = new Ans.Tiss.Dominio.Entidades.TissV30301.ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Ans.Tiss.Dominio.Entidades.TissV30301.Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                        indicacaoAcidente = Ans.Tiss.Dominio.Entidades.TissV30301.Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                    }
                };
                // One row per executed procedure, in the same order.
                var listProcedimentoExecutado = new List<Ans.Tiss.Dominio.Entidades.TissV30301.ct_procedimentoExecutadoSadt>();
                // An empty ProcedimentosExecutados leaves the rows empty, and all of the guide's
                // totals are then zero.
                foreach (var item in guiaSpSadt.ProcedimentosExecutados)
                {
                    // The quantity is copied as invariant-culture text. The unit and total values
                    // are copied unchanged from the executed procedure.
                    listProcedimentoExecutado.Add(new Ans.Tiss.Dominio.Entidades.TissV30301.ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = item.DataExecucaoInicial,
                        horaInicial = item.DataExecucaoInicial,
                        horaFinal = item.DataExecucaoFinal,
                        procedimento = new Ans.Tiss.Dominio.Entidades.TissV30301.ct_procedimentoDados
                        {
                            codigoProcedimento = item.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = item.ProcedimentoSolicitado.Procedimento.Descricao,
                            codigoTabela = Ans.Tiss.Dominio.Entidades.TissV30301.Util.IntToEnumTabela(item.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo)
                        },
                        quantidadeExecutada = item.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture),
                        valorUnitario = item.ValorUnitario,
                        valorTotal = item.ValorTotal
                    });
                }

                // The totals below read this array, so it must be set first.
                spsadtGuia.procedimentosExecutados = listProcedimentoExecutado.ToArray();
                // For example, rows 50 (Item18) and 70 (Item20) give valorDiarias 50,
                // valorMedicamentos 70, valorProcedimentos 0, valorMateriais 0 and valorTotalGeral
                // 120.
                spsadtGuia.valorTotal = new Ans.Tiss.Dominio.Entidades.TissV30301.ct_guiaValorTotal
                {
                    valorProcedimentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30301.dm_tabela.Item22).Sum(x => x.valorTotal),
                    valorDiarias = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30301.dm_tabela.Item18).Sum(x => x.valorTotal),
                    valorMateriais = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30301.dm_tabela.Item19).Sum(x => x.valorTotal),
                    valorMedicamentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Ans.Tiss.Dominio.Entidades.TissV30301.dm_tabela.Item20).Sum(x => x.valorTotal),
                    valorTotalGeral = spsadtGuia.procedimentosExecutados.Sum(x => x.valorTotal)
                };
                // Appended only after rows and totals are in place.
                listGuias.Add(spsadtGuia);
            }

            // The V30301 container receives all guides at once.
            lote.loteGuias.guiasTISS.Items = listGuias.ToArray();

            // Serializes the V30301 batch. GerarLoteXml returns the result unchanged.
            return lote.ToXmlString();
        }

        /// <summary>
        /// Builds the V30201 batch. The unqualified loteGuiasWS, ctm_guiaLote and
        /// ctm_guiaLoteGuiasTISS resolve through the TissV30201 using directive. Like the V30301
        /// builder, it omits the trailing true in the header and requires BeneficiarioConvenio on
        /// every guide.
        /// </summary>
        private static string GerarLoteXmlTissV30201(FaturamentoLote faturamentoLote,
            List<GuiaSpSadt> guiasSpSadt, string sequencialTransacao, string codigoNaOperadora)
        {
            // The header and an empty guide container are built first. Items is assigned after the
            // loop.
            var lote = new loteGuiasWS
            {
                cabecalho = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.RetornaCabecalhoTransacao(Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.dm_tipoTransacao.ENVIO_LOTE_GUIAS,
                    sequencialTransacao, codigoNaOperadora, faturamentoLote.Faturamento.Convenio.RegistroAns, Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ItemChoiceType.CPF),
                loteGuias = new ctm_guiaLote
                {
                    numeroLote = faturamentoLote.NumeroLote,
                    guiasTISS = new ctm_guiaLoteGuiasTISS()
                }
            };
            // Accumulates the V30201 guides in input order.
            var listGuias = new List<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtGuia>();
            foreach (var guiaSpSadt in guiasSpSadt)
            {
                // Field mapping matches the other builders. Authorization comes from
                // AtendimentoClinica, the executor from the first executed procedure with null
                // fields when there is none, and the coded values from V30201 Util conversions of
                // integer codes.
                var spsadtGuia = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtGuia
                {
                    cabecalhoGuia = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtGuiaCabecalhoGuia
                    {
                        numeroGuiaPrestador = guiaSpSadt.NumeroGuiaPrestador,
                        registroANS = faturamentoLote.Faturamento.Convenio.RegistroAns
                    },
                    dadosAutorizacao = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_autorizacaoSADT
                    {
                        numeroGuiaOperadora = guiaSpSadt.AtendimentoClinica.NumeroGuiaOperadora,
                        dataAutorizacao = guiaSpSadt.AtendimentoClinica.DataAtendimento
                    },
                    dadosBeneficiario = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.RetornaCt_beneficiarioDados(guiaSpSadt.BeneficiarioConvenio.NumeroCartao, guiaSpSadt.Beneficiario.Nome, guiaSpSadt.Beneficiario.NumeroCns, false),
                    dadosSolicitante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtGuiaDadosSolicitante
                    {
                        contratadoSolicitante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ContratadoConvenioSolicitante.CodigoNaOperadora,
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ContratadoConvenioSolicitante.Contratado.Nome
                        },
                        profissionalSolicitante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_contratadoProfissionalDados
                        {
                            nomeProfissional = guiaSpSadt.ProfissionalSolicitante.Nome,
                            conselhoProfissional = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.IntToEnumConselhoProfissional(guiaSpSadt.ProfissionalSolicitante.ConselhoProfissional.Codigo),
                            numeroConselhoProfissional = guiaSpSadt.ProfissionalSolicitante.NumeroConselhoProfissional,
                            UF = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.IntToEnumUf(guiaSpSadt.ProfissionalSolicitante.UfConselho.Codigo),
                            CBOS = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.IntToEnumCbo(guiaSpSadt.CboProfissionalSolicitante.Codigo)
                        }
                    },
                    dadosSolicitacao = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtGuiaDadosSolicitacao
                    {
                        dataSolicitacao = guiaSpSadt.DataSolicitacao,
                        caraterAtendimento = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.CaraterAtendimentoParse((int)guiaSpSadt.CaraterAtendimento),
                        indicacaoClinica = guiaSpSadt.IndicacaoClinica
                    },
                    dadosExecutante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtGuiaDadosExecutante
                    {
                        CNES = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Cnes,
                        contratadoExecutante = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_contratadoDados
                        {
                            Item = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.CodigoNaOperadora,
                            ItemElementName = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ItemChoiceType1.cnpjContratado,
                            nomeContratado = guiaSpSadt.ProcedimentosExecutados.FirstOrDefault()?.ContratadoConvenioExecutante.Contratado.Nome
                        }
                    },
                    dadosAtendimento = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ctm_spsadtAtendimento
                    {
                        tipoAtendimento = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.TipoAtendimentoParse((int)guiaSpSadt.TipoAtendimento),
                        indicacaoAcidente = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.IndicacaoAcidenteParse((int)guiaSpSadt.IndicacaoAcidente)
                    }
                };
                // The output rows keep the order of ProcedimentosExecutados. The quantity is
                // formatted with the invariant culture.
                var listProcedimentoExecutado = new List<Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_procedimentoExecutadoSadt>();
                // Each executed procedure produces exactly one row.
                foreach (var item in guiaSpSadt.ProcedimentosExecutados)
                {
                    // DataExecucaoInicial fills both the date and the start time, and
                    // DataExecucaoFinal fills the end time. The row's table code selects its
                    // subtotal below.
                    listProcedimentoExecutado.Add(new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_procedimentoExecutadoSadt
                    {
                        dataExecucao = item.DataExecucaoInicial,
                        horaInicial = item.DataExecucaoInicial,
                        horaFinal = item.DataExecucaoFinal,
                        procedimento = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_procedimentoDados
                        {
                            codigoProcedimento = item.ProcedimentoSolicitado.Procedimento.Codigo,
                            descricaoProcedimento = item.ProcedimentoSolicitado.Procedimento.Descricao,
                            codigoTabela = Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.Util.IntToEnumTabela(item.ProcedimentoSolicitado.Procedimento.TabelaProcedimento.Codigo)
                        },
                        quantidadeExecutada = item.QuantidadeExecutada.ToString(CultureInfo.InvariantCulture),
                        valorUnitario = item.ValorUnitario,
                        valorTotal = item.ValorTotal
                    });
                }

                // Set before the totals, which are computed from this array.
                spsadtGuia.procedimentosExecutados = listProcedimentoExecutado.ToArray();
                // Each of the four subtotals filters on a single dm_tabela member. valorTotalGeral
                // includes every row, whatever its table.
                spsadtGuia.valorTotal = new Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.ct_guiaValorTotal
                {
                    valorProcedimentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.dm_tabela.Item22).Sum(x => x.valorTotal),
                    valorDiarias = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.dm_tabela.Item18).Sum(x => x.valorTotal),
                    valorMateriais = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.dm_tabela.Item19).Sum(x => x.valorTotal),
                    valorMedicamentos = spsadtGuia.procedimentosExecutados.Where(x => x.procedimento.codigoTabela == Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30201.dm_tabela.Item20).Sum(x => x.valorTotal),
                    valorTotalGeral = spsadtGuia.procedimentosExecutados.Sum(x => x.valorTotal)
                };
                // Adds the finished guide to the batch list.
                listGuias.Add(spsadtGuia);
            }

            // The V30201 guides are placed in the container once all of them are built.
            lote.loteGuias.guiasTISS.Items = listGuias.ToArray();

            // Returns the serialized V30201 batch as the result of GerarLoteXml.
            return lote.ToXmlString();
        }

        /// <summary>
        /// Loads the batch and its guides the same way the XML path does, with no version switch,
        /// and returns the bytes produced by IServicoPdf.
        /// </summary>
        public byte[] GerarFaturamentoLotePdf(long faturamentoLoteId)
        {
            var loteFaturamento = Retorna(faturamentoLoteId);
            // Uses the same filter on FaturamentoLote.Id as the XML path, so the PDF and the XML
            // list the same guides.
            var guias = _servicoGuiaSpSadt.Consulta(x => x.FaturamentoLote.Id == faturamentoLoteId);
            return _servicoPdf.GerarFaturamentoLotePdf(loteFaturamento,guias);
        }
    }
}
