/*
 * Shapes for notification requests and responses. A base request holds a priority and a type, and
 * the email and SMS subclasses fix that type in their constructors. An attachment record pairs a
 * file with a name. The response gathers returned requests and Retorno errors.
 */
using Fenbetec.Auth.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ViewModels;
using System.Collections.Generic;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class INotificacaoAnexo
    {
        public string Arquivo { get; set; }
        public string Nome { get; set; }
    }
    public class INotificacaoEmail : INotificacaoRequest
    {
        public INotificacaoEmail()
        {
            // Every new INotificacaoEmail starts with the email type, though an object initializer
            // can still overwrite Tipo afterwards.
            Tipo = INotificacaoTipo.Email;
        }
        public string Assunto { get; set; }
        public string Html { get; set; }
        public string Emailsdestino { get; set; }
        public List<INotificacaoAnexo> Anexos { get; set; }
    }
    public class INotificacaoRequest
    {
        public int Prioridade { get; set; }
        public INotificacaoTipo Tipo { get; set; }
    }

    public class INotificacaoResposta
    {
        public IList<INotificacaoRequest> Respostas { get; set; }
        public IList<Retorno> Erros { get; set; }

        public INotificacaoResposta()
        {
            // Both lists are null when this runs, so a new response always starts with two empty
            // lists.
            Respostas = Respostas ?? new List<INotificacaoRequest>();
            Erros = Erros ?? new List<Retorno>();
        }

        /// <summary>
        /// Computed on each read by the HasErro extension over Erros. It relies on Erros being
        /// non-null, which the constructor ensures unless Erros is later set to null.
        /// </summary>
        public bool HouveErro => Erros.HasErro();
    }

    public class INotificacaoSms : INotificacaoRequest
    {
        public INotificacaoSms()
        {
            // As with email, the SMS subclass sets its own Tipo so callers need not.
            Tipo = INotificacaoTipo.Sms;
        }
        public string Textosms { get; set; }
        public string Cnpj { get; set; }
        public string Numerosdestino { get; set; }

    }
}
