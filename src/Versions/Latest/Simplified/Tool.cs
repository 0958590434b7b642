namespace VisualSafeMove2Configurations.Versions.Latest.Simplified {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (AnonymousType = true, Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    [System.Xml.Serialization.XmlRootAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration", IsNullable = false)]
    public class SimplifiedSafetyConfiguration {

        private Tool[] toolField;

        [System.Xml.Serialization.XmlElementAttribute ("Tool")]
        public Tool[] Tool {
            get {
                return this.toolField;
            }
            set {
                this.toolField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public class Position {

        private double xField;

        private double yField;

        private double zField;

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double z {
            get {
                return this.zField;
            }
            set {
                this.zField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public class Pose {

        private Position translationField;

        private Quaternion quaternionField;

        public Position Translation {
            get {
                return this.translationField;
            }
            set {
                this.translationField = value;
            }
        }

        public Quaternion Quaternion {
            get {
                return this.quaternionField;
            }
            set {
                this.quaternionField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute (typeof (Lozenge))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public class SphereSweptVolume {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public class Tool {

        private Position tCPField;

        private Quaternion toolOrientationField;

        private SphereSweptVolume[] toolGeometryField;

        private Position[] speedSupervisionPointField;

        private int idField;

        private string nameField;

        private string activationSignalField;

        private string descriptionField;

        public Position TCP {
            get {
                return this.tCPField;
            }
            set {
                this.tCPField = value;
            }
        }

        public Quaternion ToolOrientation {
            get {
                return this.toolOrientationField;
            }
            set {
                this.toolOrientationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute ("ToolGeometry")]
        public SphereSweptVolume[] ToolGeometry {
            get {
                return this.toolGeometryField;
            }
            set {
                this.toolGeometryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute ("SpeedSupervisionPoint")]
        public Position[] SpeedSupervisionPoint {
            get {
                return this.speedSupervisionPointField;
            }
            set {
                this.speedSupervisionPointField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public string activationSignal {
            get {
                return this.activationSignalField;
            }
            set {
                this.activationSignalField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public class Quaternion {

        private double q1Field;

        private double q2Field;

        private double q3Field;

        private double q4Field;

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double q1 {
            get {
                return this.q1Field;
            }
            set {
                this.q1Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double q2 {
            get {
                return this.q2Field;
            }
            set {
                this.q2Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double q3 {
            get {
                return this.q3Field;
            }
            set {
                this.q3Field = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double q4 {
            get {
                return this.q4Field;
            }
            set {
                this.q4Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute ("xsd", "4.6.1055.0")]
    [System.SerializableAttribute ()]
    [System.Diagnostics.DebuggerStepThroughAttribute ()]
    [System.ComponentModel.DesignerCategoryAttribute ("code")]
    [System.Xml.Serialization.XmlTypeAttribute (Namespace = "urn:abb-robotics-simplified-safety-controller-configuration")]
    public class Lozenge : SphereSweptVolume {

        private Pose poseField;

        private double widthField;

        private double heightField;

        public Pose Pose {
            get {
                return this.poseField;
            }
            set {
                this.poseField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ()]
        public double height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }
}
