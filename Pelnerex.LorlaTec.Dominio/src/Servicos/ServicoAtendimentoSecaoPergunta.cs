/*
 * Manages file attachments of a clinical attendance, kept as questions of answer type Arquivo
 * inside an attendance section of type Anexo. IncluiAnexo uploads the bytes to file storage in a
 * folder named after the token's contract Id. It then records a question whose Descricao holds the
 * timestamped file name, creating the Anexo section first if the attendance has none. ExcluiAnexo
 * and RetornaAnexo find that question by Id and use its Descricao as the storage key. Storage
 * credentials and limits are read from the current parameters on every call, and failures are
 * reported through Mensagens.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Pelnerex.Ans.Tiss.Dominio;
using Pelnerex.Ans.Tiss.Dominio.Servicos;
using Pelnerex.WebService.Dominio.Servicos;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Transactions;
using Fenbetec.Auth.Dominio.ViewModels;
using System.IO;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtendimentoSecaoPergunta : ServicoCrud<AtendimentoSecaoPergunta>
    {
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        private readonly ServicoAtendimentoSecaoProntuario _servicoAtendimentoSecaoProntuario;
        private readonly IFileStorage _iFileStorage;

        public ServicoAtendimentoSecaoPergunta(IRepositorioHelper repositorioHelper,
            ServicoAtendimentoClinica servicoAtendimentoClinica,
            ServicoAtendimentoSecaoProntuario servicoAtendimentoSecaoProntuario,
            IFileStorage iFileStorage) : base(repositorioHelper)
        {
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
            _servicoAtendimentoSecaoProntuario = servicoAtendimentoSecaoProntuario;
            _iFileStorage = iFileStorage;
        }

        /// <summary>
        /// Returns the Id of the new attachment question, or null with Mensagens filled when the
        /// attendance, the configuration or the database insert fails.
        /// </summary>
        public async Task<long?> IncluiAnexo(AnexoProntuarioViewModel anexoProntuarioVm, Token token)
        {
            var atendimentoClinica = _servicoAtendimentoClinica.Retorna(anexoProntuarioVm.AtendimentoClinicaId);

            if (atendimentoClinica == null)
            {
                // Adopts the other service's messages, so the caller sees why the lookup returned
                // nothing.
                Mensagens = _servicoAtendimentoClinica.Mensagens;
                return null;
            }

            // Uses the overload that also reads the per-file and per-contract size limits the
            // upload needs.
            RetornaConfiguracaoAws(out string awsKeyId, out string awsKeyAccess, out string awsBucket, out int awsMaxLengthFile, out int awsMaxLengthContract);
            // Only the three string settings are checked; the two limits are passed on as read.
            if (string.IsNullOrEmpty(awsKeyId) || string.IsNullOrEmpty(awsKeyAccess) || string.IsNullOrEmpty(awsBucket))
            {
                Mensagens.Add("Erro na configuração do serviço de armazenamento");
                return null;
            }
            // The whole file is already in memory as a byte array, and the stream simply wraps it.
            var stream = new MemoryStream(anexoProntuarioVm.Arquivo);

            // Prefixes the local time, so "laudo.pdf" becomes yyyy_MM_dd_HH_mm_ss_laudo.pdf. This
            // altered name is both the storage key and the stored Descricao that later delete and
            // download calls rely on.
            anexoProntuarioVm.NomeArquivo = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_") + anexoProntuarioVm.NomeArquivo;
            // The upload is awaited before anything is written to the database.
            await _iFileStorage.UploadFile(awsKeyId, awsKeyAccess, awsBucket, token.ContratoId.ToString(), null, stream, anexoProntuarioVm.NomeArquivo, awsMaxLengthFile, awsMaxLengthContract);

            // At most one Anexo section is used; when several exist, the first one found receives
            // the attachment.
            var atendimentoSecaoProntuario = atendimentoClinica.SecoesProntuario.FirstOrDefault(x => x.TipoProntuario == Pelnerex.LorlaTec.Dominio.ObjetosValor.TipoProntuario.Anexo);
            if (atendimentoSecaoProntuario == null)
            {
                // A new section goes after the existing ones: an attendance with 3 sections gets
                // Ordenacao 4, and its single question starts at 1.
                var atendimentoSecaoProntuarioNovo = new AtendimentoSecaoProntuario()
                {
                    AtendimentoClinica = atendimentoClinica,
                    Descricao = "Anexos",
                    Ordenacao = atendimentoClinica.SecoesProntuario.Count + 1,
                    TipoProntuario = Pelnerex.LorlaTec.Dominio.ObjetosValor.TipoProntuario.Anexo,
                    Perguntas = new List<AtendimentoSecaoPergunta>()
                    {
                        new AtendimentoSecaoPergunta()
                        {
                            Descricao = anexoProntuarioVm.NomeArquivo,
                            Ordenacao = 1,
                            TipoRespostaProntuario = TipoRespostaProntuario.Arquivo
                        }
                    }
                };
                // The section is included together with its question through the section service,
                // not through this service's own Inclui.
                var retorno = _servicoAtendimentoSecaoProntuario.Inclui(atendimentoSecaoProntuarioNovo, token.Login);
                if (!retorno)
                {
                    Mensagens = _servicoAtendimentoSecaoProntuario.Mensagens;
                    return null;
                }
                // Returns the Id of the only question built above.
                return atendimentoSecaoProntuarioNovo.Perguntas[0].Id;
            }

            // Appends to the existing section: with 2 questions already present, the new one gets
            // Ordenacao 3.
            var atendimentoSecaoPergunta = new AtendimentoSecaoPergunta()
            {
                AtendimentoSecaoProntuario = atendimentoSecaoProntuario,
                Descricao = anexoProntuarioVm.NomeArquivo,
                Ordenacao = atendimentoSecaoProntuario.Perguntas.Count + 1,
                TipoRespostaProntuario = TipoRespostaProntuario.Arquivo
            };
            // Returns null when the include fails.
            return Inclui(atendimentoSecaoPergunta, token.Login) ? atendimentoSecaoPergunta.Id : default(long?);
        }

        /// <summary>
        /// Removes the database record first and deletes the stored file only when that removal
        /// succeeded.
        /// </summary>
        public async Task<bool> ExcluiAnexo(long atendimentoSecaoPerguntaId, Token token)
        {
            var atendimentoSecaoPergunta = Retorna(atendimentoSecaoPerguntaId);
            // An unknown Id returns false without adding a message here.
            if (atendimentoSecaoPergunta == null)
                return false;

            RetornaConfiguracaoAws(out string awsKeyId, out string awsKeyAccess, out string awsBucket);

            if (string.IsNullOrEmpty(awsKeyId) || string.IsNullOrEmpty(awsKeyAccess) || string.IsNullOrEmpty(awsBucket))
            {
                Mensagens.Add("Erro na configuração do serviço de armazenamento");
                return false;
            }

            // Calls the override below, which returns the deleted entity on success and null on
            // any failure.
            var excluido = Exclui(atendimentoSecaoPergunta.Id, token.Login) != null;
            if (excluido)
                await _iFileStorage.DeleteFile(awsKeyId, awsKeyAccess, awsBucket, token.ContratoId.ToString(), null, atendimentoSecaoPergunta.Descricao);
            return excluido;
        }

        /// <summary>
        /// Downloads the stored bytes by the question's Descricao and returns them with that same
        /// name.
        /// </summary>
        public async Task<AnexoProntuarioViewModel> RetornaAnexo(long atendimentoSecaoPerguntaId, Token token)
        {
            var atendimentoSecaoPergunta = Retorna(atendimentoSecaoPerguntaId);
            if (atendimentoSecaoPergunta == null)
                return null;

            RetornaConfiguracaoAws(out string awsKeyId, out string awsKeyAccess, out string awsBucket);

            if (string.IsNullOrEmpty(awsKeyId) || string.IsNullOrEmpty(awsKeyAccess) || string.IsNullOrEmpty(awsBucket))
            {
                Mensagens.Add("Erro na configuração do serviço de armazenamento");
                return null;
            }

            var file = await _iFileStorage.DownloadFile(awsKeyId, awsKeyAccess, awsBucket, token.ContratoId.ToString(), null, atendimentoSecaoPergunta.Descricao);
            return new AnexoProntuarioViewModel
            {
                Arquivo = file,
                NomeArquivo = atendimentoSecaoPergunta.Descricao
            };
        }

        /// <summary>
        /// Reads the three storage settings from the shared current parameters; a missing value is
        /// caught by the callers' empty checks.
        /// </summary>
        public void RetornaConfiguracaoAws(out string awsKeyId, out string awsKeyAccess, out string awsBucket)
        {
            awsKeyId = ServicoParametro.ParametrosAtuais.RetornaValor<string>("AwsKeyId");
            awsKeyAccess = ServicoParametro.ParametrosAtuais.RetornaValor<string>("AwsKeyAccess");
            awsBucket = ServicoParametro.ParametrosAtuais.RetornaValor<string>("AwsBucket");
        }

        /// <summary>
        /// Same as above, plus the maximum file size and maximum contract size passed to the
        /// upload.
        /// </summary>
        public void RetornaConfiguracaoAws(out string awsKeyId, out string awsKeyAccess, out string awsBucket, out int awsMaxLengthFile, out int awsMaxLengthContract)
        {
            awsKeyId = ServicoParametro.ParametrosAtuais.RetornaValor<string>("AwsKeyId");
            awsKeyAccess = ServicoParametro.ParametrosAtuais.RetornaValor<string>("AwsKeyAccess");
            awsBucket = ServicoParametro.ParametrosAtuais.RetornaValor<string>("AwsBucket");
            awsMaxLengthFile = ServicoParametro.ParametrosAtuais.RetornaValor<int>("AwsMaxLengthFile");
            awsMaxLengthContract = ServicoParametro.ParametrosAtuais.RetornaValor<int>("AwsMaxLengthContract");
        }

        /// <summary>
        /// Deletes one question and its log inside a single session transaction; it returns the
        /// entity on success and null otherwise, with the reason in Mensagens.
        /// </summary>
        public override AtendimentoSecaoPergunta Exclui(long id, string loginUsuario)
        {
            using (IRepositorioSessao repositorioSessao = base.Repositorio.AbrirSessao())
            {
                IRepositorio<AtendimentoSecaoPergunta> repositorio = repositorioSessao.GetRepositorio<AtendimentoSecaoPergunta>();
                IRepositorio<LogEntidade> logEntidadeRepositorio = repositorioSessao.GetRepositorio<LogEntidade>();
                try
                {
                    repositorioSessao.IniciaTransacao();
                    AtendimentoSecaoPergunta entidade = repositorio.Retorna(id);
                    if (entidade == null)
                    {
                        Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                        // The empty transaction is committed before returning null with a
                        // not-found message.
                        repositorioSessao.CommitaTransacao();
                        return null;
                    }

                    // Detaches the question from its section's Perguntas list before the delete,
                    // so the loaded section no longer holds it.
                    entidade.AtendimentoSecaoProntuario.Perguntas.Remove(entidade);
                    LogEntidade log = GeraLog(entidade, loginUsuario, TipoLog.Exclusao);
                    // The log is written only when GeraLog produced one, within the same
                    // transaction as the delete.
                    if (log != null)
                        logEntidadeRepositorio.Inclui(log);
                    repositorio.Exclui(entidade);
                    repositorioSessao.CommitaTransacao();
                    return entidade;
                }
                catch (Exception e)
                {
                    // Any failure undoes both the log and the delete. An inner error mentioning FK
                    // becomes a "record in use" message with status 422, other inner errors pass
                    // through with 422, and other errors get 500.
                    repositorioSessao.RollBackTransacao();
                    if (e.InnerException != null)
                        Mensagens.Add(e.InnerException.Message.ToUpper().Contains("FK") ? new Exception("menu.mensagem.registro.sendo.usado") : e.InnerException, (HttpStatusCode)422);
                    else
                        Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return null;
                }
            }
        }
    }
}
