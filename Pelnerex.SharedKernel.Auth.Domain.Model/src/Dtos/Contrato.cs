/*
 * Plain data holder pairing a contract identifier with its description.
 */
namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class Contrato
{
    public Contrato()
    {
    }


    public long Id { get; set; }

    public string Descricao { get; set; }
        
}
