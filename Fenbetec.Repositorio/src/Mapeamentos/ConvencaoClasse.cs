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
}
