/*
 * An image file name paired with its content held as text.
 */
namespace Fenbetec.Dominio.ObjetosValor
{
    public class ImagemBase64
    {
        public string Arquivo { get; set; }
        public string Binario { get; set; }

        /// <summary>
        /// Equality rests on Arquivo alone; Binario is ignored.
        /// </summary>
        public bool Equals(ImagemBase64 obj)
        {
            return Arquivo == obj.Arquivo;
        }
    }
}
