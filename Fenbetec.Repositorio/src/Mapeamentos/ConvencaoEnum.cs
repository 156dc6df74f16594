/*
 * Picks out enum properties, nullable ones included, and gives them an explicit custom type.
 */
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
    /// Enums gravados como int.
    /// </summary>
    public class ConvencaoEnum : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            // The Nullable wrapper is removed before the test, so both E and E? properties are
            // accepted.
            criteria.Expect(x => (Nullable.GetUnderlyingType(x.Property.PropertyType) ?? x.Property.PropertyType).IsEnum);
        }

        public void Apply(IPropertyInstance instance)
        {
            // The property's own type, Nullable wrapper included, is handed to NHibernate as the
            // custom type.
            instance.CustomType(instance.Property.PropertyType);
        }
    }
}
