// Stand-in for the IAS sign-in service (an outside server): the in-memory store, loaded from the data file
// (Ias.json): one list of JSON objects per entity (AppDeploy, Contrato, Perfil, Permissao, Usuario, UsuarioPerfil,
// Favorito) and "Recusas", the {Nome, Acao} pairs AcaoPermitida refuses (empty: all allowed); keys starting with "_"
// are notes. Writes change only the memory of this process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Ias.StandIn
{
    public class Loja
    {
        private readonly Dictionary<string, List<JsonObject>> _entidades = new(StringComparer.OrdinalIgnoreCase);
        private readonly List<(string Nome, string Acao)> _recusas = new();
        private readonly object _trava = new();

        /// <summary>Secrets given by RegistrarApp, per AppToken.</summary>
        public Dictionary<string, string> Secrets { get; } = new(StringComparer.Ordinal);

        /// <summary>Resources registered by RegistrarApp, per AppToken.</summary>
        public Dictionary<string, JsonArray> Recursos { get; } = new(StringComparer.Ordinal);

        /// <summary>Codes handed out by IniciarRedefinicaoDeSenha, per login.</summary>
        public Dictionary<string, string> Redefinicoes { get; } = new(StringComparer.OrdinalIgnoreCase);

        public object Trava => _trava;

        public static Loja Carrega(string arquivo)
        {
            var loja = new Loja();
            var raiz = JsonNode.Parse(File.ReadAllText(arquivo))!.AsObject();
            foreach (var (nome, valor) in raiz)
            {
                if (nome.StartsWith("_"))
                    continue;
                if (nome.Equals("Recusas", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var recusa in valor!.AsArray())
                        loja._recusas.Add(((string)Campo(recusa!.AsObject(), "Nome"), (string)Campo(recusa!.AsObject(), "Acao")));
                    continue;
                }
                loja._entidades[nome] = valor!.AsArray().Select(x => x!.AsObject()).ToList();
            }
            return loja;
        }

        public bool Conhece(string entidade) => _entidades.ContainsKey(entidade);

        public bool Recusado(string nome, string acao) =>
            _recusas.Any(r => string.Equals(r.Nome, nome, StringComparison.OrdinalIgnoreCase)
                              && string.Equals(r.Acao ?? "", acao ?? "", StringComparison.OrdinalIgnoreCase));

        public List<JsonObject> Lista(string entidade) =>
            _entidades.TryGetValue(entidade, out var lista) ? lista : _entidades[entidade] = new List<JsonObject>();

        public JsonObject Acha(string entidade, long id) => Lista(entidade).FirstOrDefault(x => Id(x) == id);

        public JsonObject Inclui(string entidade, JsonObject item)
        {
            var lista = Lista(entidade);
            var id = lista.Count == 0 ? 1 : lista.Max(Id) + 1;
            DefineCampo(item, "Id", id);
            lista.Add(item);
            return item;
        }

        /// <summary>Puts the fields sent over those of the stored item with the same Id; null when there is none.</summary>
        public JsonObject Altera(string entidade, JsonObject item)
        {
            var atual = Acha(entidade, Id(item));
            if (atual == null)
                return null;
            foreach (var (nome, valor) in item.ToList())
                DefineCampo(atual, nome, valor?.DeepClone());
            return atual;
        }

        public JsonObject Exclui(string entidade, long id)
        {
            var atual = Acha(entidade, id);
            if (atual != null)
                Lista(entidade).Remove(atual);
            return atual;
        }

        public static long Id(JsonObject item)
        {
            var id = Campo(item, "Id");
            return id switch
            {
                null => 0,
                JsonValue v when v.TryGetValue<long>(out var n) => n,
                JsonValue v when v.TryGetValue<string>(out var s) && long.TryParse(s, out var n) => n,
                _ => 0
            };
        }

        /// <summary>A field by name whatever its case (the callers send PascalCase or camelCase).</summary>
        public static JsonNode Campo(JsonObject item, string nome)
        {
            foreach (var (chave, valor) in item)
                if (chave.Equals(nome, StringComparison.OrdinalIgnoreCase))
                    return valor;
            return null;
        }

        public static void DefineCampo(JsonObject item, string nome, JsonNode valor)
        {
            var chave = item.Select(x => x.Key).FirstOrDefault(k => k.Equals(nome, StringComparison.OrdinalIgnoreCase)) ?? nome;
            item[chave] = valor;
        }
    }
}
