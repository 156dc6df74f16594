/*
 * Gives every entity identifier the same column name and generation rule.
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
    /// Id bigint identity.
    /// </summary>
    public class ConvencaoId : IIdConvention
    {
        public void Apply(IIdentityInstance instance)
        {
            instance.Column("Id");
            // Identity means the database assigns the value on insert, so a new entity has its id
            // only after NHibernate has inserted it.
            instance.GeneratedBy.Identity();
        }
    }
}
