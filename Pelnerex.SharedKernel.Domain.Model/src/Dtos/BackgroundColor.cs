/*
 * Pairs an integer value with a color string, both set by the constructor.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class BackgroundColor
    {
        public BackgroundColor(int value, string color)
        {
            Value = value;
            Color = color;
        }

        public int Value { get; set; }
        public string Color { get; set; }
    }
}
