/*
 * Represents a login account with name, e-mail login, password, phone, image and activity dates.
 * Login and password are trimmed on every assignment, including those made by the constructors,
 * and null stays null. An account can be built directly from values or from a RegisterRequest with
 * a separately supplied password.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Text.Json.Serialization;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class UsuarioAuth : EntityBase, IAggregateRoot
    {
        private string _login;

        private string _senha;

        [Obrigatorio]
        [TamanhoString(70)]
        public string Nome { get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        [Email]
        public string Login
        {
            get { return _login; }
            set { _login = value != null ? value.Trim() : value; }
        }

        /// <summary>
        /// JsonIgnore keeps the password out of System.Text.Json output.
        /// </summary>
        [JsonIgnore]
        [TamanhoString(100)]
        public string Senha
        {
            get { return _senha; }
            set { _senha = value != null ? value.Trim() : value; }
        }

        [TamanhoString(11)]
        [Telefone]
        public string CelularNumero { get; set; }

        public DateTime? DataDesativacao { get; set; }

        public string Imagem { get; set; }

        public DateTime? UltimoLogin { get; set; }

        /// <summary>
        /// A deactivation date still in the future keeps the user active until that moment; only a
        /// past date makes the user inactive.
        /// </summary>
        public bool Ativo => !DataDesativacao.HasValue || DataDesativacao >= DateTime.Now;

        [Obrigatorio]
        public bool UsuarioIntegracao { get; set; } = false;

        public UsuarioAuth()
        {
        }

        public UsuarioAuth(string nome, string login, string senha, string imagem)
        {
            Nome = nome;
            Login = login;
            Senha = senha;
            Imagem = imagem;
        }

        public UsuarioAuth(RegisterRequest register, string senha)
        {
            // Nome is uppercased and the phone number passes through RemoveMask; a null Usuario
            // throws NullReferenceException.
            Nome = register.Usuario.ToUpper();
            Login = register.Login;
            Senha = senha;
            CelularNumero = register.CelularNumero.RemoveMask();
        }
    }
}
