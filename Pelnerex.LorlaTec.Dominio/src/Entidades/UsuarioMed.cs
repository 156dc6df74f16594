/*
 * Holds a user's profile, login data and settings, where Tipo selects the Prestador or
 * Profissional role by exact string comparison. Contacts live in Contatos, which stays null until
 * AddContato creates it. Telefone and Email read from that list, and Ativo derives from
 * DataDesativacao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioMed : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        /// <summary>
        /// Only these two defaults are set; Contatos, SecoesProntuario and Convenios start null.
        /// </summary>
        public UsuarioMed()
        {
            PodeDigitarNumeroCartao = false;
            Tema = "bootstrap";
        }

        [TamanhoString(100)]
        public string Tipo { get; set; }

        [Obrigatorio]
        public long UsuarioId{ get; set; }

        [Obrigatorio]
        [TamanhoString(70)]
        [ExibirAuditoria]
        public string Nome { get; set; }
        
        [TamanhoString(70)]
        [ContaEmail]
        public string Login { get; set; }
        
        [TamanhoString(70)]
        [NaoSerializarOData]
        public string Senha { get; set; }
        
        [TamanhoString(20)]
        [Telefone]
        public string CelularNumero { get; set; }

        [TamanhoString(50)]
        [NaoSerializarOData]
        public string Cnes { get; set; }


        [NaoSerializarOData]
        public bool PodeDigitarNumeroCartao { get; set; }

        [TamanhoString(20)]
        [NaoSerializarOData]
        public string Tema { get; set; }

        public bool BiometriaDesabilitada { get; set; }
        public bool LiberarExecucaoTodosProcedimentos { get; set; }

        public bool Ativo
        {
            get
            {
                // Active exactly while DataDesativacao is empty; setting any date deactivates the
                // user.
                return !DataDesativacao.HasValue;
            }
        }

        public string Telefone
        {
            get
            {
                // Returns the first non-Email contact in list order, or null when Contatos is null
                // or holds no such entry.
                return Contatos?.FirstOrDefault(x => x.TipoContato != TipoContato.Email)?.Descricao;
            }
        }

        public string Email
        {
            get
            {
                // Returns the first Email contact, or null when Contatos is null or has none.
                return Contatos?.FirstOrDefault(x => x.TipoContato == TipoContato.Email)?.Descricao;
            }
        }

        public DateTime? DataDesativacao { get; set; }

        [TamanhoString(150)]
        public string Endereco { get; set; }

        public TipoBiometria? TipoBiometria { get; set; }

        /// <summary>
        /// Returns the new contact, or null when one with the same Descricao already exists.
        /// </summary>
        public UsuarioMedContato AddContato(TipoContato tipoContato, string descricao)
        {
            if (Contatos == null)
            {
                Contatos = new List<UsuarioMedContato>();
            }

            // Duplicates are matched on Descricao ignoring case and regardless of type, so "A@x"
            // and "a@X" collide; a null descricao throws here.
            if (Contatos.FirstOrDefault(x=> x.Descricao.ToLower() == descricao.ToLower()) != null)
            {
                return null;
            }

            // The contact points back to this user and is stamped with local DateTime.Now.
            var contato = new UsuarioMedContato()
            {
                UsuarioMed = this,
                TipoContato = tipoContato,
                Descricao = descricao,
                UltimaAlteracao = DateTime.Now
            };

            Contatos.Add(contato);

            return contato;
        }

        [TamanhoString(20)]
        public string Latitude { get; set; }
        [TamanhoString(20)]
        public string Longitude { get; set; }
        [NaoSerializarOData]
        public IList<UsuarioMedContato> Contatos { get; set; }

        [NaoSerializarOData]
        public IList<UsuarioMedSecaoProntuario> SecoesProntuario { get; set; }
        public bool PodeSincronizarGuiasExternas { get; set; }

        /// <summary>
        /// Case-sensitive match, so "prestador" or a null Tipo gives false.
        /// </summary>
        public bool IsPrestador()
        {
            return Tipo == "Prestador";
        }

        public bool IsProfissional()
        {
            return Tipo == "Profissional";
        }

        [NaoSerializarOData]
        public IList<ContratadoConvenio> Convenios { get; set; }

        public bool PermiteLiberarValidacaoBiometria { get; set; }
    }
}
