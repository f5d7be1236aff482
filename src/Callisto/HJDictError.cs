/*
 * Declares the one error code the HJDict service can report, as a data contract enum.
 */
namespace Callisto
{
    using System;
    using System.Runtime.Serialization;
    
    using System.ServiceModel;
    
    
    /// <summary>
    /// HJDictError
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HJDictError", Namespace="http://schemas.datacontract.org/2004/07/HJDict")]
    public enum HJDictError : int {

        /// <summary>
        /// The wire carries this string, not the number zero.
        /// </summary>
        [EnumMember(Value="Fail_Search")]
        Fail_Search = 0,
    }
}
