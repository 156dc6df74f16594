/*
 * Checks that the two attachment-deleting services remove the stored file only after the record
 * delete succeeds. Each theory builds a service over HelperRepository and a FileStorage fake.
 * HelperRepository hands back one entity for every Get, and its Delete either completes or throws.
 * The FileStorage fake records each deleted key. AssertDeleted then awaits the service task: on a
 * refused delete it expects an exception and no recorded key, otherwise exactly one key made of
 * the token's contract id and the file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Threading.Tasks;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.Clinic.Domain.Validation;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Interfaces;
using Pelnerex.SharedKernel.Domain.Model.Providers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Repositories;
using Xunit;

namespace Pelnerex.Clinic.Domain.Tests
{
    /// <summary>
    /// Deleting an attachment: the stored file goes only once its record is deleted.
    /// </summary>
    public class AnexoTests
    {
        /// <summary>
        /// Passed through to the services as storage settings; the FileStorage fake ignores keyId,
        /// keyAccess and repository, so only contract and keyName reach the assertions.
        /// </summary>
        private static readonly FileStorageSettings Storage = new FileStorageSettings { Id = "id", KeyAccess = "key", Repository = "bucket" };

        /// <summary>
        /// Runs once with an accepted record delete and once with a refused one, so both branches
        /// of AssertDeleted run for this service.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task DeleteAnexo_KeepsTheFileWhenTheRecordIsNotDeleted(bool recordDeleteFails)
        {
            var secao = new AtendimentoSecaoProntuario { Id = 1, Descricao = "Anexos", Ordenacao = 1, TipoProntuario = TipoProntuario.Anexo, DataSecao = DateTime.Now };
            // The file name sits in Descricao and the answer type is Arquivo; the expected key is
            // built from this Descricao.
            var pergunta = new AtendimentoSecaoPergunta { Id = 2, AtendimentoSecaoProntuario = secao, Descricao = "2024_03_05_14_07_09_exame.pdf", Ordenacao = 1, TipoRespostaProntuario = TipoRespostaProntuario.Arquivo };
            secao.Perguntas.Add(pergunta);
            var storage = new FileStorage();
            // The two nulls fill constructor slots; HelperRepository answers every session with
            // this same question, and TokenProvider supplies the contract 7 that starts the
            // expected key.
            var service = new ServiceAtendimentoSecaoPergunta(storage, null, null, new HelperRepository(pergunta, recordDeleteFails),
                new ValidatorAtendimentoSecaoPergunta(), new AppSettings(), new TokenProvider(), Storage);

            // The call starts the delete and returns its task unawaited; AssertDeleted awaits it,
            // so an exception from the refused record delete surfaces there.
            var delete = service.DeleteAnexo(pergunta.Id);

            await AssertDeleted(delete, recordDeleteFails, storage, "2024_03_05_14_07_09_exame.pdf");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task BeneficiarioAnexoDelete_KeepsTheFileWhenTheRecordIsNotDeleted(bool recordDeleteFails)
        {
            // The expected key is built from Arquivo, not from Id.
            var anexo = new BeneficiarioAnexo { Id = 3, Beneficiario = new Beneficiario { Id = 4 }, Arquivo = "2024_03_05_14_07_09_rg.pdf" };
            var storage = new FileStorage();
            var service = new ServiceBeneficiarioAnexo(new HelperRepository(anexo, recordDeleteFails), new ValidatorBeneficiarioAnexo(),
                new AppSettings(), new TokenProvider(), storage, Storage);

            var delete = service.Delete(anexo.Id);

            await AssertDeleted(delete, recordDeleteFails, storage, "2024_03_05_14_07_09_rg.pdf");
        }

        /// <summary>
        /// Shared by both services: the task passed in was already started by the service call, and
        /// arquivo is the file name the expected key is built from.
        /// </summary>
        private static async Task AssertDeleted(Task delete, bool recordDeleteFails, FileStorage storage, string arquivo)
        {
            if (recordDeleteFails)
            {
                // Accepts any exception type, including the repository fake's
                // InvalidOperationException.
                await Assert.ThrowsAnyAsync<Exception>(() => delete);
                // No key recorded means the file delete was never reached once the record delete
                // failed; this pins the order of the two steps.
                Assert.Empty(storage.Deleted);
            }
            else
            {
                await delete;
                // Exactly one key: "7/" from the token's ContratoAuthId and DeleteFile's own
                // joining, followed by the file name.
                Assert.Equal(new[] { "7/" + arquivo }, storage.Deleted);
            }
        }

        /// <summary>
        /// Only DeleteFile is supported; upload and download throw, so any call to them fails the
        /// test.
        /// </summary>
        private class FileStorage : IFileStorage
        {
            public List<string> Deleted { get; } = new List<string>();

            public Task<long> UploadFile(string keyId, string keyAccess, string repository, string contract, string user, Stream stream, string keyName,
                long maxLengthFile = 5242880, long maxLengtContract = 157286400) => throw new NotSupportedException();

            public Task<byte[]> DownloadFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName) => throw new NotSupportedException();

            public Task DeleteFile(string keyId, string keyAccess, string repository, string contract, string user, string keyName)
            {
                Deleted.Add(contract + "/" + keyName);
                return Task.CompletedTask;
            }
        }

        private class TokenProvider : ITokenProvider
        {
            /// <summary>
            /// Every token carries contract 7; the empty connections are ignored by
            /// HelperRepository.OpenSession.
            /// </summary>
            public Task<Token> GetToken() => Task.FromResult(new Token { ContratoAuthId = 7, Login = "medico@clinic.test" });

            public Connection GetConnection(Token token) => new Connection();

            public Connection GetConnectionAuth() => new Connection();
        }

        /// <summary>
        /// Every session reads the one stored entity; deleting it fails as the database would on a refused delete.
        /// </summary>
        private class HelperRepository : IHelperRepository, ISessionRepository
        {
            /// <summary>
            /// The single entity that every repository of every session returns from Get(long).
            /// </summary>
            private readonly object _entity;
            private readonly bool _deleteFails;

            public HelperRepository(object entity, bool deleteFails)
            {
                _entity = entity;
                _deleteFails = deleteFails;
            }

            /// <summary>
            /// Returns itself, so every opened session shares the entity and the failure flag.
            /// </summary>
            public ISessionRepository OpenSession(Connection connection) => this;

            public IRepository<T> GetRepository<T>() where T : class => new Repository<T>(this);

            public IQueryRepository<T> GetQueryRepository<T>() where T : class => new Repository<T>(this);

            /// <summary>
            /// Transactions do nothing, so a rollback after a refused delete restores nothing and
            /// the recorded storage keys are the only observable effect.
            /// </summary>
            public void StartTransaction() { }

            public void CommitTransaction() { }

            public void RollBackTransaction() { }

            public void Dispose() { }

            private class Repository<T> : IRepository<T> where T : class
            {
                private readonly HelperRepository _session;

                public Repository(HelperRepository session) => _session = session;

                /// <summary>
                /// Ignores the id; the as cast gives null when the entity is not a T.
                /// </summary>
                public Task<T> Get(long id) => Task.FromResult(_session._entity as T);

                public Task Insert(T entity) => Task.CompletedTask;

                /// <summary>
                /// Throws directly instead of returning a faulted task; an awaiting async caller
                /// still sees the exception in its own task.
                /// </summary>
                public Task Delete(T entity) => _session._deleteFails ? throw new InvalidOperationException("delete refused by the database") : Task.CompletedTask;

                /// <summary>
                /// The remaining members throw NotSupportedException, so reaching one on the
                /// success path fails the test.
                /// </summary>
                public IQueryable<T> Query => throw new NotSupportedException();
                public Task Update(T entity) => throw new NotSupportedException();
                public Task<T> Get(Expression<Func<T, bool>> where) => throw new NotSupportedException();
                public Task<T> Get(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao = TipoOrdenacao.ASC) => throw new NotSupportedException();
                public Task<IList<T>> GetAll() => throw new NotSupportedException();
                public Task<IList<T>> GetAll(Expression<Func<T, bool>> where) => throw new NotSupportedException();
                public Task<IList<T>> GetAll(Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao) => throw new NotSupportedException();
                public Task<IList<T>> GetAll(Expression<Func<T, bool>> where, Expression<Func<T, object>> order, TipoOrdenacao tipoOrdenacao) => throw new NotSupportedException();
                public Task<IList<T>> List(IQueryable<T> query) => throw new NotSupportedException();
                public Task<IList<TR>> List<TR>(IQueryable<TR> query) => throw new NotSupportedException();
                public Task<JsonElement> GetOdata(string odata, bool all = false) => throw new NotSupportedException();
                public Task<object> FunctionScalar(string comando, params object[] args) => throw new NotSupportedException();
                public void Dispose() { }
            }
        }
    }
}
