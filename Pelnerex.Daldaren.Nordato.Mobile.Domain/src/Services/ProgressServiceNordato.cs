/*
 * Sends one SOAP request and parses the reply into the requested type. If that parse fails, it
 * reparses the reply as the Error shape. A 204 statusCode then becomes NoContentException, and any
 * other status becomes BusinessException carrying the reply's errorMessage.
 */
using Pelnerex.Daldaren.Nordato.Mobile.Domain.Entities;
using Pelnerex.Daldaren.Nordato.Mobile.Domain.Exception;
using Pelnerex.Daldaren.Nordato.Mobile.Domain.Settings;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.WebService.Services;
using System;
using System.Xml.Serialization;

namespace Pelnerex.Daldaren.Nordato.Mobile.Domain.Services
{
    public class ProgressServiceNordato
    {
        public static T WebService<T>(ProgressSettings progressSettings, string xml) where T : new()
        {
            // SoapRequest sits outside the try, so transport failures propagate as they are rather
            // than turning into BusinessException.
            var retorno = ServiceProgress.SoapRequest(progressSettings.Url, progressSettings.Tipo, xml);

            try
            {
                // Any exception from this parse, not only a shape mismatch, sends control to the
                // error branch.
                return retorno.XmlToObject<T>();
            }
            catch (System.Exception)
            {
                var error = retorno.XmlToObject<Error>();
                if (error.statusCode == "204")
                {
                    throw new NoContentException(string.Empty);
                }
                else
                {
                    throw new BusinessException(error.errorMessage);
                }
            }
        }
    }
}
