/*
 * An empty type: it declares no properties or behavior.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class NotificationDto
    {
    }
}
