using System;
using System.Data;
using System.Data.Common;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.Type;

namespace Fenbetec.Repositorio
{
    /// <summary>
    /// Tipo de um valor posicional nulo sem tipo conhecido: vai como DbType.Object, que o Npgsql manda sem tipo,
    /// e o PostgreSQL o toma do lugar onde está (coluna timestamp, int, text...).
    /// </summary>
    [Serializable]
    public class ValorNuloType : ImmutableType
    {
        public static readonly ValorNuloType Instancia = new ValorNuloType();

        public ValorNuloType() : base(new SqlType(DbType.Object))
        {
        }

        public override string Name => "ValorNulo";

        public override Type ReturnedClass => typeof(object);

        public override object Get(DbDataReader rs, int index, ISessionImplementor session)
        {
            return rs[index];
        }

        [Obsolete("NHibernate lê pelo índice")]
        public override object Get(DbDataReader rs, string name, ISessionImplementor session)
        {
            return rs[name];
        }

        public override void Set(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            cmd.Parameters[index].Value = value;
        }
    }
}
