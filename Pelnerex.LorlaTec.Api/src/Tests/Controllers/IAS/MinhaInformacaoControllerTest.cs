/*
 * An empty test class for MinhaInformacaoController that declares no tests.
 */
using Pelnerex.LorlaTec.Api.Controllers.IAS;
using Fenbetec.Api.Auth;
using Fenbetec.Dominio.Servicos;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace Pelnerex.LorlaTec.Api.Tests.Controllers.IAS
{
    public class MinhaInformacaoControllerTest
    {
    }
}
