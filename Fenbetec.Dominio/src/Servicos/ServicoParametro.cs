using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using Fenbetec.Dominio.DBScripts;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.ViewModels;
using Parametro = Fenbetec.Dominio.Entidades.Parametro;

namespace Fenbetec.Dominio.Servicos
{
    /// <summary>
    /// Servico da entidade de parametro, este servico é pre-alocado na inicialização da aplicação. Ele pode ser usado durante o codigo pois a variavel
    /// e estatica, sendo possivel acessar os dados dela sem necessitar re-criar a classe.
    /// </summary>
    public class ServicoParametro : ServicoCrud<Parametro>
    {
        private IEnderecoIp _iEnderecoIp;
        private ICriptografia _iCriptografia;
        private static ServicoTraducao _servicoTraducao;
        public static Parametro ParametrosAtuais;
        private static IJson _iJson;
        private static IRepositorioHelper _repositorio;
        private static IReplaceTemplate _replaceTemplate;

        public static IReplaceTemplate ReplaceTemplate => _replaceTemplate;

        public static IList<Traducao> Traducao;
        public static IList<Retorno> Erros = new List<Retorno>();

        /// <summary>
        /// Each construction overwrites the static dependencies used by the static helpers below.
        /// Those helpers throw NullReferenceException until an instance has been built.
        /// </summary>
        public ServicoParametro(
            IRepositorioHelper repositorio
            , IEnderecoIp iEnderecoIp
            , ICriptografia iCriptografia
            , IJson iJson
            , IReplaceTemplate replaceTemplate
            , ServicoTraducao servicoTraducao
        ) : base(repositorio)
        {
            _iEnderecoIp = iEnderecoIp;
            _iCriptografia = iCriptografia;
            _iJson = iJson;
            _repositorio = repositorio;
            _servicoTraducao = servicoTraducao;
            _replaceTemplate = replaceTemplate;

            // The active record and the translation list are loaded once per process, and later
            // instances reuse them. If several records are active, the first one returned is used.
            if (ParametrosAtuais == null)
            {
                ParametrosAtuais = Consulta(x => x.Ativo).FirstOrDefault();
            }

            if (ParametrosAtuais == null)
            {
                // Construction cannot continue without an active record, since the steps below
                // read it.
                throw new Exception("Nenhum parametro ativo foi encontrado! Por favor, configure a inicialização da aplicação na base de dados corretamente! Consulte os Testes Unitários do IAS para mais ajuda!");
            }

            if (Traducao == null)
            {
                Traducao = servicoTraducao.Consulta();
            }

            // These run on every construction, after the active record is known, because they read
            // and write it.
            ParametrosAtuais.SchemaApp = repositorio.GetSchema();
            UpdateEndereco();
            VincularMaterializedViews();
        }

        /// <summary>
        /// Serializar dados genericos
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Serializar(object obj)
        {
            return _iJson.Serializar(obj, TipoSerializacao.CamelCase);
        }

        /// <summary>
        /// Deserializar generico
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T Deserializar<T>(string obj)
        {
            return _iJson.Deserializar<T>(obj, TipoSerializacao.CamelCase);
        }

        /// <summary>
        /// Deserializar gerenico
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="force">Forçar dados ainda sem mapear ira retornar null em dados desconhecidos</param>
        /// <returns></returns>
        public static T Deserializar<T>(string obj, bool force)
        {
            if (!force)
            {
                return _iJson.Deserializar<T>(obj, TipoSerializacao.CamelCase);
            }

            // With force, any deserialization error gives default(T): null for reference types.
            try
            {
                return _iJson.Deserializar<T>(obj, TipoSerializacao.CamelCase);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Vincula o objeto de dados utilizando como base a entidade, isso é util para recuperar somente os dados alterados para fazer a reSerializacao do objeto e inserção do mesmo
        /// no banco de dados, é util para evitar a validação de objetos nulos a infunde.
        /// </summary>
        /// <param name="dadosRecebidos"></param>
        /// <param name="entidade"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T VincularAlteracoes<T>(Dictionary<string, object> dadosRecebidos, T entidade)
            where T : EntidadeBase
        {
            return _iJson.VincularAlteracoes(dadosRecebidos, entidade);
        }

        /// <summary>
        /// Descobrir/Serializar os dados recebidos em um objeto generico (chave:valor)
        /// </summary>
        /// <param name="estrutura">String formatada em json</param>
        /// <returns></returns>
        public static Dictionary<string, object> DescobrirSerializar(string estrutura)
        {
            return _iJson.DescobrirSerializar(estrutura);
        }

        /// <summary>
        /// Descobrir/Serializar os dados recebidos do objeto em um dicionario generico (chave:valor)
        /// </summary>
        /// <param name="estrutura">Objeto do C#</param>
        /// <returns></returns>
        public static Dictionary<string, object> DescobrirSerializar<T>(T estrutura)
        {
            // The object is serialized to camelCase JSON first, so the keys are the camelCase
            // property names.
            return _iJson.DescobrirSerializar(_iJson.Serializar(estrutura, TipoSerializacao.CamelCase));
        }

        /// <summary>
        /// Clears the startup flags and saves them, so later starts skip the materialized view step
        /// unless a debugger is attached.
        /// </summary>
        public void FinalizarParametrosInicializacao()
        {
            ParametrosAtuais.DeveAtualizarSecret = false;
            ParametrosAtuais.DeveDescobrirPermissoes = false;
            SalvarAtivo(ParametrosAtuais, "Inicializacao");
        }

        private void UpdateEndereco()
        {
            // Server address and port are re-read only when the record asks for it. Otherwise the
            // stored values stay.
            if (ParametrosAtuais.DeveDescobrirNetwork)
            {
                ParametrosAtuais.IpAppDeploy = _iEnderecoIp.GetServerIp();
                ParametrosAtuais.PortaAppDeploy = _iEnderecoIp.GetServerPort();
            }
        }

        public override P Defaults<P>()
        {
            // The cast goes through object because P is generic. If P is not compatible with
            // Parametro, the cast back throws.
            var obj = (Parametro)base.Defaults<P>();

            obj.TempoValidadeToken = 8;

            return (P)(object)obj;
        }

        /// <summary>
        /// Salva o parametro ativo em produção (Ao salvar um novo parametro, o anterior deixara de existir e sera sobrescrito)
        /// O parametro ativo é o que sem usa na aplicação, é preciso exclui-lo para usar outro caso julgue necessario.
        /// </summary>
        /// <param name="entidade"></param>
        /// <param name="loginUsuario"></param>
        /// <returns></returns>
        public Parametro SalvarAtivo(Parametro entidade, string loginUsuario)
        {
            // A validation failure returns null without touching the database or the cached
            // record.
            if (!Validacoes(entidade))
            {
                return null;
            }

            entidade.UltimaAlteracao = DateTime.Now;

            // Reusing the Id of the current active record makes Merge overwrite it instead of
            // adding a second active record. The cache is replaced only when the merge returns a
            // result.
            var parametroAnterior = Consulta(x => x.Ativo).FirstOrDefault();

            if (parametroAnterior != null)
            {
                entidade.Id = parametroAnterior.Id;
                var atualizado = Merge(entidade, loginUsuario);
                if (atualizado != null)
                {
                    ParametrosAtuais = atualizado;
                }

                return atualizado;
            }

            // With no active record yet, the new one is marked active and inserted. On failure
            // null is returned and the cache stays as it was.
            entidade.Ativo = true;

            if (Inclui(entidade, loginUsuario))
            {
                ParametrosAtuais = entidade;
                return entidade;
            }
            return null;
        }

        public static void VincularMaterializedViews()
        {
            // Runs only when permissions are local and either discovery was requested or a
            // debugger is attached.
            if (ParametrosAtuais.PermissionamentoLocal &&
            (ParametrosAtuais.DeveDescobrirPermissoes ||
            System.Diagnostics.Debugger.IsAttached))
            {
                string scriptMaterializedViews = MaterializedViews.Definicao(ParametrosAtuais);

                try
                {
                    using (var session = _repositorio.AbrirSessao())
                    {
                        IRepositorio<Parametro> repositorio = session.GetRepositorio<Parametro>();
                        session.IniciaTransacao();
                        repositorio.ExecutaFunctionScalar(scriptMaterializedViews);
                        session.CommitaTransacao();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are collected in the static Erros list instead of thrown, so a
                    // failing script does not stop construction.
                    MensagemTools.Add(Erros, ex, HttpStatusCode.InternalServerError);
                }
            }
        }

        /// <summary>
        /// Same as the instance method, without placeholder values. An instance must have been
        /// built first.
        /// </summary>
        public static string Traduzir(string mensagem, Linguagem linguagem = Linguagem.PtBr)
        {
            return _servicoTraducao.Traduzir(mensagem, linguagem);
        }
    }
}
