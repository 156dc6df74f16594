/*
 * Holds API keys and domains alongside a built-in table of medical specialties, and maps a
 * CboCodigo to its MemedId through that table. The constructor fills Especialidades, and
 * GetEspecialidadeMemed scans it in list order.
 */
using Pelnerex.SharedKernel.Domain.Model.Memed;
using System.Linq;
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class MemedSettings
{
    public string ApiKey { get; set; }
    public string SecretKey { get; set; }
    public string DominioApi { get; set; }
    public string DominioWeb { get; set; }
    /// <summary>
    /// The list has a public setter, so the default table may be replaced after construction, and
    /// lookups always search whatever list is current.
    /// </summary>
    public List<EspecialidadeMemed> Especialidades { get; set; }

    public MemedSettings()
    {
        // Several specialties appear more than once with the same name and second argument but a
        // different third one; Oncologia, for example, has three entries, all with 41. Because
        // lookups stop at the first match, the order of entries in this list matters.
        this.Especialidades = new List<EspecialidadeMemed>()
        {
            new EspecialidadeMemed("Acupuntura", 1, 225105),
            new EspecialidadeMemed("Anestesiologia", 3, 225151),
            new EspecialidadeMemed("Angiologia e cirurgia vascular", 4, 225115),
            new EspecialidadeMemed("Angiologia e cirurgia vascular", 4, 225203),
            new EspecialidadeMemed("Cardiologia", 5, 225120),
            new EspecialidadeMemed("Cirurgia cardiovascular", 6, 225210),
            new EspecialidadeMemed("Cirurgia da mão", 7, 225295),
            new EspecialidadeMemed("Cirurgia de cabeça e pescoço", 8, 225215),
            new EspecialidadeMemed("Cirurgia digestiva", 9, 225220),
            new EspecialidadeMemed("Cirurgia geral", 10, 225225),
            new EspecialidadeMemed("Cirurgia pediátrica", 11, 225230),
            new EspecialidadeMemed("Cirurgia plástica", 12, 225235),
            new EspecialidadeMemed("Cirurgia torácica", 13, 225240),
            new EspecialidadeMemed("Clínica médica", 14, 225125),
            new EspecialidadeMemed("Coloproctologia", 15, 225280),
            new EspecialidadeMemed("Dermatologia", 16, 225135),
            new EspecialidadeMemed("Endocrinologia e metabologia", 17, 225155),
            new EspecialidadeMemed("Endoscopia digestiva", 18, 225310),
            new EspecialidadeMemed("Gastroenterologia", 19, 225165),
            new EspecialidadeMemed("Geriatria e gerontologia", 20, 225180),
            new EspecialidadeMemed("Ginecologia e obstetrícia", 21, 225250),
            new EspecialidadeMemed("Hematologia, hemoterapia e terapia celular", 22, 225185),
            new EspecialidadeMemed("Homeopatia", 24, 225195),
            new EspecialidadeMemed("Infectologia", 25, 225103),
            new EspecialidadeMemed("Mastologia", 26, 225255),
            new EspecialidadeMemed("Medicina de família e comunidade", 27, 225130),
            new EspecialidadeMemed("Medicina de família e comunidade", 27, 225142),
            new EspecialidadeMemed("Medicina de tráfego", 28, 225145),
            new EspecialidadeMemed("Medicina do trabalho", 30, 225140),
            new EspecialidadeMemed("Medicina intensiva", 32, 225150),
            new EspecialidadeMemed("Medicina legal", 33, 225106),
            new EspecialidadeMemed("Medicina nuclear", 34, 225315),
            new EspecialidadeMemed("Nefrologia", 35, 225109),
            new EspecialidadeMemed("Neurocirurgia", 36, 225260),
            new EspecialidadeMemed("Neurologia", 37, 225112),
            new EspecialidadeMemed("Nutrologia", 39, 225118),
            new EspecialidadeMemed("Oftalmologia", 40, 225265),
            new EspecialidadeMemed("Oncologia", 41, 225121),
            new EspecialidadeMemed("Oncologia", 41, 225122),
            new EspecialidadeMemed("Oncologia", 41, 225290),
            new EspecialidadeMemed("Ortopedia e traumatologia", 42, 225270),
            new EspecialidadeMemed("Ortopedia e traumatologia", 42, 223910),
            new EspecialidadeMemed("Otorrinolaringologia e cirurgia cérvico-facial", 43, 225275),
            new EspecialidadeMemed("Pediatria", 44, 225124),
            new EspecialidadeMemed("Pneumologia e tisiologia", 45, 225127),
            new EspecialidadeMemed("Psiquiatria", 46, 225133),
            new EspecialidadeMemed("Radiologia", 47, 225320),
            new EspecialidadeMemed("Reumatologia", 48, 225136),
            new EspecialidadeMemed("Urologia", 49, 225112),
            new EspecialidadeMemed("Urologia", 49, 225285),
            new EspecialidadeMemed("Patologia", 52, 225325),
            new EspecialidadeMemed("Patologia", 52, 225148),
            new EspecialidadeMemed("Patologia clínica", 53, 225335),
            new EspecialidadeMemed("Genética médica", 56, 201115),
            new EspecialidadeMemed("Genética médica", 56, 225175),
            new EspecialidadeMemed("Radioterapia", 58, 225330),
            new EspecialidadeMemed("Generalista", 59, 225170),
            new EspecialidadeMemed("Alergia e Imunologia", 63, 225110),
            new EspecialidadeMemed("Fisiatria", 67, 225160),
        };
    }

    public long? GetEspecialidadeMemed(long cboCodigo)
    {
        // A linear search that stops at the earliest entry whose CboCodigo equals the argument, so
        // when two entries share a code, the one listed first wins.
        var especialidade = this.Especialidades.FirstOrDefault(x => x.CboCodigo == cboCodigo);
        // Returns null when no entry matches, which callers must handle.
        return especialidade?.MemedId;
    }
}
