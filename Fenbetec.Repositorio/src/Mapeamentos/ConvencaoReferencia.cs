/*
 * Applies to every many-to-one reference.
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
    /// Referências carregadas junto.
    /// </summary>
    public class ConvencaoReferencia : IReferenceConvention
    {
        public void Apply(IManyToOneInstance instance)
        {
            // The referenced entity is fetched together with its owner instead of being handed out
            // as a proxy.
            instance.Not.LazyLoad();
        }
    }
}
