/*
 * Lists the pronunciation notations the HJDict service data contract can carry. Each one is
 * serialized as the string in its EnumMember attribute, not as its integer value. The integers run
 * from 0 to 38 with no gaps. The contract name, the namespace and every string must match the
 * service's contract, or values will not round-trip.
 */
namespace Callisto
{
    using System;
    using System.Runtime.Serialization;
    
    using System.ServiceModel;
    
    
    /// <summary>
    /// Notation, PHONEME
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Notation", Namespace="http://schemas.datacontract.org/2004/07/HJDict")]
    public enum Notation : int {
        /// <summary>
        /// Each EnumMember Value equals the member name, so renaming a member without keeping its
        /// Value changes what the service receives.
        /// </summary>
        [EnumMember(Value = "ALH_ExtendPKMy")]
        ALH_ExtendPKMy = 0,
        [EnumMember(Value="ALH_Phonetic")]
        ALH_Phonetic = 1,
        [EnumMember(Value="CALD")]
        CALD = 2,
        [EnumMember(Value="DSE_8A")]
        DSE_8A = 3,
        [EnumMember(Value="DSE_D")]
        DSE_D = 4,
        [EnumMember(Value="EHD_D")]
        EHD_D = 5,
        [EnumMember(Value="ESP_D")]
        ESP_D = 6,
        [EnumMember(Value="FE_D")]
        FE_D = 7,
        [EnumMember(Value="FE_P")]
        FE_P = 8,
        [EnumMember(Value="HD2_D")]
        HD2_D = 9,
        [EnumMember(Value="HD3_D")]
        HD3_D = 10,
        [EnumMember(Value="HD_D")]
        HD_D = 11,
        [EnumMember(Value="HDY_D")]
        HDY_D = 12,
        [EnumMember(Value="KD_D")]
        KD_D = 13,
        [EnumMember(Value="LDAE_D")]
        LDAE_D = 14,
        [EnumMember(Value="LDCE_D")]
        LDCE_D = 15,
        [EnumMember(Value="LDEI2_C")]
        LDEI2_C = 16,
        [EnumMember(Value="LDEI_D")]
        LDEI_D = 17,
        [EnumMember(Value="LDELC_D")]
        LDELC_D = 18,
        [EnumMember(Value="LDPD_D")]
        LDPD_D = 19,
        /// <summary>
        /// Names are kept exactly as they are because the service matches them as exact strings.
        /// </summary>
        [EnumMember(Value="LDPE5_H")]
        LDPE5_H = 20,
        [EnumMember(Value="LDPEL_D")]
        LDPEL_D = 21,
        [EnumMember(Value="LDPEL_P")]
        LDPEL_P = 22,
        [EnumMember(Value="LDPE_D")]
        LDPE_D = 23,
        [EnumMember(Value="LDPE_P")]
        LDPE_P = 24,
        [EnumMember(Value="MD_P")]
        MD_P = 25,
        [EnumMember(Value="MW4_D")]
        MW4_D = 26,
        [EnumMember(Value="MW_D")]
        MW_D = 27,
        [EnumMember(Value="NPHD_D")]
        NPHD_D = 28,
        [EnumMember(Value="NS_D")]
        NS_D = 29,
        [EnumMember(Value="NS_P")]
        NS_P = 30,
        [EnumMember(Value="OED_D")]
        OED_D = 31,
        [EnumMember(Value="OPD_D")]
        OPD_D = 32,
        [EnumMember(Value="OPD_P")]
        OPD_P = 33,
        /// <summary>
        /// PHONETIC is a plain value like the rest; its integer 34 matters only to code that stores
        /// or compares the numbers.
        /// </summary>
        [EnumMember(Value="PHONETIC")]
        PHONETIC = 34,
        [EnumMember(Value="RH4_D")]
        RH4_D = 35,
        [EnumMember(Value="SOD_D")]
        SOD_D = 36,
        [EnumMember(Value="YD_D")]
        YD_D = 37,
        /// <summary>
        /// The last value is 38. A notation the service adds needs its own EnumMember here, or
        /// deserializing it fails.
        /// </summary>
        [EnumMember(Value="YDE_E")]
        YDE_E = 38,
    }
}
