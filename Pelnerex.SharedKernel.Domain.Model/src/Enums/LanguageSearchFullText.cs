/*
 * Lists full-text search languages; the single member carries the token portuguese.
 */
using System.ComponentModel;

namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public enum LanguageSearchFullText
    {
        [Description("portuguese")]
        Portuguese
    }
}
