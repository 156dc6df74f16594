/*
 * Lists two digital certificate kinds numbered 1 and 2, each tagged with an
 * enum.typeDigitalCertificate key.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum TypeDigitalCertificate
    {
        [Description("enum.typeDigitalCertificate.a1")]
        A1 = 1,
        [Description("enum.typeDigitalCertificate.birdId")]
        BirdId = 2
    }
}
