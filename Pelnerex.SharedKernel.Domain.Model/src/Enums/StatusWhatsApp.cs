/*
 * Groups three lowercase WhatsApp status strings as const, so changing one requires rebuilding
 * dependent assemblies.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Enums
{
    public static class StatusWhatsApp
    {
        public const string Delivered = "delivered";
        public const string Read = "read";
        public const string Sent = "sent";
    }
}
