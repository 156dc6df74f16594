/*
 * Gives value objects equality by content. Equals(object) casts to T and passes to Equals(T),
 * which requires the same runtime type and then compares each instance field reported for that
 * type, treating two nulls as equal. GetHashCode folds the same fields into a number, the == and
 * != operators go through Equals(object), and RetornoValidacao holds a settable list of Retorno
 * items.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Fenbetec.Dominio.ObjetosValor
{
    /// <summary>
    /// Base for value objects. Equality and hashing use instance fields found by reflection, which
    /// includes auto-property backing fields.
    /// </summary>
    public abstract class ObjetoValor<T> : IEquatable<T>, IObjetoValor, IRetorno where T : ObjetoValor<T>
    {
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A non-T object becomes null here, so Equals returns false.
            T valueObject = obj as T;
            return this.Equals(valueObject);
        }

        public override int GetHashCode()
        {
            // Reads the same fields as Equals: those the runtime type returns. Null fields do not
            // change the hash.
            IEnumerable<FieldInfo> properties = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Each non-null field multiplies the running value by 59 and adds its own hash, so one
            // field hashing to 3 gives 17 * 59 + 3 = 1006.
            int hash = 17;

            foreach (var item in properties)
            {
                var value = item.GetValue(this);

                if (value != null)
                {
                    hash = hash * 59 + value.GetHashCode();
                }
            }

            return hash;
        }

        public bool Equals(T other)
        {
            Type type = this.GetType();
            // A null other leaves otherType null, so the type check below returns false.
            Type otherType = other?.GetType();

            // Values are equal only when their runtime types are exactly the same; a subclass
            // never equals its base.
            if (type != otherType)
            {
                return false;
            }

            // Private fields declared in base classes, among them the one behind RetornoValidacao,
            // are not listed for the runtime type, so they take no part in the comparison.
            FieldInfo[] props = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            foreach (var prop in props)
            {
                object value1 = prop.GetValue(other);
                object value2 = prop.GetValue(this);

                // Field values are compared with their own Equals, so a field whose type does not
                // override it matches only the very same instance.
                if (value1 == null)
                {
                    if (value2 != null)
                    {
                        return false;
                    }
                }
                else if (!value1.Equals(value2))
                {
                    return false;
                }
            }

            return true;
        }

        private IEnumerable<FieldInfo> GetFields()
        {
            var t = this.GetType();
            var fields = new List<FieldInfo>();

            while (t != typeof(object))
            {
                fields.AddRange(t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public));
                t = t.BaseType;
            }
            return fields;
        }

        public static bool operator ==(ObjetoValor<T> x, ObjetoValor<T> y)
        {
            // Casting to object makes the null checks compare references instead of calling this
            // operator again.
            var xo = (object)x;
            var yo = (object)y;

            // With x present the result comes from x.Equals(object), which gives false for a null
            // y; a null x with a non-null y ends in false.
            if (xo == null && yo == null)
            {
                return true;
            }
            else if (xo != null && ((object)x).Equals(y))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator !=(ObjetoValor<T> x, ObjetoValor<T> y)
        {
            var xo = (object)x;
            var yo = (object)y;

            // Returns the negation of == for every mix of null and non-null operands.
            if (xo == null && yo == null)
            {
                return false;
            }
            else if (xo == null || !((object)x).Equals(y))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public IList<Retorno> RetornoValidacao { get; set; }
    }
}
