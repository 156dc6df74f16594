/*
 * Holds four plain string properties for one top-bar search entry; none has a default, so each
 * starts null.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class SearchTopBar
    {
        public string Url { get; set; }
        public string Icon { get; set; }
        public string Text { get; set; }
        public string KeyWord { get; set; }
    }
}
