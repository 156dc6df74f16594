/*
 * Classifies beneficiaries into three kinds numbered 1 to 3 with Portuguese labels and EnumMember
 * keys; no member is 0, so default(TipoBeneficiario) is a value Enum.IsDefined rejects.
 */
namespace Pelnerex.LorlaTec.Dominio.ObjetosValor
{
    public enum TipoBeneficiario
    {
        [System.ComponentModel.Description("Operadora")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoBeneficiario.operadora")]
        Operadora = 1,

        [System.ComponentModel.Description("Intercâmbio")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoBeneficiario.intercambio")]
        Intercambio = 2,

        [System.ComponentModel.Description("Auto Gestão")]
        [System.Runtime.Serialization.EnumMember(Value = "main.tipoBeneficiario.autoGestao")]
        AutoGestao = 3
    }
}
