using System.Collections.Generic;

namespace Pelnerex.ExternalTools.Domain.Model.Dtos.FaceRecognition
{
    /// <summary>
    /// Classe de FaceAttributes (Atributos da face)
    /// </summary>
    public class FaceAttributes
    {
        /// <summary>
        /// Idade da pessoa
        /// </summary>
        public decimal? Age { get; set; }

        /// <summary>
        /// Sexo da pessoa
        /// </summary>
        public string Gender { get; set; }

        /// <summary>
        /// Sorriso da pessoa
        /// </summary>
        public decimal? Smile { get; set; }

        /// <summary>
        /// Pelos da face
        /// </summary>
        public FacialHair FacialHair { get; set; }

        /// <summary>
        /// Se está utilizando Óculos
        /// </summary>
        public string Glasses { get; set; }

        /// <summary>
        /// Posição da cabeça
        /// </summary>
        public HeadPose HeadPose { get; set; }

        /// <summary>
        /// Emoções
        /// </summary>
        public Emotion Emotion { get; set; }

        /// <summary>
        /// Informações do cabelo
        /// </summary>
        public Hair Hair { get; set; }

        /// <summary>
        /// Edição de vídeo (Maquiagem)
        /// </summary>
        public Makeup Makeup { get; set; }

        /// <summary>
        /// Oclusão
        /// </summary>
        public Occlusion Occlusion { get; set; }

        /// <summary>
        /// Acessórios
        /// </summary>
        public List<Accessory> Accessories { get; set; }

        /// <summary>
        /// Informações de blur
        /// </summary>
        public Blur Blur { get; set; }

        /// <summary>
        /// Informações da exposição
        /// </summary>
        public Exposure Exposure { get; set; }

        /// <summary>
        /// Informações do noise
        /// </summary>
        public Noise Noise { get; set; }

        /// <summary>
        /// Informações do use de mascara
        /// </summary>
        public Mask Mask { get; set; }
    }
}
