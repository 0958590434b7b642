using System;
using System.Xml.Serialization;

namespace VisualSafeMove2Configurations.Versions.Latest.Simplified
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public enum ExternalAxisAxisType
    {
        Track,
        Free_Rot
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public enum SafeZoneSpeedLimitPriority
    {
        BASE,
        NORMAL,
        OVERRIDE
    }
}
