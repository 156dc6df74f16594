/*
 * Sets how every one-to-many collection is persisted and loaded.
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
    /// Filhos: o filho guarda a referência (inverse), carregados junto, all-delete-orphan.
    /// </summary>
    public class ConvencaoColecao : IHasManyConvention
    {
        public void Apply(IOneToManyCollectionInstance instance)
        {
            // Inverse leaves the foreign key to the child's reference, so that reference must be
            // set. All-delete-orphan cascades saves and deletes, and deletes children removed from
            // the collection.
            instance.Inverse();
            instance.Not.LazyLoad();
            instance.Cascade.AllDeleteOrphan();
        }
    }
}
