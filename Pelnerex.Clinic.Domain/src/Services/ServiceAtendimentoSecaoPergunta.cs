/*
 * Manages the question-and-answer entries inside the record sections of an attendance. It stores
 * attachments in an external file store and builds a history of past records. InsertAnexo uploads
 * a decoded file under a timestamped name, then adds an entry with that same name as its
 * Descricao, so Descricao is what GetAnexo and DeleteAnexo later use to find the stored file. The
 * overridden Delete wraps validation, removal and the log write in one transaction.
 * GetProntuarioBeneficiario loads a flat projection and nests it by date, attendance and section.
 */
using Pelnerex.Clinic.Domain.Model.Dto;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Repositories;
using Pelnerex.SharedKernel.Domain.Services;
using Pelnerex.SharedKernel.Domain.Validation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Pelnerex.Clinic.Domain.Services
{
    public class ServiceAtendimentoSecaoPergunta : ServiceCrud<AtendimentoSecaoPergunta>
    {
        private readonly ServiceAtendimento _serviceAtendimento;
        private readonly ServiceAtendimentoSecaoProntuario _serviceAtendimentoSecaoProntuario;
        /// <summary>
        /// Every storage call receives Id, KeyAccess and Repository from _fileStorageSettings, plus
        /// the token's ContratoAuthId as a string, so files are kept apart per ContratoAuthId.
        /// </summary>
        private readonly IFileStorage _iFileStorage;
        private readonly FileStorageSettings _fileStorageSettings;

        public ServiceAtendimentoSecaoPergunta(IFileStorage iFileStorage, ServiceAtendimentoSecaoProntuario serviceAtendimentoSecaoProntuario, ServiceAtendimento serviceAtendimento, IHelperRepository helperRepository, ValidatorAtendimentoSecaoPergunta validator, AppSettings appSettings, ITokenProvider tokenProvider, FileStorageSettings fileStorageSettings) : base(helperRepository, validator, appSettings, tokenProvider)
        {
            this._iFileStorage = iFileStorage;
            _serviceAtendimento = serviceAtendimento;
            _serviceAtendimentoSecaoProntuario = serviceAtendimentoSecaoProntuario;
            // The validator is injected on its own and has no service reference until this
            // assignment gives it this instance.
            validator.Service = this;
            this._fileStorageSettings = fileStorageSettings;
        }

        /// <summary>
        /// Throws ValidatorException when the attendance is missing or storage settings are
        /// incomplete. Both checks run before anything is uploaded or written.
        /// </summary>
        public async Task InsertAnexo(AnexoProntuarioDto anexoProntuarioDto)
        {
            var atendimento = await _serviceAtendimento.Get(anexoProntuarioDto.AtendimentoId);

            if (atendimento == null)
            {
                throw new ValidatorException("Atendimento não encontrado para este aneexo");
            }

            // Loads every section of the attendance once. The result is used both to find an
            // existing attachment section and to number a new one.
            var secoesProntuario = await _serviceAtendimentoSecaoProntuario.GetAll(x => x.Atendimento.Id == atendimento.Id);

            // The same three-setting check guards GetAnexo and DeleteAnexo. An empty Id, KeyAccess
            // or Repository stops the call before any storage request.
            if (string.IsNullOrEmpty(this._fileStorageSettings.Id) || string.IsNullOrEmpty(this._fileStorageSettings.KeyAccess) || string.IsNullOrEmpty(this._fileStorageSettings.Repository))
                throw new ValidatorException("Erro na configuração do serviço de armazenamento");

            // Convert.FromBase64String throws FormatException on malformed input, so a bad payload
            // fails before the upload.
            var ms = new MemoryStream(Convert.FromBase64String(anexoProntuarioDto.Arquivo.Base64));

            // The name is rebuilt in place on the DTO with a local-time prefix of year, month,
            // day, hour, minute and second, each followed by an underscore. For example,
            // "C:\docs\exame.pdf" becomes that prefix plus "exame.pdf". Two uploads of the same
            // base name within one second get identical names.
            anexoProntuarioDto.Arquivo.Nome = $"{DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_")}{NomeArquivo(anexoProntuarioDto.Arquivo.Nome)}";

            // The upload comes before any record is written. If the following insert fails, the
            // file remains in storage without an entry pointing to it.
            await this._iFileStorage.UploadFile(this._fileStorageSettings.Id, this._fileStorageSettings.KeyAccess, this._fileStorageSettings.Repository,
                this.Token.ContratoAuthId.ToString(), null, ms, anexoProntuarioDto.Arquivo.Nome, this._fileStorageSettings.MaxLengthFile, this._fileStorageSettings.MaxLengthContract);

            // Only the first section typed Anexo is used, even if more exist.
            var anexos = secoesProntuario.FirstOrDefault(x => x.TipoProntuario == TipoProntuario.Anexo);

            if (anexos == null)
            {
                // A new attachment section goes after the existing ones. With 3 sections loaded it
                // gets Ordenacao 4, and its single entry gets Ordenacao 1. The entry travels
                // inside the section's Perguntas list to the section service's Insert.
                var novaSecao = new AtendimentoSecaoProntuario
                {
                    Atendimento = atendimento,
                    Descricao = "Anexos",
                    Ordenacao = secoesProntuario.Count + 1,
                    TipoProntuario = TipoProntuario.Anexo,
                    DataSecao = DateTime.Now,
                    Perguntas = new List<AtendimentoSecaoPergunta>
                    {
                        new AtendimentoSecaoPergunta
                        {
                            Descricao = anexoProntuarioDto.Arquivo.Nome,
                            Ordenacao = 1,
                            Resposta = anexoProntuarioDto.Resposta,
                            TipoRespostaProntuario = TipoRespostaProntuario.Arquivo
                        }
                    }
                };

                await this._serviceAtendimentoSecaoProntuario.Insert(novaSecao);
            }
            else
            {
                // Appends to the existing attachment section. With 2 entries already in
                // anexos.Perguntas, the new one gets Ordenacao 3, so the count must reflect the
                // loaded collection.
                var pergunta = new AtendimentoSecaoPergunta
                {
                    AtendimentoSecaoProntuario = anexos,
                    Descricao = anexoProntuarioDto.Arquivo.Nome,
                    Ordenacao = anexos.Perguntas.Count + 1,
                    Resposta = anexoProntuarioDto.Resposta,
                    TipoRespostaProntuario = TipoRespostaProntuario.Arquivo
                };

                await this.Insert(pergunta);
            }
        }

        /// <summary>
        /// LastIndexOfAny returns -1 when neither '/' nor '\' occurs, so Substring(0) keeps the
        /// whole name. "a/b\c.txt" yields "c.txt", and a name ending in a separator yields an empty
        /// string.
        /// </summary>
        private static string NomeArquivo(string nome)
        {
            if (nome == null)
                return null;

            return nome.Substring(nome.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        /// <summary>
        /// Descricao serves both as the key for the download and as the returned Filename.
        /// </summary>
        public async Task<(string Filename, byte[] Buffer)> GetAnexo(long atendimentoSecaoPerguntaId)
        {
            var atendimentoSecaoPergunta = await this.Get(atendimentoSecaoPerguntaId);

            if (atendimentoSecaoPergunta == null)
                throw new Exception();

            if (string.IsNullOrEmpty(this._fileStorageSettings.Id) || string.IsNullOrEmpty(this._fileStorageSettings.KeyAccess) || string.IsNullOrEmpty(this._fileStorageSettings.Repository))
                throw new ValidatorException("Erro na configuração do serviço de armazenamento");

            var fs = await this._iFileStorage.DownloadFile(this._fileStorageSettings.Id, this._fileStorageSettings.KeyAccess, this._fileStorageSettings.Repository,
               this.Token.ContratoAuthId.ToString(), null, atendimentoSecaoPergunta.Descricao);

            return (
                Filename: atendimentoSecaoPergunta.Descricao,
                Buffer: fs
                );
        }

        /// <summary>
        /// The record removal goes through the overridden Delete, so the delete validation and the
        /// log entry apply here too.
        /// </summary>
        public async Task DeleteAnexo(long atendimentoSecaoPerguntaId)
        {
            var atendimentoSecaoPergunta = await this.Get(atendimentoSecaoPerguntaId);

            if (atendimentoSecaoPergunta == null)
                throw new Exception();

            if (string.IsNullOrEmpty(this._fileStorageSettings.Id) || string.IsNullOrEmpty(this._fileStorageSettings.KeyAccess) || string.IsNullOrEmpty(this._fileStorageSettings.Repository))
                throw new ValidatorException("Erro na configuração do serviço de armazenamento");

            // The record is deleted first and the stored file second. If the record deletion
            // fails, the file stays, so the attachment can still be downloaded.
            await this.Delete(atendimentoSecaoPergunta.Id);

            await this._iFileStorage.DeleteFile(this._fileStorageSettings.Id, this._fileStorageSettings.KeyAccess, this._fileStorageSettings.Repository,
               this.Token.ContratoAuthId.ToString(), null, atendimentoSecaoPergunta.Descricao);
        }

        /// <summary>
        /// All steps share one session transaction. A validation failure or any other exception
        /// rolls everything back and is rethrown unchanged.
        /// </summary>
        public override async Task Delete(long id)
        {
            using (var session = this.HelperRepository.OpenSession(this.Connection))
            {
                var repo = session.GetRepository<AtendimentoSecaoPergunta>();
                var repoLog = session.GetRepository<LogEntidade>();

                try
                {
                    session.StartTransaction();

                    var entity = await repo.Get(id);

                    var validatorResult = await Validator.Validate(entity, ValidationTypes.Delete);
                    if (!validatorResult.IsValid)
                        throw new ValidatorException(validatorResult.Errors);

                    // Removing the entity from its section's loaded Perguntas collection keeps
                    // that in-memory list in step with the deletion made through the repository.
                    entity.AtendimentoSecaoProntuario.Perguntas.Remove(entity);

                    await repo.Delete(entity);

                    // Token may be null, in which case the login passed is null. A log row is
                    // inserted only when GeraLog returns one.
                    var log = GeraLog(entity, this.Token?.Login, TipoLog.Exclusao);
                    if (log != null)
                        await repoLog.Insert(log);

                    session.CommitTransaction();
                }
                catch (Exception)
                {
                    session.RollBackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Covers only attendances matching both the beneficiary and the executing contracted
        /// party. With no matches, the result has an empty Datas list.
        /// </summary>
        public async Task<HistoricoProntuarioDto> GetProntuarioBeneficiario(long beneficiarioId, long contratadoExecutanteId)
        {
            using var session = this.HelperRepository.OpenSession(this.Connection);

            var repo = session.GetQueryRepository<AtendimentoSecaoPergunta>();

            // The projection builds new objects with only the listed fields. Each section's
            // Atendimento carries just its Id, which is all the grouping below needs.
            var perguntas = (await repo.List(repo.Query
                    .Where(x => x.AtendimentoSecaoProntuario.Atendimento.Beneficiario.Id == beneficiarioId
                        && x.AtendimentoSecaoProntuario.Atendimento.ContratadoExecutante.Id == contratadoExecutanteId)
                    .Select(x => new AtendimentoSecaoPergunta()
                    {
                        AtendimentoSecaoProntuario = new AtendimentoSecaoProntuario()
                        {
                            Id = x.AtendimentoSecaoProntuario.Id,
                            Atendimento = new Atendimento()
                            {
                                Id = x.AtendimentoSecaoProntuario.Atendimento.Id
                            },
                            DataSecao = x.AtendimentoSecaoProntuario.DataSecao,
                            Descricao = x.AtendimentoSecaoProntuario.Descricao,
                            Ordenacao = x.AtendimentoSecaoProntuario.Ordenacao,
                            TipoProntuario = x.AtendimentoSecaoProntuario.TipoProntuario,
                            DataInclusao = x.AtendimentoSecaoProntuario.DataInclusao,
                            DataAlteracao = x.AtendimentoSecaoProntuario.DataAlteracao,
                        },
                        DataInclusao = x.DataInclusao,
                        DataAlteracao = x.DataAlteracao,
                        Altura = x.Altura,
                        Descricao = x.Descricao,
                        Imc = x.Imc,
                        Ordenacao = x.Ordenacao,
                        Peso = x.Peso,
                        Resposta = x.Resposta,
                        Sc = x.Sc,
                        TipoRespostaProntuario = x.TipoRespostaProntuario,
                        TipoRespostaProntuarioConfiguracao = x.TipoRespostaProntuarioConfiguracao,
                        Id = x.Id
                    }))).ToList();

            // Produces one entry per calendar day of the sections' DataSecao, ignoring the time of
            // day, newest day first.
            var historico = new HistoricoProntuarioDto
            {
                Datas = perguntas.GroupBy(x => x.AtendimentoSecaoProntuario.DataSecao.Date).OrderByDescending(x => x.Key)
                    .Select(x => new HistoricoProntuarioDataDto() { DataSecao = x.Key }).ToList()
            };

            foreach (var data in historico.Datas)
            {
                // Attendances with sections on that day, ordered by attendance Id descending.
                var atendimentos = perguntas.Where(x => x.AtendimentoSecaoProntuario.DataSecao.Date == data.DataSecao.Date)
                    .GroupBy(x => x.AtendimentoSecaoProntuario.Atendimento.Id).OrderByDescending(x => x.Key)
                    .Select(x => new HistoricoProntuarioAtendimentoDto() { AtendimentoId = x.Key }).ToList();

                data.Atendimentos = atendimentos;

                foreach (var atendimento in data.Atendimentos)
                {
                    // Atendimento is read with ?. because the loop below clears it on sections
                    // already processed. Sections are ordered by Id descending, and Ordenacao only
                    // decides between groups whose Ids are equal.
                    var secoes = perguntas.Where(x => x.AtendimentoSecaoProntuario.Atendimento?.Id == atendimento.AtendimentoId
                        && x.AtendimentoSecaoProntuario.DataSecao.Date == data.DataSecao.Date)
                        .GroupBy(x => x.AtendimentoSecaoProntuario).OrderByDescending(x => x.Key.Id)
                        .ThenBy(x => x.Key.Ordenacao).Select(x => new HistoricoProntuarioSecoesDto() { AtendimentoSecaoProntuario = x.Key }).ToList();

                    atendimento.Secoes = secoes;

                    foreach (var secao in atendimento.Secoes)
                    {
                        // Clears the attendance on the section, since its Id is already held by
                        // the enclosing attendance DTO.
                        secao.AtendimentoSecaoProntuario.Atendimento = null;
                        // Collects every entry whose section Id matches, ordered by the entry's
                        // Ordenacao, across the whole flat list.
                        secao.AtendimentoSecaoProntuario.Perguntas = perguntas.Where(x => x.AtendimentoSecaoProntuario.Id == secao.AtendimentoSecaoProntuario.Id)
                            .OrderBy(x => x.Ordenacao).ToList();
                    }
                }
            }

            // The result nests as Datas, then Atendimentos, then Secoes, with each section's
            // Perguntas filled in.
            return historico;
        }
    }
}
