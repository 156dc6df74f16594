using System;
using System.Collections.Generic;
using System.Linq;
using Fenbetec.Auth.Dominio.Validacoes;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Auth.Dominio.Entidades
{
    /// <summary>Registry of user for login.</summary>
    public class Usuario : EntidadeBase, IAggregateRoot
    {

		/// <summary>Gets or sets the user's Name.</summary>
		/// <value>The nome.</value>
		[Obrigatorio]
		[TamanhoString(70)]
        [ExibirAuditoria]
        public string? Nome { get; set; }

        /// <summary>Gets or sets the usuario.</summary>
        /// <value>The usuario.</value>
        [Obrigatorio]
        [TamanhoString(70)]
        [ContaEmail]
        [ExibirAuditoria]
        [Unico(false)]
        public string? Login { get; set; }

        /// <summary>Gets or sets the password.</summary>
        /// <value>The senha.</value>
        public string? Senha { get; set; }
        
        /// <summary>Gets or sets the CelularNumero.</summary>
        /// <value>The CelularNumero.</value>
        [TamanhoString(11)]
        [Telefone]
        [Unico(true)]
        public string? CelularNumero { get; set; }
        
        /// <summary>Gets or sets the tema.</summary>
        /// <value>The tema.</value>
        [TamanhoString(20)]
        public string? Tema { get; set; }
      
        /// <summary>Gets or sets the user's desativation date.</summary>
        /// <value>Data desativacao.</value>
        public DateTime? DataDesativacao { get; set; }

        /// <summary>Gets or sets the tentativa login.</summary>
        /// <value>The tentativa login.</value>
        public int TentativaLogin { get; set; }

        /// <summary>Gets or sets the ultimo acesso.</summary>
        /// <value>The ultimo acesso.</value>
        public DateTime? UltimoAcesso { get; set; }
        
        /// <summary>Gets or sets the usuario perfis.</summary>
        /// <value>The usuario perfis.</value>
        [UsuarioPerfilUnico]
        [NaoSerializarOData]
        public IList<UsuarioPerfil> UsuarioPerfis { get; set; }
        
        /// <summary>Gets or sets the user's image.</summary>
        /// <value>The imagem.</value>
        [NaoSerializarOData]
        public string? Imagem { get; set; }

        /// <summary>Gets a value indicating whether ativo.</summary>
        /// <value>The ativo.</value>
        public bool Ativo { get => !DataDesativacao.HasValue || DataDesativacao >= DateTime.Now; }

        /// <summary> Initializes a new instance of the <see cref="Usuario" /> class. </summary>
        public Usuario()
        {
            // Starts empty so lookups can enumerate at once; the setter can still assign null.
            UsuarioPerfis = new List<UsuarioPerfil>();
        }

        /// <summary>Adiciona a perfil.</summary>
        /// <param name="perfil">The perfil.</param>
        /// <returns>A UsuarioPerfil.</returns>
        public UsuarioPerfil AddPerfil(Perfil perfil)
        {
            // Re-created because the setter may have replaced the list with null.
            if (UsuarioPerfis == null) UsuarioPerfis = new List<UsuarioPerfil>();

            // Does not check whether the user already has this profile; duplicates are left to
            // UsuarioPerfilUnico on UsuarioPerfis.
            var usuarioPerfil = new UsuarioPerfil
            {
                Usuario = this,
                Perfil = perfil
            };

            UsuarioPerfis.Add(usuarioPerfil);
            return usuarioPerfil;
        }

        /// <summary>Removes the perfil.</summary>
        /// <param name="perfil">The perfil.</param>
        public void RemovePerfil(Perfil perfil)
        {
            if (UsuarioPerfis == null) return;

            // Matches by Perfil.Id rather than by reference, so another instance of the same
            // profile is found. If several links share that Id, only the first is removed.
            var remover = UsuarioPerfis.FirstOrDefault(x => x.Perfil.Id == perfil.Id);
            if (remover != null) UsuarioPerfis.Remove(remover);
        }

        /// <summary>Adiciona a perfil.</summary>
        /// <param name="usuarioPerfil">The usuario perfil.</param>
        public void AddPerfil(UsuarioPerfil usuarioPerfil)
        {
            if (UsuarioPerfis == null) UsuarioPerfis = new List<UsuarioPerfil>();

            // Overwrites the link's previous user.
            usuarioPerfil.Usuario = this;
            UsuarioPerfis.Add(usuarioPerfil);
        }

        /// <summary>Retorna a perfil da app deploy.</summary>
        /// <param name="appToken">The app token.</param>
        /// <returns>A UsuarioPerfil? </returns>
        public UsuarioPerfil? RetornaPerfilDaAppDeploy(string? appToken)
        {
            // A null, empty or whitespace token returns null without searching. The search needs
            // UsuarioPerfis and each link's Perfil.Contrato.AppDeploy to be loaded.
            if (!string.IsNullOrWhiteSpace(appToken))
            {
                // An exact, case-sensitive match. If several contracts use the same application,
                // list order decides which link is returned.
                return UsuarioPerfis.FirstOrDefault(x => x.Perfil.Contrato.AppDeploy.AppToken == appToken);
            }
            return null;
        }

        /// <summary>Retorna a perfil da app deploy.</summary>
        /// <param name="appDeployId">The app deploy id.</param>
        /// <returns>A UsuarioPerfil? </returns>
        public UsuarioPerfil? RetornaPerfilDaAppDeploy(long appDeployId)
        {
            // Zero is taken as no id and gives null.
            if (appDeployId != 0)
            {
                // Returns the first link whose contract belongs to the application, so list order
                // decides among contracts of the same application.
                return UsuarioPerfis.FirstOrDefault(x => x.Perfil.Contrato.AppDeploy.Id == appDeployId);
            }

            return null;
        }

        /// <summary>Retorna a perfil do contrato selecionado.</summary>
        /// <param name="contratoId">The contrato id.</param>
        /// <returns>A UsuarioPerfil? </returns>
        public UsuarioPerfil? RetornaPerfilDoContratoSelecionado(long contratoId)
        {
            // Zero means no contract was chosen; see the fallback below.
            if (contratoId != 0)
            {
                // Null when the user has no profile in that contract.
                return UsuarioPerfis.FirstOrDefault(x => x.Perfil.Contrato.Id == contratoId);
            }

            // Falls back to the user's first link, or null if there is none. Example: contratoId 0
            // with two links returns the one added first.
            return UsuarioPerfis.FirstOrDefault();
        }
    }
}
