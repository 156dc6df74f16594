/*
 * Names the foreign-key columns of references and collection keys.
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
    /// Coluna de referência e chave das coleções: &lt;Propriedade&gt;Id, ou &lt;Pai&gt;Id.
    /// </summary>
    public class ConvencaoChaveEstrangeira : ForeignKeyConvention
    {
        protected override string GetKeyName(Member property, Type type)
        {
            // A reference property such as Empresa gives EmpresaId. A collection key has no
            // property and takes the type's name, so Contrato gives ContratoId.
            return (property == null ? type.Name : property.Name) + "Id";
        }
    }
}
