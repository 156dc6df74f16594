/*
 * Numbered from 1 in declaration order, so VideoCallRequisitante is 13; inserting a member shifts
 * all the values after it.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TipoTemplate
    {
        AgendamentoCriado = 1,
        AgendamentoCriadoProfissional,
        BoasVindasNewUser,
        Erro,
        EsqueNewUser,
        LembreteAgendamento,
        NovoContrato,
        RecuperarSenha,
        SolicitacaoAgendamento,
        VideoCallAtendente,
        VideoCallConvite,
        VideoCallConvite2,
        VideoCallRequisitante
    }
}
