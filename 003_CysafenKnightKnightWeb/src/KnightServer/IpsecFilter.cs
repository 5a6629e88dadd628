using System.Xml.Serialization;

namespace Cysafen.Knight.KnightWeb.KnightServer {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
public class IpsecFilter {
    private string dstAddrField;

    private string ownerFilterListField;

    private string srcAddrField;

    private string filterDescriptionField;

    private string protocolField;

    private string mirroredField;

    private string srcmaskField;

    private string dstMaskField;

    private string srcportField;

    private string dstportField;

    /// <remarks/>
    public string DstAddr {
        get { return this.dstAddrField; }
        set { this.dstAddrField = value; }
    }

    /// <remarks/>
    public string OwnerFilterList {
        get { return this.ownerFilterListField; }
        set { this.ownerFilterListField = value; }
    }

    /// <remarks/>
    public string SrcAddr {
        get { return this.srcAddrField; }
        set { this.srcAddrField = value; }
    }

    /// <remarks/>
    public string FilterDescription {
        get { return this.filterDescriptionField; }
        set { this.filterDescriptionField = value; }
    }

    /// <remarks/>
    public string Protocol {
        get { return this.protocolField; }
        set { this.protocolField = value; }
    }

    /// <remarks/>
    public string Mirrored {
        get { return this.mirroredField; }
        set { this.mirroredField = value; }
    }

    /// <remarks/>
    public string Srcmask {
        get { return this.srcmaskField; }
        set { this.srcmaskField = value; }
    }

    /// <remarks/>
    public string DstMask {
        get { return this.dstMaskField; }
        set { this.dstMaskField = value; }
    }

    /// <remarks/>
    public string Srcport {
        get { return this.srcportField; }
        set { this.srcportField = value; }
    }

    /// <remarks/>
    public string Dstport {
        get { return this.dstportField; }
        set { this.dstportField = value; }
    }
}
}
