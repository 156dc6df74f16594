/*
 * Provides generic insert, update, patch, save and delete operations for aggregate roots of type
 * T, on top of the read service it extends. Every write except ExcluiSemLog and Exclui first goes
 * through Validacoes, which clears and refills the inherited Mensagens list. The write then opens
 * a repository session and runs the change inside a transaction. The logged variants add a
 * LogEntidade built by GeraLog in that same session, so the audit row commits or rolls back
 * together with the data. The write methods report failure by returning false or null and adding
 * entries to Mensagens.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Eventos;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Dominio.Servicos
{
    /// <summary>
    /// T needs a parameterless constructor because GeraListaAlteracoes builds a blank T as the
    /// "before" state of an insertion. The CriadoEm and UltimaAlteracao timestamps set below are
    /// reached through T's constraints.
    /// </summary>
    public class ServicoCrud<T> : ServicoConsulta<T> where T : class, IAggregateRoot, new()
    {
        /// <summary>
        /// The helper goes to the base class and is used below as Repositorio to open every
        /// session.
        /// </summary>
        public ServicoCrud(IRepositorioHelper repositorio) : base(repositorio) { }

        #region Validations

        /// <summary>
        /// Clearing first means messages from an earlier call never decide this result. The
        /// &amp;&amp; short-circuits, so entity-specific Valida runs only when the annotation and
        /// uniqueness checks pass. In the batch loops each call clears the list again, so after a
        /// failure Mensagens holds only the failing entity's messages.
        /// </summary>
        public bool Validacoes(T entidade)
        {
            Mensagens.Clear();
            return ValidarAnotacoes(entidade) && Valida(entidade);
        }

        /// <summary>
        /// Gathers data-annotation errors across the entity graph and uniqueness errors, appends
        /// both, and then tests the whole Mensagens list. Any error entry already present, not just
        /// the new ones, therefore makes this return false.
        /// </summary>
        public bool ValidarAnotacoes(T entidade)
        {
            var erros = entidade.GetErrosValidacaoAnotacaoRecursivo();
            var errosUnicidade = ValidaUnicidadeRecursivamente(entidade);

            Mensagens.AddRange(erros);
            Mensagens.AddRange(errosUnicidade);

            return !Mensagens.HasErro();
        }

        /// <summary>
        /// Hook for entity-specific rules. Overrides add their own messages and can end with this
        /// base check, which only reports whether Mensagens already contains an error.
        /// </summary>
        public virtual bool Valida(T entidade)
        {
            return !Mensagens.HasErro();
        }

        #endregion

        #region Insert & Alter

        /// <summary>
        /// VincularColecoes is reached through an EntidadeBase cast and its result is cast back to
        /// T. A null at this point is treated as an empty request. CriadoEm keeps any value the
        /// caller supplied, while UltimaAlteracao is always reset to now. PreInclui is raised
        /// before the session opens.
        /// </summary>
        public virtual bool Inclui(T entidade, string loginUsuario)
        {
            entidade = (entidade as EntidadeBase).VincularColecoes() as T;

            if (entidade == null)
            {
                // Reported as 204 No Content rather than the 404 that the other methods use for a
                // null entity.
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }

            if (!Validacoes(entidade)) return false;

            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            DomainEvents.Raise(new PreInclui<T>(entidade));

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();
                    repositorio.Inclui(entidade);

                    // The log is built after repositorio.Inclui, so it reads the entity as the
                    // repository left it. For an insertion the comparison baseline is a blank new
                    // T(), not a stored row.
                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);

                    // One commit persists both the entity and its audit row.
                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    // The rollback undoes the entity and the log together. The base class turns
                    // the exception into messages. PosInclui is raised only after a successful
                    // commit.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return false;
                }
            }

            DomainEvents.Raise(new PosInclui<T>(entidade));

            return true;
        }

        /// <summary>
        /// Every entity is checked before any write, stopping at the first null (404) or invalid
        /// one, so nothing is stored unless all pass. All inserts share one transaction, and any
        /// exception rolls them all back with the raw exception reported as 500. No domain events
        /// are raised and VincularColecoes is not called. An empty array commits an empty
        /// transaction and returns true.
        /// </summary>
        public virtual bool Inclui(string loginUsuario, params T[] entidades)
        {
            foreach (var entidade in entidades)
            {
                if (entidade == null)
                {
                    Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                    return false;
                }

                if (!Validacoes(entidade)) return false;
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    foreach (var entidade in entidades)
                    {
                        entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
                        entidade.UltimaAlteracao = DateTime.Now;

                        repositorio.Inclui(entidade);

                        var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);

                        if (logEntidade != null)
                            repLog.Inclui(logEntidade);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Updates an existing record. Entities that are not EntidadeBase skip the existence check.
        /// </summary>
        public virtual bool Altera(T entidade, string loginUsuario)
        {
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return false;
            }

            var entidadeBaseOriginal = entidade as EntidadeBase;

            // Retorna from the base class confirms the record exists. A null result returns false
            // here without adding a message of its own.
            if (entidadeBaseOriginal != null)
                if (Retorna(entidadeBaseOriginal.Id) == null)
                    return false;

            if (!Validacoes(entidade)) return false;

            entidade.UltimaAlteracao = DateTime.Now;

            DomainEvents.Raise(new PreMerge<T>(entidade));

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    // The log is built before repositorio.Altera. GeraListaAlteracoes fetches the
                    // stored copy with Retorna, so that copy is read before this session applies
                    // the update.
                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);
                    
                    repositorio.Altera(entidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return false;
                }
            }

            DomainEvents.Raise(new PosMerge<T>(entidade));

            return true;
        }

        /// <summary>
        /// Works like Altera, but first runs VincularColecoes and returns the instance produced by
        /// the repository's Merge. It returns null on a missing record, a validation failure or a
        /// persistence error.
        /// </summary>
        public virtual T Merge(T entidade, string loginUsuario)
        {
            entidade = (entidade as EntidadeBase).VincularColecoes() as T;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }

            var entidadeBaseOriginal = entidade as EntidadeBase;

            if (entidadeBaseOriginal != null)
                if (Retorna(entidadeBaseOriginal.Id) == null)
                    return null;

            if (!Validacoes(entidade)) return null;

            entidade.UltimaAlteracao = DateTime.Now;

            DomainEvents.Raise(new PreMerge<T>(entidade));

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();
                    
                    // The local reference is replaced by the repository's result, so the log,
                    // PosMerge and the caller all see the merged instance rather than the
                    // argument.
                    entidade = repositorio.Merge(entidade);

                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Alteracao);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return null;
                }
            }

            DomainEvents.Raise(new PosMerge<T>(entidade));

            return entidade;
        }

        /// <summary>
        /// Partial update from an arbitrary object. DescobrirSerializar turns it into a property
        /// dictionary, and an empty one is reported as 500. RetornarDadoPersistido loads the stored
        /// record from that dictionary. VincularAlteracoes copies the supplied values onto it. The
        /// result goes through Merge, so validation, audit logging and the Merge events all apply.
        /// </summary>
        public virtual T Patch(object estrutura, string loginUsuario)
        {
            if (estrutura == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return null;
            }
            
            var propDict = ServicoParametro.DescobrirSerializar(estrutura);

            if (propDict == null || propDict.Count == 0)
            {
                Mensagens.Add(new Exception("menu.mensagem.erro.ao.serializar.propriedades"),
                    HttpStatusCode.InternalServerError);
                return null;
            }

            // A null here returns null with no message added by this method.
            var dadoPersistido = RetornarDadoPersistido(propDict);

            if (dadoPersistido == null) return null;

            var entidade = ServicoParametro.VincularAlteracoes(propDict, dadoPersistido as EntidadeBase) as T;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.erro.ao.vincular.propriedades"),
                    HttpStatusCode.InternalServerError);
                return null;
            }

            return Merge(entidade, loginUsuario);
        }

        /// <summary>
        /// Lets repositorio.Salva decide between insert and update, and only uses the Id to choose
        /// the log type. No domain events are raised.
        /// </summary>
        public virtual bool Salva(T entidade, string loginUsuario)
        {
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return false;
            }

            if (!Validacoes(entidade)) return false;

            entidade.UltimaAlteracao = DateTime.Now;

            var entidadeBaseOriginal = entidade as EntidadeBase;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();

                    TipoLog tipoLog;

                    // Id 12 is logged as Alteracao. Id 0 or below is logged as Inclusao, and
                    // CriadoEm is copied from UltimaAlteracao so both timestamps match on a new
                    // record.
                    if (entidadeBaseOriginal != null && entidadeBaseOriginal.Id > 0)
                        tipoLog = TipoLog.Alteracao;
                    else
                    {
                        entidade.CriadoEm = entidade.UltimaAlteracao;
                        tipoLog = TipoLog.Inclusao;
                    }

                    repositorio.Salva(entidade);

                    var logEntidade = GeraLog(entidade, loginUsuario, tipoLog);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// All entities are validated before any write. Each one is then merged when its Id is
        /// above zero and inserted otherwise, with the matching log type.
        /// </summary>
        public virtual bool Salva(string loginUsuario, IList<T> entidades)
        {
            foreach (var entidade in entidades)
            {
                if (!Validacoes(entidade)) return false;
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    foreach (var entidade in entidades)
                    {
                        sessao.IniciaTransacao();

                        entidade.UltimaAlteracao = DateTime.Now;

                        TipoLog tipoLog;

                        var entidadeBaseOriginal = entidade as EntidadeBase;

                        if (entidadeBaseOriginal != null && entidadeBaseOriginal.Id > 0)
                        {
                            tipoLog = TipoLog.Alteracao;
                            repositorio.Merge(entidade);
                        }
                        else
                        {
                            // A new record gets the same timestamp for creation and last change.
                            entidade.CriadoEm = entidade.UltimaAlteracao;
                            tipoLog = TipoLog.Inclusao;
                            repositorio.Inclui(entidade);
                        }

                        var logEntidade = GeraLog(entidade, loginUsuario, tipoLog);

                        if (logEntidade != null)
                            repLog.Inclui(logEntidade);

                        sessao.CommitaTransacao();
                    }
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Bulk save with no audit log and no domain events; a null list is reported as 404.
        /// Without where, Id decides between merge and insert. With where, the selected property
        /// acts as a natural key. For where = x =&gt; x.Codigo and an entity whose Codigo is "A1",
        /// the query is x =&gt; x.Codigo == "A1". If a stored row with Id 7 matches, the entity
        /// takes Id 7 and is merged; otherwise it is inserted. All entities share one transaction.
        /// </summary>
        public virtual bool SalvaSemLog(IList<T> entidades, Expression<Func<T, object>> where = null)
        {
            if (entidades == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return false;
            }
            
            foreach (var entidade in entidades)
            {
                if (!Validacoes(entidade)) return false;
            }

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();

                try
                {
                    sessao.IniciaTransacao();

                    foreach (var entidade in entidades)
                    {
                        entidade.UltimaAlteracao = DateTime.Now;

                        var entidadeBaseOriginal = entidade as EntidadeBase;

                        switch (@where)
                        {
                            case null:
                                if (entidadeBaseOriginal != null && entidadeBaseOriginal.Id > 0)
                                {
                                    repositorio.Merge(entidade);
                                }
                                else
                                {
                                    entidade.CriadoEm = entidade.UltimaAlteracao;
                                    repositorio.Inclui(entidade);
                                }
                                break;

                            default:
                                // Builds the lookup lambda by hand, using the property named by
                                // the where selector and the current entity's value for it.
                                var parmX = Expression.Parameter(typeof(T), "x");
                                var pInfo = @where.GetPropertyFromExpression();
                                var whereExpression = Expression.Lambda<Func<T, bool>>(
                                    Expression.Equal(
                                        Expression.Property(parmX, pInfo.Name),
                                        Expression.Constant(pInfo.GetValue(entidade, null), pInfo.PropertyType)), parmX);

                                // Only the first match is used, so duplicate key values in storage
                                // resolve to whichever row the query returns first.
                                var ret = repositorio.Consulta(whereExpression).FirstOrDefault() as EntidadeBase;

                                if (ret != null)
                                {
                                    entidadeBaseOriginal.Id = ret.Id;
                                    repositorio.Merge(entidadeBaseOriginal as T);
                                }
                                else
                                {
                                    entidade.CriadoEm = entidade.UltimaAlteracao;
                                    repositorio.Inclui(entidade);
                                }
                                break;
                        }
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {

                    sessao.RollBackTransacao();
                    Mensagens.Add(e, HttpStatusCode.InternalServerError);
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Deletes without audit log or domain events. Each entity is reloaded by Id inside the
        /// transaction, and the loaded instance is deleted rather than the one passed in.
        /// </summary>
        public virtual bool ExcluiSemLog(IList<T> entidades)
        {
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();

                try
                {
                    sessao.IniciaTransacao();

                    foreach (var obj in entidades)
                    {
                        var entidadeBaseOriginal = obj as EntidadeBase;
                        var entidade = repositorio.Retorna(entidadeBaseOriginal.Id);

                        if (entidade == null)
                        {
                            Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                            sessao.CommitaTransacao();
                            return false;
                        }

                        repositorio.Exclui(entidade);
                    }

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();

                    // An inner exception whose message contains "FK" in any casing is reported as
                    // the "record in use" message. Any other inner exception is reported as
                    // itself. Both use status 422. An exception with no inner exception is
                    // reported as 500.
                    if(e.InnerException != null)
                        Mensagens.Add(e.InnerException.Message.ToUpper().Contains("FK") ? new Exception("menu.mensagem.registro.sendo.usado") : e.InnerException, (HttpStatusCode)422);
                    else
                        Mensagens.Add(e, HttpStatusCode.InternalServerError);

                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Single-entity save with validation but no audit log and no events. CriadoEm is left
        /// exactly as the caller set it.
        /// </summary>
        public virtual bool SalvaSemLog(T entidade)
        {
            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                return false;
            }

            if (!Validacoes(entidade)) return false;

            entidade.UltimaAlteracao = DateTime.Now;

            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();

                try
                {
                    sessao.IniciaTransacao();

                    repositorio.Salva(entidade);

                    sessao.CommitaTransacao();
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, e);
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Delete
        
        /// <summary>
        /// Loads the record by id inside the transaction, logs it, deletes it and commits. It
        /// returns the deleted entity on success and null when the record is missing or an error
        /// occurs.
        /// </summary>
        public virtual T Exclui(long id, string loginUsuario)
        {
            using (var sessao = Repositorio.AbrirSessao())
            {
                var repositorio = sessao.GetRepositorio<T>();
                var repLog = sessao.GetRepositorio<LogEntidade>();

                try
                {
                    sessao.IniciaTransacao();
                    var entidade = repositorio.Retorna(id);

                    DomainEvents.Raise(new PreExclui<T>(entidade));

                    if (entidade == null)
                    {
                        Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), HttpStatusCode.NotFound);
                        sessao.CommitaTransacao();
                        return null;
                    }

                    // The Exclusao log is built before the delete, so it records every property as
                    // it stood just before removal.
                    var logEntidade = GeraLog(entidade, loginUsuario, TipoLog.Exclusao);

                    if (logEntidade != null)
                        repLog.Inclui(logEntidade);

                    repositorio.Exclui(entidade);
                    sessao.CommitaTransacao();

                    // PosExclui is raised only after the commit has succeeded.
                    DomainEvents.Raise(new PosExclui<T>(entidade));

                    return entidade;
                }
                catch (Exception e)
                {
                    sessao.RollBackTransacao();

                    // Uses the same FK check and status codes as ExcluiSemLog.
                    if (e.InnerException != null)
                        Mensagens.Add(e.InnerException.Message.ToUpper().Contains("FK") ? new Exception("menu.mensagem.registro.sendo.usado") : e.InnerException, (HttpStatusCode)422);
                    else
                        Mensagens.Add(e, HttpStatusCode.InternalServerError);

                    return null;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Makes a deep copy by serializing the entity with BinaryFormatter into memory and reading
        /// it back. T must be marked serializable, otherwise this throws. A null entity returns
        /// default(T).
        /// </summary>
        public T Clone(T entidade)
        {
            if (!typeof(T).IsSerializable)
                throw new Exception("Esse cadastro não permite a criação de clones");

            if (Equals(entidade, null))
                return default(T);

            var formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, entidade);
                // Serialize leaves the stream positioned at its end, so it is rewound before
                // Deserialize can read the object back.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
        
        /// <summary>
        /// The appSettings key entidadesSemAuditoria holds type names separated by semicolons,
        /// matched exactly against the runtime type name. For "Foo;Bar", types named Foo or Bar get
        /// no log, but FooBar still does. When called inside the write methods' try blocks, the
        /// exception for a non-T entity leads to a rollback. Entities that are not EntidadeBase
        /// produce no log.
        /// </summary>
        public LogEntidade GeraLog(IEntidade entidade, string loginUsuario, TipoLog tipo)
        {
            var entidadesSemLog = ConfigurationManager.AppSettings["entidadesSemAuditoria"];

            if (entidadesSemLog != null && entidadesSemLog.Split(';').Any(x => x == entidade.GetType().Name))
                return null;

            if (!(entidade is T))
                throw new Exception("Entidade precisa ser igual a T");

            var enBase = entidade as EntidadeBase;

            if (enBase == null)
                return null;

            var logEn = new LogEntidade
            {
                NomeEntidade = entidade.GetType().Name,
                LoginUsuario = loginUsuario,
                Tipo = tipo,
                DataHora = DateTime.Now,
                EntidadeId = enBase.Id,
                EntidadeDescricao = entidade.ToString().Truncate(250)
            };

            // A deletion records a full snapshot of the entity. Insertions and updates record only
            // the properties whose text value changed.
            var listaProp = tipo == TipoLog.Exclusao
                ? GeraListaPropriedadesParaExclusao(enBase)
                : GeraListaAlteracoes(enBase, tipo);

            foreach (var prop in listaProp)
            {
                logEn.AddPropriedade(prop);
            }
                
            return logEn;
        }

        /// <summary>
        /// The baseline is the stored copy from Retorna for Alteracao, and a blank new T() for any
        /// other type. Each writable public property is turned into a string on both sides.
        /// valorOriginal and valorNovo are declared as string, so == compares their contents. A
        /// property is logged only when its two strings differ.
        /// </summary>
        private IEnumerable<LogPropriedade> GeraListaAlteracoes(EntidadeBase entidade, TipoLog tipo)
        {
            var listaRetorno = new List<LogPropriedade>();
            var entidadeOriginal = tipo == TipoLog.Alteracao ? Retorna(entidade.Id) : new T();

            foreach (var j in entidade.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!j.CanWrite) continue;

                var valorOriginal = j.GetValue(entidadeOriginal, null) == null ? null : j.GetValue(entidadeOriginal, null).ToString();
                var valorNovo = j.GetValue(entidade, null) == null ? null : j.GetValue(entidade, null).ToString();
                var descricao = string.Empty;

                if (j.PropertyType.IsGenericType)
                {
                    // Properties declared as IList of an EntidadeBase subclass are compared as
                    // serialized arrays of their Ids. An empty list counts as null, so going from
                    // no items to an empty list is not logged.
                    if (j.PropertyType.GetGenericTypeDefinition() == typeof(IList<>) &&
                        j.PropertyType.GetGenericArguments()[0].IsSubclassOf(typeof(EntidadeBase)))
                    {
                        var originIList = (IEnumerable<EntidadeBase>)entidadeOriginal.GetType().GetProperty(j.Name).GetValue(entidadeOriginal);
                        var novaIList = (IEnumerable<EntidadeBase>)entidade.GetType().GetProperty(j.Name).GetValue(entidade);

                        if (originIList != null)
                            valorOriginal = !originIList.Any() ? null : ServicoParametro.Serializar(originIList.Select(x => x.Id).ToArray());

                        if (novaIList != null)
                            valorNovo = !novaIList.Any() ? null : ServicoParametro.Serializar(novaIList.Select(x => x.Id).ToArray());
                    }
                }
                else
                {
                    // When the property type's Name contains "Entidades", the values are compared
                    // by Id, and Descricao holds the new value's ToString.
                    if (j.PropertyType.Name.Contains("Entidades"))
                    {
                        valorOriginal = ((EntidadeBase)j.GetValue(entidadeOriginal, null)).Id.ToString(CultureInfo.InvariantCulture);
                        valorNovo = ((EntidadeBase)j.GetValue(entidade, null)).Id.ToString(CultureInfo.InvariantCulture);
                        descricao = (j.GetValue(entidade, null)).ToString();
                    }
                }

                // On insertion the old value is forced to null, so every non-null property is
                // logged as new. Boolean properties keep the blank T's value instead. For example,
                // Ativo = true logs "False" to "True", a bool left false logs nothing, and Nome =
                // "X" logs null to "X".
                if (tipo == TipoLog.Inclusao && !Equals(j.PropertyType.GetJsEquivalent(), "boolean"))
                    valorOriginal = null;

                if (valorOriginal == valorNovo) continue;

                var propriedade = new LogPropriedade()
                {
                    NomePropriedade = j.Name,
                    TipoPropriedade = j.PropertyType.ToString(),
                    ValorAntigo = valorOriginal,
                    ValorNovo = valorNovo,
                    Descricao = descricao
                };

                listaRetorno.Add(propriedade);
            }
            
            return listaRetorno;
        }

        /// <summary>
        /// Builds the deletion snapshot. Every writable public property except IsDirty is recorded,
        /// unchanged values included. The current value goes into ValorAntigo and ValorNovo is set
        /// to an empty string. List and entity properties are reduced to Ids in the same way as in
        /// GeraListaAlteracoes.
        /// </summary>
        private IEnumerable<LogPropriedade> GeraListaPropriedadesParaExclusao(EntidadeBase entidade)
        {
            var listaRetorno = new List<LogPropriedade>();

            foreach (var j in entidade.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!j.CanWrite || j.Name == "IsDirty") continue;

                var valor = j.GetValue(entidade, null) == null ? null : j.GetValue(entidade, null).ToString();

                if (j.PropertyType.IsGenericType)
                {
                    if (j.PropertyType.GetGenericTypeDefinition() == typeof(IList<>) &&
                        j.PropertyType.GetGenericArguments()[0].IsSubclassOf(typeof(EntidadeBase)))
                    {
                        var originalEntIList = (IEnumerable<EntidadeBase>)entidade.GetType().GetProperty(j.Name).GetValue(entidade);
                
                        if (originalEntIList != null)
                            valor = !originalEntIList.Any() ? null : ServicoParametro.Serializar(originalEntIList.Select(x => x.Id).ToArray());
                    }
                }
                else
                {
                    if (j.PropertyType.Name.Contains("Entidades"))
                        valor = ((EntidadeBase)j.GetValue(entidade, null)).Id.ToString(CultureInfo.InvariantCulture);
                }

                var propriedade = new LogPropriedade()
                {
                    NomePropriedade = j.Name,
                    TipoPropriedade = j.PropertyType.ToString(),
                    ValorAntigo = valor,
                    ValorNovo = string.Empty
                };

                listaRetorno.Add(propriedade);
            }
            
            return listaRetorno;
        }

        #endregion
    }
}
