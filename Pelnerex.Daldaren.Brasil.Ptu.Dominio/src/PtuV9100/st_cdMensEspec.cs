/*
 * Maps the text values allowed in the XML to C# members so XmlSerializer can read and write this
 * code list. The text in each XmlEnum attribute is what appears in the XML, and the member name
 * appears only in code. Integer values do not come from that text. They follow declaration order
 * from zero, so Item2001 is 0 and Item2073 is 56 across 57 members. Any code that stores, compares
 * or casts these as integers depends on member order, and inserting a member anywhere but the end
 * shifts every later value.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    /// <summary>
    /// XmlType places this enum in the V91_00 schema namespace, which every enum under PtuV9100
    /// shares; the PtuV9200 enums use V92_00 instead.
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://interchange.example/schemas/V91_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_cdMensEspec {
        
        /// <summary>
        /// Because default(st_cdMensEspec) is 0, a field that is never assigned holds Item2001 and
        /// is written as 2001. Enum.ToString gives Item2001, not 2001. Enum.Parse on the text 2001
        /// yields the undefined numeric value 2001, not this member.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("2001")]
        Item2001,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2002")]
        Item2002,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2003")]
        Item2003,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2004")]
        Item2004,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2005")]
        Item2005,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2006")]
        Item2006,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2007")]
        Item2007,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2008")]
        Item2008,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2009")]
        Item2009,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2010")]
        Item2010,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2011")]
        Item2011,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2012")]
        Item2012,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2013")]
        Item2013,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2014")]
        Item2014,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2015")]
        Item2015,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2016")]
        Item2016,
        
        /// <summary>
        /// Item2017 has value 16. Codes 2001 to 2017 are contiguous, so up to here each value is
        /// its code minus 2001.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("2017")]
        Item2017,
        
        /// <summary>
        /// Codes jump from 2017 to 2021, so text such as 2018 matches no member and deserialization
        /// fails with an exception. This member's integer value is 17, one past Item2017.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("2021")]
        Item2021,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2022")]
        Item2022,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2023")]
        Item2023,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2024")]
        Item2024,
        
        /// <summary>
        /// The text 2025, 2026 and 2027 match no member. Item2028 has value 21, right after
        /// Item2024 at 20.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("2028")]
        Item2028,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2030")]
        Item2030,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2031")]
        Item2031,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2038")]
        Item2038,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2039")]
        Item2039,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2041")]
        Item2041,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2042")]
        Item2042,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2044")]
        Item2044,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2045")]
        Item2045,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2046")]
        Item2046,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2047")]
        Item2047,
        
        /// <summary>
        /// Code 2048 is absent, so Item2049 is 32. From here to Item2073 the codes run without
        /// gaps, and each value is its code minus 2017.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("2049")]
        Item2049,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2050")]
        Item2050,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2051")]
        Item2051,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2052")]
        Item2052,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2053")]
        Item2053,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2054")]
        Item2054,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2055")]
        Item2055,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2056")]
        Item2056,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2057")]
        Item2057,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2058")]
        Item2058,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2059")]
        Item2059,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2060")]
        Item2060,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2061")]
        Item2061,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2062")]
        Item2062,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2063")]
        Item2063,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2064")]
        Item2064,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2065")]
        Item2065,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2066")]
        Item2066,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2067")]
        Item2067,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2068")]
        Item2068,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2069")]
        Item2069,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2070")]
        Item2070,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2071")]
        Item2071,
        
        [global::System.Xml.Serialization.XmlEnumAttribute("2072")]
        Item2072,
        
        /// <summary>
        /// Last member, value 56. A member appended after it gets 57 and leaves every earlier value
        /// unchanged.
        /// </summary>
        [global::System.Xml.Serialization.XmlEnumAttribute("2073")]
        Item2073,
    }
}
