/*
 * Reflection and expression-tree helpers that link DataAnnotations validation to the domain's
 * IRetorno error lists. GetErrosValidacaoAnotacaoRecursivo walks an entity, its value objects and
 * its child entity lists. It clears each node's RetornoValidacao and runs property validation. It
 * then gathers what the attributes recorded, such as through CriarErro, and adds enum-range
 * errors. Lambda selectors like x => x.Nome are resolved to property names by GetMemberInfo and
 * GetPropertyName. GetAttribute uses those names to read the validation attribute on that
 * property. The Get*Message methods then format that attribute's ErrorMessage with the property's
 * display name and limits.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using Fenbetec.Dominio.ViewModels;
using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Fenbetec.Dominio.ObjetosValor;

namespace Fenbetec.Dominio.Extensoes
{
    public static class ValidacoesTools
    {
        /// <summary>
        /// Este método possibilita integrar as Exceptions de Validação com mensagens distintas configuradas,
        /// Isso permite criar condições de validações com lógicas mais complexas através do uso do Validator
        /// </summary>
        public static ValidationResult CriarErro(this ValidationResult source, ValidationContext contexto)
        {
            // The object being validated must implement IRetorno, because its RetornoValidacao
            // list receives the error.
            var dominioContexto = contexto.ObjectInstance as IRetorno;
            // The display name is camel-cased to form the error key, so "NomeCompleto" becomes
            // "nomeCompleto". GetErrosValidacaoAnotacaoRecursivo sets DisplayName to the property
            // name before validating.
            string atributo = StringTools.FromPascalToCamelCase(contexto.DisplayName) ?? contexto?.ObjectInstance?.GetType()?.Name?.FromPascalToCamelCase();

            // The list is created on first use so the error can be added.
            dominioContexto.RetornoValidacao = dominioContexto.RetornoValidacao ?? new List<Retorno>();

            MensagemTools.Add(dominioContexto.RetornoValidacao, atributo, source.ErrorMessage);
            // The same ValidationResult is returned, so an attribute can record the error and
            // return it in one statement.
            return source;
        }

        /// <summary>
        /// Obtém o membro referente a propriedade passada na expressão lambda
        /// </summary>
        public static MemberInfo GetMemberInfo<T>(Expression<Func<T, object>> exp)
        {
            // A selector for a value-type property, such as x => x.Id, is compiled with a Convert
            // node that boxes it to object. That node is unwrapped here. Any other unary node is
            // rejected.
            var member = exp.Body;
            var unaryExpression = member as UnaryExpression;
            if (unaryExpression != null)
            {
                if (unaryExpression.NodeType != ExpressionType.Convert)
                    throw new ArgumentException("Invalid property expression.", nameof(exp));

                member = unaryExpression.Operand;
            }

            // The remaining body must be a member access, or the cast throws InvalidCastException.
            return ((MemberExpression)member).Member;
        }

        /// <summary>
        /// Obtém o atributo refente á propriedade solicitada
        /// </summary>
        public static TAtt GetAttribute<T, TAtt>(T entidade, Expression<Func<T, object>> exp) where T : IEntidade where TAtt : ValidationAttribute
        {
            var context = entidade.GetValidationContext(GetPropertyName(entidade, exp));
            var attribute = context.ObjectType.GetProperty(context.MemberName).GetCustomAttributes(typeof(TAtt), true).FirstOrDefault() as TAtt;

            // A required property whose length attribute allows a minimum of 0 reports a minimum
            // of 1. This means GetTamanhoStringMessage and GetTamanhoMinimoDeString show at least
            // one character for [Obrigatorio] fields.
            if (attribute is TamanhoStringAttribute)
            {
                TamanhoStringAttribute tamanhoAttribute = attribute as TamanhoStringAttribute;

                if (context.Obrigatorio() && tamanhoAttribute.MinimumLength == 0)
                {
                    tamanhoAttribute.MinimumLength = 1;
                }
            }

            return attribute;
        }

        /// <summary>
        /// Same lookup as GetAttribute, for value objects instead of entities.
        /// </summary>
        public static TAtt GetAttributeObjetoValor<T, TAtt>(T entidade, Expression<Func<T, object>> exp) where T : IObjetoValor where TAtt : ValidationAttribute
        {
            var context = entidade.GetValidationContext(GetPropertyName(entidade, exp));
            var attribute = context.ObjectType.GetProperty(context.MemberName).GetCustomAttributes(typeof(TAtt), true).FirstOrDefault() as TAtt;

            if (attribute is TamanhoStringAttribute)
            {
                TamanhoStringAttribute tamanhoAttribute = attribute as TamanhoStringAttribute;

                if (context.Obrigatorio() && tamanhoAttribute.MinimumLength == 0)
                {
                    tamanhoAttribute.MinimumLength = 1;
                }
            }

            return attribute;
        }

        /// <summary>
        /// Obtém o contexto de validação de uma entidade
        /// </summary>
        public static ValidationContext GetValidationContext(this object entidade, string nomePropriedade = null)
        {
            var validationContext = new ValidationContext(entidade);

            if (nomePropriedade != null)
                validationContext.MemberName = nomePropriedade;

            return validationContext;
        }

        /// <summary>
        /// Obtém o erro de validação de anotação referente ao contexto informado
        /// </summary>
        public static IList<ValidationResult> GetErrosValidacaoAnotacao(this object entidade)
        {
            var validationResults = new List<ValidationResult>();
            var validationContext = entidade.GetValidationContext();
            // The last argument, true, makes every validation attribute run, not only the required
            // ones. A failing attribute adds a result rather than throwing.
            Validator.TryValidateObject(entidade, validationContext, validationResults, true);

            return validationResults;
        }

        /// <summary>
        /// Executa a Validação de Anotação recursivamente sobre a entidade e suas entidades filhas
        /// </summary>
        public static IList<Retorno> GetErrosValidacaoAnotacaoRecursivo(this object entidade, Type parentType = null)
        {
            var retorno = new List<Retorno>();
            if (entidade == null)
            {
                return retorno;
            }

            // Only objects implementing IRetorno are walked. Anything else, including null, yields
            // an empty list.
            bool dominioEntidade = entidade?.GetType()?.GetInterfaces().Contains(typeof(IRetorno)) == true;

            IRetorno validacao = null;

            if (dominioEntidade)
            {
                validacao = entidade as IRetorno;
            }

            if (validacao == null)
            {
                return retorno;
            }

            // The node's own list is reset first, so errors from an earlier run are not reported
            // twice.
            validacao.RetornoValidacao = new List<Retorno>();
            var vc = new ValidationContext(entidade);

            var entidadeType = entidade.GetType();

            foreach (var property in entidadeType.GetProperties())
            {
                // Properties whose type equals the parent's type are skipped. A child that refers
                // back to its parent would otherwise recurse into the parent again.
                if (property.PropertyType == parentType)
                {
                    continue;
                }

                var value = property.GetValue(entidade, null);

                if (property.PropertyType.GetInterfaces().Contains(typeof(IObjetoValor)))
                {
                    IRetorno entidadeGenerica = value as IRetorno;
                    if (entidadeGenerica != null)
                    {
                        entidadeGenerica.RetornoValidacao = new List<Retorno>();
                    }

                    var erroResult = GetErrosValidacaoAnotacaoRecursivo(value, entidadeType);

                    foreach (var erro in erroResult)
                    {
                        // deixando o nome do atributo da busca aninhada exatamente como é feito no angular em que usa a notação de ponto
                        if (erro.Tipo == RetornoTipo.ErroPropriedade)
                        {
                            // Property errors from a value object get dot-notation keys. "cep"
                            // inside the property Endereco becomes "endereco.cep". Errors of other
                            // types keep their key.
                            erro.Atributo = property.Name.FromPascalToCamelCase() + "." + erro.Atributo;
                        }
                    }

                    retorno.AddRange(erroResult);
                }

                // Para aninhar entidades e validá-las recursivamente
                if (property.PropertyType.IsGenericListOfSubclass(typeof(EntidadeBase)))
                {
                    IList lista = value as IList;
                    if (lista != null)
                    {
                        foreach (var filho in lista)
                        {
                            var erroResult = GetErrosValidacaoAnotacaoRecursivo(filho, entidadeType);
                            retorno.AddRange(erroResult);
                        }
                    }
                }

                // Para validar se o valor do enum está definido
                if (property.PropertyType.IsEnum)
                {
                    // An out-of-range value, such as 99 stored in an enum without that member,
                    // gets a fixed message key under the camel-cased property name.
                    if (Enum.IsDefined(property.PropertyType, property.GetValue(entidade, null)) == false)
                    {
                        Retorno erro = new Retorno()
                        {
                            Atributo = property.Name.FromPascalToCamelCase(),
                            Mensagem = "menu.mensagem.valor.invalido.para.enum",
                            Tipo = RetornoTipo.ErroPropriedade
                        };

                        retorno.Add(erro);
                    }
                }

                // MemberName tells the validator which property to check. DisplayName becomes the
                // error key through CriarErro.
                vc.DisplayName = vc.MemberName = property.Name;
                var results = new List<ValidationResult>();
                // The local results list is not read. The errors that count are the ones the
                // attributes add to validacao.RetornoValidacao, which is appended after the loop.
                Validator.TryValidateProperty(value, vc, results);
            }

            // This node's own errors come after those already collected from its value objects,
            // child lists and enum checks.
            retorno.AddRange(validacao.RetornoValidacao);

            return retorno;
        }

        /// <summary>
        /// Obtém o atributo do nomde da propriedade
        /// </summary>
        public static string GetPropertyName<T>(this T entidade, Expression<Func<T, object>> exp)
        {
            return GetMemberInfo<T>(exp).Name;
        }

        /// <summary>
        /// Obtém o atributo de DisplayName de um determinado campo
        /// </summary>
        public static string GetDisplayName(this ValidationContext validationContext)
        {
            try
            {
                // When the context has no MemberName, GetProperty(null) throws
                // ArgumentNullException. That case falls back to the context's DisplayName, as
                // does a property without DisplayNameAttribute.
                var attribute = validationContext.ObjectType.GetProperty(validationContext.MemberName).GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true).FirstOrDefault() as System.ComponentModel.DisplayNameAttribute;
                return attribute != null ? attribute.DisplayName : validationContext.DisplayName;
            }
            catch (ArgumentNullException)
            {
                return validationContext.DisplayName;
            }
        }

        /// <summary>
        /// Obtém o atributo de DisplayName de uma entidade e de um campo
        /// </summary>
        public static string GetDisplay<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            return GetValidationContext(entidade, GetPropertyName(entidade, exp)).GetDisplayName();
        }

        /// <summary>
        /// Verifica se determinado campo é obrigatório
        /// </summary>
        public static bool Obrigatorio(this ValidationContext validationContext)
        {
            // The property named in MemberName must exist on ObjectType. The result is false when
            // it has no ObrigatorioAttribute.
            return validationContext.ObjectType.
                GetProperty(validationContext.MemberName).
                GetCustomAttributes(typeof(ObrigatorioAttribute), true).
                FirstOrDefault() is ObrigatorioAttribute;
        }

        /// <summary>
        /// Obtém mensagem de erro de um campo obrigatório configurado
        /// </summary>
        public static string GetObrigatorioMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            var attribute = GetAttribute<T, ObrigatorioAttribute>(entidade, exp);
            if (attribute != null)
            {
                // The attribute's message uses {0} for the display name. If the property has no
                // [Obrigatorio], the method returns null.
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Obtém mensagem de erro de um campo do Tipo String com Tamanho Configurado
        /// </summary>
        public static string GetTamanhoStringMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            TamanhoStringAttribute attribute = GetAttribute<T, TamanhoStringAttribute>(entidade, exp);
            if (attribute != null)
            {
                // {0} is the display name, {1} the minimum and {2} the maximum. The minimum may
                // have been raised to 1 for a required field by GetAttribute.
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp), attribute.MinimumLength, attribute.MaximumLength);
            }
            return null;
        }

        /// <summary>
        /// Obtém mensagem de erro de campo com chave única configurada
        /// </summary>
        public static string GetUniqueMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            UnicoAttribute attribute = GetAttribute<T, UnicoAttribute>(entidade, exp);
            if (attribute != null)
            {
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Obtém mensagem de erro de campos que podem receber urls
        /// </summary>
        public static string GetUriMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            UriAttribute attribute = GetAttribute<T, UriAttribute>(entidade, exp);
            if (attribute != null)
            {
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Obtém mensagem de campos com validação de quantidade máxima de itens configurados
        /// </summary>
        public static string GetTamanhoListaMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            TamanhoListaAttribute attribute = GetAttribute<T, TamanhoListaAttribute>(entidade, exp);
            if (attribute != null)
            {
                // {0} is the display name and {1} the minimum number of elements.
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp), attribute.MinElements);
            }
            return null;
        }

        /// <summary>
        /// Obtém Mensagem de Validação do Campo de Período
        /// </summary>
        public static string GetPeriodoMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            PeriodoAttribute attribute = GetAttribute<T, PeriodoAttribute>(entidade, exp);
            if (attribute != null)
            {
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Obtém Mensagem de Validação do Campo de Conta E-mail
        /// </summary>
        public static string GetContaEmailMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            ContaEmailAttribute attribute = GetAttribute<T, ContaEmailAttribute>(entidade, exp);
            if (attribute != null)
            {
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Obtém Mensagem de Validação do Campo Telefone
        /// </summary>
        public static string GetTelefoneMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            TelefoneAttribute attribute = GetAttribute<T, TelefoneAttribute>(entidade, exp);
            if (attribute != null)
            {
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Obtém Mensagem de Validação do Campo SenhaForte
        /// </summary>
        public static string GetSenhaForteMessage<T>(this T entidade, Expression<Func<T, object>> exp) where T : IEntidade
        {
            SenhaForteAttribute attribute = GetAttribute<T, SenhaForteAttribute>(entidade, exp);
            if (attribute != null)
            {
                return string.Format(attribute.ErrorMessage, entidade.GetDisplay(exp));
            }
            return null;
        }

        /// <summary>
        /// Returns def, 0 by default, when the property has no TamanhoStringAttribute.
        /// </summary>
        public static int GetTamanhoMaximoDeString<T>(this T entidade, Expression<Func<T, object>> exp, int def = 0) where T : IEntidade
        {
            TamanhoStringAttribute attribute = GetAttribute<T, TamanhoStringAttribute>(entidade, exp);
            if (attribute != null)
            {
                return attribute.MaximumLength;
            }
            return def;
        }

        public static int GetTamanhoMaximoDeStringObjetoValor<T>(this T entidade, Expression<Func<T, object>> exp, int def = 0) where T : IObjetoValor
        {
            TamanhoStringAttribute attribute = GetAttributeObjetoValor<T, TamanhoStringAttribute>(entidade, exp);
            if (attribute != null)
            {
                return attribute.MaximumLength;
            }
            return def;
        }

        public static int GetTamanhoMinimoDeString<T>(this T entidade, Expression<Func<T, object>> exp, int def = 0) where T : IEntidade
        {
            TamanhoStringAttribute attribute = GetAttribute<T, TamanhoStringAttribute>(entidade, exp);
            if (attribute != null)
            {
                return attribute.MinimumLength;
            }
            return def;
        }

        public static void SetPropriedade<T>(this T target, Expression<Func<T, object>> campo, object valor)
        {
            // Unlike GetMemberInfo, no Convert node is unwrapped here. Only selectors whose body
            // is itself a member access, which means reference-type properties, lead to a write.
            // Any other selector does nothing.
            var memberSelectorExpression = campo.Body as MemberExpression;

            if (memberSelectorExpression != null)
            {
                var property = memberSelectorExpression.Member as PropertyInfo;
                if (property != null)
                {
                    property.SetValue(target, valor, null);
                }
            }
        }

        public static T2 GetPropriedade<T, T2>(this T target, Expression<Func<T, object>> campo)
        {
            var memberSelectorExpression = campo.Body as MemberExpression;

            if (memberSelectorExpression != null)
            {
                var property = memberSelectorExpression.Member as PropertyInfo;
                if (property != null)
                {
                    // The value is cast to T2 and throws InvalidCastException on a mismatch. A
                    // selector that is not a plain property access returns default(T2).
                    return (T2)property.GetValue(target);
                }
            }

            return default(T2);
        }
    }
}
