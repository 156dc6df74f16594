/*
 * Base entity types. Entidade keys an entity by Id and carries timestamps, a version, a control
 * number and a list of validation returns. Two entities compare equal by runtime type and Id, and
 * the hash is built from Id alone. EntidadeBase fixes the key to long and prints it as invariant
 * text. LogHttp records one HTTP call: controller, action, verb, parameters, and the contract and
 * user involved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;
using Fenbetec.Dominio.ViewModels;

namespace Fenbetec.Dominio.Entidades
{
    public abstract partial class Entidade<TId> : IEquatable<Entidade<TId>>, IEntidade
    {
        /// <summary>
        /// Chave primária
        /// </summary>
        public TId Id { get; set; }
    

        /// <summary>
        /// These two properties let any subclass that declares IAggregateRoot, such as LogHttp,
        /// satisfy it without declaring them again.
        /// </summary>
        public DateTime? UltimaAlteracao { get; set; }
        public DateTime? CriadoEm { get; set; }
        public int Version { get; set; }

        public long IdControle { get; set; }

        public override bool Equals(object obj)
        {
            // Any object that is not an Entidade<TId> becomes null through the cast, so the
            // overload below returns false for it.
            return Equals(obj as Entidade<TId>);
        }

        /// <summary>
        /// The hash comes only from Id. Changing Id while the entity sits in a hash set or
        /// dictionary loses it there. A null reference-type Id throws here.
        /// </summary>
        /// <summary>
        /// Equal when both have the same runtime type and the same Id. Unsaved entities (default Id)
        /// are equal only to themselves.
        /// </summary>
        public virtual bool Equals(Entidade<TId> other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Testing only this Id against default is enough: if this Id is set and the other is
            // still default, the last comparison fails anyway. For a long key, two new entities
            // with Id 0 are unequal even though their Ids match.
            if (ReferenceEquals(other, null) || other.GetType() != GetType() || EqualityComparer<TId>.Default.Equals(Id, default(TId)))
            {
                return false;
            }
            return EqualityComparer<TId>.Default.Equals(Id, other.Id);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// The constructor does not set this list, so it stays null until a caller assigns one.
        /// </summary>
        public IList<Retorno> RetornoValidacao { get; set; }

        protected Entidade()
        {

        }
    }

    public abstract class EntidadeBase : Entidade<long>
    {
        public override string ToString()
        {
            // The invariant culture makes the same Id give the same text whatever the thread
            // culture, so 1234 always gives "1234".
            return Id.ToString(CultureInfo.InvariantCulture);
        }
    }

    public interface IRetorno
    {
        IList<Retorno> RetornoValidacao { get; set; }
    }

    /// <summary>
    /// IEntidade adds nothing to IRetorno. It serves as the constraint that types such as
    /// ILogRepository place on their type argument.
    /// </summary>
    public interface IEntidade : IRetorno
    {
    }
}

namespace Fenbetec.Dominio.Entidades
{
    public class LogHttp : EntidadeBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(100)]
        public string Controller { get; set; }

        [Obrigatorio]
        [TamanhoString(100)]
        public string Acao { get; set; }

        [Obrigatorio]
        public TipoVerbo TipoVerbo { get; set; }

        public string Parametros { get; set; }

        [TamanhoString(100)]
        public string TipoEntidade { get; set; }

        public long ContratoId { get; set; }

        public long UsuarioId { get; set; }

        public string UsuarioNome { get; set; }

        public static TipoVerbo DetectarVerbo(string tipo)
        {
            // Matching is exact and case-sensitive, so "post", "Get" and null all fall to
            // Desconhecido.
            switch (tipo)
            {
                case "POST":
                    return TipoVerbo.Post;
                case "PUT":
                    return TipoVerbo.Put;
                case "DELETE":
                    return TipoVerbo.Delete;
                case "PATCH":
                    return TipoVerbo.Patch;
                case "GET":
                    return TipoVerbo.Get;
                default:
                    return TipoVerbo.Desconhecido;
            }
        }
    }
}
