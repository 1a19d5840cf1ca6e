using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
public class GoogleMoveEventInterval
{

    private int nIntervalTimeField;

    /// <remarks/>
    public int nIntervalTime
    {
        get
        {
            return this.nIntervalTimeField;
        }
        set
        {
            this.nIntervalTimeField = value;
        }
    }
}
