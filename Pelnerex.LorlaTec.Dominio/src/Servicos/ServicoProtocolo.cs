/*
 * Manages service protocols. Creation stamps the protocol, validates it, updates beneficiary data
 * unless the type is AutoGestao, then saves the protocol and an optional log entry in one
 * transaction, and can then email a generated PDF. Valida checks the required fields and also
 * cleans some of them, and stops at the first rule that fails. The website "fale conosco" flow and
 * the plan cancellation flow fill in fixed field values, take a protocol number from the convenio
 * (the contact form draws the next daily number, the cancellation copies the one in the request)
 * and then go through Inclui. Problems are reported through Mensagens and a false return.
 */
using Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Beneficiario.CancelamentoPlano;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Pelnerex.Daldaren.Brasil.Ptu.Dominio.Extensoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Mailing;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProtocolo : Fenbetec.Dominio.Servicos.ServicoCrud<Entidades.Protocolo>
    {
        /// <summary>
        /// Collaborators supplied by the constructor: beneficiary data sync, attachment removal,
        /// user lookup for the responsible login, service unit lookup, translation of enum titles,
        /// SMTP sending and PDF rendering.
        /// </summary>
        private readonly ServicoBeneficiario _servicoBeneficiario;
        private readonly ServicoAnexoProtocolo _servicoAnexoProtocolo;
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        private readonly ServicoUnidadeAtendimento _servicoUnidadeAtendimento;
        private readonly ServicoTraducao _servicoTraducao;
        private readonly IEnviaEmail _enviaEmail;
        private readonly IServicoPdf _servicoPdf;

        public ServicoProtocolo(IRepositorioHelper repositorioHelper,
            ServicoBeneficiario servicoBeneficiario,
            IEnviaEmail enviaEmail,
            ServicoAnexoProtocolo servicoAnexoProtocolo,
            ServicoUsuarioMed servicoUsuarioMed,
            ServicoUnidadeAtendimento servicoUnidadeAtendimento,
            IServicoPdf servicoPdf,
            ServicoTraducao servicoTraducao) : base(repositorioHelper)
        {
            _servicoBeneficiario = servicoBeneficiario;
            _enviaEmail = enviaEmail;
            _servicoAnexoProtocolo = servicoAnexoProtocolo;
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoUnidadeAtendimento = servicoUnidadeAtendimento;
            _servicoPdf = servicoPdf;
            _servicoTraducao = servicoTraducao;
        }

        /// <summary>
        /// Returns false without touching the database when Validacoes rejects the entity. The
        /// optional flags choose who gets the protocol email once the data is committed.
        /// </summary>
        public bool Inclui(Protocolo entidade, string loginUsuario, bool enviaEmailSolicitante = false, bool enviaEmailResponsavel = false)
        {
            // The inclusion stamp is set before validation, so it is already on the entity even
            // when validation fails.
            entidade.LoginInclusao = loginUsuario;
            entidade.DataInclusao = DateTime.Now;

            if (!Validacoes(entidade))
                return false;

            // Beneficiary data is synced before the transaction opens, so it is not undone if the
            // insert later rolls back.
            if (entidade.TipoBeneficiario != TipoBeneficiario.AutoGestao)
                _servicoBeneficiario.AtualizaDadosBeneficiario(entidade, loginUsuario);

            entidade.UltimaAlteracao = DateTime.Now;
            using (var sessao = this.Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<Protocolo>();
                var repositorioLogEntidade = sessao.GetRepositorio<LogEntidade>();
                try
                {
                    sessao.IniciaTransacao();
                    repositorio.Inclui(entidade);

                    // GeraLog may return null, and then only the protocol row is written.
                    var log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Inclusao);
                    if (log != null)
                        repositorioLogEntidade.Inclui(log);

                    sessao.CommitaTransacao();

                    // Email goes out only after the commit. Its failures are caught here and added
                    // to Mensagens, so they never reach the outer catch and cannot roll back an
                    // insert that is already committed. In that case the method still returns
                    // true.
                    if (enviaEmailSolicitante || enviaEmailResponsavel)
                    {
                        try
                        {
                            EnvioEmail(entidade, loginUsuario, enviaEmailSolicitante, enviaEmailResponsavel);
                        }
                        catch (Exception exEmail)
                        {
                            Mensagens.Add(exEmail);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure before the commit undoes both the protocol and log inserts.
                    // TryTranslateErrorDataBase turns the exception into messages for the caller.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Records who made the change and then leaves persistence to the base CRUD update.
        /// </summary>
        public override bool Altera(Protocolo entidade, string loginUsuario)
        {
            entidade.LoginAlteracao = loginUsuario;
            return base.Altera(entidade, loginUsuario); ;
        }

        /// <summary>
        /// Attachments are removed one at a time through their own service, each with the same
        /// login, before the protocol itself is deleted.
        /// </summary>
        public override Protocolo Exclui(long id, string loginUsuario)
        {
            var anexosProtocolo = _servicoAnexoProtocolo.Consulta(x => x.Protocolo.Id == id);
            foreach (var item in anexosProtocolo)
            {
                _servicoAnexoProtocolo.Exclui(item.Id, loginUsuario);
            }
            return base.Exclui(id, loginUsuario);
        }

        /// <summary>
        /// Like Altera, this stamps the changing login before delegating to the base merge.
        /// </summary>
        public override Protocolo Merge(Protocolo entidade, string loginUsuario)
        {
            entidade.LoginAlteracao = loginUsuario;
            return base.Merge(entidade, loginUsuario);
        }

        /// <summary>
        /// The rules run in a fixed order and return on the first failure with a single field
        /// message. The exception is the duplicate number check at the end, which sets the result
        /// and falls through. Some steps change the entity as they go: phone, card and CPF/CNPJ
        /// masks are stripped and a missing solicitant name is filled in. So a rejected entity may
        /// already be partly changed.
        /// </summary>
        public override bool Valida(Protocolo entidade)
        {
            var retorno = true;

            // An Id of zero marks a new protocol. The solicitant type is required only on
            // creation.
            if (entidade.Id == 0 && entidade.TipoSolicitanteProtocolo == null)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.TipoSolicitanteProtocolo).FromPascalToCamelCase(), "Tipo do Solicitante é obrigatório!");
                return false;
            }

            entidade.NumeroTelefoneFixo = entidade.NumeroTelefoneFixo.RemoveMascara();
            entidade.NumeroTelefoneCelular = entidade.NumeroTelefoneCelular.RemoveMascara();

            // The responsible login must be present and recognized by the user service.
            if (string.IsNullOrWhiteSpace(entidade.Responsavel) || !_servicoUsuarioMed.ValidaUsuarioCadastrado(entidade.Responsavel))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Responsavel).FromPascalToCamelCase(), "Responsável padrão pelo protocolo não encontrado ou não cadastrado!");
                return false;
            }

            // new DateTime() is DateTime.MinValue. An unset birth date fails only for a new
            // protocol whose solicitant is a beneficiary.
            DateTime data = new DateTime();
            if (entidade.DataNascimentoBeneficiario == data && entidade.Id == 0 && entidade.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.DataNascimentoBeneficiario).FromPascalToCamelCase(), "Data de Nascimento inválida!");
                return false;
            }

            if (entidade.FormaAtendimento == FormaAtendimento.Outra && string.IsNullOrWhiteSpace(entidade.OutraFormaAtendimento))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.OutraFormaAtendimento).FromPascalToCamelCase(), "Descrição da forma de atendimento é obrigatório!");
                return false;
            }

            if (entidade.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario)
                if (entidade.TipoBeneficiario == null)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.TipoBeneficiario).FromPascalToCamelCase(), "Tipo do Beneficiário é obrigatório!");
                    return false;
                }

            // At least one identifier is needed. When both are blank, both fields get the same
            // message so the form can highlight either one.
            if (string.IsNullOrWhiteSpace(entidade.NumeroCartaoBeneficiario) && string.IsNullOrWhiteSpace(entidade.CpfCnpj))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(), "Número do Cartão do Beneficiário ou CPF/CNPJ é obrigatório!");
                Mensagens.Add(entidade.GetPropertyName(x => x.CpfCnpj).FromPascalToCamelCase(), "Número do Cartão do Beneficiário ou CPF/CNPJ é obrigatório!");
                return false;
            }

            // Card rules, traced with an operator code of "1234": a 17-digit card
            // "12340000000000001" passes the prefix check for Operadora and fails it for
            // Intercambio, which needs a card from another operator. AutoGestao cards skip the
            // 17-length rule and the IsValidNumeroCartao check.
            if (!string.IsNullOrWhiteSpace(entidade.NumeroCartaoBeneficiario))
            {
                entidade.NumeroCartaoBeneficiario = entidade.NumeroCartaoBeneficiario.RemoveMascara();

                if (entidade.NumeroCartaoBeneficiario.Length < 4)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(), "Número do Cartão do Beneficiário precisa ter mais de 4 posições!");
                    return false;
                }
                if (entidade.TipoBeneficiario != TipoBeneficiario.AutoGestao && entidade.NumeroCartaoBeneficiario.Length != 17)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(), "Número do Cartão do Beneficiário precisa ter 17 posições!");
                    return false;
                }
                // The length checks above guarantee at least four characters, so Substring(0, 4)
                // cannot go out of range here.
                string prefixo = entidade.NumeroCartaoBeneficiario.Substring(0, 4);

                if (entidade.TipoBeneficiario == TipoBeneficiario.Operadora && prefixo != entidade.UnidadeAtendimento.Convenio.CodigoDaOperadora)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(), $"Número do Cartão do Beneficiário precisa começar com {entidade.UnidadeAtendimento.Convenio.CodigoDaOperadora}");
                    return false;
                }
                if (entidade.TipoBeneficiario == TipoBeneficiario.Intercambio && prefixo == entidade.UnidadeAtendimento.Convenio.CodigoDaOperadora)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(), $"Número do Cartão do Beneficiário não pode começar com {entidade.UnidadeAtendimento.Convenio.CodigoDaOperadora}");
                    return false;
                }

                if (!entidade.NumeroCartaoBeneficiario.IsValidNumeroCartao())
                    if (entidade.TipoBeneficiario != TipoBeneficiario.AutoGestao)
                    {
                        Mensagens.Add(entidade.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(), $"Número do Cartão inválido!!");
                        return false;
                    }
            }

            // The field goes through RemoveMascara and is checked again, so input that turns into
            // an empty value after cleaning is rejected. The cleaned value must then pass either
            // the CPF or the CNPJ check.
            if (!string.IsNullOrWhiteSpace(entidade.CpfCnpj))
            {
                entidade.CpfCnpj = entidade.CpfCnpj.RemoveMascara();
                if (string.IsNullOrEmpty(entidade.CpfCnpj))
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.CpfCnpj).FromPascalToCamelCase(), "CPF/CNPJ inválido!");
                    return false;
                }
                if (!entidade.CpfCnpj.ValidaCpf() && !entidade.CpfCnpj.ValidaCnpj())
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.CpfCnpj).FromPascalToCamelCase(), "CPF/CNPJ inválido!");
                    return false;
                }
            }

            if (entidade.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario &&
                string.IsNullOrWhiteSpace(entidade.NomeBeneficiario))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.NomeBeneficiario).FromPascalToCamelCase(), "Nome do Beneficiário é obrigatório!");
                return false;
            }

            // Any one contact channel is enough: a complete address, an email, a landline or a
            // mobile number.
            if (!entidade.TemEnderecoCompleto() && string.IsNullOrWhiteSpace(entidade.Email) && string.IsNullOrWhiteSpace(entidade.NumeroTelefoneFixo) && string.IsNullOrWhiteSpace(entidade.NumeroTelefoneCelular))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Email).FromPascalToCamelCase(), "E-mail ou nº telefone fixo ou nº telefone celular ou endereço completo é obrigatório!");
                return false;
            }

            // A request made by a third party must say how that person is related to the
            // beneficiary.
            if (entidade.SolicitanteProtocolo == SolicitanteProtocolo.Terceiro && string.IsNullOrWhiteSpace(entidade.GrauRelacionamento))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.GrauRelacionamento).FromPascalToCamelCase(), "Grau de relacionamento é obrigatório!");
                return false;
            }

            // Not a check. When only the beneficiary name is given, it is copied into the
            // solicitant name, which EnvioEmail later uses for its greeting.
            if (!string.IsNullOrWhiteSpace(entidade.NomeBeneficiario) && string.IsNullOrWhiteSpace(entidade.NomeSolicitante))
            {
                entidade.NomeSolicitante = entidade.NomeBeneficiario;
            }

            // Cancelling requires an internal note.
            if (entidade.StatusProtocolo == StatusProtocolo.Cancelado && string.IsNullOrWhiteSpace(entidade.ObservacaoInterna))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.ObservacaoInterna).FromPascalToCamelCase(), "Observação interna é obrigatório!");
                return false;
            }

            // For beneficiary solicitants of any type other than Operadora, the origin protocol
            // number is required.
            if (entidade.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario)
                if (entidade.TipoBeneficiario != TipoBeneficiario.Operadora)
                    if (string.IsNullOrWhiteSpace(entidade.NumeroProtocoloOrigem))
                    {
                        Mensagens.Add(entidade.GetPropertyName(x => x.NumeroProtocoloOrigem).FromPascalToCamelCase(), "Nº protocolo origem é obrigatório!");
                        return false;
                    }

            // For the same cases, the origin operator's ANS registry is required.
            if (entidade.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario)
                if (entidade.TipoBeneficiario != TipoBeneficiario.Operadora)
                    if (string.IsNullOrWhiteSpace(entidade.RegistroAnsOrigem))
                    {
                        Mensagens.Add(entidade.GetPropertyName(x => x.RegistroAnsOrigem).FromPascalToCamelCase(), "Registro ANS da operadora origem é obrigatório!");
                        return false;
                    }

            // Type and category are required only for the convenio whose operator code equals this
            // literal.
            if (entidade.UnidadeAtendimento.Convenio.CodigoDaOperadora == "0489")
            {
                if (entidade.TipoProtocolo == null)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.TipoProtocolo).FromPascalToCamelCase(), "Tipo do Protocolo é obrigatório!");
                    return false;
                }
                if (entidade.CategoriaProtocolo == null)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.CategoriaProtocolo).FromPascalToCamelCase(), "Categoria do Protocolo é obrigatório!");
                    return false;
                }
            }

            // A finalized protocol must have both a finalization and a classification, and each is
            // checked separately.
            if (entidade.StatusProtocolo == StatusProtocolo.Finalizado && entidade.FinalizacaoProtocolo == null)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.FinalizacaoProtocolo).FromPascalToCamelCase(), "Finalização é obrigatória!");
                return false;
            }

            if (entidade.StatusProtocolo == StatusProtocolo.Finalizado && entidade.ClassificacaoProtocolo == null)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.ClassificacaoProtocolo).FromPascalToCamelCase(), "Classificação é obrigatória!");
                return false;
            }

            // Its own Id is excluded, so saving an existing protocol does not count as a clash
            // with itself. A new protocol (Id zero) is compared against every stored row.
            if (Consulta(x => x.NumeroProtocolo == entidade.NumeroProtocolo && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.NumeroProtocolo).FromPascalToCamelCase(), "Número de protocolo já cadastrado!");
                retorno = false;
            }
            return retorno;
        }

        /// <summary>
        /// Reads and updates the convenio's daily counter inside a transaction. If the stored day
        /// is not today, the counter restarts at 1 with today's date. Otherwise it goes up by one,
        /// so 7 becomes 8. The convenio's own formatter builds the number from the counter and
        /// today's date.
        /// </summary>
        public string RetornaProximoNumeroProtocolo(long convenioId)
        {
            var dataHoje = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorioConvenio = sessao.GetRepositorio<Convenio>();
                try
                {
                    sessao.IniciaTransacao();

                    var entidade = repositorioConvenio.Retorna(convenioId);

                    if (entidade.DataSequencialDia.Date != dataHoje.Date)
                    {
                        entidade.DataSequencialDia = dataHoje;
                        entidade.NumeroSequenciaDia = 1;
                        repositorioConvenio.Altera(entidade);
                        sessao.CommitaTransacao();
                        return entidade.FormatarNumeroSequencialDia(dataHoje);
                    }

                    entidade.NumeroSequenciaDia++;
                    repositorioConvenio.Altera(entidade);
                    sessao.CommitaTransacao();
                    return entidade.FormatarNumeroSequencialDia(dataHoje);
                }
                catch (Exception ex)
                {
                    // Any error rolls back the counter change and is recorded, and the method
                    // returns an empty string in place of a number.
                    sessao.RollBackTransacao();
                    Mensagens.Add(ex);
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns false and writes nothing when the address is unchanged. Otherwise it saves the
        /// protocol and returns the result of the beneficiary sync, not the result of Altera.
        /// </summary>
        public bool AtualizarEmail(Protocolo protocolo, string email, string loginUsuario)
        {
            if (protocolo.Email == email)
                return false;

            protocolo.Email = email;
            Altera(protocolo, loginUsuario);
            return _servicoBeneficiario.AtualizaDadosBeneficiario(protocolo, loginUsuario);
        }

        /// <summary>
        /// Needs a rendered PDF and a complete SMTP setup on the convenio, or it returns false. On
        /// success it bumps the send counter and saves it through Altera, and that save decides the
        /// return value. Send failures are caught and recorded, while failures before the send are
        /// not caught here.
        /// </summary>
        public bool EnvioEmail(Protocolo protocolo, string loginUsuario, bool enviaEmailSolicitante, bool enviaEmailResponsavel)
        {
            if (!GerarProtocoloPdf(new ProtocoloBeneficiarioView(protocolo), out var pdf))
                return false;

            var convenio = protocolo.UnidadeAtendimento.Convenio;

            // A port of 0 counts as unset, the same as a blank server, user name or password.
            if (string.IsNullOrWhiteSpace(convenio.SmtpServer) ||
                convenio.SmtpPort == 0 ||
                string.IsNullOrWhiteSpace(convenio.SmtpUserName) ||
                string.IsNullOrWhiteSpace(convenio.SmtpPassword))
            {
                Mensagens.Add(new Exception("Configuração SMTP ausente ou incompleta!"));
                return false;
            }

            ServidorSmtp servidor = new()
            {
                SmtpServer = protocolo.UnidadeAtendimento.Convenio.SmtpServer,
                SmtpPort = protocolo.UnidadeAtendimento.Convenio.SmtpPort,
                UserName = protocolo.UnidadeAtendimento.Convenio.SmtpUserName,
                Password = protocolo.UnidadeAtendimento.Convenio.SmtpPassword,
                EnableSsl = protocolo.UnidadeAtendimento.Convenio.SmtpEnableSsl,
            };

            // The solicitant's address is added only when asked for. The copy and blind-copy lists
            // are always empty.
            List<string> para = new();
            if (enviaEmailSolicitante)
                para.Add(protocolo.Email);

            List<string> copia = new();
            List<string> copiaOculta = new();

            // The responsible login is added directly to the To list, and only when the convenio
            // defines one.
            if (enviaEmailResponsavel && !string.IsNullOrWhiteSpace(convenio.LoginResponsavelPadraoProtocolo))
                para.Add(convenio.LoginResponsavelPadraoProtocolo);

            List<AnexoEmail> anexos = new()
                {
                    new AnexoEmail()
                    {
                        File = pdf,
                        FileName = "Protocolo.pdf"
                    }
                };

            // The convenio's template gets two placeholders filled in. The greeting uses the
            // solicitant name, or the beneficiary name when the solicitant name is null. The
            // protocol number is shown only if the solicitant is not a beneficiary or is an
            // Operadora beneficiary. Otherwise the literal "anexo" replaces the placeholder.
            string mensagem = protocolo.UnidadeAtendimento.Convenio.MensagemEmailProtocolo;
            mensagem = mensagem.Replace("{{SolicitanteProtocolo}}", protocolo.NomeSolicitante ?? protocolo.NomeBeneficiario);
            mensagem = mensagem.Replace("{{numeroProtocolo}}", protocolo.TipoSolicitanteProtocolo != TipoSolicitanteProtocolo.Beneficiario || protocolo.TipoBeneficiario == TipoBeneficiario.Operadora ? protocolo.NumeroProtocolo : "anexo");

            try
            {
                _enviaEmail.Send(servidor, "Protocolo de Atendimento", mensagem, para, anexos, copia, copiaOculta);
                // The counter goes up only after Send returns without throwing.
                protocolo.QuantidadeEnvioEmail = protocolo.QuantidadeEnvioEmail + 1;
                return Altera(protocolo, loginUsuario);
            }
            catch (Exception ex)
            {
                Mensagens.Add(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends a plain text reminder with the pending count to a single address, using the same
        /// SMTP check as EnvioEmail but no attachment. It returns true after the call, and an
        /// exception from SendMailKit reaches the caller rather than being recorded in Mensagens.
        /// </summary>
        public bool EnvioEmailResponsavel(Entidades.Convenio convenio, string emailResponsavel, int quantidadeProtocolos)
        {
            if (string.IsNullOrWhiteSpace(convenio.SmtpServer) ||
                convenio.SmtpPort == 0 ||
                string.IsNullOrWhiteSpace(convenio.SmtpUserName) ||
                string.IsNullOrWhiteSpace(convenio.SmtpPassword))
            {
                Mensagens.Add(new Exception("Configuração SMTP ausente ou incompleta!"));
                return false;
            }

            ServidorSmtp servidor = new()
            {
                SmtpServer = convenio.SmtpServer,
                SmtpPort = convenio.SmtpPort,
                UserName = convenio.SmtpUserName,
                Password = convenio.SmtpPassword,
                EnableSsl = convenio.SmtpEnableSsl,
            };

            List<string> para = new() { emailResponsavel };

            string mensagem = $"Atenção: Você possui {quantidadeProtocolos} protocolo(s) com Status Pendente. Por favor verifique.";
            _enviaEmail.SendMailKit(servidor, "Protocolo de Atendimento", mensagem, para);
            return true;
        }

        /// <summary>
        /// Website contact form entry point. Beneficiary requests are forced to the Operadora type
        /// with a cleaned card and the solicitant name set from the beneficiary name. Every request
        /// is marked confidential and pending and is sent to the designated contact form unit.
        /// </summary>
        public bool IncluirFaleConosco(Entidades.Protocolo protocolo)
        {
            if (protocolo.TipoSolicitanteProtocolo == TipoSolicitanteProtocolo.Beneficiario)
            {
                protocolo.TipoBeneficiario = TipoBeneficiario.Operadora;
                protocolo.NumeroCartaoBeneficiario = protocolo.NumeroCartaoBeneficiario.RemoveMascara();
                protocolo.NomeSolicitante = protocolo.NomeBeneficiario;
            }

            protocolo.FormaAtendimento = FormaAtendimento.FaleConoscoSite;
            protocolo.StatusProtocolo = StatusProtocolo.Pendente;
            protocolo.Sigiloso = true;
            protocolo.UnidadeAtendimento = _servicoUnidadeAtendimento.RetornaUnidadeAtendimentoFaleConosco();
            // The next daily number is drawn here, before the checks below, so a request rejected
            // by them still advances the convenio's counter.
            protocolo.NumeroProtocolo = RetornaProximoNumeroProtocolo(protocolo.UnidadeAtendimento.Convenio.Id);
            protocolo.Responsavel = protocolo.UnidadeAtendimento.Convenio.LoginResponsavelPadraoProtocolo;

            // The first four digits of the card must match the operator code; a card shorter than
            // four characters is rejected here, because the length check in Valida runs later.
            if (!string.IsNullOrWhiteSpace(protocolo.NumeroCartaoBeneficiario))
                if (protocolo.NumeroCartaoBeneficiario.Length < 4 || protocolo.NumeroCartaoBeneficiario.Substring(0, 4) != protocolo.UnidadeAtendimento.Convenio.CodigoDaOperadora)
                {
                    Mensagens.Add(
                        entidade: protocolo.GetPropertyName(x => x.NumeroCartaoBeneficiario).FromPascalToCamelCase(),
                        mensagem: $"Esta área é destinada exclusivamente para Beneficiários da {protocolo.UnidadeAtendimento.Convenio.Nome} - Carteirinhas iniciadas por {protocolo.UnidadeAtendimento.Convenio.CodigoDaOperadora}");
                    return false;
                }

            // One phone is required. Each phone is then rejected if, after its mask is removed,
            // all of its characters are the same.
            if (string.IsNullOrWhiteSpace(protocolo.NumeroTelefoneFixo) && string.IsNullOrWhiteSpace(protocolo.NumeroTelefoneCelular))
            {
                Mensagens.Add(protocolo.GetPropertyName(x => x.NumeroTelefoneFixo).FromPascalToCamelCase(), "Preencher pelo menos um telefone!");
                return false;
            }

            if (protocolo.NumeroTelefoneFixo.RemoveMascara().TodosCaracteresIguais())
            {
                Mensagens.Add(protocolo.GetPropertyName(x => x.NumeroTelefoneFixo).FromPascalToCamelCase(), $"Telefone inválido. {protocolo.NumeroTelefoneFixo}");
                return false;
            }

            if (protocolo.NumeroTelefoneCelular.RemoveMascara().TodosCaracteresIguais())
            {
                Mensagens.Add(protocolo.GetPropertyName(x => x.NumeroTelefoneCelular).FromPascalToCamelCase(), $"Telefone inválido. {protocolo.NumeroTelefoneCelular}");
                return false;
            }

            // The form's service channel description is used as the login. Both email flags are
            // on, so the solicitant and the responsible login are both emailed.
            return Inclui(protocolo, protocolo.FormaAtendimento.GetDescription(), true, true);
        }

        /// <summary>
        /// Builds a pending website request for plan cancellation from the integration payload and
        /// saves it through Inclui with both email flags on. The protocol number is copied from the
        /// request instead of being taken from the daily sequence.
        /// </summary>
        public bool IncluirSolicitacaoCancelamento(Convenio convenio, CancelamentoPlano cancelamentoPlano, string usuarioLogin)
        {
            var protocolo = new Entidades.Protocolo()
            {
                TipoSolicitanteProtocolo = TipoSolicitanteProtocolo.Beneficiario,
                TipoBeneficiario = TipoBeneficiario.Operadora,
                FormaAtendimento = FormaAtendimento.WebSite,
                StatusProtocolo = StatusProtocolo.Pendente,
                NumeroCartaoBeneficiario = cancelamentoPlano.NumeroCartaoBeneficiario,
                NomeBeneficiario = cancelamentoPlano.NomeBeneficiario,
                NomeSolicitante = cancelamentoPlano.NomeBeneficiario,
                DataNascimentoBeneficiario = Convert.ToDateTime(cancelamentoPlano.DataNascimentoBeneficiario),
                NumeroTelefoneCelular = cancelamentoPlano.NumeroTelefone,
                UnidadeAtendimento = _servicoUnidadeAtendimento.RetornaUnidadeAtendimentoPadrao(),
                NumeroProtocolo = cancelamentoPlano.NumeroProtoloco,
                Assunto = CategoriaProtocolo.CancelamentoPlano.GetDescription(),
                Mensagem = CategoriaProtocolo.CancelamentoPlano.GetDescription(),
                CategoriaProtocolo = CategoriaProtocolo.CancelamentoPlano,
                Email = cancelamentoPlano.Email,
                SolicitanteProtocolo = SolicitanteProtocolo.Omesmo,
                TipoProtocolo = TipoProtocolo.Solicitacao
            };
            // The responsible login comes from the default unit's convenio, set after the
            // initializer because the unit is only known there.
            protocolo.Responsavel = protocolo.UnidadeAtendimento.Convenio.LoginResponsavelPadraoProtocolo;
            return Inclui(protocolo, usuarioLogin, true, true);
        }

        /// <summary>
        /// Translates the solicitant type title, then leaves rendering to the PDF service. On
        /// failure the service's messages are copied into this service's Mensagens.
        /// </summary>
        public bool GerarProtocoloPdf(ProtocoloBeneficiarioView entidade, out byte[] pdfByteArray)
        {
            var tipoSolicitanteProtocoloTraduzido = TipoSolicitanteProtocoloTraduzido(entidade);

            var retorno = _servicoPdf.GerarProtocoloPdf(entidade, tipoSolicitanteProtocoloTraduzido, out pdfByteArray);
            if (!retorno)
                Mensagens.AddRange(_servicoPdf.Mensagens);

            return retorno;
        }

        /// <summary>
        /// With no filter, every protocol is loaded. Otherwise the filter is wrapped in parentheses
        /// as an OData $filter and the result list is cast to protocols. The text filter is passed
        /// to the PDF service.
        /// </summary>
        public bool GerarProtocolosPdf(string token, string filtro, string filtroTexto, out byte[] pdfByteArray)
        {
            List<Protocolo> protocolos;
            if (string.IsNullOrWhiteSpace(filtro))
                protocolos = Consulta();
            else
                protocolos = (List<Protocolo>)(object)ConsultaOData($"$filter=({filtro})").d.results;

            var retorno = _servicoPdf.GerarProtocolosPdf(protocolos, filtroTexto, out pdfByteArray);
            if (!retorno)
                Mensagens.AddRange(_servicoPdf.Mensagens);

            return retorno;
        }

        /// <summary>
        /// Returns an empty string when the type is unset. Otherwise it reads the EnumMember value
        /// of the enum member and translates it.
        /// </summary>
        private string TipoSolicitanteProtocoloTraduzido(ProtocoloBeneficiarioView protocolo)
        {
            if (protocolo.TipoSolicitanteProtocolo is null)
                return string.Empty;

            var titulo = protocolo.TipoSolicitanteProtocolo.GetAttributeOfType<System.Runtime.Serialization.EnumMemberAttribute>().Value;
            return _servicoTraducao.Traduzir(titulo);
        }
    }
}
