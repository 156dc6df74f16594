/*
 * Looks up a postal code on the public ViaCEP service and returns the parsed reply. After
 * RemoveMask the code must be exactly 8 characters long. Both a wrong length and a reply flagged
 * as an error raise ValidatorException with the key validation.cep.invalido.
 */
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System.Net.Http;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Services
{
    public class ServiceCep
    {
        public async Task<CepDto> Consulta(string cep)
        {
            cep = cep.RemoveMask();

            if (cep.Length != 8)
                throw new ValidatorException("validation.cep.invalido", cep);

            using var client = new HttpClient();
            var uri = $"http://viacep.com.br/ws/{cep}/json/";

            var response = await client.GetAsync(uri);
            var obj = TextJsonHelper.ToObject<CepDto>(await response.Content.ReadAsStringAsync());

            // A reply that deserializes with Erro set is reported under the same validation key as
            // a code of the wrong length.
            if (obj.Erro)
                throw new ValidatorException("validation.cep.invalido", cep);

            return obj;
        }
    }
}
