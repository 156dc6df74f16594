/*
 * Plain holder for a service endpoint and its access key.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings
{
    public class CognitiveSettings
    {       
        public string Endpoint { get; set; }
        public string Key { get; set; }
    }
}
