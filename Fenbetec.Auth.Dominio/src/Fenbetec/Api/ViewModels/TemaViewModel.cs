/*
 * Wraps a single string property, Tema, in its own object.
 */
using Fenbetec.Api.ViewModels;

namespace Fenbetec.Api.ViewModels
{
    public class TemaViewModel
    {
        public string Tema { get; set; }
    }
}
