using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System.Collections.Generic;

namespace Pelnerex.ExternalTools.Domain.Model.Entities
{
    /// <summary>
    /// Videochamada Usuário
    /// </summary>
    public class VideoCallUser : EntityBase, IAggregateRoot
    {
        #region Construtores

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public VideoCallUser()
        {
            // New users start with password checking on and no notification; callers opt out
            // explicitly.
            ValidarSenha = true;
            TipoNotificacao = TipoNotificacao.None;
            // Guid is cleared so the entity starts without one; whatever assigns it later decides
            // its value.
            Guid = null;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Videochamada
        /// </summary>
        public VideoCall VideoCall { get; set; }

        /// <summary>
        /// Senha
        /// </summary>
        [TamanhoString(20)]
        public string Senha { get; set; }

        /// <summary>
        /// Informa, se sistema deve validar a senha na hora do login
        /// </summary>
        public bool ValidarSenha { get; set; }

        /// <summary>
        /// Identificador
        /// </summary>
        [TamanhoString(100)]
        public string Identificador { get; set; }

        /// <summary>
        /// Informa o tipo de usuário
        /// </summary>
        public TipoVideoCallUser? TipoVideoCallUser { get; set; }

        /// <summary>
        /// Informa se vai enviar WhatsApp ou E-mail ao criar
        /// </summary>
        public TipoNotificacao TipoNotificacao { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        [TamanhoString(100)]
        public string Nome { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [TamanhoString(100)]
        public string Email { get; set; }

        /// <summary>
        /// Telefone celular
        /// </summary>
        [TamanhoString(20)]
        public string TelefoneCelular { get; set; }

        /// <summary>
        /// Dados adicionais (JSON)
        /// </summary>
        [TamanhoString(5000)]
        public string DadosAdicionais { get; set; }

        /// <summary>
        /// Quantidade de dados enviados do usuário
        /// </summary>
        public decimal DadosEnviados { get; set; }

        /// <summary>
        /// Quantidade de dados recebidos pelo usuário
        /// </summary>
        public decimal DadosRecebidos { get; set; }

        /// <summary>
        /// Dados enviados por via relay
        /// </summary>
        public decimal DadosEnviadosTurn { get; set; }

        /// <summary>
        /// Dados recebidos por via relay 
        /// </summary>
        public decimal DadosRecebidosTurn { get; set; }

        /// <summary>
        /// Dados enviados por via conexão direta
        /// </summary>
        public decimal DadosEnviadosStun { get; set; }

        /// <summary>
        /// Dados recebidos por via conexão direta
        /// </summary>
        public decimal DadosRecebidosStun { get; set; }

        /// <summary>
        /// Quantidade de vezes que a notificação para o usuário foi disparada
        /// </summary>
        public int QuantidadeNotificacoes { get; set; }

        /// <summary>
        /// Informa o status do usuário na videochamada
        /// </summary>
        public StatusVideoCallUser Status { get; set; }

        /// <summary>
        /// Termo de Uso aceito pelo usuário
        /// </summary>
        public TermoUso TermoUso { get; set; }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Descrição completa
        /// </summary>
        public string DescricaoCompleta
        {
            get
            {
                var descricaoCompleta = string.Empty;

                if (!string.IsNullOrWhiteSpace(Email))
                {
                    descricaoCompleta = Email;
                }

                if (!string.IsNullOrWhiteSpace(TelefoneCelular))
                {
                    descricaoCompleta += (string.IsNullOrWhiteSpace(descricaoCompleta) ? "" : ",") + TelefoneCelular;
                }

                return descricaoCompleta;
            }
        }

        /// <summary>
        /// Devolve o link de acesso
        /// </summary>
        /// <returns></returns>
        public string GetLink(string url)
        {
            // Both attendant kinds share the "atendente" route; Requisitante, Convidado and a null
            // type all fall through to "requisitante".
            var type = (TipoVideoCallUser == Enums.TipoVideoCallUser.Atendente || TipoVideoCallUser == Enums.TipoVideoCallUser.AtendentePrincipal) ? "atendente" : "requisitante";
            // Identificador and Senha go into the path as they are, so a null or empty Senha
            // yields a link ending in a bare slash segment.
            return url.ConcatUrl($"videocall/{type}/room/{Identificador}/{Senha}");
        }

        /// <summary>
        /// Devolve o tipo do template da videochamada
        /// </summary>
        /// <returns></returns>
        public TipoTemplate GetTipoTemplate()
        {
            // Only Atendente maps to the attendant template; AtendentePrincipal, Convidado and
            // null get the requester template, unlike GetLink, which treats AtendentePrincipal as
            // an attendant.
            return TipoVideoCallUser == Enums.TipoVideoCallUser.Atendente ? TipoTemplate.VideoCallAtendente : TipoTemplate.VideoCallRequisitante;
        }

        /// <summary>
        /// Devolve as tags para os templates
        /// </summary>
        /// <param name="appSettings"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetTags(AppSettings appSettings, string url)
        {
            // The three user tags are merged with the defaults from appSettings; the keys include
            // the braces because they are matched literally in the template text.
            return appSettings.NewTagsWhithDefault(new Dictionary<string, string>
            {
                { "{videoCallUser.nome}", Nome },
                { "{videoCallUser.senha}", Senha },
                { "{videoCallUser.link}", GetLink(url) },
            });
        }

        #endregion
    }
}
