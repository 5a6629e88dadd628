namespace Cysafen.Knight.KnightWeb.KnightServer {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SystemInformation : MarshalByRefObject {
        
        private string machineNameField;
        
        private string ipAddressField;
        
        private string osVersionField;
        
        private int runTimeField;
        
        private string cpuTypeField;
        
        private int cpuCountField;
        
        private string hardDiskTypeField;
        
        private float hardDiskTotalField;
        
        private float hardDiskRemainField;
        
        private float memoryTotalField;
        
        private float memoryUsedField;
        
        private float memoryAvailField;
        
        private float virtualMemoryTotalField;
        
        private float virtualMemoryAvailField;
        
        public string MachineName {
            get {
                return this.machineNameField;
            }
            set {
                this.machineNameField = value;
            }
        }
        
        public string IpAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        public string OsVersion {
            get {
                return this.osVersionField;
            }
            set {
                this.osVersionField = value;
            }
        }
        
        public int RunTime {
            get {
                return this.runTimeField;
            }
            set {
                this.runTimeField = value;
            }
        }
        
        public string CpuType {
            get {
                return this.cpuTypeField;
            }
            set {
                this.cpuTypeField = value;
            }
        }
        
        public int CpuCount {
            get {
                return this.cpuCountField;
            }
            set {
                this.cpuCountField = value;
            }
        }
        
        public string HardDiskType {
            get {
                return this.hardDiskTypeField;
            }
            set {
                this.hardDiskTypeField = value;
            }
        }
        
        public float HardDiskTotal {
            get {
                return this.hardDiskTotalField;
            }
            set {
                this.hardDiskTotalField = value;
            }
        }
        
        public float HardDiskRemain {
            get {
                return this.hardDiskRemainField;
            }
            set {
                this.hardDiskRemainField = value;
            }
        }
        
        public float MemoryTotal {
            get {
                return this.memoryTotalField;
            }
            set {
                this.memoryTotalField = value;
            }
        }
        
        public float MemoryUsed {
            get {
                return this.memoryUsedField;
            }
            set {
                this.memoryUsedField = value;
            }
        }
        
        public float MemoryAvail {
            get {
                return this.memoryAvailField;
            }
            set {
                this.memoryAvailField = value;
            }
        }
        
        public float VirtualMemoryTotal {
            get {
                return this.virtualMemoryTotalField;
            }
            set {
                this.virtualMemoryTotalField = value;
            }
        }
        
        public float VirtualMemoryAvail {
            get {
                return this.virtualMemoryAvailField;
            }
            set {
                this.virtualMemoryAvailField = value;
            }
        }
    }
}
