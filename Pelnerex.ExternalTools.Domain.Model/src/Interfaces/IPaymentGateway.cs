using Pelnerex.ExternalTools.Domain.Model.Dtos.Payment;
using Pelnerex.ExternalTools.Domain.Model.Entities;
using Pelnerex.ExternalTools.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnerex.ExternalTools.Domain.Model.Interfaces
{
    /// <summary>
    /// Interface de PaymentGateway
    /// </summary>
    public interface IPaymentGateway
    {
        /// <summary>
        /// Insere a conta digital
        /// </summary>
        /// <param name="contaDigital">Informações da conta digital</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns></returns>
        Task InsertContaDigital(ContaDigital contaDigital, PaymentSettings paymentSettings);

        /// <summary>
        /// Atualiza uma conta digital
        /// </summary>
        /// <param name="contaDigitalNew">Informações do valor novo</param>
        /// <param name="contaDigitalOld">Informações do valor antigo</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns></returns>
        Task UpdateContaDigital(ContaDigital contaDigitalNew, ContaDigital contaDigitalOld, PaymentSettings paymentSettings);

        /// <summary>
        /// Pega o saldo da conta digital
        /// </summary>
        /// <param name="consultaDigital">informações da conta digital</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Informações do saldo</returns>
        Task<SaldoDto> GetSaldoContaDigital(ContaDigital consultaDigital, PaymentSettings paymentSettings);

        /// <summary>
        /// Pega o status da Conta Digital
        /// </summary>
        /// <param name="statusString">Status da conta digital em string</param>
        /// <returns>Informa o status da conta digital</returns>
        StatusContaDigital? GetStatusContaDigital(string statusString);

        /// <summary>
        /// Pega o status do documento
        /// </summary>
        /// <param name="statusString">Status do documento em string</param>
        /// <returns>Informa o status do documento</returns>
        StatusDocumento? GetStatusDocumento(string statusString);   

        /// <summary>
        /// Pega os códigos de Bancos
        /// </summary>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Lista dos bancos</returns>
        Task<List<BancoDto>> GetBancos(PaymentSettings paymentSettings);

        /// <summary>
        /// Pega os códigos de Áreas de Negócio
        /// </summary>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Lista das Areas de Negócio</returns>
        Task<List<AreaNegocioDto>> GetAreasNegocio(PaymentSettings paymentSettings);

        /// <summary>
        /// Pega os códigos de Tipos de Empresa
        /// </summary>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Lista de tipo de empresas</returns>
        Task<List<TipoEmpresaDto>> GetTiposEmpresa(PaymentSettings paymentSettings);

        /// <summary>
        /// Pega os eventos de Conta Digital
        /// </summary>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Lista de eventos</returns>
        Task<List<EventoContaDigital>> GetEventos(PaymentSettings paymentSettings);

        /// <summary>
        /// Pega o tipo do Gateway de Pagamento
        /// </summary>
        /// <returns>Tipo do Gateway de Pagamento</returns>
        PaymentGateway GetPaymentGateway();

        /// <summary>
        /// Insere a conta digital notificacao
        /// </summary>
        /// <param name="contaDigitalNotificacao">Informações da conta digital notificação</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns></returns>
        Task InsertNotification(ContaDigitalNotificacao contaDigitalNotificacao, PaymentSettings paymentSettings);

        /// <summary>
        /// Pega todos os documentos de uma conta digital
        /// </summary>
        /// <param name="contaDigital">Informações da conta digital</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Lista de documentos</returns>
        Task<List<ContaDigitalDocumento>> GetDocumentos(ContaDigital contaDigital, PaymentSettings paymentSettings);

        /// <summary>
        /// Pega a chave pública do gateway
        /// </summary>
        /// <param name="contaDigital">Informações da conta digital</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns>Chave publica para utiliza sGateway</returns>
        Task<string> GetPublicKey(ContaDigital contaDigital, PaymentSettings paymentSettings);

        /// <summary>
        /// Adiciona um arquivo no gateway
        /// </summary>
        /// <param name="contaDigitalDocumento">Informações do documento da conta digital</param>
        /// <param name="fileBytes">Bytes do arquivo em si</param>
        /// <param name="filename">Nome do arquivo</param>
        /// <param name="paymentSettings">Configurações da API de pagamento</param>
        /// <returns></returns>
        Task PostFile(ContaDigitalDocumento contaDigitalDocumento, byte[] fileBytes, string filename, PaymentSettings paymentSettings);

    }
}
