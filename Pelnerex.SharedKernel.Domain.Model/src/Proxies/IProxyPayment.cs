/*
 * Declares async calls for customers, charges, installments, transfers, bank accounts, pending
 * documents, fiscal data and invoices. Every member takes a Token, and all but PostAccount also
 * take an apiKey. Bodies and most results travel as strings, so serialization stays with the
 * caller. Most calls address a record by an entidadeId and entidadeNome string pair rather than a
 * single id, and the parameter order varies between members, so check each signature before
 * passing arguments positionally.
 */
using System;
using System.Threading.Tasks;
using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.SharedKernel.Domain.Model.Proxies
{
    public interface IProxyPayment
    {
        Task<string> PostCustomer(Token token, string jsonString, string apiKey);
        /// <summary>
        /// Argument order differs from PostCustomer: apiKey comes before the customer body here,
        /// and nothing is returned.
        /// </summary>
        Task PutCustomer(Token token, string apiKey, string customer);
        Task<string> PostAccount(Token token, string jsonString);
        Task<string> GetPayment(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> GetAllByDueDate(Token token, string apiKey, DateTime dataInicial, DateTime dataFinal);
        Task<string> PostPayment(Token token, string jsonString, string apiKey);
        Task<string> PutPayment(Token token, string jsonString, string apiKey, long id);
        Task<string> DeletePayment(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> GetAccountInfo(Token token, string apiKey);
        /// <summary>
        /// Unlike the other entity-addressed calls, entidadeId is a long here and comes before
        /// entidadeNome, with apiKey last.
        /// </summary>
        Task<string> GetPaymentIdentification(Token token, long entidadeId, string entidadeNome, string apiKey);
        Task<string> GetBankAccount(Token token, string apiKey);
        Task<string> PostTransfer(Token token, string jsonString, string apiKey);
        Task<string> GetTransfers(Token token, string apiKey, DateTime? dateCreatedStart, DateTime? dateCreatedEnd, DateTime? transferDateStart, DateTime? transferDateEnd);
        Task<string> GetBalance(Token token, string apiKey);
        Task<string> GetCustomer(Token token, string apiKey, string cnpjCpf);
        Task<string> PostBankAccount(Token token, string apiKey, string jsonString);
        Task<string> GetPaymentPdf(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> GetPayments(Token token, string apiKey, string installment);
        Task<string> PostInstallment(Token token, string apiKey, string jsonString);
        Task<string> RefundInstallment(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> CancelInstallment(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> RefundPayment(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> CancelPayment(Token token, string apiKey, string entidadeId, string entidadeNome);
        Task<string> GetDocumentsPending(Token token, string apiKey);
        /// <summary>
        /// This is the only upload call; it takes a FileUploadDto instead of a JSON string.
        /// </summary>
        Task<string> SendDocument(Token token, string apiKey, FileUploadDto file);
        Task<string> GetFiscalInfo(Token token, string apiKey);
        Task PostFiscalInfo(Token token, string apiKey, string fiscalInfo);
        Task<string> GetFiscalInfoHelp(Token token, string apiKey);
        /// <summary>
        /// The invoice calls take entidadeNome before entidadeId, the reverse of the payment calls
        /// above. Both are strings, so swapped positional arguments still compile.
        /// </summary>
        Task<string> GetInvoice(Token token, string apiKey, string entidadeNome, string entidadeId);
        Task<string> PostInvoice(Token token, string apiKey, string entidadeNome, string entidadeId, string invoice, string callbackApp = null);
        Task<string> PutInvoice(Token token, string apiKey, string entidadeNome, string entidadeId, string invoice);
        Task<string> PutCancelInvoice(Token token, string apiKey, string entidadeNome, string entidadeId, bool cancelOnlyOnAsaas);
        Task<bool> PutNationalPortal(Dtos.Token token, string apiKey, bool enabled);
    }
}
