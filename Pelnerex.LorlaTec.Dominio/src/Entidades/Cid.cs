/*
 * A coded diagnosis entry with a description, a synonym and an optional sex restriction. Writing
 * Sinonimo also stores a phonetic form of it, so the two values move together.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Cid : EntidadeBase, IAggregateRoot
    {
        private string _sinonimo;

        public Cid() { }

        [Obrigatorio, Unico(false), TamanhoString(10), ExibirAuditoria]
        public string Codigo { get; set; }

        [Obrigatorio, TamanhoString(1000)]
        public string Descricao { get; set; }

        [Obrigatorio, TamanhoString(1000)]
        public string Sinonimo { 
            get
            {
                return _sinonimo;
            }
            set
            {
                this._sinonimo = value;
                // This runs on every assignment, including null or empty values, so
                // SinonimoMetaphone always matches the latest Sinonimo given to the setter,
                // whatever Fonetizar returns.
                this.SinonimoMetaphone = ServicoMetaphone.Fonetizar(_sinonimo);
            }
        }

        /// <summary>
        /// The private setter means outside code changes this only by assigning Sinonimo.
        /// </summary>
        public string SinonimoMetaphone { get; private set; }

        public Sexo? RestricaoSexo { get; set; }

    }
}
