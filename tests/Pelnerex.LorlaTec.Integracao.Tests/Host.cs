using System;
using Pelnerex.Tests;
using Xunit;

namespace Pelnerex.LorlaTec.Integracao.Tests
{
    /// <summary>The web host of ./run with the TISS apps 006-010 and 003, shared by the tests.</summary>
    public sealed class Host : HostRun
    {
        public static readonly string Base = $"http://localhost:{Porta}";

        public Host() : base("WsTiss30201", "WsTiss30301", "WsTiss30302", "WsTiss30303", "WsTiss30500", "WebService")
        {
        }
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<Host>
    {
    }
}
