using ABB.Robotics.Math;
using RobotStudio.Services.RobApi;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace VisualSafeMove2Configurations.Versions.Latest
{
    #region DeviceType
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DeviceType
    {

        private Module[] moduleField;

        private MappedSignal[] signalField;

        private MappedFuncIO[] funcIOField;

        private string nameField;

        private int inSizeBitsField;

        private int outSizeBitsField;

        private string addressField;

        private bool visibleField;

        private bool visibleFieldSpecified;

        private bool readonlyField;

        private bool readonlyFieldSpecified;

        private bool protectedField;

        private bool protectedFieldSpecified;

        private string descriptionField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsReadOnly
        {
            get
            {
                if (this.readonlyFieldSpecified)
                {
                    return this.@readonly;
                }
                else
                {
                    return false;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsVisible
        {
            get
            {
                if (this.visibleFieldSpecified)
                {
                    return this.visible;
                }
                else
                {
                    return true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsProtected
        {
            get
            {
                if (this.protectedFieldSpecified)
                {
                    return this.@protected;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public Module[] Module
        {
            get
            {
                return this.moduleField;
            }
            set
            {
                this.moduleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Signal")]
        public MappedSignal[] Signal
        {
            get
            {
                return this.signalField;
            }
            set
            {
                this.signalField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FuncIO")]
        public MappedFuncIO[] FuncIO
        {
            get
            {
                return this.funcIOField;
            }
            set
            {
                this.funcIOField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inSizeBits
        {
            get
            {
                return this.inSizeBitsField;
            }
            set
            {
                this.inSizeBitsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int outSizeBits
        {
            get
            {
                return this.outSizeBitsField;
            }
            set
            {
                this.outSizeBitsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool visibleSpecified
        {
            get
            {
                return this.visibleFieldSpecified;
            }
            set
            {
                this.visibleFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @readonly
        {
            get
            {
                return this.readonlyField;
            }
            set
            {
                this.readonlyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool readonlySpecified
        {
            get
            {
                return this.readonlyFieldSpecified;
            }
            set
            {
                this.readonlyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @protected
        {
            get
            {
                return this.protectedField;
            }
            set
            {
                this.protectedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool protectedSpecified
        {
            get
            {
                return this.protectedFieldSpecified;
            }
            set
            {
                this.protectedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }
    #endregion
    #region FuncIO
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MappedFuncIO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FuncIO
    {

        private string nameField;

        private SignalDirection directionField;

        private bool visibleField;

        private bool visibleFieldSpecified;

        private bool readonlyField;

        private bool readonlyFieldSpecified;

        private bool protectedField;

        private bool protectedFieldSpecified;

        private string descriptionField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsReadOnly
        {
            get
            {
                if (this.readonlyFieldSpecified)
                {
                    return this.@readonly;
                }
                else
                {
                    return false;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsVisible
        {
            get
            {
                if (this.visibleFieldSpecified)
                {
                    return this.visible;
                }
                else
                {
                    return true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsProtected
        {
            get
            {
                if (this.protectedFieldSpecified)
                {
                    return this.protectedField;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SignalDirection direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                this.directionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool visibleSpecified
        {
            get
            {
                return this.visibleFieldSpecified;
            }
            set
            {
                this.visibleFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @readonly
        {
            get
            {
                return this.readonlyField;
            }
            set
            {
                this.readonlyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool readonlySpecified
        {
            get
            {
                return this.readonlyFieldSpecified;
            }
            set
            {
                this.readonlyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @protected
        {
            get
            {
                return this.protectedField;
            }
            set
            {
                this.protectedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool protectedSpecified
        {
            get
            {
                return this.protectedFieldSpecified;
            }
            set
            {
                this.protectedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }
    #endregion
    #region MappedSignal
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MappedSignal
    {
    }
    #endregion
    #region MappedFuncIO
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MappedFuncIO : FuncIO
    {

        private int widthField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
    }
    #endregion
    #region Module
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Module
    {

        private string nameField;

        private int inputSizeField;

        private int outputSizeField;

        private int sourceAddressField;

        private int destAddressField;

        private int wdTimeoutField;

        private int crcLengthField;

        private int fParVersionField;

        private int silLevelField;

        private int slotField;

        private bool visibleField;

        private bool visibleFieldSpecified;

        private bool readonlyField;

        private bool readonlyFieldSpecified;

        private bool protectedField;

        private bool protectedFieldSpecified;

        private string descriptionField;

        public Module()
        {
            this.crcLengthField = 3;
            this.fParVersionField = 2;
            this.silLevelField = 2;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsReadOnly
        {
            get
            {
                if (this.readonlyFieldSpecified)
                {
                    return this.@readonly;
                }
                else
                {
                    return false;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsVisible
        {
            get
            {
                if (this.visibleFieldSpecified)
                {
                    return this.visible;
                }
                else
                {
                    return true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsProtected
        {
            get
            {
                if (this.protectedFieldSpecified)
                {
                    return this.protectedField;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                this.protectedSpecified = value;
                this.@protected = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int inputSize
        {
            get
            {
                return this.inputSizeField;
            }
            set
            {
                this.inputSizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int outputSize
        {
            get
            {
                return this.outputSizeField;
            }
            set
            {
                this.outputSizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sourceAddress
        {
            get
            {
                return this.sourceAddressField;
            }
            set
            {
                this.sourceAddressField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int destAddress
        {
            get
            {
                return this.destAddressField;
            }
            set
            {
                this.destAddressField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int wdTimeout
        {
            get
            {
                return this.wdTimeoutField;
            }
            set
            {
                this.wdTimeoutField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int crcLength
        {
            get
            {
                return this.crcLengthField;
            }
            set
            {
                this.crcLengthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int fParVersion
        {
            get
            {
                return this.fParVersionField;
            }
            set
            {
                this.fParVersionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int silLevel
        {
            get
            {
                return this.silLevelField;
            }
            set
            {
                this.silLevelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int slot
        {
            get
            {
                return this.slotField;
            }
            set
            {
                this.slotField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool visibleSpecified
        {
            get
            {
                return this.visibleFieldSpecified;
            }
            set
            {
                this.visibleFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @readonly
        {
            get
            {
                return this.readonlyField;
            }
            set
            {
                this.readonlyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool readonlySpecified
        {
            get
            {
                return this.readonlyFieldSpecified;
            }
            set
            {
                this.readonlyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @protected
        {
            get
            {
                return this.protectedField;
            }
            set
            {
                this.protectedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool protectedSpecified
        {
            get
            {
                return this.protectedFieldSpecified;
            }
            set
            {
                this.protectedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        #region Copy
        public Module Copy()
        {
            var copy = new Module();
            foreach (var prop in typeof(Module)
                .GetProperties()
                .Where(p => p.SetMethod != null))
            {
                prop.SetValue(copy, prop.GetValue(this));
            }
            return copy;
        }
        #endregion
    }
    #endregion
    #region Pose
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Pose
    {
        private Position translationField;

        private Quaternion quaternionField;

        public async static Task<Pose> Create(RobControllerConnection connection, string cfgType, string instanceName)
        {
            return new Pose()
            {
                Translation = new Position()
                {
                    x = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_pos_x", 0D),
                    y = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_pos_y", 0D),
                    z = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_pos_z", 0D)
                },
                Quaternion = new Quaternion()
                {
                    q1 = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_orient_u0", 1D),
                    q2 = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_orient_u1", 0D),
                    q3 = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_orient_u2", 0D),
                    q4 = await connection.Configuration.TryGetAttributeValue<double>("MOC", cfgType, instanceName, "base_frame_orient_u3", 0D)
                }
            };
        }

        public Pose()
        {
            this.Translation = new Position();
            this.Quaternion = new Quaternion();
        }

        public Pose(Matrix4 matrix): this(matrix.Translation, matrix.Quaternion)
        {
        }

        public Pose(Vector3 translation, ABB.Robotics.Math.Quaternion quaternion)
        {
            this.Translation = new Position(translation);
            this.Quaternion = new Quaternion(quaternion);
        }

        public Matrix4 GetMatrix()
        {
            return new Matrix4(this.Translation.GetVector3(), this.Quaternion.GetRSQuaternion());
        }

        /// <remarks/>
        public Position Translation
        {
            get
            {
                return this.translationField;
            }
            set
            {
                this.translationField = value;
            }
        }

        /// <remarks/>
        public Quaternion Quaternion
        {
            get
            {
                return this.quaternionField;
            }
            set
            {
                this.quaternionField = value;
            }
        }
    }
    #endregion
    #region Position
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Position
    {
        private double xField;

        private double yField;

        private double zField;

        public Position()
        {
            this.x = 0D;
            this.y = 0D;
            this.z = 0D;
        }

        public Position(Vector3 p)
        {
            this.x = p.x;
            this.y = p.y;
            this.z = p.z;
        }

        public Position(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 GetVector3()
        {
            return new Vector3(x, y, z);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double x
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double z
        {
            get
            {
                return this.zField;
            }
            set
            {
                this.zField = value;
            }
        }
    }
    #endregion
    #region Position2D
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Position2D
    {

        private double xField;

        private double yField;

        public Position2D()
        {
            this.x = 0D;
            this.y = 0D;
        }

        public Position2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double x
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }
    }
    #endregion
    #region Quaternion
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Quaternion
    {

        private double q1Field;

        private double q2Field;

        private double q3Field;

        private double q4Field;

        public Quaternion() : this(ABB.Robotics.Math.Quaternion.Identity)
        {
        }

        public Quaternion(ABB.Robotics.Math.Quaternion q)
        {
            this.q1 = q.q1;
            this.q2 = q.q2;
            this.q3 = q.q3;
            this.q4 = q.q4;
        }

        public ABB.Robotics.Math.Quaternion GetRSQuaternion()
        {
            return new ABB.Robotics.Math.Quaternion(q1, q2, q3, q4);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double q1
        {
            get
            {
                return this.q1Field;
            }
            set
            {
                this.q1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double q2
        {
            get
            {
                return this.q2Field;
            }
            set
            {
                this.q2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double q3
        {
            get
            {
                return this.q3Field;
            }
            set
            {
                this.q3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double q4
        {
            get
            {
                return this.q4Field;
            }
            set
            {
                this.q4Field = value;
            }
        }
    }
    #endregion
    #region SafetyConfiguration
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SafetyConfiguration
    {

        private LockInformationType lockInfoField;

        private ValidationInformationType validationInfoField;

        private ConfigurationSealType configurationSealField;

        private string versionField;

        /// <remarks/>
        public LockInformationType LockInfo
        {
            get
            {
                return this.lockInfoField;
            }
            set
            {
                this.lockInfoField = value;
            }
        }

        /// <remarks/>
        public ValidationInformationType ValidationInfo
        {
            get
            {
                return this.validationInfoField;
            }
            set
            {
                this.validationInfoField = value;
            }
        }

        /// <remarks/>
        public ConfigurationSealType ConfigurationSeal
        {
            get
            {
                return this.configurationSealField;
            }
            set
            {
                this.configurationSealField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }
    #endregion
    #region ConfigurationSealType
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConfigurationSealType
    {

        private ConfigurationSealTypeProtectedElements protectedElementsField;

        private string checksumField;

        private System.DateTime creationDateField;

        private string systemNameField;

        private string swVersionField;

        /// <remarks/>
        public ConfigurationSealTypeProtectedElements ProtectedElements
        {
            get
            {
                return this.protectedElementsField;
            }
            set
            {
                this.protectedElementsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string checksum
        {
            get
            {
                return this.checksumField;
            }
            set
            {
                this.checksumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime creationDate
        {
            get
            {
                return this.creationDateField;
            }
            set
            {
                this.creationDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string systemName
        {
            get
            {
                return this.systemNameField;
            }
            set
            {
                this.systemNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string swVersion
        {
            get
            {
                return this.swVersionField;
            }
            set
            {
                this.swVersionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ConfigurationSealTypeProtectedElements
    {

        private string checksumField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string checksum
        {
            get
            {
                return this.checksumField;
            }
            set
            {
                this.checksumField = value;
            }
        }
    }
    #endregion
    #region ValidationInformationType
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ValidationInformationType
    {
    }
    #endregion
    #region LockInformationType
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LockInformationType
    {

        private System.DateTime lockDateField;

        private string lockedByField;

        private string controllerIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime lockDate
        {
            get
            {
                return this.lockDateField;
            }
            set
            {
                this.lockDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lockedBy
        {
            get
            {
                return this.lockedByField;
            }
            set
            {
                this.lockedByField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string controllerId
        {
            get
            {
                return this.controllerIdField;
            }
            set
            {
                this.controllerIdField = value;
            }
        }
    }
    #endregion
    #region JointSpeedLimit
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:abb-robotics-safety-controller-configuration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class JointSpeedLimit
    {

        private int jointIdField;

        private double minSpeedField;

        private double maxSpeedField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int jointId
        {
            get
            {
                return this.jointIdField;
            }
            set
            {
                this.jointIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double minSpeed
        {
            get
            {
                return this.minSpeedField;
            }
            set
            {
                this.minSpeedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double maxSpeed
        {
            get
            {
                return this.maxSpeedField;
            }
            set
            {
                this.maxSpeedField = value;
            }
        }
    }
    #endregion
}
