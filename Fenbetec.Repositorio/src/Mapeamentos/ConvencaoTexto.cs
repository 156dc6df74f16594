/*
 * Sets the database size of every string property.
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
    /// Texto: o tamanho de [TamanhoString], sem ele text.
    /// </summary>
    public class ConvencaoTexto : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            // Only properties declared exactly as string are accepted.
            criteria.Expect(x => x.Property.PropertyType == typeof(string));
        }

        public void Apply(IPropertyInstance instance)
        {
            // Inherited StringLength attributes count too, and the first one found wins, so
            // [StringLength(60)] gives length 60.
            var tamanho = instance.Property.MemberInfo.GetCustomAttributes(typeof(StringLengthAttribute), true);
            if (tamanho.Length > 0)
            {
                instance.Length(((StringLengthAttribute)tamanho[0]).MaximumLength);
            }
            else
            {
                // Without the attribute the column is unbounded text.
                instance.CustomSqlType("text");
            }
        }
    }
}
