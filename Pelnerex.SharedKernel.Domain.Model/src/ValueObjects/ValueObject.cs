/*
 * Base class giving derived types structural equality. Equals and GetHashCode read instance fields
 * by reflection, including auto-property backing fields, and == and != route through Equals. T is
 * the derived type itself, so Equals(T) is strongly typed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pelnerex.SharedKernel.Domain.Model.ValueObjects
{
    public abstract class ValueObject<T> : IEquatable<T>
       where T : ValueObject<T>
    {
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A non-T argument becomes null here, and Equals(T) then returns false because the
            // types differ.
            T item = obj as T;
            return this.Equals(item);
        }

        public override int GetHashCode()
        {
            IEnumerable<FieldInfo> fields = this.GetFields();

            // Each non-null field folds in as hash * 59 + its hash, wrapping in the default
            // unchecked context: field hashes 3 and 5 give (17 * 59 + 3) * 59 + 5 = 59359.
            int startValue = 17;
            int multiplier = 59;

            int hashCode = startValue;

            foreach (FieldInfo field in fields)
            {
                object value = field.GetValue(this);

                if (value != null)
                {
                    hashCode = (hashCode * multiplier) + value.GetHashCode();
                }
            }

            return hashCode;
        }

        public bool Equals(T other)
        {
            Type type = this.GetType();
            Type otherType = other?.GetType();
            // Runtime types must match exactly, so a derived instance never equals a base instance
            // with the same values.
            if (type != otherType)
            {
                return false;
            }

            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                object value1 = field.GetValue(other);
                object value2 = field.GetValue(this);
                // Null matches only null; other values use their own type's Equals.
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
            Type t = this.GetType();
            List<FieldInfo> fields = new List<FieldInfo>();

            // Walks from the runtime type up to object so that fields declared at each level are
            // gathered.
            while (t != typeof(object))
            {
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public));

                t = t.BaseType;
            }

            return fields;
        }

        public static bool operator ==(ValueObject<T> x, ValueObject<T> y)
        {
            // Casting to object makes the null checks plain reference tests rather than calls back
            // into this operator; x.Equals(y) then goes through Equals(object).
            object xObj = x;
            object yObj = y;
            if (xObj == null && yObj == null)
            {
                return true;
            }
            return xObj != null && x.Equals(y);
        }

        public static bool operator !=(ValueObject<T> x, ValueObject<T> y)
        {
            object xObj = x;
            object yObj = y;
            if (xObj == null && yObj == null)
            {
                return false;
            }
            return xObj == null || (!x.Equals(y));
        }
    }
}
