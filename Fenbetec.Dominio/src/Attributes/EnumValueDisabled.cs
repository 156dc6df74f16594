using System;

namespace Fenbetec.Dominio.Attributes
{
    public class EnumValueDisabled : Attribute
    {
        /// <summary>
        /// Fixed at true with no setter, so every instance reports disabled.
        /// </summary>
        public bool Disabled { get=>true; }

        public EnumValueDisabled() { }
    }
}
