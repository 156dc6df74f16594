// Stand-in for Pelnerex.Cognitive.Face's ServicoCognitiveFace (the Azure face API can't be had, and no served
// package matches faces): large person groups, persons and their faces are kept in memory for the process.
// Detect gives as face id the SHA-256 of the image bytes; Verify gives confidence 1 when the person holds a face
// of the same image, else 0. Failures go to Mensagens, as the interface says.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Fenbetec.Dominio.Cognitive;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.Cognitive.Face.Dominio.Servicos
{
    public class ServicoCognitiveFace : IServicoCognitiveFace
    {
        private class Pessoa
        {
            public string Nome;
            public string UserData;
            public readonly Dictionary<string, string> Faces = new Dictionary<string, string>();
        }

        private class Grupo
        {
            public string Nome;
            public string UserData;
            public readonly Dictionary<string, Pessoa> Pessoas = new Dictionary<string, Pessoa>();
        }

        private static readonly Dictionary<string, Grupo> Grupos = new Dictionary<string, Grupo>();
        private static readonly object Trava = new object();

        private bool _configurado;

        public List<Retorno> Mensagens { get; set; } = new List<Retorno>();

        public void Config(string subscriptionKey1, string subscriptionKey2,
            string apiRoot = "https://brazilsouth.api.cognitive.microsoft.com/face/v1.0")
        {
            Mensagens = new List<Retorno>();
            // Any non-blank key is accepted and apiRoot is never used, whereas the Azure service
            // rejects an unknown key with 401.
            _configurado = !string.IsNullOrWhiteSpace(subscriptionKey1) || !string.IsNullOrWhiteSpace(subscriptionKey2);
        }

        [Obsolete]
        public Task<bool> CreateLargePersonGroupAsync(string largePersonGroupId, string name, string userData = null)
        {
            return Task.FromResult(CreateLargePersonGroup(largePersonGroupId, name, userData));
        }

        public bool CreateLargePersonGroup(string largePersonGroupId, string name, string userData = null)
        {
            if (!Inicio() || !Obrigatorio(largePersonGroupId, nameof(largePersonGroupId)))
                return false;
            lock (Trava)
            {
                if (Grupos.ContainsKey(largePersonGroupId))
                    return Erro($"O grupo {largePersonGroupId} já existe.", HttpStatusCode.Conflict);
                Grupos[largePersonGroupId] = new Grupo { Nome = name, UserData = userData };
            }
            return true;
        }

        [Obsolete]
        public Task<string> CreatePersonInLargePersonGroupAsync(string largePersonGroupId, string name, string userData = null)
        {
            return Task.FromResult(CreatePersonInLargePersonGroup(largePersonGroupId, name, out var personId, userData) ? personId : null);
        }

        public bool CreatePersonInLargePersonGroup(string largePersonGroupId, string name, out string personId, string userData = null)
        {
            personId = null;
            if (!Inicio())
                return false;
            lock (Trava)
            {
                if (!AchaGrupo(largePersonGroupId, out var grupo))
                    return false;
                personId = Guid.NewGuid().ToString();
                grupo.Pessoas[personId] = new Pessoa { Nome = name, UserData = userData };
            }
            return true;
        }

        [Obsolete]
        public Task<string> AddPersonFaceInLargePersonGroupAsync(string largePersonGroupId, string personId,
            string imageBase64String, string userData = null)
        {
            return Task.FromResult(AddPersonFaceInLargePersonGroup(largePersonGroupId, personId, imageBase64String, out var faceId) ? faceId : null);
        }

        public bool AddPersonFaceInLargePersonGroup(string largePersonGroupId, string personId,
            string imageBase64String, out string persistedFaceId)
        {
            persistedFaceId = null;
            if (!Inicio() || !IdDaImagem(imageBase64String, out var idImagem))
                return false;
            lock (Trava)
            {
                if (!AchaPessoa(largePersonGroupId, personId, out var pessoa))
                    return false;
                persistedFaceId = Guid.NewGuid().ToString();
                pessoa.Faces[persistedFaceId] = idImagem;
            }
            return true;
        }

        public bool RemovePersonFaceInLargePersonGroup(string largePersonGroupId, string personId,
            string persistedFaceId)
        {
            if (!Inicio())
                return false;
            lock (Trava)
            {
                if (!AchaPessoa(largePersonGroupId, personId, out var pessoa))
                    return false;
                if (persistedFaceId == null || !pessoa.Faces.Remove(persistedFaceId))
                    return Erro($"A face {persistedFaceId} não existe.", HttpStatusCode.NotFound);
            }
            return true;
        }

        [Obsolete]
        public Task<string> DetectAsync(string imageBase64String, int qtdeMaxFaces = 1)
        {
            return Task.FromResult(Detect(imageBase64String, out var faceId, qtdeMaxFaces) ? faceId : null);
        }

        /// <summary>
        /// qtdeMaxFaces is ignored, and the same image bytes always give the same id. The Azure
        /// Face API gives a new temporary id for each face it finds on every call.
        /// </summary>
        public bool Detect(string imageBase64String, out string faceId, int qtdeMaxFaces = 1)
        {
            faceId = null;
            if (!Inicio() || !IdDaImagem(imageBase64String, out var idImagem))
                return false;
            faceId = idImagem;
            return true;
        }

        [Obsolete]
        public Task<decimal?> Verify(string faceId, string personId, string largePersonGroupId)
        {
            return Task.FromResult(Verify(faceId, personId, largePersonGroupId, out var confianca) ? confianca : null);
        }

        public bool Verify(string faceId, string personId, string largePersonGroupId, out decimal? confianca)
        {
            confianca = null;
            if (!Inicio() || !Obrigatorio(faceId, nameof(faceId)))
                return false;
            lock (Trava)
            {
                if (!AchaPessoa(largePersonGroupId, personId, out var pessoa))
                    return false;
                // Confidence here is only 1 or 0. The Azure Face API returns a score anywhere
                // between 0 and 1 for how alike the faces are.
                confianca = pessoa.Faces.Values.Contains(faceId) ? 1m : 0m;
            }
            return true;
        }

        private bool Inicio()
        {
            Mensagens = new List<Retorno>();
            return _configurado || Erro("Chave de acesso ausente: chame Config com a chave do serviço.", HttpStatusCode.Unauthorized);
        }

        private bool Obrigatorio(string valor, string nome)
        {
            return !string.IsNullOrWhiteSpace(valor) || Erro($"{nome} é obrigatório.", HttpStatusCode.BadRequest);
        }

        private bool AchaGrupo(string largePersonGroupId, out Grupo grupo)
        {
            grupo = null;
            return Obrigatorio(largePersonGroupId, nameof(largePersonGroupId))
                && (Grupos.TryGetValue(largePersonGroupId, out grupo) || Erro($"O grupo {largePersonGroupId} não existe.", HttpStatusCode.NotFound));
        }

        private bool AchaPessoa(string largePersonGroupId, string personId, out Pessoa pessoa)
        {
            pessoa = null;
            return AchaGrupo(largePersonGroupId, out var grupo) && Obrigatorio(personId, nameof(personId))
                && (grupo.Pessoas.TryGetValue(personId, out pessoa) || Erro($"A pessoa {personId} não existe.", HttpStatusCode.NotFound));
        }

        private bool IdDaImagem(string imageBase64String, out string idImagem)
        {
            idImagem = null;
            if (!Obrigatorio(imageBase64String, nameof(imageBase64String)))
                return false;
            var texto = imageBase64String;
            var virgula = texto.IndexOf(',');
            if (texto.StartsWith("data:") && virgula >= 0)
                texto = texto.Substring(virgula + 1);
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(texto.Trim());
            }
            catch (FormatException)
            {
                return Erro("A imagem não está em base64.", HttpStatusCode.BadRequest);
            }
            if (bytes.Length == 0)
                return Erro("A imagem está vazia.", HttpStatusCode.BadRequest);
            using (var sha = SHA256.Create())
                idImagem = string.Concat(sha.ComputeHash(bytes).Select(b => b.ToString("x2")));
            return true;
        }

        private bool Erro(string mensagem, HttpStatusCode status)
        {
            Mensagens.Add(new Retorno { Mensagem = mensagem, Tipo = RetornoTipo.ErroException, HttpStatusCode = status });
            return false;
        }
    }
}
