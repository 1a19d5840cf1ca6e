using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class GoogleSequence
{

    private string[] lstFileListField;

    private int nSeqTimeField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("lstFileList")]
    public string[] lstFileList
    {
        get
        {
            return this.lstFileListField;
        }
        set
        {
            this.lstFileListField = value;
        }
    }

    /// <remarks/>
    public int nSeqTime
    {
        get
        {
            return this.nSeqTimeField;
        }
        set
        {
            this.nSeqTimeField = value;
        }
    }
}
