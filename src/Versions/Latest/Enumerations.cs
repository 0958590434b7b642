using System;
using System.Xml.Serialization;

namespace VisualSafeMove2Configurations.Versions.Latest
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum BinaryExpressionOperator
    {
        AND
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum ExternalAxisAxisType
    {
        Track,
        Free_Rot
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum NetTypeName
    {
        PNFDevice,
        SafeLocalIO,
        Feedback
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum OperatorTypeOper
    {
        AND,
        OR,
        XOR,
        INVERT,
        COPY,
        EDGE
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum OutputFunctionStopType
    {
        Category0Stop,
        Category1Stop,
        NoStop
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum SafeZoneSpeedLimitPriority
    {
        BASE,
        NORMAL,
        OVERRIDE
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum SignalDirection
    {
        input,
        output
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum SignalType
    {
        BOOL,
        INT8,
        INT16,
        INT32,
        REAL32
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum StopFunctionTypeMode
    {
        General,
        Auto
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [XmlType(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    public enum StopFunctionTypeStopType
    {
        Category0Stop,
        Category1Stop
    }
}
