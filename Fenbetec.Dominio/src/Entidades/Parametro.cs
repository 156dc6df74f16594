/*
 * Application settings kept as one aggregate: integration credentials and URLs, the deploy
 * address, feature flags, token lifetime, cache connection and schema, and a free list of
 * key/value pairs. Lookups in that list match the key exactly and take the first match. The stored
 * text is converted to the requested type, and a default is returned rather than throwing.
 * AtualizaChaveValor adds a key or overwrites an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Dominio.Entidades
{
    public class Parametro : EntidadeBase, IAggregateRoot
    {
        public Parametro()
        {
            // No property is set yet, so both tests always pass on a new instance. That gives
            // 300000 for TimeoutProxy and 7 for TempoValidadeToken, which a loader may overwrite
            // later.
            if (TimeoutProxy == 0)
            {
                TimeoutProxy = 300000;
            }

            if (TempoValidadeToken == 0)
            {
                TempoValidadeToken = 7;
            }

            // The list starts empty so the lookups below work on a fresh instance. Assigning null
            // to it later makes them throw.
            ChaveValores = new List<ParametroChaveValor>();
        }

        [TamanhoString(50)]
        public string AppToken { get; set; }

        [TamanhoString(50)]
        public string SenhaMaster { get; set; }

        [TamanhoString(50)]
        public string AppTokenINotificacao { get; set; }

        [TamanhoString(200)]
        public string UrlINotificacao { get; set; }

        [TamanhoString(100)]
        public string UsuarioINotificacao { get; set; }

        [TamanhoString(50)]
        public string SenhaINotificacao { get; set; }

        [TamanhoString(200)]
        public string UrlFrontEnd { get; set; }

        [TamanhoString(15)]
        public string IpAppDeploy { get; set; }

        public int PortaAppDeploy { get; set; }

        [TamanhoString(200)]
        public string UrlAuth { get; set; }

        public bool Ativo { get; set; }

        public bool PermissionamentoLocal { get; set; }
        
        public bool DeveAtualizarSecret { get; set; }

        public bool DeveDescobrirPermissoes { get; set; }

        public bool DeveDescobrirNetwork { get; set; }

        public bool DesativarAutenticacao { get; set; }

        public int TempoValidadeToken { get; set; }

        public ConfiguracaoCache ConfiguracaoCache { get; set; }

        public int TimeoutProxy { get; set; }

        [TamanhoString(50)]
        public string SchemaApp { get; set; }

        public IList<ParametroChaveValor> ChaveValores { get; set; }

        public string GetUrlBase()
        {
            if (IpAppDeploy == null || PortaAppDeploy == 0)
            {
                return null;
            }

            return "http://" + IpAppDeploy + ':' + PortaAppDeploy;
        }

        public T RetornaValor<T>(string chave)
        {
            var chaveValue = ChaveValores.FirstOrDefault(x => x.Chave == chave);

            // A missing key and a failed conversion both give default(T), so for int a missing key
            // cannot be told apart from a stored "0".
            if (chaveValue == null)
            {
                return default(T);
            }

            try
            {
                // Convert.ChangeType reads the text using the current culture, so a value such as
                // "1,5" converts differently from one culture to another. A null Valor aimed at a
                // value type throws and lands in the catch.
                return (T)Convert.ChangeType(chaveValue.Valor, typeof(T));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public string RetornaValor(string chave)
        {
            var chaveValue = ChaveValores.FirstOrDefault(x => x.Chave == chave);

            if (chaveValue == null)
            {
                // Unlike the generic overload, a missing key gives an empty string here, while a
                // key that exists with a null Valor gives null.
                return string.Empty;
            }

            return chaveValue.Valor;
        }

        public IEnumerable<T> RetornaLista<T>(string chave, char sep = ',')
        {
            var chaveValue = ChaveValores.FirstOrDefault(x => x.Chave == chave);

            if (chaveValue != null)
            {
                var lista = new List<T>();

                // Items that fail to convert are dropped without notice, so "1,x,3" read as int
                // gives [1, 3]. A missing key gives null rather than an empty list.
                foreach (var item in chaveValue.Valor.ToString().Split(sep).ToArray())
                {
                    try
                    {
                        lista.Add((T)Convert.ChangeType(item, typeof(T)));
                    }
                    catch (Exception)
                    {
                    }
                }

                return lista;
            }

            return null;
        }

        public string SenhaAcesso { get; set; }
        public Linguagem LinguagemPadrao { get; set; }

        public void AtualizaChaveValor(string chave, string valor)
        {
            var key = ChaveValores.FirstOrDefault(x => x.Chave == chave);

            // A new row is appended with its Parametro reference left unset, unlike
            // LogEntidade.AddPropriedade.
            if (key == null)
            {
                ChaveValores.Add(new ParametroChaveValor
                {
                    Chave = chave,
                    Valor = valor
                });
                return;
            }

            key.Valor = valor;
        }
    }
}
