/*
 * Runs the tenant-side calls of the example through ServicePessoa and ServiceSequence, fetching a
 * fresh service from the Kernel for each call. Program.Main calls Run only after it has put the
 * user's JWT into the token provider. Each step uses the Id that the successful Insert left on
 * pessoa.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Services;
using Pelnerex.SharedKernel.DependencyInjector;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ClinicExample
{
    /// <summary>
    /// Step 5, in the tenant database with the user's token: a person rejected for its CNPJ, then
    /// inserted, updated, queried through OData and deleted; a number from a sequence.
    /// </summary>
    public static class ClinicSteps
    {
        public static async Task Run()
        {
            Console.WriteLine("5. clinic CRUD in the tenant database");
            var pessoa = new Pessoa
            {
                RazaoSocial = "LABORATORIO PARCEIRO LTDA",
                NomeFantasia = "LABORATORIO PARCEIRO",
                CpfCnpj = "11.222.333/0001-80",
                Endereco = new Endereco { Logradouro = "RUA B", Numero = "20", Bairro = "CENTRO", Municipio = "CURITIBA", Uf = "PR", Cep = "80000000" }
            };
            // The first CpfCnpj is expected to fail validation and surface as ValidatorException.
            // Only its last digit changes before the second Insert.
            try
            {
                await Kernel.Get<ServicePessoa>().Insert(pessoa);
            }
            catch (ValidatorException ex)
            {
                Console.WriteLine($"   bad CNPJ: {string.Join(", ", ex.Errors.Select(e => e.ErrorMessage))}");
            }

            pessoa.CpfCnpj = "11.222.333/0001-81";
            await Kernel.Get<ServicePessoa>().Insert(pessoa);
            Console.WriteLine($"   Pessoa {pessoa.Id} inserted: {pessoa.NomeFantasia}, {pessoa.CpfCnpj}, {pessoa.TipoPessoa}");

            // Reloaded, changed and updated, then read again, so the printed phone and
            // DataAlteracao show what Update stored.
            var stored = await Kernel.Get<ServicePessoa>().Get(pessoa.Id);
            stored.TelefoneCelular = "41988887777";
            await Kernel.Get<ServicePessoa>().Update(stored);
            stored = await Kernel.Get<ServicePessoa>().Get(pessoa.Id);
            Console.WriteLine($"   Pessoa {stored.Id} updated: phone {stored.TelefoneCelular}, changed {stored.DataAlteracao:O}");

            // OData property names are camel case, endereco/uf reaches into the address value
            // object, and $count=true asks for a count with the selected rows. The result comes
            // back as raw JSON.
            var odata = await Kernel.Get<ServicePessoa>().GetOdata("$filter=contains(tolower(nomeFantasia),'parceiro') and endereco/uf eq 'PR'&$orderby=nomeFantasia desc&$select=id,nomeFantasia,cpfCnpj&$count=true");
            Console.WriteLine($"   GetOdata: {odata.GetRawText()}");

            var lote = await Kernel.Get<ServiceSequence>().GetNextNumeroLote();
            Console.WriteLine($"   ServiceSequence.GetNextNumeroLote: {lote}");

            await Kernel.Get<ServicePessoa>().Delete(pessoa.Id);
            // A Get after Delete is expected to print null.
            Console.WriteLine($"   Pessoa {pessoa.Id} deleted: Get returns {(await Kernel.Get<ServicePessoa>().Get(pessoa.Id) == null ? "null" : "a row")}");
        }
    }
}
