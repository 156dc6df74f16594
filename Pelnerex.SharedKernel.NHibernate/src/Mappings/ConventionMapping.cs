/*
 * Builds an NHibernate HbmMapping by convention for LogEntidade, Traducao and every non-generic
 * EntityBase subclass of the given assembly; a null assembly leaves only those two. Predicates
 * passed to ConventionModelMapper decide what counts as an entity, root, component, id,
 * many-to-one or bag. The BeforeMap events then set tables, columns, lengths, discriminators and
 * cascades on each class, property and relation. IsEntity, IsView, IsEntityList, IsComponent and
 * IsSimple are the shared tests behind all of these predicates.
 */
using NHibernate;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Mapping.ByCode;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;

namespace Pelnerex.SharedKernel.NHibernate.Mappings
{
    /// <summary>
    /// Maps by convention every EntityBase class of a domain assembly, plus LogEntidade and Traducao:
    /// nothing lazy, generated long Id, properties with a public setter, value objects as components,
    /// entity references as many-to-one without cascade, IList children as inverse bags (cascaded from
    /// aggregate roots), one table per class hierarchy (the class name written in the root's Tipo column,
    /// which its Tipo property reads) and the classes of a "View" namespace read-only with no DDL.
    /// </summary>
    public static class ConventionMapping
    {
        public static HbmMapping Build(Assembly domainAssembly)
        {
            // Distinct prevents LogEntidade or Traducao from being listed twice if the assembly
            // holds them. This list is also the set that Mapped and the hierarchy checks search.
            var types = new[] { typeof(LogEntidade), typeof(Traducao) }
                .Concat(domainAssembly?.GetTypes().Where(IsEntity) ?? Enumerable.Empty<Type>())
                .Distinct().ToList();

            var mapper = new ConventionModelMapper();

            mapper.IsEntity((t, declared) => IsEntity(t));
            mapper.IsRootEntity((t, declared) => IsEntity(t) && !IsEntity(t.BaseType));
            // A subclass, or a mapped type that another mapped type derives from, joins a
            // single-table hierarchy. A lone entity is just a root with no discriminator.
            mapper.IsTablePerClassHierarchy((t, declared) => IsEntity(t) && (IsEntity(t.BaseType) || types.Any(o => o != t && t.IsAssignableFrom(o))));
            mapper.IsTablePerClass((t, declared) => false);
            mapper.IsTablePerConcreteClass((t, declared) => false);
            mapper.IsComponent((t, declared) => IsComponent(t));
            mapper.IsPersistentId((m, declared) => m.Name == "Id");
            // references to entities of another database (UsuarioClinic.PerfilAuth) are not mapped
            bool Mapped(Type t) => types.Contains(t) || (IsEntityList(t) && types.Contains(t.GetGenericArguments()[0]));
            // A reference or list is persistent only when its entity type is in the compiled list.
            mapper.IsPersistentProperty((m, declared) => IsPersistent(m)
                && (!IsEntity(MemberType(m)) && !IsEntityList(MemberType(m)) || Mapped(MemberType(m))));
            mapper.IsManyToOne((m, declared) => IsEntity(MemberType(m)));
            mapper.IsOneToMany((m, declared) => IsEntityList(MemberType(m)));
            // Every entity IList is a one-to-many bag. Lists, sets and many-to-many are turned off
            // so no other collection mapping is chosen.
            mapper.IsBag((m, declared) => IsEntityList(MemberType(m)));
            mapper.IsList((m, declared) => false);
            mapper.IsSet((m, declared) => false);
            mapper.IsManyToMany((m, declared) => false);
            mapper.IsVersion((m, declared) => false);

            mapper.BeforeMapClass += (inspector, type, map) =>
            {
                // The table is the simple class name, without namespace or schema.
                map.Table(type.Name);
                map.Lazy(false);
                map.Id(id => id.Generator(Generators.Identity));
                // View classes are immutable and excluded from schema generation.
                if (IsView(type))
                {
                    map.Mutable(false);
                    map.SchemaAction(SchemaAction.None);
                }
                // A discriminator is added only when some other mapped type derives from this
                // class.
                if (types.Any(t => t != type && type.IsAssignableFrom(t)))
                {
                    // the class name goes into the root's Tipo column when it has one (tipo eq 'Profissional'),
                    // read back by the Tipo property; a view's root reads every other Tipo of its rows
                    map.Discriminator(d =>
                    {
                        // Without a string Tipo property, the column is Classe. Force(false) keeps
                        // the discriminator out of the WHERE clause when the root is queried.
                        d.Column(HasTipo(type) ? "Tipo" : "Classe");
                        d.Length(100);
                        d.Force(false);
                    });
                    // The special value "not null" matches rows with a set discriminator that no
                    // subclass claims.
                    map.DiscriminatorValue(IsView(type) ? "not null" : type.Name);
                }
            };

            mapper.BeforeMapSubclass += (inspector, type, map) =>
            {
                map.Lazy(false);
                // the Tipo values: Administrador, Profissional (ProfissionalView reads Profissional rows)
                map.DiscriminatorValue(IsView(type) && type.Name.EndsWith("View") ? type.Name[..^4] : type.Name);
            };

            mapper.BeforeMapProperty += (inspector, member, map) =>
            {
                var property = member.LocalMember as PropertyInfo;
                map.Column(ColumnName(member));
                // Nullable types are unwrapped, so int? and decimal? are treated like int and
                // decimal.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type == typeof(string))
                {
                    // A positive StringLength sets the column length. Without one, or with zero,
                    // the column becomes a StringClob.
                    var length = property.GetCustomAttribute<StringLengthAttribute>()?.MaximumLength;
                    if (length.HasValue && length.Value > 0)
                        map.Length(length.Value);
                    else
                        map.Type(NHibernateUtil.StringClob);
                }
                if (type == typeof(decimal))
                {
                    // Every decimal is numeric(19,5), leaving 14 integer digits and 5 decimals.
                    map.Precision(19);
                    map.Scale(5);
                }
                // View properties are read-only. So is a root's own string Tipo when subclasses
                // exist, because the discriminator already writes that column.
                if (IsView(member.GetRootMember().DeclaringType)
                    || property.Name == "Tipo" && member.PreviousPath == null && HasTipo(property.DeclaringType) && types.Any(t => t != property.DeclaringType && property.DeclaringType.IsAssignableFrom(t)))
                {
                    map.Insert(false);
                    map.Update(false);
                }
            };

            mapper.BeforeMapManyToOne += (inspector, member, map) =>
            {
                // A reference property Owner maps to the column Owner_Id, prefixed by any
                // component path.
                map.Column(ColumnName(member) + "_Id");
                // References load eagerly with a separate select and never cascade to the
                // referenced entity.
                map.Lazy(LazyRelation.NoLazy);
                map.Fetch(FetchKind.Select);
                map.Cascade(Cascade.None);
                // a view's ids are computed (ProducaoAtendimentoView.ExameProcedimento): a missing row reads as null
                if (IsView(member.GetRootMember().DeclaringType))
                    map.NotFound(NotFoundMode.Ignore);
            };

            mapper.BeforeMapBag += (inspector, member, map) =>
            {
                var owner = member.GetContainerEntity(inspector);
                var child = MemberType(member.LocalMember).GetGenericArguments()[0];
                // The back reference is the first writable entity property on the child to which
                // the owner can be assigned.
                var backReference = child.GetProperties()
                    .FirstOrDefault(p => p.CanWrite && IsEntity(p.PropertyType) && p.PropertyType.IsAssignableFrom(owner));
                map.Lazy(CollectionLazy.NoLazy);
                map.Fetch(CollectionFetchMode.Select);
                // With a back reference, the child's many-to-one owns the key column and the bag
                // is inverse. Without one, the bag writes a column named after the owner class,
                // such as Pedido_Id.
                if (backReference != null)
                {
                    map.Inverse(true);
                    map.Key(k => k.Column(backReference.Name + "_Id"));
                }
                else
                {
                    map.Inverse(false);
                    map.Key(k => k.Column(owner.Name + "_Id"));
                }
                // Only aggregate roots cascade to their children and delete children removed from
                // the list.
                map.Cascade(typeof(IAggregateRoot).IsAssignableFrom(owner) ? Cascade.All | Cascade.DeleteOrphans : Cascade.None);
            };

            mapper.BeforeMapComponent += (inspector, member, map) =>
            {
                map.Lazy(false);
            };

            return mapper.CompileMappingFor(types);
        }

        /// <summary>
        /// EntityBase itself and open generic classes are excluded; abstract subclasses still
        /// count.
        /// </summary>
        public static bool IsEntity(Type type) =>
            type != null && type.IsClass && !type.IsGenericTypeDefinition && type != typeof(EntityBase)
            && typeof(EntityBase).IsAssignableFrom(type);

        private static bool HasTipo(Type type) => type.GetProperty("Tipo")?.PropertyType == typeof(string);

        public static bool IsView(Type type) => type?.Namespace != null && type.Namespace.EndsWith(".View");

        /// <summary>
        /// Only IList&lt;T&gt; itself qualifies; List&lt;T&gt; or ICollection&lt;T&gt; properties
        /// are not entity lists here.
        /// </summary>
        public static bool IsEntityList(Type type) =>
            type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>)
            && IsEntity(type.GetGenericArguments()[0]);

        /// <summary>
        /// Value objects and the plain classes they hold (SmtpSettings.Remetente).
        /// </summary>
        public static bool IsComponent(Type type)
        {
            // Strings, entities, abstract classes, collections and classes without a public
            // parameterless constructor are never components.
            if (type == null || !type.IsClass || type == typeof(string) || IsEntity(type) || type.IsAbstract
                || typeof(System.Collections.IEnumerable).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                return false;
            // Anything deriving from ValueObject<> at any depth is a component.
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ValueObject<>))
                    return true;
            // Any other class qualifies only in a namespace starting with "Pelnerex." and ending
            // with ".Dtos", and only if all its properties are simple.
            return type.Namespace != null && type.Namespace.StartsWith("Pelnerex.") && type.Namespace.EndsWith(".Dtos")
                && type.GetProperties().All(p => IsSimple(p.PropertyType));
        }

        public static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]);
        }

        private static bool IsPersistent(MemberInfo member)
        {
            // Both accessors must be public, because GetSetMethod() and GetGetMethod() without
            // arguments return only public ones.
            if (member is not PropertyInfo property || property.GetSetMethod() == null || property.GetGetMethod() == null
                || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(NotMappedAttribute)))
                return false;
            var type = property.PropertyType;
            return IsSimple(type) || IsEntity(type) || IsEntityList(type) || IsComponent(type);
        }

        private static Type MemberType(MemberInfo member) => member switch
        {
            PropertyInfo p => p.PropertyType,
            FieldInfo f => f.FieldType,
            _ => null
        };

        /// <summary>
        /// The property name, prefixed by the component's path (Periodo.Inicio: PeriodoInicio).
        /// </summary>
        private static string ColumnName(PropertyPath member)
        {
            var names = new List<string>();
            // The walk runs from the leaf up through PreviousPath, inserting at the front so that
            // the outermost name comes first.
            for (var p = member; p != null; p = p.PreviousPath)
                names.Insert(0, p.LocalMember.Name);
            return string.Concat(names);
        }
    }
}
