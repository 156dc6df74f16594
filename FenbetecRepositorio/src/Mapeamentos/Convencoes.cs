using System;
using System.ComponentModel.DataAnnotations;
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace Fenbetec.Repositorio.Mapeamentos
{
    /// <summary>
    /// Tabela = nome da classe sem aspas, sem lazy load (os membros não são virtuais).
    /// </summary>
    public class ConvencaoClasse : IClassConvention
    {
        public void Apply(IClassInstance instance)
        {
            instance.Table(instance.EntityType.Name);
            instance.Not.LazyLoad();
        }
    }

    /// <summary>
    /// Id bigint identity.
    /// </summary>
    public class ConvencaoId : IIdConvention
    {
        public void Apply(IIdentityInstance instance)
        {
            instance.Column("Id");
            instance.GeneratedBy.Identity();
        }
    }

    /// <summary>
    /// Coluna de referência e chave das coleções: &lt;Propriedade&gt;Id, ou &lt;Pai&gt;Id.
    /// </summary>
    public class ConvencaoChaveEstrangeira : ForeignKeyConvention
    {
        protected override string GetKeyName(Member property, Type type)
        {
            return (property == null ? type.Name : property.Name) + "Id";
        }
    }

    /// <summary>
    /// Referências carregadas junto.
    /// </summary>
    public class ConvencaoReferencia : IReferenceConvention
    {
        public void Apply(IManyToOneInstance instance)
        {
            instance.Not.LazyLoad();
        }
    }

    /// <summary>
    /// Filhos: o filho guarda a referência (inverse), carregados junto, all-delete-orphan.
    /// </summary>
    public class ConvencaoColecao : IHasManyConvention
    {
        public void Apply(IOneToManyCollectionInstance instance)
        {
            instance.Inverse();
            instance.Not.LazyLoad();
            instance.Cascade.AllDeleteOrphan();
        }
    }

    /// <summary>
    /// Enums gravados como int.
    /// </summary>
    public class ConvencaoEnum : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            criteria.Expect(x => (Nullable.GetUnderlyingType(x.Property.PropertyType) ?? x.Property.PropertyType).IsEnum);
        }

        public void Apply(IPropertyInstance instance)
        {
            instance.CustomType(instance.Property.PropertyType);
        }
    }

    /// <summary>
    /// Texto: o tamanho de [TamanhoString], sem ele text.
    /// </summary>
    public class ConvencaoTexto : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            criteria.Expect(x => x.Property.PropertyType == typeof(string));
        }

        public void Apply(IPropertyInstance instance)
        {
            var tamanho = instance.Property.MemberInfo.GetCustomAttributes(typeof(StringLengthAttribute), true);
            if (tamanho.Length > 0)
            {
                instance.Length(((StringLengthAttribute)tamanho[0]).MaximumLength);
            }
            else
            {
                instance.CustomSqlType("text");
            }
        }
    }
}
