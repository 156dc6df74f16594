/*
 * Helpers around DataAnnotations validation. They read another property of the object being
 * validated and check whether the member being validated is marked Obrigatorio. They also walk an
 * object's properties and collect every annotation failure into a ValidatorResult, descending into
 * value-object properties marked Obrigatorio with a dotted name prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.SharedKernel.Domain.Model.Extensions
{
    public static class ValidationExtensions
    {
        /// <summary>
        /// Looks up the named public property on the validated instance. Returns null when no such
        /// property exists or when its value is null.
        /// </summary>
        public static object GetValue(this ValidationContext source, string campo)
        {
            var instancia = source.ObjectInstance;
            var propriedade = instancia.GetType().GetProperty(campo);
            return propriedade?.GetValue(instancia, null);
        }

        /// <summary>
        /// True when the member being validated carries ObrigatorioAttribute, inherited ones
        /// included. False when no property with that name exists.
        /// </summary>
        public static bool Obrigatorio(this ValidationContext validationContext)
        {
            var propriedade = validationContext.ObjectType.GetProperty(validationContext.MemberName);

            var atributos = propriedade?.GetCustomAttributes(typeof(ObrigatorioAttribute), true);
            var obj = atributos?.FirstOrDefault();

            return obj is ObrigatorioAttribute;
        }

        /// <summary>
        /// A null obj adds nothing. Recursion follows only value-object properties marked
        /// Obrigatorio, and each level appends the property name and a dot to the prefix.
        /// </summary>
        public static void ValidateAnnotations(this ValidatorResult result, object obj, string namePrefix = "")
        {
            if (obj == null)
            {
                return;
            }

            var ctx = new ValidationContext(obj);

            foreach (var propriedade in obj.GetType().GetProperties())
            {
                var valor = propriedade.GetValue(obj, null);
                // Compares only the base type's name with "ValueObject`1", so any generic base
                // class named ValueObject<T> matches, whatever its namespace.
                bool valueObject = propriedade.PropertyType.BaseType?.Name == typeof(ValueObject<>).Name;

                if (valueObject && Attribute.IsDefined(propriedade, typeof(ObrigatorioAttribute)))
                {
                    ValidateAnnotations(result, valor, namePrefix + propriedade.Name + ".");
                }

                // A single ValidationContext is reused, so MemberName must be set for each
                // property before that property is validated.
                ctx.MemberName = propriedade.Name;

                var listaResultadoValidacao = new List<ValidationResult>();
                Validator.TryValidateProperty(valor, ctx, listaResultadoValidacao);

                foreach (var resultadoValidacao in listaResultadoValidacao)
                {
                    // Each failure records its message, the value's text (or "null") and a field
                    // name. The prefix is used only when the walked object's type derives from
                    // ValueObject<T>, so top-level fields keep bare names.
                    result.AddError(resultadoValidacao.ErrorMessage, valor?.ToString() ?? "null",
                        propriedade.ReflectedType?.BaseType?.Name == typeof(ValueObject<>).Name
                            ? namePrefix + propriedade.Name
                            : propriedade.Name);
                }

                // A DateTime property equal to DateTime.MinValue is also reported as
                // validation.obrigatorio, on top of any annotation errors. The value goes through
                // its string form and DateTime.Parse before the comparison.
                if (propriedade.PropertyType == typeof(DateTime))
                {
                    var data = DateTime.Parse(valor?.ToString());
                    if (data == DateTime.MinValue)
                    {
                        result.AddError("validation.obrigatorio", valor?.ToString(), propriedade.Name);
                    }
                }
            }
        }
    }
}
