/*
 * Names the biometric method, with Nenhum at 0 as the default value and the two methods at 1 and
 * 2; this Nenhum has the label Nenhum and its own EnumMember key, like the other members.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoBiometria
    {
        [System.ComponentModel.Description("Nenhum")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoBiometria.nenhum")]
        Nenhum = 0,
        [System.ComponentModel.Description("Impressão Digital")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoBiometria.impressaoDigital")]
        ImpressaoDigital = 1,
        [System.ComponentModel.Description("Reconhecimento Facial")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoBiometria.reconhecimentoFacial")]
        ReconhecimentoFacial = 2

    }
}
