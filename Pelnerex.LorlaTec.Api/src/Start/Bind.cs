/*
 * Start is an empty hook that Startup calls right after Kernel.Start; it registers nothing.
 */
using Fenbetec.Ioc;

namespace Pelnerex.LorlaTec.Api.Start
{
    public static class Bind
    {   
        public static void Start()
        {
        }
    }
}
