/*
 * Abstracts rendering an HTML string to PDF bytes, with top margin 40 and bottom margin 30 by
 * default.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Interfaces
{
    public interface IHtmlToPdf
    {
        byte[] Generate(string html, double marginTop = 40, double marginBottom = 30);
    }
}
