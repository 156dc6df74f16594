/*
 * Manages beneficiary records: it validates them before saving, deletes them together with their
 * biometric rows and logs, and keeps a beneficiary's data in sync from three sources. Those
 * sources are a protocol, an update view model and an external integration response. Each sync
 * path loads or builds a Beneficiario, copies the incoming fields onto it (inline or through one
 * of the MergeDadosBeneficiario overloads), saves it through the inherited Inclui, Altera or
 * Salva, and on success writes a before/after text file through GravaLog. Eligibility requests,
 * debt and pending-procedure queries, person creation in _servicoCognitiveFace and virtual card
 * token checks go to injected services. Their messages are copied or added into this service's
 * Mensagens, so callers read errors in one place.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.Utilizacao;
using Pelnerex.Dratarel.Integracao.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.LorlaTec.Dominio.Integracao;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Extensoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Dominio.Cognitive;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Pelnerex.Daldaren.Domain.Services;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Adds validation, cascaded deletion and data sync to the CRUD base for Beneficiario. Failures
    /// are mostly reported through a false or null result plus entries in the inherited Mensagens,
    /// so callers check the result first and then read Mensagens.
    /// </summary>
    public class ServicoBeneficiario : ServicoCrud<Beneficiario>
    {
        private readonly ServicoBeneficiarioConvenio _servicoBeneficiarioConvenio;
        /// <summary>
        /// Used here only to build exclusion log entries for biometric rows in Exclui. The rows
        /// themselves are deleted through the session repository, so they share that session's
        /// transaction.
        /// </summary>
        private readonly ServicoCrud<BeneficiarioBiometria> _servicoBeneficiarioBiometria;
        private readonly ServicoConsulta<ContratadoConvenio> _servicoContratadoConvenio;
        private readonly ServicoConvenio _servicoConvenio;
        /// <summary>
        /// Source of external registration data, beneficiary searches, and debt and
        /// pending-procedure queries. After the last two, its Mensagens replace this service's.
        /// </summary>
        private readonly IServicoIntegracao _servicoIntegracao;
        private readonly IServicoIntegracaoTiss _servicoIntegracaoTiss;
        /// <summary>
        /// Supplies the transaction sequence number for each eligibility request.
        /// </summary>
        private readonly ServicoSequence _servicoSequence;
        private readonly ServicoXmlElegibilidade _servicoXmlElegibilidade;
        private readonly IServicoCognitiveFace _servicoCognitiveFace;
        private readonly IJson _json;
        private readonly IServiceCartaoVirtual _serviceCartaoVirtual;

        /// <summary>
        /// Every dependency is stored as given, with no null checks, so a null one only fails when
        /// a method that uses it runs.
        /// </summary>
        public ServicoBeneficiario(IRepositorioHelper repositorioHelper,
                                   ServicoBeneficiarioConvenio servicoBeneficiarioConvenio,
                                   ServicoCrud<BeneficiarioBiometria> servicoBeneficiarioBiometria,
                                   ServicoConsulta<ContratadoConvenio> servicoContratadoConvenio,
                                   ServicoConvenio servicoConvenio,
                                   IServicoIntegracao servicoIntegracao,
                                   IServicoIntegracaoTiss servicoIntegracaoTiss,
                                   ServicoSequence servicoSequence,
                                   ServicoXmlElegibilidade servicoXmlElegibilidade,
                                   IServicoCognitiveFace servicoCognitiveFace,
                                   IJson json,
                                   IServiceCartaoVirtual serviceCartaoVirtual)
            : base(repositorioHelper)
        {
            _servicoBeneficiarioConvenio = servicoBeneficiarioConvenio;
            _servicoBeneficiarioBiometria = servicoBeneficiarioBiometria;
            _servicoContratadoConvenio = servicoContratadoConvenio;
            _servicoConvenio = servicoConvenio;
            _servicoIntegracao = servicoIntegracao;
            _servicoIntegracaoTiss = servicoIntegracaoTiss;
            _servicoSequence = servicoSequence;
            _servicoXmlElegibilidade = servicoXmlElegibilidade;
            _servicoCognitiveFace = servicoCognitiveFace;
            _json = json;
            _serviceCartaoVirtual = serviceCartaoVirtual;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first, so one call can add several messages.
        /// It also normalizes the entity in place by removing masks from CelularNumero, Cpf,
        /// NumeroCns, card numbers and non-email contacts, so the entity is changed even when the
        /// result is false.
        /// </summary>
        public override bool Valida(Beneficiario entidade)
        {
            bool valido = true;

            #region Validacoes

            if (entidade.Nome.ContemNumeros())
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Nome).FromPascalToCamelCase(), "O campo nome não pode conter números");
                valido = false;
            }

            if (entidade.NomeMae != null && entidade.NomeMae.ContemNumeros())
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.NomeMae).FromPascalToCamelCase(), "O campo nome da mãe não pode conter números");
                valido = false;
            }

            // The lower bound is 1900-01-01, so an unset DateTime (year 1) is rejected here.
            if (entidade.DataNascimento < new DateTime(1900, 1, 1))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.DataNascimento).FromPascalToCamelCase(), "Data de Nascimento inválida!");
                valido = false;
            }

            entidade.CelularNumero = StringTools.RemoveMascara(entidade.CelularNumero);

            // A duplicate means the same name, compared case-insensitively, plus the exact birth
            // date. Excluding the entity's own Id lets an update of the same record pass. The
            // message is filed under the Cpf field name, not Nome.
            if (Consulta(x => x.Nome.ToUpper() == entidade.Nome.ToUpper() && x.DataNascimento == entidade.DataNascimento && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Cpf).FromPascalToCamelCase(), "Beneficiário já cadastrado!");
                valido = false;
            }

            // The mask is removed before the null check and the uniqueness query, so the stored
            // and compared values are in the same bare form.
            entidade.Cpf = StringTools.RemoveMascara(entidade.Cpf);

            if (entidade.Cpf != null)
            {
                if (!entidade.Cpf.ValidaCpf())
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.Cpf).FromPascalToCamelCase(), "CPF inválido!");
                    valido = false;
                }

                // Runs even when the Cpf was already reported invalid, so one bad Cpf can produce
                // two messages.
                if (Consulta(x => x.Cpf == entidade.Cpf && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.Cpf).FromPascalToCamelCase(), "CPF já cadastrado!");
                    valido = false;
                }
            }

            entidade.NumeroCns = StringTools.RemoveMascara(entidade.NumeroCns);

            if (entidade.NumeroCns != null)
            {
                // A blank NumeroCns is not checked for uniqueness; only a non-null value after
                // mask removal is.
                if (Consulta(x => x.NumeroCns == entidade.NumeroCns && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCns).FromPascalToCamelCase(), "Número do Cartão Nacional de Saúde já cadastrado!");
                    valido = false;
                }
            }

            if (entidade.Convenios != null && entidade.Convenios.Count > 0)
            {
                foreach (BeneficiarioConvenio beneficiarioConvenio in entidade.Convenios)
                {
                    // The mask is stripped first, so both the format check and the per-plan
                    // uniqueness query see the bare number.
                    beneficiarioConvenio.NumeroCartao = StringTools.RemoveMascara(beneficiarioConvenio.NumeroCartao);

                    // The card format check applies only to plans whose name contains "daldaren", in
                    // any case. For other plans any card text is accepted.
                    if (beneficiarioConvenio.NumeroCartao != null && beneficiarioConvenio.Convenio.Nome.ToLower().Contains("daldaren") && !beneficiarioConvenio.NumeroCartao.IsValidNumeroCartao())
                    {
                        // Card errors are added as exceptions with status InternalServerError
                        // rather than under a field name, unlike the checks above.
                        Mensagens.Add(new Exception("Número do Cartão inválido!"), HttpStatusCode.InternalServerError);
                        valido = false;
                    }

                    // A card number must be unique per plan across all beneficiaries. A null card
                    // number is not checked.
                    if (beneficiarioConvenio.NumeroCartao != null
                        && _servicoBeneficiarioConvenio.Consulta(x => x.Convenio.Id == beneficiarioConvenio.Convenio.Id
                                                                && x.NumeroCartao == beneficiarioConvenio.NumeroCartao
                                                                && x.Id != beneficiarioConvenio.Id).Count > 0)
                    {
                        Mensagens.Add(new Exception("Número de Cartão e Convênio já cadastrado nesse ou em outro Beneficiário!"), HttpStatusCode.InternalServerError);
                        valido = false;
                    }
                }
            }

            if (entidade.Contatos != null && entidade.Contatos.Count > 0)
            {
                // Email contacts are left as typed; every other contact type has its mask
                // stripped.
                foreach (BeneficiarioContato contato in entidade.Contatos.Where(x => x.TipoContato != TipoContato.Email))
                {
                    contato.Descricao = StringTools.RemoveMascara(contato.Descricao);
                }
            }

            #endregion

            return valido;
        }

        /// <summary>
        /// Deletes the beneficiary's biometric rows and then the beneficiary in one session
        /// transaction, writing an exclusion log entry for each whenever GeraLog returns one.
        /// Returns the deleted entity, or null with a message in Mensagens.
        /// </summary>
        public override Beneficiario Exclui(long id, string loginUsuario)
        {
            Mensagens.Clear();

            using (var sessao = Repositorio.AbrirSessao())
            {
                IRepositorio<Beneficiario> repositorio = sessao.GetRepositorio<Beneficiario>();
                IRepositorio<LogEntidade> repositorioLogEntidade = sessao.GetRepositorio<LogEntidade>();
                IRepositorio<BeneficiarioBiometria> repositorioBiometria = sessao.GetRepositorio<BeneficiarioBiometria>();

                try
                {
                    sessao.IniciaTransacao();

                    // Biometric rows are deleted before the beneficiary in the same transaction,
                    // so a failure later in the method rolls them back too.
                    foreach (BeneficiarioBiometria biometria in repositorioBiometria.Consulta(x => x.Beneficiario.Id == id))
                    {
                        LogEntidade logEntidade = _servicoBeneficiarioBiometria.GeraLog(biometria, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Exclusao);

                        if (logEntidade != null)
                        {
                            repositorioLogEntidade.Inclui(logEntidade);
                        }

                        repositorioBiometria.Exclui(biometria);
                    }

                    Beneficiario entidade = repositorio.Retorna(id);

                    if (entidade is null)
                    {
                        Mensagens.Add(new Exception("Registro não existe!"), HttpStatusCode.InternalServerError);
                        // When the id does not exist the transaction is still committed, so any
                        // biometric rows found for that id stay deleted, and the method returns
                        // null.
                        sessao.CommitaTransacao();
                        return null;
                    }

                    LogEntidade log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Exclusao);
                    if (log != null)
                    {
                        repositorioLogEntidade.Inclui(log);
                    }

                    repositorio.Exclui(entidade);

                    sessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception ex)
                {
                    // A rollback undoes both the biometric and the beneficiary deletions and their
                    // log entries.
                    sessao.RollBackTransacao();
                    // When the inner exception's message contains FK, in any case, it is replaced
                    // by a message saying the record is in use. Otherwise the inner exception
                    // itself is added.
                    Mensagens.Add(ex.InnerException != null && ex.InnerException.Message.ToUpper().Contains("FK") ? new Exception("Atenção! Esse Registro está sendo utilizado e não pode ser excluído!") : ex.InnerException, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }

        /// <summary>
        /// Checks the card format, finds the provider-plan link, records a new XmlElegibilidade and
        /// sends the eligibility request through _servicoIntegracaoTiss. Returns true only when
        /// that service reports no messages. xmlElegibilidade stays null if the card or link check
        /// fails; otherwise it is set, even when the request itself then fails.
        /// </summary>
        public bool VerificaElegibilidade(string numeroCartao, long contratadoId, long convenioId, string usuarioLogin, out XmlElegibilidade xmlElegibilidade)
        {
            xmlElegibilidade = null;

            numeroCartao = StringTools.RemoveMascara(numeroCartao);

            if (!numeroCartao.IsValidNumeroCartao())
            {
                Mensagens.Add(new Exception("Nº Cartão do Beneficiário inválido!"), HttpStatusCode.InternalServerError);
                return false;
            }

            ContratadoConvenio contratadoConvenio = _servicoContratadoConvenio
                .Consulta(x => x.Contratado.Id == contratadoId && x.Convenio.Id == convenioId)
                .FirstOrDefault();

            // An unknown card is allowed. The request then carries the typed card number with no
            // validity date and no name.
            BeneficiarioConvenio beneficiarioConvenio = _servicoBeneficiarioConvenio
                .Consulta(x => x.NumeroCartao == numeroCartao && x.Convenio.Id == convenioId)
                .FirstOrDefault();

            // This check runs after both lookups, so the card lookup is also done when the link is
            // missing.
            if (contratadoConvenio == null)
            {
                Mensagens.Add(new Exception("Contratado/Convênio não encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            // The sequence number is taken as soon as the checks pass, so every attempt that gets
            // this far uses one up, including attempts whose request fails.
            xmlElegibilidade = new XmlElegibilidade()
            {
                SequencialTransacao = _servicoSequence.GetNextSequencialTransacao(),
                NumeroCarteira = beneficiarioConvenio == null
                    ? numeroCartao
                    : beneficiarioConvenio.NumeroCartao,
                ValidadeCarteira = beneficiarioConvenio?.ValidadeCartao,
                NomeBeneficiario = beneficiarioConvenio?.Beneficiario.Nome
            };

            // The record is saved before the request is sent, so it is kept even when the request
            // fails.
            _servicoXmlElegibilidade.Inclui(xmlElegibilidade, usuarioLogin);

            _servicoIntegracaoTiss.PedidoElegibilidade(xmlElegibilidade, contratadoConvenio, usuarioLogin);

            if (_servicoIntegracaoTiss.Mensagens.Any())
            {
                // The collection is replaced by the integration service's, not merged, so any
                // messages this service held before are dropped from view.
                Mensagens = _servicoIntegracaoTiss.Mensagens;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Syncs a beneficiary from a protocol. If the card is unknown, a new beneficiary is
        /// created under the Daldaren plan. Returns false when there is no birth date to create one,
        /// when nothing changed, or when the save fails.
        /// </summary>
        public bool AtualizaDadosBeneficiario(Protocolo protocolo, string loginUsuario)
        {
            // The card is matched on any plan, not only Daldaren.
            BeneficiarioConvenio beneficiarioConvenio = _servicoBeneficiarioConvenio.Consulta(x => x.NumeroCartao == protocolo.NumeroCartaoBeneficiario)
                .FirstOrDefault();

            // An unknown card leads to a new beneficiary built from the protocol's name, address
            // and phone fields.
            if (beneficiarioConvenio == null)
            {
                if (!protocolo.DataNascimentoBeneficiario.HasValue)
                {
                    return false;
                }

                Beneficiario novoBeneficiario = new Beneficiario
                {
                    Nome = protocolo.NomeBeneficiario,
                    DataNascimento = protocolo.DataNascimentoBeneficiario.Value,
                    Municipio = protocolo.Municipio,
                    UfMunicipio = protocolo.UfMunicipio,
                    Logradouro = protocolo.Logradouro,
                    NumeroLogradouro = protocolo.NumeroLogradouro,
                    Bairro = protocolo.Bairro,
                    Cep = protocolo.Cep,
                    ComplementoEndereco = protocolo.ComplementoEndereco,
                    CelularNumero = protocolo.NumeroTelefoneCelular
                };

                if (!string.IsNullOrWhiteSpace(protocolo.Email))
                {
                    novoBeneficiario.AddContato(TipoContato.Email, protocolo.Email);
                }

                if (!string.IsNullOrWhiteSpace(protocolo.NumeroTelefoneFixo))
                {
                    novoBeneficiario.AddContato(TipoContato.TelefoneResidencial, protocolo.NumeroTelefoneFixo);
                }

                Convenio convenioDaldaren = _servicoConvenio.RetornaConvenioDaldaren();
                // The new card is linked to the plan returned by RetornaConvenioDaldaren, with no
                // validity date.
                novoBeneficiario.AddConvenio(convenioDaldaren, protocolo.NumeroCartaoBeneficiario, null);

                bool incluiu = Inclui(novoBeneficiario, loginUsuario);

                if (incluiu)
                {
                    // Type 1 logs only the saved result, because there was no earlier record to
                    // show.
                    LogBeneficiario logInclusao = new LogBeneficiario { NomeMetodo = "AtualizaDadosBeneficiario_Inclusao" };
                    logInclusao.NomeArquivo = novoBeneficiario.Id.ToString();
                    logInclusao.BeneficiarioSaida = _json.Serializar(RetornaBeneficiarioSemImagem(novoBeneficiario));
                    GravaLog(logInclusao, 1);
                }

                return incluiu;
            }

            Beneficiario beneficiario = Retorna(beneficiarioConvenio.Beneficiario.Id);

            // BeneficiarioEntrada is serialized before any field changes, so the log shows the
            // state as it was before this sync.
            LogBeneficiario log = new LogBeneficiario { NomeMetodo = "AtualizaDadosBeneficiario_Alteracao", BeneficiarioEntrada = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario)) };

            bool houveAlteracao = false;

            // Verifica se algum campo que é atualizado sofreu alteração
            if (beneficiario.Municipio != protocolo.Municipio ||
                beneficiario.UfMunicipio != protocolo.UfMunicipio ||
                beneficiario.Logradouro != protocolo.Logradouro ||
                beneficiario.NumeroLogradouro != protocolo.NumeroLogradouro ||
                beneficiario.Bairro != protocolo.Bairro ||
                beneficiario.Cep != protocolo.Cep ||
                beneficiario.ComplementoEndereco != protocolo.ComplementoEndereco ||
                beneficiario.CelularNumero != protocolo.NumeroTelefoneCelular ||
                beneficiario.DataNascimento != protocolo.DataNascimentoBeneficiario)
            {
                // This block is also reached whenever the protocol has no birth date, because a
                // null never equals a stored date. All listed fields are then overwritten, nulls
                // included, while the stored date is kept.
                houveAlteracao = true;

                beneficiario.Municipio = protocolo.Municipio;
                beneficiario.UfMunicipio = protocolo.UfMunicipio;
                beneficiario.Logradouro = protocolo.Logradouro;
                beneficiario.NumeroLogradouro = protocolo.NumeroLogradouro;
                beneficiario.Bairro = protocolo.Bairro;
                beneficiario.Cep = protocolo.Cep;
                beneficiario.ComplementoEndereco = protocolo.ComplementoEndereco;
                beneficiario.CelularNumero = protocolo.NumeroTelefoneCelular;

                if (protocolo.DataNascimentoBeneficiario.HasValue)
                {
                    beneficiario.DataNascimento = protocolo.DataNascimentoBeneficiario.Value;
                }
            }

            // A contact is added only when no existing contact of any type has exactly the same
            // description; the comparison is case-sensitive.
            if (!string.IsNullOrWhiteSpace(protocolo.Email) && beneficiario.Contatos.All(x => x.Descricao != protocolo.Email))
            {
                houveAlteracao = true;
                beneficiario.AddContato(TipoContato.Email, protocolo.Email);
            }

            if (!string.IsNullOrWhiteSpace(protocolo.NumeroTelefoneFixo) && beneficiario.Contatos.All(x => x.Descricao != protocolo.NumeroTelefoneFixo))
            {
                houveAlteracao = true;
                beneficiario.AddContato(TipoContato.TelefoneResidencial, protocolo.NumeroTelefoneFixo);
            }

            if (houveAlteracao)
            {
                // The log file is written only when the save succeeds. Type 2 records both the
                // before and after snapshots.
                bool salvou = Altera(beneficiario, loginUsuario);
                if (salvou)
                {
                    log.NomeArquivo = beneficiario.Id.ToString();
                    log.BeneficiarioSaida = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario));
                    GravaLog(log, 2);
                }
                return salvou;
            }

            return false;
        }

        /// <summary>
        /// Returns the local beneficiary for the card merged with external registration data,
        /// without saving. With no convenioId, the plan is found by the card's first four
        /// characters; for example, card "1234567" looks up code "1234". A card shorter than four
        /// characters makes Substring throw. When no plan is found, an empty Beneficiario is
        /// returned and nothing is logged.
        /// </summary>
        public Beneficiario RetornaDadosAtuaisBeneficiario(string numeroCartao, long? convenioId)
        {
            Convenio convenio = convenioId == null ? _servicoConvenio.RetornaPorCodigoOperadora(numeroCartao.Substring(0, 4)) : _servicoConvenio.Retorna((long)convenioId);

            if (convenio == null)
            {
                return new Beneficiario();
            }

            // A card with no local link yields a new Beneficiario with Id 0. The merge below
            // replaces it with one that carries the card and plan, but only when the response
            // holds a BeneficiarioUtilizacao.
            Beneficiario beneficiario = _servicoBeneficiarioConvenio.Retorna(numeroCartao, convenio.Id)?.Beneficiario ?? new Beneficiario();
            RespostaUtilizacaoBeneficiario respostaUtilizacaoBeneficiario = _servicoIntegracao.RetornaDadosCadastraisBeneficiario(numeroCartao, convenio);

            // The input snapshots are taken before the merge, because the merge changes an
            // existing record in place.
            LogBeneficiario log = new LogBeneficiario
            {
                NomeMetodo = "RetornaDadosAtuaisBeneficiario",
                Parametro1 = numeroCartao,
                Parametro2 = convenioId,
                Convenio = _json.Serializar(RetornaConvenioSemImagem(convenio)),
                BeneficiarioEntrada = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario)),
                RespostaUtilizacaoBeneficiario = _json.Serializar(respostaUtilizacaoBeneficiario)
            };

            beneficiario = MergeDadosBeneficiario(beneficiario, respostaUtilizacaoBeneficiario, convenio);

            // For a record built by the merge the Id is 0, so the log file name starts with 0.
            log.NomeArquivo = beneficiario.Id.ToString();
            log.BeneficiarioSaida = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario));
            GravaLog(log, 3);

            return beneficiario;
        }

        /// <summary>
        /// Finds an existing beneficiary by case-insensitive name and exact birth date, the same
        /// pair Valida treats as a duplicate, or starts a new one. It then merges the model onto
        /// it, attaches the model's card and saves through the inherited Salva.
        /// </summary>
        public bool Salva(AtualizaBeneficiarioViewModel model, string login, out Beneficiario beneficiario)
        {
            Convenio convenio = model.BeneficiarioConvenio.Convenio;
            string numeroCartao = model.BeneficiarioConvenio.NumeroCartao;
            DateTime? validadeCartao = model.BeneficiarioConvenio.ValidadeCartao;

            beneficiario = Consulta(x => x.Nome.ToUpper() == model.Beneficiario.Nome.ToUpper()
                                         && x.DataNascimento == model.Beneficiario.DataNascimento).FirstOrDefault()
                           ?? new Beneficiario();

            LogBeneficiario log = new LogBeneficiario
            {
                NomeMetodo = "Salva",
                AtualizaBeneficiarioViewModel = _json.Serializar(model),
                BeneficiarioEntrada = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario))
            };

            MergeDadosBeneficiario(beneficiario, model);

            // AddConvenio is called every time here, whereas Altera first looks for a link with
            // the same card and plan.
            beneficiario.AddConvenio(convenio, numeroCartao, validadeCartao);

            bool salvou = Salva(beneficiario, login);

            if (salvou)
            {
                log.NomeArquivo = beneficiario.Id.ToString();
                log.BeneficiarioSaida = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario));
                GravaLog(log, 4);
            }
            return salvou;
        }

        /// <summary>
        /// Loads the beneficiary by the model's Id and fails with a message when it is absent. The
        /// card is added only when no existing link has the same number and plan; otherwise only a
        /// non-null validity replaces the stored one, so a null never clears it.
        /// </summary>
        public bool Altera(AtualizaBeneficiarioViewModel model, string login, out Beneficiario beneficiario)
        {
            beneficiario = Retorna(model.Beneficiario.Id);

            LogBeneficiario log = new LogBeneficiario
            {
                NomeMetodo = "Altera",
                AtualizaBeneficiarioViewModel = _json.Serializar(RetornaBeneficiarioVmSemImagem(model)),
                BeneficiarioEntrada = beneficiario == null ? null : _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario))
            };

            if (beneficiario == null)
            {
                Mensagens.Add(new Exception("Beneficiário não encontrado!"), HttpStatusCode.InternalServerError);
                return false;
            }

            Convenio convenio = model.BeneficiarioConvenio.Convenio;
            string numeroCartao = model.BeneficiarioConvenio.NumeroCartao;
            DateTime? validadeCartao = model.BeneficiarioConvenio.ValidadeCartao;

            MergeDadosBeneficiario(beneficiario, model);

            var beneficiarioConvenio = beneficiario.Convenios.FirstOrDefault(x => x.NumeroCartao == numeroCartao && x.Convenio.Id == convenio.Id);

            if (beneficiarioConvenio == null)
            {
                beneficiario.AddConvenio(convenio, numeroCartao, validadeCartao);
            }
            else
            {
                if (validadeCartao != null)
                {
                    beneficiarioConvenio.ValidadeCartao = validadeCartao;
                }
            }

            bool salvou = Altera(beneficiario, login);

            if (salvou)
            {
                log.NomeArquivo = beneficiario.Id.ToString();
                log.BeneficiarioSaida = _json.Serializar(RetornaBeneficiarioSemImagem(beneficiario));
                // Uses log type 4, the same as Salva, so both write the model plus the before and
                // after snapshots.
                GravaLog(log, 4);
            }
            return salvou;
        }

        /// <summary>
        /// Searches always run against the plan from RetornaConvenioDaldaren. The result shape
        /// depends on _servicoIntegracao and is passed back as object.
        /// </summary>
        public object PesquisaBeneficiario(TipoPesquisaBeneficiario tipoPesquisaBeneficiario, string filtro)
        {
            Convenio convenioDaldaren = _servicoConvenio.RetornaConvenioDaldaren();
            return _servicoIntegracao.PesquisaBeneficiario(tipoPesquisaBeneficiario, filtro, convenioDaldaren);
        }

        #region Private Methods

        /// <summary>
        /// Nome and DataNascimento are always overwritten. Every other field is copied only when
        /// the model gives a non-blank string or a value, so blanks never clear stored data. Values
        /// are copied as typed, with no mask removal.
        /// </summary>
        static void MergeDadosBeneficiario(Beneficiario beneficiario, AtualizaBeneficiarioViewModel model)
        {
            beneficiario.Nome = model.Beneficiario.Nome;
            beneficiario.DataNascimento = model.Beneficiario.DataNascimento;

            if (!string.IsNullOrWhiteSpace(model.Beneficiario.CelularNumero))
                beneficiario.CelularNumero = model.Beneficiario.CelularNumero;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Cpf))
                beneficiario.Cpf = model.Beneficiario.Cpf;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Rg))
                beneficiario.Rg = model.Beneficiario.Rg;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.NumeroCns))
                beneficiario.NumeroCns = model.Beneficiario.NumeroCns;
            if (model.Beneficiario.Sexo.HasValue)
                beneficiario.Sexo = model.Beneficiario.Sexo;
            if (model.Beneficiario.Cor.HasValue)
                beneficiario.Cor = model.Beneficiario.Cor;
            if (model.Beneficiario.EstadoCivil.HasValue)
                beneficiario.EstadoCivil = model.Beneficiario.EstadoCivil;
            if (model.Beneficiario.GrauEscolaridade.HasValue)
                beneficiario.GrauEscolaridade = model.Beneficiario.GrauEscolaridade;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Naturalidade))
                beneficiario.Naturalidade = model.Beneficiario.Naturalidade;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Profissao))
                beneficiario.Profissao = model.Beneficiario.Profissao;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Cep))
                beneficiario.Cep = model.Beneficiario.Cep;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Municipio))
                beneficiario.Municipio = model.Beneficiario.Municipio;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.UfMunicipio))
                beneficiario.UfMunicipio = model.Beneficiario.UfMunicipio;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Logradouro))
                beneficiario.Logradouro = model.Beneficiario.Logradouro;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.NumeroLogradouro))
                beneficiario.NumeroLogradouro = model.Beneficiario.NumeroLogradouro;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.Bairro))
                beneficiario.Bairro = model.Beneficiario.Bairro;
            if (!string.IsNullOrWhiteSpace(model.Beneficiario.ComplementoEndereco))
                beneficiario.ComplementoEndereco = model.Beneficiario.ComplementoEndereco;
        }

        /// <summary>
        /// Overlays an external BeneficiarioUtilizacao onto the beneficiary. A null response, or an
        /// Item of another type, returns the input unchanged. A null or unsaved input (Id 0) is
        /// replaced by a new entity holding one card link for the given plan, so nothing set on the
        /// passed-in object carries over.
        /// </summary>
        private static Beneficiario MergeDadosBeneficiario(Beneficiario beneficiario, RespostaUtilizacaoBeneficiario resposta, Convenio convenio)
        {
            if (resposta == null)
            {
                return beneficiario;
            }

            if (!(resposta.Item is BeneficiarioUtilizacao item))
            {
                return beneficiario;
            }

            // A failed or empty parse leaves default(DateTime), and both dates are compared
            // against default below, so an unreadable date counts as missing. Parsing follows the
            // current culture.
            DateTime.TryParse(item.DataValidadeCartao, out DateTime dataValidadeCartao);
            DateTime.TryParse(item.DataNascimento, out DateTime dataNascimento);

            if (beneficiario == null || beneficiario.Id == 0)
            {
                beneficiario = new Beneficiario()
                {
                    Convenios = new List<BeneficiarioConvenio>
                    {
                        new BeneficiarioConvenio()
                        {
                            // The card number comes from the response, not from the one the caller
                            // looked up.
                            Convenio = convenio,
                            NumeroCartao = item.NumeroCartao,
                            ValidadeCartao = dataValidadeCartao == default ? (DateTime?)null : dataValidadeCartao
                        }
                    }
                };
            }

            // As in the other merge, only non-blank incoming values overwrite stored ones.
            if (!string.IsNullOrWhiteSpace(item.NomeBeneficiario))
            {
                beneficiario.Nome = item.NomeBeneficiario;
            }

            if (default != dataNascimento)
            {
                beneficiario.DataNascimento = dataNascimento;
            }

            if (!string.IsNullOrWhiteSpace(item.Cpf))
            {
                beneficiario.Cpf = item.Cpf;
            }

            if (!string.IsNullOrWhiteSpace(item.CartaoCns))
            {
                beneficiario.NumeroCns = item.CartaoCns;
            }

            if (!string.IsNullOrWhiteSpace(item.Telefone1))
            {
                beneficiario.CelularNumero = item.Telefone1;
            }

            if (!string.IsNullOrWhiteSpace(item.Endereco))
            {
                beneficiario.Logradouro = item.Endereco;
            }

            if (!string.IsNullOrWhiteSpace(item.Municipio))
            {
                beneficiario.Municipio = item.Municipio;
            }

            if (!string.IsNullOrWhiteSpace(item.Uf))
            {
                beneficiario.UfMunicipio = item.Uf;
            }

            if (!string.IsNullOrWhiteSpace(item.Cep))
            {
                beneficiario.Cep = item.Cep;
            }

            if (!string.IsNullOrWhiteSpace(item.Bairro))
            {
                beneficiario.Bairro = item.Bairro;
            }

            if (!string.IsNullOrWhiteSpace(item.Complemento))
            {
                beneficiario.ComplementoEndereco = item.Complemento;
            }

            // Only "f" or "feminino", in any case, maps to Feminino, and "m" or "masculino" to
            // Masculino. Anything else, including a missing value, keeps the stored value.
            if (item.Sexo?.ToLower() == "f" || item.Sexo?.ToLower() == "feminino")
            {
                beneficiario.Sexo = Dominio.ObjetosValor.Sexo.Feminino;
            }
            else if (item.Sexo?.ToLower() == "m" || item.Sexo?.ToLower() == "masculino")
            {
                beneficiario.Sexo = Dominio.ObjetosValor.Sexo.Masculino;
            }

            // An unrecognized or missing marital status keeps the stored value.
            switch (item.EstadoCivil?.ToLower())
            {
                // Matching is on the lowercased text, so accents must match exactly. Both "viúvo"
                // and "viuvo" are listed, but a form such as "viúva" matches no case.
                case "solteiro":
                    beneficiario.EstadoCivil = Dominio.ObjetosValor.EstadoCivil.Solteiro;
                    break;
                case "casado":
                    beneficiario.EstadoCivil = Dominio.ObjetosValor.EstadoCivil.Casado;
                    break;
                case "viúvo":
                case "viuvo":
                    beneficiario.EstadoCivil = Dominio.ObjetosValor.EstadoCivil.Viuvo;
                    break;
                case "separado":
                case "divorciado":
                case "desquitado":
                    beneficiario.EstadoCivil = Dominio.ObjetosValor.EstadoCivil.Divorciado;
                    break;
                case "companheiro":
                case "união estável":
                case "uniao estavel":
                    beneficiario.EstadoCivil = Dominio.ObjetosValor.EstadoCivil.UniaoEstavel;
                    break;
            }

            if (!string.IsNullOrWhiteSpace(item.Telefone2))
            {
                // Telefone2 becomes a residential contact, while Telefone1 went into CelularNumero
                // above.
                beneficiario.AddContato(TipoContato.TelefoneResidencial, item.Telefone2);
            }

            if (!string.IsNullOrWhiteSpace(item.Email))
            {
                beneficiario.AddContato(TipoContato.Email, item.Email);
            }

            return beneficiario;
        }
        #endregion

        /// <summary>
        /// Configures the face service from three parameters on every call, then creates a person
        /// named after the beneficiary in the given large person group. The returned id is stored
        /// on BiometriaPersonId and saved through Altera. If creation fails, the service's messages
        /// are appended, not replaced, and nothing is saved.
        /// </summary>
        public bool CriarPersonCognitiveFace(string largePersonGroup, Beneficiario beneficiario, string usuarioLogin)
        {
            string subscriptionKey1 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey1");
            string subscriptionKey2 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey2");
            string rootUrl = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceApiRoot");

            _servicoCognitiveFace.Config(subscriptionKey1, subscriptionKey2, rootUrl);

            if (!_servicoCognitiveFace.CreatePersonInLargePersonGroup(largePersonGroup, beneficiario.Nome, out string personId))
            {
                Mensagens.AddRange(_servicoCognitiveFace.Mensagens);
                return false;
            }

            beneficiario.BiometriaPersonId = personId;

            return Altera(beneficiario, usuarioLogin);
        }

        public bool ConsultaQuitacaoDebitos(Convenio convenio, string numeroCartao, int ano, out Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.QuitacaoDebito.RespostaQuitacaoDebito respostaQuitacaoDebito)
        {
            // Mensagens is replaced by the integration service's collection after the call,
            // whether or not the call succeeded.
            var resposta = _servicoIntegracao.ConsultaQuitacaoDebito(convenio, numeroCartao, ano, out respostaQuitacaoDebito);
            Mensagens = _servicoIntegracao.Mensagens;
            return resposta;
        }

        public bool ConsultaProcedimentosSemExecucao(Convenio convenio, string numeroCartao, out Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.ProcedimentoSemExecucao.RespostaProcedimentoSemExecucao respostaProcedimentoSemExecucao)
        {
            // As in ConsultaQuitacaoDebitos, the integration service's messages replace this
            // service's after the call.
            var resposta = _servicoIntegracao.ConsultaProcedimentosSemExecucao(convenio, numeroCartao, out respostaProcedimentoSemExecucao);
            Mensagens = _servicoIntegracao.Mensagens;
            return resposta;
        }

        /// <summary>
        /// Writes a text file only when the appSettings key geraLogBeneficiario converts to true. A
        /// missing key converts to false, while a non-boolean value makes Convert throw. The folder
        /// comes from the ApiMapPathLog parameter and is created if absent. tipoSaida picks the
        /// fields written: 1 output only, 2 before and after, 3 parameters, plan, response and both
        /// snapshots, 4 model and both snapshots; any other value leaves an empty file.
        /// </summary>
        private void GravaLog(LogBeneficiario logBeneficiario, int tipoSaida)
        {
            if (!Convert.ToBoolean(ConfigurationManager.AppSettings["geraLogBeneficiario"])) return;

            string pasta = ServicoParametro.ParametrosAtuais.RetornaValor("ApiMapPathLog");

            if (!Directory.Exists(pasta))
            {
                Directory.CreateDirectory(pasta);
            }

            // The name is the beneficiary Id, then the time to the millisecond in
            // yyyyMMdd_HHmmssfff form, joined to the folder with a backslash.
            string nomeArquivo = $"{logBeneficiario.NomeArquivo}_{DateTime.Now:yyyyMMdd_HHmmssfff}.txt";

            // If that name is taken, the timestamp is rebuilt until the clock moves on, so two
            // logs for one Id in the same millisecond still get separate files.
            while (File.Exists($@"{pasta}\{nomeArquivo}"))
            {
                nomeArquivo = $"{logBeneficiario.NomeArquivo}_{DateTime.Now:yyyyMMdd_HHmmssfff}.txt";
            }

            // AppendText creates the file, which the loop above made sure did not exist yet.
            using (StreamWriter sw = File.AppendText($@"{pasta}\{nomeArquivo}"))
            {
                switch (tipoSaida)
                {
                    case 1:
                        sw.WriteLine($"Nome do Método: {logBeneficiario.NomeMetodo}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Saída: {logBeneficiario.BeneficiarioSaida}");
                        break;
                    case 2:
                        sw.WriteLine($"Nome do Método: {logBeneficiario.NomeMetodo}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Entrada: {logBeneficiario.BeneficiarioEntrada}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Saída: {logBeneficiario.BeneficiarioSaida}");
                        break;
                    case 3:
                        sw.WriteLine($"Nome do Método: {logBeneficiario.NomeMetodo}{Environment.NewLine}");
                        sw.WriteLine($"Parâmetro 1: {logBeneficiario.Parametro1}{Environment.NewLine}");
                        sw.WriteLine($"Parâmetro 2: {logBeneficiario.Parametro2}{Environment.NewLine}");
                        sw.WriteLine($"Convênio: {logBeneficiario.Convenio}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Entrada: {logBeneficiario.BeneficiarioEntrada}{Environment.NewLine}");
                        sw.WriteLine($"Resposta Utilização Beneficiário: {logBeneficiario.RespostaUtilizacaoBeneficiario}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Saída: {logBeneficiario.BeneficiarioSaida}");
                        break;
                    case 4:
                        sw.WriteLine($"Nome do Método: {logBeneficiario.NomeMetodo}{Environment.NewLine}");
                        sw.WriteLine($"Atualiza Beneficiário View Model: {logBeneficiario.AtualizaBeneficiarioViewModel}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Entrada: {logBeneficiario.BeneficiarioEntrada}{Environment.NewLine}");
                        sw.WriteLine($"Beneficiário Saída: {logBeneficiario.BeneficiarioSaida}");
                        break;
                }
            }
        }

        /// <summary>
        /// Clears Imagem on every linked plan of the entity itself and returns the same object. The
        /// logs therefore omit images, and the caller's entity no longer holds them either.
        /// </summary>
        public Beneficiario RetornaBeneficiarioSemImagem(Beneficiario beneficiario)
        {
            foreach (BeneficiarioConvenio beneficiarioConvenio in beneficiario.Convenios)
            {
                beneficiarioConvenio.Convenio.Imagem = null;
            }

            return beneficiario;
        }

        /// <summary>
        /// Clears the image on the given plan itself, not on a copy, and returns it.
        /// </summary>
        public Convenio RetornaConvenioSemImagem(Convenio convenio)
        {
            convenio.Imagem = null;

            return convenio;
        }

        public AtualizaBeneficiarioViewModel RetornaBeneficiarioVmSemImagem(AtualizaBeneficiarioViewModel beneficiarioVm)
        {
            beneficiarioVm.BeneficiarioConvenio.Convenio.Imagem = null;

            return beneficiarioVm;
        }

        /// <summary>
        /// Reads the URL, user name and password parameters and passes them with the token to
        /// _serviceCartaoVirtual. The result is returned even when it is not Ok; in that case its
        /// message is added to Mensagens, with a null message added as an empty string.
        /// </summary>
        public async Task<Daldaren.Domain.Entities.CartaoVirtual> ValidaTokenCartaoVitualNordato(string token)
        {
            var base64Url = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CartaoVirtualUrl");
            var username = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CartaoVirtualUsername");
            var password = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CartaoVirtualPassword");

            var result = await _serviceCartaoVirtual.ValidarToken(base64Url, token, username, password);

            if (!result.Ok)
                Mensagens.Add(result.Message ?? "");

            return result;
        }
    }
}
