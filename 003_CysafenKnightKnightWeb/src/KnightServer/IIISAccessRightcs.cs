using System.Xml.Serialization;

namespace Cysafen.Knight.KnightWeb.KnightServer {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
public class IIISAccessRightcs {
    private bool accessWriteField;

    private bool accessReadField;

    private bool enableDirBrowsingField;

    private bool accessExecuteField;

    private bool accessScrriptField;

    private bool contentIndexedField;

    private bool dontLogField;

    private int authFlagsField;

    private string anonymousUserNameField;

    private string anonymousUserPassField;

    private int maxConnectionsField;

    private long maxGlobalBandwidthField;

    private long maxBandwidthField;

    private int connectionTimeoutField;

    private bool allowKeepAliveField;

    /// <remarks/>
    public bool AccessWrite {
        get { return this.accessWriteField; }
        set { this.accessWriteField = value; }
    }

    /// <remarks/>
    public bool AccessRead {
        get { return this.accessReadField; }
        set { this.accessReadField = value; }
    }

    /// <remarks/>
    public bool EnableDirBrowsing {
        get { return this.enableDirBrowsingField; }
        set { this.enableDirBrowsingField = value; }
    }

    /// <remarks/>
    public bool AccessExecute {
        get { return this.accessExecuteField; }
        set { this.accessExecuteField = value; }
    }

    /// <remarks/>
    public bool AccessScrript {
        get { return this.accessScrriptField; }
        set { this.accessScrriptField = value; }
    }

    /// <remarks/>
    public bool ContentIndexed {
        get { return this.contentIndexedField; }
        set { this.contentIndexedField = value; }
    }

    /// <remarks/>
    public bool DontLog {
        get { return this.dontLogField; }
        set { this.dontLogField = value; }
    }

    /// <remarks/>
    public int AuthFlags {
        get { return this.authFlagsField; }
        set { this.authFlagsField = value; }
    }

    /// <remarks/>
    public string AnonymousUserName {
        get { return this.anonymousUserNameField; }
        set { this.anonymousUserNameField = value; }
    }

    /// <remarks/>
    public string AnonymousUserPass {
        get { return this.anonymousUserPassField; }
        set { this.anonymousUserPassField = value; }
    }

    /// <remarks/>
    public int MaxConnections {
        get { return this.maxConnectionsField; }
        set { this.maxConnectionsField = value; }
    }

    /// <remarks/>
    public long MaxGlobalBandwidth {
        get { return this.maxGlobalBandwidthField; }
        set { this.maxGlobalBandwidthField = value; }
    }

    /// <remarks/>
    public long MaxBandwidth {
        get { return this.maxBandwidthField; }
        set { this.maxBandwidthField = value; }
    }

    /// <remarks/>
    public int ConnectionTimeout {
        get { return this.connectionTimeoutField; }
        set { this.connectionTimeoutField = value; }
    }

    /// <remarks/>
    public bool AllowKeepAlive {
        get { return this.allowKeepAliveField; }
        set { this.allowKeepAliveField = value; }
    }
}
}
