/*
 * Answers access checks by reading two materialized views through query services, one of contracts
 * and one of profile permissions. ValidaPermissao finds the first permission row whose profile
 * matches and whose resource name and action match ignoring case. A null action on either side
 * compares as empty. ValidaContrato needs no permission row: it only checks whether a contract's
 * period has ended.
 */
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Views;
using System;
using System.Linq;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoPermissionamentoLocal : IValidaPermissao
    {
        private readonly ServicoConsulta<ContratoMaterialized> _servicoContratoMaterialized;
        private readonly ServicoConsulta<PermissionamentoMaterialized> _servicoPermissionamentoMaterialized;

        public ServicoPermissionamentoLocal(ServicoConsulta<ContratoMaterialized> servicoContratoMaterialized
            , ServicoConsulta<PermissionamentoMaterialized> servicoPermissionamentoMaterialized)
        {
            this._servicoContratoMaterialized = servicoContratoMaterialized;
            this._servicoPermissionamentoMaterialized = servicoPermissionamentoMaterialized;
        }
        public bool ValidaPermissao(long perfilId, string recursoNome, string recursoAcao, string token)
        {
            var permissao = this._servicoPermissionamentoMaterialized.Consulta(x => x.PerfilId == perfilId && 
                x.RecursoNome.ToUpper() == recursoNome.ToUpper() && 
                (x.RecursoAcao ?? string.Empty).ToUpper() == (recursoAcao??string.Empty).ToUpper()
            ).FirstOrDefault();
            // With no matching row, access is denied; a matching row grants access only when its
            // Acesso flag is set.
            return permissao != null && permissao.Acesso;
        }
        public bool ValidaContrato(long contratoId)
        {
            var contrato = this._servicoContratoMaterialized.Consulta(x => x.Id == contratoId).FirstOrDefault();
            // A contract id with no row, or a contract without a period, counts as valid.
            if (contrato == null)
                return true;
            else if (contrato.Periodo == null)
                return true;
            // Valid only while the period end is later than the current local time, so an end
            // equal to now already counts as expired.
            return !(contrato.Periodo.Fim <= DateTime.Now);
        }
    }
}
