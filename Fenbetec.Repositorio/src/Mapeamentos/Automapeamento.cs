/*
 * Decides which types and members FluentNHibernate automaps from the two scanned assemblies, and
 * gathers the conventions and overrides defined in this assembly. Only concrete EntidadeBase
 * subclasses in three namespaces become entities, and classes in Periodo's namespace are embedded
 * as components.
 */
using System;
using System.Linq;
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Views;
using FluentNHibernate;
using FluentNHibernate.Automapping;

namespace Fenbetec.Repositorio.Mapeamentos
{
    /// <summary>
    /// Automapeamento das entidades de Fenbetec.Dominio e Fenbetec.Auth.Dominio e das views
    /// materializadas: só propriedades graváveis, objetos de valor como componentes.
    /// </summary>
    public class Automapeamento : DefaultAutomappingConfiguration
    {
        private static readonly string[] Namespaces =
        {
            typeof(Parametro).Namespace, typeof(Contrato).Namespace, typeof(ContratoMaterialized).Namespace
        };

        private static readonly string[] Ignorados = { nameof(EntidadeBase.IdControle), nameof(EntidadeBase.RetornoValidacao) };

        public static AutoPersistenceModel Cria()
        {
            // Both base classes are ignored, so their members are mapped into each subclass's
            // table instead of forming an inheritance hierarchy.
            return AutoMap.Assemblies(new Automapeamento(), typeof(Parametro).Assembly, typeof(Contrato).Assembly)
                .IgnoreBase(typeof(Entidade<>))
                .IgnoreBase<EntidadeBase>()
                .Conventions.AddFromAssemblyOf<Automapeamento>()
                .UseOverridesFromAssemblyOf<Automapeamento>();
        }

        public override bool ShouldMap(Type type)
        {
            return typeof(EntidadeBase).IsAssignableFrom(type) && !type.IsAbstract && Namespaces.Contains(type.Namespace);
        }

        public override bool ShouldMap(Member member)
        {
            // Read-only properties, IdControle and RetornoValidacao never become columns.
            return base.ShouldMap(member) && member.CanWrite && !Ignorados.Contains(member.Name);
        }

        public override bool IsComponent(Type type)
        {
            return type.Namespace == typeof(Periodo).Namespace && type.IsClass;
        }

        public override string GetComponentColumnPrefix(Member member)
        {
            // An empty prefix gives component columns the plain property names of the component.
            return string.Empty;
        }
    }
}
