using System.Xml.Serialization;

namespace Cysafen.Knight.KnightWeb.KnightServer {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
public class SecInfo {
    private string descriptionField;

    private string hasImageField;

    private string sourceIPAddressField;

    private string sourceMaskField;

    private string sourceDNSNameField;

    private string destinationIPaddressField;

    private string targetMaskField;

    private string dNSNameOfTheTargetField;

    private string agreementField;

    private string sourcePortField;

    private string destinationPortField;

    /// <remarks/>
    public string Description {
        get { return this.descriptionField; }
        set { this.descriptionField = value; }
    }

    /// <remarks/>
    public string HasImage {
        get { return this.hasImageField; }
        set { this.hasImageField = value; }
    }

    /// <remarks/>
    public string SourceIPAddress {
        get { return this.sourceIPAddressField; }
        set { this.sourceIPAddressField = value; }
    }

    /// <remarks/>
    public string SourceMask {
        get { return this.sourceMaskField; }
        set { this.sourceMaskField = value; }
    }

    /// <remarks/>
    public string SourceDNSName {
        get { return this.sourceDNSNameField; }
        set { this.sourceDNSNameField = value; }
    }

    /// <remarks/>
    public string DestinationIPaddress {
        get { return this.destinationIPaddressField; }
        set { this.destinationIPaddressField = value; }
    }

    /// <remarks/>
    public string TargetMask {
        get { return this.targetMaskField; }
        set { this.targetMaskField = value; }
    }

    /// <remarks/>
    public string DNSNameOfTheTarget {
        get { return this.dNSNameOfTheTargetField; }
        set { this.dNSNameOfTheTargetField = value; }
    }

    /// <remarks/>
    public string Agreement {
        get { return this.agreementField; }
        set { this.agreementField = value; }
    }

    /// <remarks/>
    public string SourcePort {
        get { return this.sourcePortField; }
        set { this.sourcePortField = value; }
    }

    /// <remarks/>
    public string DestinationPort {
        get { return this.destinationPortField; }
        set { this.destinationPortField = value; }
    }
}
}
